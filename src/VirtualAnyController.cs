/*
 * Reads input from whichever device InControl currently treats as active, so any InControl device
 * can drive it. It has no device of its own, and Setup does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using InControl;

public class VirtualAnyController : VirtualControllerBase {

	public override void Setup( int playerNumber ){
	}

	public override InputDevice GetDevice(){
		return null;
	}

	public override float GetHorizontal(){
		return 	InputManager.ActiveDevice.Direction.X;
	}

	public override float GetVertical(){
		return InputManager.ActiveDevice.Direction.Y;
	}

	/// <summary>
	/// GetJump and GetFire report WasPressed, true only on the frame of the press, while the Down
	/// variants report IsPressed, true for as long as the button is held.
	/// </summary>
	public override bool GetJump() {
		return  InputManager.ActiveDevice.Action1.WasPressed;
	}

	public override bool GetJumpDown() {
		return  InputManager.ActiveDevice.Action1.IsPressed;
	}

	public override bool GetFire() {
		return  InputManager.ActiveDevice.Action3.WasPressed;
	}

	public override bool GetFireDown() {
		return  InputManager.ActiveDevice.Action3.IsPressed;
	}

	public override bool GetPause() {
		return InputManager.ActiveDevice.MenuWasPressed;
	}

	public override string GetName(){
		return "Any control button";
	}
}
