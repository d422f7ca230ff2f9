/*
 * Acts as a controller that never produces input: every axis reads 0, every button reads false and
 * no device is exposed. Setup ignores the player number and only marks the type as AI, and
 * InputController appends one shared instance to both players' lists as the last entry.
 */
using UnityEngine;
using UnityEngine.UI;
using InControl;


public class VirtualAIController : VirtualControllerBase  {



	public override void Setup( int playerNumber ){
		ControllerType = VirtualControllerType.AI;
	}


	public override float GetHorizontal(){
		return 0f;
	}

	public override float GetVertical(){
		return 0f;
	}

	public override bool GetJumpDown(){
		return false;
	}

	public override bool GetJump() {
		return false;
	}

	public override bool GetFire() {
		return false;
	}

	public override bool GetFireDown() {
		return false;
	}

	public override bool GetPause() {
		return false;
	}

	public override InputDevice GetDevice()
	{
		return null;
	}

	public override string GetName(){
		return "Dummy controller - AI";
	}

}
