/*
 * Slides the main camera vertically with LeanTween to reveal or cover a touch area. The choice
 * comes from the saved "UseTouch" preference when a scene whose build index is at least
 * minTouchableLevel starts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ShowHideCamera : MonoBehaviour {

	public float transitionTime = 0.5f;

	// touch controls will appear on this level (even)
	public int minTouchableLevel = 4;

	/// <summary>
	/// Only the y values are used, so the tween leaves the camera's x and z untouched.
	/// </summary>
	private Vector3 showPosition = new Vector3(0f, -2.5f, -10f);
	private Vector3 hidePosition = new Vector3 (0f, 0f, -10f);

	void Start()
	{
		if( SceneManager.GetActiveScene().buildIndex >= minTouchableLevel )
			ShowOrHideTouchZone ();
	}

	private void ShowOrHideTouchZone(){
		// A missing key reads as 0, so the touch area stays hidden until the preference is set to
		// 1.
		if (PlayerPrefs.GetInt ("UseTouch", 0) == 1) {
			Show ();
		} else {
			Hide ();
		}
	}

	public void Show(){
		SDebug.Log ("TouchZone enabled");
		LeanTween.moveY (Camera.main.gameObject, showPosition.y, transitionTime);
	}

	public void Hide(){
		SDebug.Log ("TouchZone disabled");
		LeanTween.moveY (Camera.main.gameObject, hidePosition.y, transitionTime);
	}
}
