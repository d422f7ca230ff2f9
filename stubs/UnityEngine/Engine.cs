// Stand-in for UnityEngine's static services: Time, Input, Application, SceneManager, PlayerPrefs (in memory),
// SystemInfo, Debug (to the console), Resources, and the inspector attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum DeviceType { Unknown, Handheld, Console, Desktop }

	/// <summary>
	/// Only these keys, numbered from 0 in order here; Unity's KeyCode has many more, with values
	/// such as Space = 32 and A = 97.
	/// </summary>
	public enum KeyCode
	{
		None, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale = 1f;
		internal static void Reset() { deltaTime = time = 0; frameCount = 0; timeScale = 1f; }
	}

	public class Gyroscope { public bool enabled = true; }

	public static class Input
	{
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		internal static string[] joysticks = new string[0];
		public static Gyroscope gyro = new Gyroscope();
		public static bool GetKey(KeyCode k) { return held.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
		public static string[] GetJoystickNames() { return joysticks; }
		internal static void EndFrame() { down.Clear(); }
		internal static void Reset() { held.Clear(); down.Clear(); joysticks = new string[0]; gyro = new Gyroscope(); }
	}

	public static class Application
	{
		public static bool isEditor { get; internal set; }
		public static bool runInBackground = true;
		internal static bool quit;
		public static string loadedLevelName { get { return World.levelName; } }
		/// <summary>As in Unity, the level loads once the current frame has ended.</summary>
		public static void LoadLevel(string name) { World.pendingLevel = name; }
		public static void LoadLevel(int index) { World.pendingLevel = index; }
		public static void Quit() { quit = true; }
		internal static void Reset() { isEditor = false; runInBackground = true; quit = false; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static float GetFloat(string key, float defaultValue = 0) { object v; return values.TryGetValue(key, out v) ? (float)v : defaultValue; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		internal static void Reset() { values.Clear(); }
	}

	public static class SystemInfo
	{
		public static DeviceType deviceType { get; internal set; }
		public static string deviceModel { get; internal set; }
		public static string deviceName { get; internal set; }
		internal static void Reset() { deviceType = DeviceType.Desktop; deviceModel = "PC"; deviceName = "Host"; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Resources
	{
		public static Object Load(string path) { Object o; return World.resources.TryGetValue(path, out o) ? o : null; }
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	/// <summary>
	/// These attribute constructors drop their arguments in this stub, while Unity's keep them in
	/// public fields such as header, tooltip, min and max.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.SceneManagement
{
	public struct Scene { public int buildIndex; public string name; }

	public static class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene { buildIndex = World.levelIndex, name = World.levelName }; }
	}
}
