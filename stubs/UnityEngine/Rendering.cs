// Stand-in for Unity's visual components, with no rendering: Camera (orthographic maths), Sprite,
// SpriteRenderer, GUIText, GUILayout, Animator (keeps its state and parameters), ParticleSystem (emits,
// moves and ages particles while it plays) and AudioClip.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public float aspect = 16f / 9f;
		public int pixelWidth = 1280, pixelHeight = 720;

		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Camera c in World.LiveComponents<Camera>())
				{
					if (c.CompareTag("MainCamera")) return c;
					// With no camera tagged MainCamera, the first live camera is returned here,
					// whereas Unity's Camera.main then gives null.
					if (first == null) first = c;
				}
				return first;
			}
		}

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 p = transform.position;
			// The camera's rotation is not used, and aspect is a plain field rather than following
			// pixelWidth over pixelHeight as Unity's does by default.
			return new Vector3(p.x + (v.x - 0.5f) * 2 * orthographicSize * aspect, p.y + (v.y - 0.5f) * 2 * orthographicSize, p.z + v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z)); }
	}

	public class Sprite : Object
	{
		public Rect rect;
		public Bounds bounds;
		/// <summary>A blank sprite of the given size in pixels, at 100 pixels a unit.</summary>
		public Sprite(string name, float width, float height)
		{
			this.name = name;
			rect = new Rect(0, 0, width, height);
			bounds = new Bounds(Vector3.zero, new Vector3(width / 100f, height / 100f));
		}
	}

	public class Renderer : Component { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class GUIText : Behaviour { public string text = ""; }

	public static class GUILayout
	{
		/// <summary>
		/// Both bodies are empty, so nothing is laid out or drawn, unlike Unity, where these place
		/// controls during OnGUI.
		/// </summary>
		public static void Space(float pixels) { }
		public static void Label(string text) { }
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class Animator : Behaviour
	{
		public string state = "";
		[NonSerialized] Dictionary<string, object> parameters = new Dictionary<string, object>();
		[NonSerialized] public List<string> triggers = new List<string>();

		public void Play(string stateName) { state = stateName; }
		public void CrossFade(string stateName, float time) { state = stateName; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public float GetFloat(string name) { object v; return parameters.TryGetValue(name, out v) ? (float)v : 0f; }
		/// <summary>Triggers set, in order, until reset; for a reader.</summary>
		public void SetTrigger(string name) { triggers.Add(name); }
		public void ResetTrigger(string name) { triggers.Remove(name); }
	}

	public class ParticleSystem : Component
	{
		public struct Particle
		{
			public Vector3 position, velocity;
			public float lifetime, startLifetime;
			public Color color;
		}

		public float emissionRate = 10f;
		public Color startColor = Color.white;
		public float startLifetime = 1f;
		public float startSpeed = 1f;
		public int maxParticles = 1000;
		public bool loop = true;
		public bool playOnAwake;
		public float duration = 5f;
		public bool isPlaying { get; private set; }
		[NonSerialized] List<Particle> particles = new List<Particle>();
		[NonSerialized] float playTime, toEmit;

		public int particleCount { get { return particles.Count; } }
		public void Play() { isPlaying = true; playTime = 0; }
		public void Stop() { isPlaying = false; }
		public void Clear() { particles.Clear(); toEmit = 0; }
		public bool IsAlive() { return isPlaying || particles.Count > 0; }

		public int GetParticles(Particle[] into)
		{
			int n = Math.Min(into.Length, particles.Count);
			particles.CopyTo(0, into, 0, n);
			return n;
		}

		public void SetParticles(Particle[] from, int size)
		{
			particles.Clear();
			for (int i = 0; i < size; i++) particles.Add(from[i]);
		}

		internal void Simulate(float dt)
		{
			for (int i = particles.Count - 1; i >= 0; i--)
			{
				Particle p = particles[i];
				p.lifetime -= dt;
				p.position += p.velocity * dt;
				if (p.lifetime <= 0) particles.RemoveAt(i);
				else particles[i] = p;
			}
			if (!isPlaying) return;
			playTime += dt;
			if (!loop && playTime >= duration) { isPlaying = false; return; }
			for (toEmit += emissionRate * dt; toEmit >= 1 && particles.Count < maxParticles; toEmit--)
			{
				Vector3 dir = transform.rotation * Vector3.forward;
				particles.Add(new Particle { position = transform.position, velocity = dir * startSpeed, lifetime = startLifetime, startLifetime = startLifetime, color = startColor });
			}
		}
	}
}
