// Stand-in for the Unity player loop: the objects of the loaded level, messages, Instantiate, Destroy,
// level loads and one frame's order (Start, FixedUpdate and physics, input, Update, coroutines and Invoke,
// tweens, LateUpdate, particles, OnGUI).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	internal static class World
	{
		internal class Invocation { public MonoBehaviour target; public string method; public float time; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static Dictionary<string, int> layers = new Dictionary<string, int>();
		internal static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static bool building;
		internal static object pendingLevel;
		internal static int levelIndex;
		internal static string levelName = "";
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal static void Reset()
		{
			foreach (GameObject g in objects)
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			objects = new List<GameObject>();
			invokes = new List<Invocation>();
			// Only Default and UI are predefined here. Unity also has the built-in layers
			// TransparentFX, Ignore Raycast and Water.
			layers = new Dictionary<string, int> { { "Default", 0 }, { "UI", 5 } };
			scenes = new List<KeyValuePair<string, Action>>();
			resources = new Dictionary<string, Object>();
			building = false;
			pendingLevel = null;
			levelIndex = 0;
			levelName = "";
			Physics2D.Reset();
		}

		internal static bool IsLive(GameObject g) { return !g.destroyed && !g.IsPrefab && g.activeInHierarchy; }
		internal static IEnumerable<GameObject> Live() { return objects.ToArray().Where(IsLive); }
		internal static IEnumerable<T> LiveComponents<T>() { return Live().SelectMany(g => g.components.OfType<T>()).ToArray(); }

		internal static IEnumerable<GameObject> Hierarchy(GameObject g)
		{
			yield return g;
			foreach (Transform c in g.transform.children.ToArray())
				foreach (GameObject d in Hierarchy(c.gameObject)) yield return d;
		}

		internal static MethodInfo Method(Type type, string name, int args)
		{
			string key = type.FullName + "." + name + "/" + args;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
			return methods[key] = m;
		}

		/// <summary>Calls a message on one behaviour; an exception in the game's code is thrown on to the host.</summary>
		internal static bool Send(MonoBehaviour b, string name, params object[] args)
		{
			MethodInfo m = Method(b.GetType(), name, args.Length);
			if (m == null) return false;
			try { m.Invoke(b, args); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			return true;
		}

		internal static void Activate(Component c)
		{
			ParticleSystem ps = c as ParticleSystem;
			if (ps != null && ps.playOnAwake && IsLive(c.gameObject)) ps.Play();
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.awoken || !IsLive(c.gameObject)) return;
			b.awoken = true;
			Send(b, "Awake");
			if (b.enabled && !b.destroyed && IsLive(b.gameObject)) Send(b, "OnEnable");
		}

		internal static void ActiveChanged(GameObject g, bool active)
		{
			foreach (GameObject h in Hierarchy(g).ToArray())
				foreach (MonoBehaviour b in h.components.OfType<MonoBehaviour>().ToArray())
				{
					if (active && !b.awoken) Activate(b);
					else if (b.awoken && b.enabled) Send(b, active ? "OnEnable" : "OnDisable");
					if (!active) b.StopAllCoroutines();
				}
		}

		internal static void SwapTransform(GameObject g, Transform t)
		{
			Transform old = g.transform;
			t.gameObject = g;
			t.localPosition = old.localPosition;
			t.localRotation = old.localRotation;
			t.localScale = old.localScale;
			if (old.parent != null) old.parent.children[old.parent.children.IndexOf(old)] = t;
			t.parentTransform = old.parent;
			foreach (Transform c in old.children) { c.parentTransform = t; t.children.Add(c); }
			g.components[0] = t;
		}

		/// <summary>
		/// Destruction takes effect at once here. In Unity, Object.Destroy waits until after the
		/// current frame's update loop. This stub also never sends OnDestroy, which Unity does.
		/// </summary>
		internal static void Destroy(Object o)
		{
			if (Object.IsNull(o)) return;
			GameObject g = o as GameObject;
			if (g == null)
			{
				Component c = (Component)o;
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.awoken && b.enabled && IsLive(c.gameObject)) Send(b, "OnDisable");
				if (b != null) b.StopAllCoroutines();
				c.gameObject.components.Remove(c);
				c.destroyed = true;
				return;
			}
			foreach (GameObject h in Hierarchy(g).ToArray())
			{
				if (IsLive(h))
					foreach (MonoBehaviour b in h.components.OfType<MonoBehaviour>().Where(b => b.awoken && b.enabled).ToArray())
						Send(b, "OnDisable");
				foreach (Component c in h.components)
				{
					c.destroyed = true;
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null) b.StopAllCoroutines();
				}
				h.destroyed = true;
				objects.Remove(h);
			}
			if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
		}

		/// <summary>
		/// Copies a hierarchy: a new component of each type (its field initialisers run), the fields that Unity
		/// serialises copied, and references into the copied hierarchy pointed at the copies.
		/// </summary>
		internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneObject(source, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = position ?? source.transform.position;
			copy.transform.localRotation = position.HasValue ? rotation : source.transform.rotation;
			foreach (KeyValuePair<Object, Object> pair in map.ToArray())
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			if (!building)
				foreach (GameObject g in Hierarchy(copy).ToArray())
					foreach (Component c in g.components.ToArray()) Activate(c);
			return map[original];
		}

		static GameObject CloneObject(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, isActive = source.isActive };
			map[source] = copy;
			if (source.transform is RectTransform)
			{
				SwapTransform(copy, new RectTransform());
				((RectTransform)copy.transform).sizeDelta = ((RectTransform)source.transform).sizeDelta;
			}
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components.Skip(1))
			{
				Component n = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
				Behaviour b = c as Behaviour;
				if (b != null) ((Behaviour)n).enabled = b.enabled;
				map[c] = n;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject cc = CloneObject(child.gameObject, map);
				cc.transform.parentTransform = copy.transform;
				copy.transform.children.Add(cc.transform);
			}
			return copy;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			bool engine = from.GetType().Assembly == typeof(World).Assembly;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					f.SetValue(to, MapValue(f.GetValue(from), map));
				}
			}
		}

		static object MapValue(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			Object mapped;
			if (o != null) return map.TryGetValue(o, out mapped) ? mapped : o;
			Array a = v as Array;
			// Any other value is returned as it is, so a field that holds a serialisable class
			// instance is shared by the original and the copy. Unity copies such fields by value.
			if (a == null) return v;
			Array copy = (Array)a.Clone();
			for (int i = 0; i < copy.Length; i++) copy.SetValue(MapValue(copy.GetValue(i), map), i);
			return copy;
		}

		internal static void LoadLevel(int index)
		{
			foreach (GameObject g in objects.ToArray())
				if (g.transform.parent == null && !g.persistent && !g.IsPrefab) Destroy(g);
			invokes.RemoveAll(i => i.target.destroyed);
			levelIndex = index;
			levelName = index < scenes.Count ? scenes[index].Key : "";
			building = true;
			try { if (index < scenes.Count && scenes[index].Value != null) scenes[index].Value(); }
			finally { building = false; }
			foreach (GameObject g in objects.ToArray())
				foreach (Component c in g.components.ToArray()) Activate(c);
			foreach (MonoBehaviour b in LiveComponents<MonoBehaviour>())
				if (b.awoken && !b.destroyed) Send(b, "OnLevelWasLoaded", index);
		}

		internal static int SceneIndex(object level)
		{
			if (level is int) return (int)level;
			int i = scenes.FindIndex(s => s.Key == (string)level);
			return i < 0 ? Add((string)level) : i;
		}

		static int Add(string name)
		{
			scenes.Add(new KeyValuePair<string, Action>(name, null));
			return scenes.Count - 1;
		}

		static void Call(string message)
		{
			foreach (MonoBehaviour b in LiveComponents<MonoBehaviour>())
				if (b.started && b.enabled && !b.destroyed && IsLive(b.gameObject)) Send(b, message);
		}

		static void StartPending()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour b in LiveComponents<MonoBehaviour>())
				{
					if (b.awoken && !b.started && b.enabled && !b.destroyed && IsLive(b.gameObject))
					{
						b.started = any = true;
						Send(b, "Start");
					}
				}
			}
		}

		internal static void Frame(float step)
		{
			Time.frameCount++;
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			StartPending();
			// FixedUpdate and the physics step run once per frame here, using the scaled frame
			// time. Unity runs them zero or more times per frame at its fixed time step.
			if (Time.deltaTime > 0)
			{
				Call("FixedUpdate");
				Physics2D.Step(Time.deltaTime);
			}
			InControl.InputManager.Update();
			Call("Update");
			foreach (Invocation i in invokes.Where(i => i.time <= Time.time).ToArray())
			{
				invokes.Remove(i);
				if (!i.target.destroyed && IsLive(i.target.gameObject)) Send(i.target, i.method);
			}
			foreach (MonoBehaviour b in LiveComponents<MonoBehaviour>())
				foreach (Coroutine c in b.coroutines.ToArray())
					if (!c.done && !b.destroyed && c.Ready) c.Advance();
			LeanTween.Update();
			Call("LateUpdate");
			foreach (ParticleSystem p in LiveComponents<ParticleSystem>()) p.Simulate(Time.deltaTime);
			// OnGUI is sent once per frame here. Unity can call it several times in one frame,
			// once for each GUI event.
			Call("OnGUI");
			Input.EndFrame();
			if (pendingLevel != null)
			{
				object level = pendingLevel;
				pendingLevel = null;
				LoadLevel(SceneIndex(level));
			}
		}
	}
}
