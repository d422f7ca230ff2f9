/*
 * Loads the main menu scene when Escape or the active device's Action2 is pressed, or when a
 * button calls BackToMain.
 */
using UnityEngine;
using InControl;

public class BackToMainMenu : MonoBehaviour
{
	public void BackToMain ()
	{
		Application.LoadLevel("00_MainMenu");
	}
	
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape) || InputManager.ActiveDevice.Action2)
		{
			BackToMain();
		}
	}
}
