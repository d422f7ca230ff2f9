// Stand-in only: the host program's side of the Unity player, for the example and the tests. It adds the
// scenes in build order, loads one, steps frames, sets keys, joysticks and the device, and resets it all.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Everything back to a fresh start: no objects, scenes, keys, prefs, tweens, sounds or devices.</summary>
		public static void Reset(int seed = 0)
		{
			World.Reset();
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reset();
			Application.Reset();
			SystemInfo.Reset();
			Random.rng = new System.Random(seed);
			InControl.InputManager.Reset();
			LeanTween.Reset();
			SoundManager.Reset();
			UnityEngine.EventSystems.EventSystemManager.currentSystem = new UnityEngine.EventSystems.EventSystem();
		}

		/// <summary>Adds a scene in build order; the builder makes its objects as a Unity scene would hold them.</summary>
		public static void AddScene(string name, Action builder) { World.scenes.Add(new KeyValuePair<string, Action>(name, builder)); }
		public static void Load(string name) { World.LoadLevel(World.SceneIndex(name)); }
		public static void Step(float seconds = 1f / 60f) { World.Frame(seconds); }

		public static void Run(float seconds, float step = 1f / 60f)
		{
			for (float t = 0; t < seconds - step * 0.5f; t += step) World.Frame(step);
		}

		/// <summary>A hierarchy the host marks as an asset: no messages, not found, no physics, kept across loads.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject g = new GameObject(name);
			g.prefab = true;
			return g;
		}

		public static void AddResource(string path, Object o) { World.resources[path] = o; }
		public static void AddLayer(string name, int index) { World.layers[name] = index; }
		public static void Press(KeyCode key) { Input.held.Add(key); Input.down.Add(key); }
		public static void Release(KeyCode key) { Input.held.Remove(key); }
		public static void SetJoysticks(params string[] names) { Input.joysticks = names; }
		public static void SetEditor(bool isEditor) { Application.isEditor = isEditor; }

		public static void SetDevice(DeviceType type, string model = "PC", string name = "Host")
		{
			SystemInfo.deviceType = type;
			SystemInfo.deviceModel = model;
			SystemInfo.deviceName = name;
		}

		/// <summary>A mouse click on the object, as Unity sends it to the clicked collider's object.</summary>
		public static void Click(GameObject go) { go.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver); }

		public static string LoadedLevel { get { return World.levelName; } }
		public static bool HasQuit { get { return Application.quit; } }
	}
}
