// Stand-in for the LeanTween library: tweens of scale, height and a value that advance every frame, with a
// delay and a ping-pong loop. Every ease is taken as linear.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only four ease types here; LeanTween's own enum has many, so easeOutQuad and easeInOutBounce
/// carry other values there.
/// </summary>
public enum LeanTweenType { notUsed, linear, easeInOutBounce, easeOutQuad }

public class LTDescr
{
	internal GameObject target;
	internal Func<Action<float>> begin;
	internal Action<float> apply;
	internal float time, delay, elapsed;
	internal bool pingPong;
	public LeanTweenType ease = LeanTweenType.linear;

	public LTDescr setEase(LeanTweenType type) { ease = type; return this; }
	public LTDescr setDelay(float d) { delay = d; return this; }
	public LTDescr setLoopPingPong() { pingPong = true; return this; }

	/// <summary>Returns false once the tween has ended.</summary>
	internal bool Advance(float dt)
	{
		if (target == null) return false;
		if (delay > 0) { delay -= dt; return true; }
		if (apply == null) apply = begin();
		elapsed += dt;
		float r = time <= 0 ? 1f : elapsed / time;
		if (pingPong) { r %= 2f; apply(r > 1f ? 2f - r : r); return true; }
		apply(Mathf.Clamp01(r));
		return r < 1f;
	}
}

public static class LeanTween
{
	static List<LTDescr> tweens = new List<LTDescr>();

	static LTDescr Add(GameObject target, float time, Func<Action<float>> begin)
	{
		LTDescr d = new LTDescr { target = target, time = time, begin = begin };
		tweens.Add(d);
		return d;
	}

	public static LTDescr scaleY(GameObject g, float to, float time)
	{
		return Add(g, time, () => { float from = g.transform.localScale.y; return r => { Vector3 s = g.transform.localScale; s.y = Mathf.Lerp(from, to, r); g.transform.localScale = s; }; });
	}

	public static LTDescr scale(GameObject g, Vector3 to, float time)
	{
		return Add(g, time, () => { Vector3 from = g.transform.localScale; return r => g.transform.localScale = Vector3.Lerp(from, to, r); });
	}

	public static LTDescr moveY(GameObject g, float to, float time)
	{
		return Add(g, time, () => { float from = g.transform.position.y; return r => { Vector3 p = g.transform.position; p.y = Mathf.Lerp(from, to, r); g.transform.position = p; }; });
	}

	public static LTDescr value(GameObject g, Action<float> onUpdate, float from, float to, float time)
	{
		return Add(g, time, () => r => onUpdate(Mathf.Lerp(from, to, r)));
	}

	internal static void Update()
	{
		foreach (LTDescr d in tweens.ToArray())
			if (!d.Advance(Time.deltaTime)) tweens.Remove(d);
	}

	internal static void Reset() { tweens = new List<LTDescr>(); }
}
