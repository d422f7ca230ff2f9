/*
 * Keeps one instance alive across scene loads. At Awake it detects the running platform once and
 * later maps ControlType values to button sprites for that platform. Detection checks the device
 * model for OUYA, GameStick and Fire TV markers in that order. If none match, it returns Desktop
 * when any joystick is connected and Keyboard otherwise. SpriteForPlatform looks up the
 * inspector-configured PlatformSprite entry for the detected platform, or for fakePlatform when
 * faking is on in the editor.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlatformManager : MonoBehaviour {
	public bool doFakePlatform;
	public Platform fakePlatform = Platform.Desktop;
	public PlatformSprite[] platforms;

	private List<PlatformSprite> platformsList;
	private Platform platform;
	private PlatformSprite platformData;

	public static PlatformManager Instance { get; private set; }

	void Awake () {
		// A later copy destroys its own game object, so the first instance and its detected
		// platform remain.
		if (Instance != null && Instance != this) {
			Destroy(gameObject);
		} else {
			Instance = this;
			Setup();
			DontDestroyOnLoad(gameObject);
		}
	}

	void Setup() {
		platformsList = new List<PlatformSprite>(platforms);
		platform = GetPlatform();

		SDebug.Log("Platform: " + platform.ToString());
	}

	public Platform GetPlatform() {
		if (isOUYA()) { return Platform.OUYA; }
		if (isGameStick()) { return Platform.GameStick; }
		if (IsFireTV() ) { return Platform.FireTV; }
		if (hasGamePads()) { return Platform.Desktop; }

		return Platform.Keyboard;
	}

	public Sprite SpriteForPlatform(ControlType t) {

		// Faking applies only in the editor; builds always use the detected platform.
		if (doFakePlatform && Application.isEditor) {
			// Find returns the first entry with that platform, or null when none is configured,
			// which makes the method return null.
			platformData = platformsList.Find(e => e.platform.Equals(fakePlatform));
		} else {
			platformData = platformsList.Find(e => e.platform.Equals(platform));	
		}
		
		Sprite s = null;
		if (platformData != null) {
			switch (t) {
				case ControlType.Direction:
					s = platformData.direction;
					break;
				case ControlType.Action1:
					s = platformData.Action1;
					break;
				case ControlType.Action2:
					s = platformData.Action2;
					break;
				case ControlType.Action3:
					s = platformData.Action3;
					break;
				case ControlType.Action4:
					s = platformData.Action4;
					break;
				default:
					break;
			}
		}

		return s;
	}

	public static bool hasGamePads() {
		// The stored platform is detected only in Setup, so it does not change if pads are
		// connected later.
		return Input.GetJoystickNames().Length > 0;
	}

	public static bool IsMicroconsole() {
		return (isOUYA() || isGameStick());
	}

	public static bool isOUYA() {
		return DeviceModelContains("OUYA");
	}

	public static bool isGameStick() {
		return DeviceModelContains("GAMESTICK");
	}

	public static bool IsFireTV() {
		return DeviceModelContains("AFTB");
	}

	public static bool DeviceModelContains(string s) {
		// Case-insensitive substring match: a model string containing "aftb" in any case counts as
		// Fire TV.
		return SystemInfo.deviceModel.ToUpperInvariant().Contains(s.ToUpperInvariant());
	}
}
