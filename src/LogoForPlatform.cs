/*
 * Shows the micro-console logo on OUYA or GameStick devices and the desktop logo otherwise,
 * keeping exactly one of them active.
 */
using UnityEngine;

public class LogoForPlatform : MonoBehaviour {
	public GameObject microConsoleLogo;
	public GameObject desktopLogo;

	void Start () {
		bool isMicroConsole = PlatformManager.IsMicroconsole();
		microConsoleLogo.SetActive(isMicroConsole);
		desktopLogo.SetActive(!isMicroConsole);
	}
}
