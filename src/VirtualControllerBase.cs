/*
 * Declares the controller interface every input source implements, and adds edge-triggered
 * directional queries built on each source's analog axes plus a generic button query on its
 * InControl device.
 */
using UnityEngine;
using UnityEngine.UI;
using InControl;

public abstract class VirtualControllerBase
{
	public int id = -1;

	public virtual VirtualControllerType ControllerType
	{
		get;
		set;
	}

	public abstract void Setup(int playerNumber);

	public abstract float GetHorizontal();
	public abstract float GetVertical();
	public abstract bool GetJump();
	public abstract bool GetJumpDown();
	public abstract bool GetFire();
	public abstract bool GetFireDown();
	public abstract bool GetPause();
	public abstract string GetName();
	public abstract InputDevice GetDevice ();
	
	private float lastUp  = 0;
	private float lastDown  = 0;
	private float lastLeft  = 0;
	private float lastRight  = 0;
	
	/// <summary>
	/// Snaps the axis to expected when it passes 0.5 in that direction, otherwise to 0. It returns
	/// true only when the previous snapped value was 0, so a horizontal of -0.8 on two calls makes
	/// GetLeft true and then false.
	/// </summary>
	private bool ExpectedValue (float axis, float expected, ref float lastValue)
	{
		bool value = false;
		float realValue = axis;
		
		if (Mathf.Abs (realValue) > 0.5f && Mathf.Sign (realValue) == expected)
			realValue = expected;
		else
			realValue = 0;
		
		// Each direction keeps its own last value and updates it only when queried. A direction
		// not polled while the axis is released stays at its old value and will not report a new
		// press.
		if (lastValue == 0 && realValue == expected)
			value = true;
		
		lastValue = realValue;
		return value;
	}

	public bool GetLeft() {
		return ExpectedValue(GetHorizontal(), -1, ref lastLeft);
	}

	public bool GetRight() {
		return ExpectedValue(GetHorizontal(), 1, ref lastRight);
	}

	public bool GetUp() {
		return ExpectedValue(GetVertical(), 1, ref lastUp);
	}

	public bool GetDown() {
		return ExpectedValue(GetVertical(), -1, ref lastDown);
	}

	public virtual bool GetGenericButton(InputControlType control) {
		if (GetDevice () != null)
			return GetDevice ().GetControl (control).WasPressed;
		else
			return false;
	}
}
