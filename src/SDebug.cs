using UnityEngine;

/// <summary>
/// The game's log.
/// </summary>
public static class SDebug {
	public static void Log(object message) {
		Debug.Log(message);
	}
}
