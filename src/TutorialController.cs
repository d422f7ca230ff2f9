/*
 * Drives a looping, scripted demo of the controls. The coroutines set private direction, fire and
 * jump values, and also show or hide the on-screen indicator and button borders. UpdateControls is
 * the only channel to the caller. Each call copies those values into the caller's variables and
 * stores the caller's grounded state, which WaitForGroundedCoroutine polls. The first call starts
 * the script, so nothing runs until a caller asks for input.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TutorialController : MonoBehaviour
{
	/// <summary>
	/// Set in Awake with no duplicate check, so the latest instance replaces any earlier one.
	/// </summary>
	public static TutorialController Instance;
	
	private bool tutorialStarted = false;
	
	public float pauseBetweenSteps = 1f;
	
	public RectTransform directionTransform;
	
	public float directionOffset = 16f;
	
	private Vector2 _direction = Vector2.zero;
	
	/// <summary>
	/// These mirror a button's held and just-pressed or just-released states for one frame at a
	/// time, as the coroutines sequence them.
	/// </summary>
	private bool _fireWasPressed = false;
	private bool _fireIsPressed = false;
	private bool _jumpIsPressed = false;
	private bool _jumpWasPressed = false;
	
	public Image fireButtonBorder;
	public Image jumpButtonBorder;
	
	/// <summary>
	/// Only updated through UpdateControls. Until a caller reports being grounded, the script waits
	/// at its first step.
	/// </summary>
	private bool isGrounded = false;
	
	void Awake ()
	{
		Instance = this;
	}
	
	void StartTutorial ()
	{
		tutorialStarted = true;
		
		PressFire(false);
		PressJump(false);
		
		StartCoroutine(TutorialCoroutine());
	}
	
	private void SetDirection (float d)
	{
		// The indicator moves horizontally by d times directionOffset. With the default 16, d = -1
		// puts it at x -16 and 0 recenters it.
		directionTransform.anchoredPosition = new Vector2(d * directionOffset, 0f);
	}
	
	private void PressFire (bool doPress)
	{
		PressButton(fireButtonBorder, doPress);	
	}
	private void PressJump (bool doPress)
	{
		PressButton(jumpButtonBorder, doPress);	
	}
	
	private void PressButton (Image button, bool isPressed)
	{
		// The border image is visible only while its button is shown as pressed.
		button.enabled = isPressed;
	}
	
	IEnumerator TutorialCoroutine ()
	{
		while(true)
		{
			yield return StartCoroutine(WaitForGroundedCoroutine());
			
			yield return new WaitForSeconds(pauseBetweenSteps);
			
			yield return StartCoroutine(DirectionCoroutine(-1f, 1f));
			
			yield return new WaitForSeconds(pauseBetweenSteps);
			
			yield return StartCoroutine(DirectionCoroutine(1f, 1f));
			
			yield return new WaitForSeconds(pauseBetweenSteps);

			// Left is held for a single frame without moving the indicator.
			_direction.x = -1;
			
			yield return null;
			
			_direction.x = 0;
			
			yield return StartCoroutine(KickCoroutine(3, 1f));
			
			yield return new WaitForSeconds(pauseBetweenSteps);
			
			////////////JUMP TUTORIAL
			
			yield return StartCoroutine(JumpCoroutine(0.1f));
			
			yield return StartCoroutine(WaitForGroundedCoroutine());
			
			yield return new WaitForSeconds(pauseBetweenSteps);
			
			yield return StartCoroutine(JumpCoroutine(1f));
			
			yield return StartCoroutine(WaitForGroundedCoroutine());
			
			yield return new WaitForSeconds(pauseBetweenSteps);
			
			yield return StartCoroutine(JumpCoroutine(0.6f));
			
			// The 0.7 s wait does not wait for landing, so the 2 s jump begins 0.7 s after the 0.6
			// s jump ends.
			yield return new WaitForSeconds(0.7f);
			
			yield return StartCoroutine(JumpCoroutine(2f));
			
			
		}
	}
	
	IEnumerator WaitForGroundedCoroutine ()
	{
		while(!isGrounded)
			yield return null;
	}
	
	IEnumerator JumpCoroutine (float buttonPressTime)
	{
		PressJump(true);
		
		// Jump timeline: the first frame is held but not flagged. Then both flags are set for
		// buttonPressTime. Release is flagged for one frame, and then both are cleared.
		_jumpIsPressed = true;
		_jumpWasPressed = false;
		
		yield return null;
		
		_jumpIsPressed = true;
		_jumpWasPressed = true;
		
		yield return new WaitForSeconds(buttonPressTime);
		
		PressJump(false);
		
		_jumpIsPressed = false;
		_jumpWasPressed = true;
		
		yield return null;
		
		_jumpIsPressed = false;
		_jumpWasPressed = false;
	}
	
	IEnumerator KickCoroutine(int number, float time)
	{
		// Each kick reports fire held for one frame but shows the border for time times 0.2, then
		// waits time times 0.8. With time 1, three kicks take about 3 seconds.
		while(number-- > 0)
		{
			PressFire(true);
			
			_fireIsPressed = true;
			_fireWasPressed = false;
			
			yield return null;
			
			_fireIsPressed = false;
			_fireWasPressed = false;
			
			yield return new WaitForSeconds(time * 0.2f);
			
			PressFire(false);
			
			yield return new WaitForSeconds(time * 0.8f);
		}
	}
	
	IEnumerator DirectionCoroutine (float dir, float time)
	{
		_direction.x = dir;
		SetDirection(_direction.x);
		
		yield return new WaitForSeconds(time);
		
		_direction.x = 0f;
		SetDirection(_direction.x);
	}
	
	internal void UpdateControls(ref Vector2 direction, 
								 ref bool fireWasPressed, 
								 ref bool fireIsPressed, 
								 ref bool jumpIsPressed, 
								 ref bool jumpWasPressed, 
								 bool isGrounded)
	{
		// Tutorial input replaces the caller's values; it is not merged with them.
		direction = _direction;
		fireWasPressed = _fireWasPressed;
		fireIsPressed = _fireIsPressed;
		jumpIsPressed = _jumpIsPressed;
		jumpWasPressed = _jumpWasPressed;
		
		this.isGrounded = isGrounded;
		
		if(!tutorialStarted)
			StartTutorial();
	}
}
