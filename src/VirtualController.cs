/*
 * Picks one input source per local player (a gamepad, a keyboard profile or an on-screen touch
 * joystick) and hides it behind the VirtualControllerBase interface. __VirtualController.Setup
 * checks the player number. SetupPlayer then chooses the source from the connected joystick count
 * and the device type, and calls that source's own Setup with the same number. Every getter
 * afterwards forwards to it. Setup must run before any getter, because the wrapper holds no source
 * until then.
 */
using System;
using UnityEngine;
using InControl;

public class __VirtualController : VirtualControllerBase
{
	VirtualControllerBase controller;

	/// <summary>
	/// Only the first instance constructed sets this; later instances leave it unchanged, so
	/// MasterInstance keeps returning the first one.
	/// </summary>
	private static __VirtualController _instance;

	public __VirtualController()
	{
		if (_instance == null) {
			_instance = this;
		}
	}

	public static __VirtualController MasterInstance
	{
		get { return _instance; }
	}

	public override VirtualControllerType ControllerType
	{
		get { return controller.ControllerType; }
	}

	public override InputDevice GetDevice ()
	{
		return controller.GetDevice ();
	}
	
	public override void Setup(int playerNumber)
	{
		// Only players 1 and 2 are accepted; any other number throws before a source is chosen.
		if (playerNumber < 1 || playerNumber >2)
			throw new Exception("VirtualController - Invalid player number: "+playerNumber);

		SetupPlayer(playerNumber);
	}

	void SetupPlayer(int player)
	{
		// A player whose number is at most the count of joystick names gets a gamepad. For
		// example, with one pad player 1 gets the gamepad and player 2 falls through to keyboard
		// or touch.
		int gamePads = Input.GetJoystickNames().Length;

		if (player <= gamePads)
		{
			controller = new VirtualGamePad();
		}
		else if (SystemInfo.deviceType == DeviceType.Desktop)
		{
			controller = new VirtualKeyboard();
		}
		else if (SystemInfo.deviceType == DeviceType.Handheld)
		{
			// On handheld devices the touch joystick goes to player 1, or to player 2 when exactly
			// one gamepad is present. Any other case only logs a warning and assigns no source.
			if (player == 1 || (player == 2 && gamePads == 1))
			{
				controller = new VirtualJoystick();
			}
			else
			{
				Debug.LogWarning ("Cant add local player " + player + "on mobile!");	
			}
		}
		else throw new Exception("Unsupported device type: " + SystemInfo.deviceType);

		
		if (controller != null)
		{
			// The player number is passed on unchanged, so it becomes the gamepad index for
			// VirtualGamePad and the profile type (1 cursor keys, 2 ASDW) for VirtualKeyboard.
			controller.Setup(player);
			SDebug.Log("VirtualController for player "+player+": "+controller.GetName());
		}
		else
			Debug.LogError("VirtualController not set up! (null controller)");
	}


	public override float GetVertical()
	{
		return controller.GetVertical();
	}
	
	public override float GetHorizontal()
	{
		return controller.GetHorizontal();
	}
	
	public override bool GetJump()
	{
		return controller.GetJump();
	}
	
	public override bool GetJumpDown()
	{
		return controller.GetJumpDown();
	}
	
	public override bool GetFire()
	{
		return controller.GetFire();
	}
	
	public override bool GetFireDown()
	{
		return controller.GetFireDown();
	}

	public override string GetName() { return "Master controller"; }

	public override bool GetPause() { return controller.GetPause(); }
}






/// <summary>
/// Reads one InControl device chosen by index from InputManager.Devices. The WasPressed getters
/// report a press on the current frame, and the IsPressed getters report a held button.
/// </summary>
public class VirtualGamePad : VirtualControllerBase
{
	public int joystickNumber {get; private set;}
	private float lastAxis;
	private bool lastFire;
	private bool lastJump;

	
	public VirtualGamePad()
	{
	}

	private UnityInputDevice device;

	public override void Setup(int joyNumber)
	{
		ControllerType = VirtualControllerType.Gamepad;
		int joyNumbers = Input.GetJoystickNames().Length;

		// Accepts indexes from 0 up to and including the joystick count, and stores the chosen
		// index as both joystickNumber and id.
		if (joyNumber < 0 ||  joyNumber > joyNumbers)
			throw new Exception("Invalid gamepad or no enough gamepads. Requested "+joyNumber+", available "+joyNumbers);

		joystickNumber = joyNumber;
		id = joystickNumber;

		SetDevice(InputManager.Devices[joyNumber]);

		SDebug.Log ("Setup Virtual gamepad: " + GetDevice ().Name); 
	}

	public void SetDevice(InputDevice d)
	{
		// The cast requires a UnityInputDevice; any other InputDevice type makes it throw
		// InvalidCastException.
		device = (UnityInputDevice) d;
	}

	public override InputDevice GetDevice ()
	{
		return device;
	}

	public override float GetHorizontal()
	{
		return device.LeftStickX.Value;
	}

	public override float GetVertical()
	{
		return device.LeftStickY.Value;
	}
	
	public override bool GetJump()
	{
		return device.Action1.WasPressed;
	}
	
	public override bool GetJumpDown()
	{
		return device.Action1.IsPressed;
	}
	
