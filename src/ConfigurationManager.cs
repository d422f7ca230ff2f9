using UnityEngine;

/// <summary>
/// The audio options, kept in PlayerPrefs; both are on until set to 0.
/// </summary>
public class ConfigurationManager {

	static ConfigurationManager instance;

	public static ConfigurationManager Instance {
		get {
			if (instance == null) {
				instance = new ConfigurationManager();
			}
			return instance;
		}
	}

	public bool UseMusic() {
		return PlayerPrefs.GetInt("UseMusic", 1) == 1;
	}

	public bool UseSFX() {
		return PlayerPrefs.GetInt("UseSFX", 1) == 1;
	}
}
