/*
 * Toggles the game's pause state from pad, menu or Escape input. Pausing shows the pause canvas,
 * tells GameController to pause, and moves UI selection to enabledButton. isPaused is the only
 * record of the current state, and DoPause and TogglePause both update it.
 */
using UnityEngine;
using InControl;
using UnityEngine.EventSystems;

public class InGamePauseButton : MonoBehaviour
{
	private bool isPaused = false;
	
	public GameObject selectedOption;
	
	public GameObject pauseCanvas;
	
	public GameObject enabledButton;
	
	void Start ()
	{
		if (pauseCanvas != null)
		{
			pauseCanvas.SetActive(false);
		}
	}
	
	void Update ()
	{
		// Because && binds tighter than ||, Action2 only counts while paused. It can unpause but
		// never pause.
		if (InputController.Instance.AnyGamepad.GetPause() || 
			InputManager.MenuWasPressed ||
			Input.GetKeyDown(KeyCode.Escape) ||
			isPaused && InputManager.ActiveDevice.Action2.WasPressed)
		{
			DoPause(!isPaused);
		}
	}
	
	public void DoPause(bool pause)
	{
		isPaused = pause;
		
		if (pauseCanvas != null)
		{
			pauseCanvas.SetActive(pause);
		}
		
		GameController.Instance.PauseGame(pause);
		
		if (pause && enabledButton != null)
		{
			// Pre-selects a button so gamepad navigation works at once in the pause menu.
			EventSystemManager.currentSystem.SetSelectedGameObject(enabledButton, new BaseEventData(EventSystemManager.currentSystem));
		}
	}
	
	public void TogglePause ()
	{
		DoPause(!isPaused);
	}
}
