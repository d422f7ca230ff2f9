/*
 * Returns to the scene named in backScene when Escape or the active InControl device's Action2 is
 * pressed.
 */
using UnityEngine;
using InControl;

public class BackOnEscape : MonoBehaviour
{
	public string backScene = "00_MainMenu";
	
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape) || InputManager.ActiveDevice.Action2)
		{
			BackToMainMenu();
		}
	}
	
	/// <summary>
	/// Also public, so a UI button can trigger the same scene change.
	/// </summary>
	public void BackToMainMenu ()
	{
		Application.LoadLevel(backScene);
	}
}