	public override bool GetFire()
	{
		return device.Action3.WasPressed;
	}
	
	public override bool GetFireDown()
	{
		return device.Action3.IsPressed;
	}

	public override bool GetPause()
	{
		return device.Action2.WasPressed;
	}

	public override string GetName() { return "Gamepad controller: "+device.Meta; }

}



/// <summary>
/// Has no InputDevice, so GetDevice returns null and the base GetGenericButton reports false for
/// it; pause is likewise always false.
/// </summary>
public class VirtualJoystick : VirtualControllerBase
{
	public bool IsVisible {get; private set;}
	UnityEngine.GameObject joystickZone;
	EasyJoystick joystick;
	EasyButton leftButton, rightButton;
	EasyButton jumpButton;
	EasyButton fireButton;
	
	
	public VirtualJoystick()
	{
	}

	private void InstantiateJoystick()
	{
		// The JoystickZone prefab is loaded from Resources and instantiated once per instance. The
		// controls are then found by name across the scene with GameObject.Find.
		if (joystickZone == null)
			joystickZone = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(Resources.Load("JoystickZone"));

		if (joystickZone == null)
			throw new Exception("Couldn't load JoystickZone resource!");

		joystick = UnityEngine.GameObject.Find("Joystick").GetComponent<EasyJoystick>();
		leftButton = UnityEngine.GameObject.Find("LeftButton").GetComponent<EasyButton>();
		rightButton = UnityEngine.GameObject.Find("RightButton").GetComponent<EasyButton>();
		jumpButton = UnityEngine.GameObject.Find("JumpButton").GetComponent<EasyButton>();
		fireButton = UnityEngine.GameObject.Find("FireButton").GetComponent<EasyButton>();
		
		if (joystick == null || jumpButton == null || fireButton == null)
			throw new Exception("Couldn't find virtual joystick elements");
	}
	
	public override void Setup(int playerNumber)
	{
		InstantiateJoystick();
		ControllerType = VirtualControllerType.Touch;
	}

	public override InputDevice GetDevice() { return null; }


	public override float GetHorizontal()
	{
		// Left takes priority: with both buttons held the result is -1, and with neither it is 0.
		if (leftButton.buttonState == EasyButton.ButtonState.Press)
			return -1;
		else if (rightButton.buttonState == EasyButton.ButtonState.Press)
			return 1;
		else
			return 0;
	}

	public override float GetVertical()
	{
		return 0;//not used
	}
	
	public override bool GetJump()
	{
		// Jump and fire compare against ButtonState.Down for the press event and ButtonState.Press
		// for the held state.
		return jumpButton.buttonState == EasyButton.ButtonState.Down;
	}
	
	public override bool GetJumpDown()
	{
		return jumpButton.buttonState == EasyButton.ButtonState.Press;
	}
	
	public override bool GetFire()
	{
		return fireButton.buttonState == EasyButton.ButtonState.Down;
	}
	
	public override bool GetFireDown()
	{
		return fireButton.buttonState == EasyButton.ButtonState.Press;
	}

	public override bool GetPause()
	{
		return false;
	}

	public override string GetName() { return "On screen joystick"; }
	
	
	/// <summary>
	/// Show and Hide switch the instantiated zone and the main camera's ShowHideCamera together and
	/// record the result in IsVisible; both need Setup to have run first.
	/// </summary>
	public void Show()
	{
		joystickZone.SetActive(true);
		Camera.main.GetComponent<ShowHideCamera>().Show();
		IsVisible = true;
	}

	public void Hide()
	{
		joystickZone.SetActive(false);
		Camera.main.GetComponent<ShowHideCamera>().Hide();
		IsVisible = false;
	}
}




public class VirtualKeyboard : VirtualControllerBase
{
	public int keyboardType {get; private set;}
	private InputDevice controller;

	public VirtualKeyboard()
	{
	}

	public override void Setup(int kType)
	{
		keyboardType = kType;
		// id is zero-based, so keyboard type 1 gets id 0 and type 2 gets id 1.
		id = kType-1;
		ControllerType = VirtualControllerType.Keyboard;

		switch(kType)
		{
		case 1: controller = new UnityInputDevice(new PlayerCursorKeyboardProfile()); break;
		case 2: controller = new UnityInputDevice(new PlayerASDWKeyboardProfile()); break;
		default:
			throw new Exception("Invalid VirtualKeyboard type: "+kType);
		}
		// Registers the newly created device with InputManager; only types 1 and 2 reach this
		// line.
		InputManager.AttachDevice(controller);
	}

	public override InputDevice GetDevice ()
	{
		return controller;
	}

	public override float GetHorizontal()
	{
		return controller.Direction.X;
	}
	
	public override float GetVertical()
	{
		return controller.Direction.Y;
	}

	public override bool GetJump()
	{
		return controller.Action1.WasPressed;
	}
	
	public override bool GetJumpDown()
	{
		return controller.Action1.IsPressed;
	}

	public override bool GetFire()
	{
		return controller.Action3.WasPressed;
	}
	
	public override bool GetFireDown()
	{
		return controller.Action3.IsPressed;
	}

	public override bool GetPause()
	{
		return controller.Action2.WasPressed;
	}

	public override string GetName() { return "Keyboard profile type "+controller.Meta; }
}
