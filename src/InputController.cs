/*
 * Builds, for each player, a list of virtual controllers and tracks which one that player
 * currently uses, through a single instance kept across scene loads. Awake creates the lists.
 * Start then fills them in a fixed order: gamepads, then keyboard or touch depending on the device
 * type, then the AI controller. It makes entry 0 of each list that player's active controller.
 * Later calls can swap the active controller by index or by type and record an InControl device
 * per player, while attach and detach events are only logged and forwarded to the two public
 * callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using InControl;
using UnityEngine.SceneManagement;


/// <summary>
/// This class is responsible to setup the available controls and give one device to each player
/// Gamepads are using InControl library
/// </summary>
public class InputController : MonoBehaviour {

	/// <summary>
	/// Read only on handheld devices that are not a microconsole; on desktop the keyboards are
	/// added instead and this flag has no effect.
	/// </summary>
	public bool addTouchControls;


	//singleton
	private static InputController _instance;
	public static InputController Instance
	{
		get { return _instance; }
	}

	public VirtualAnyController AnyGamepad;


	/// <summary>
	/// Invoked after Start subscribes to InputManager's events; the handlers skip the call when
	/// nothing is assigned.
	/// </summary>
	public Action<InputDevice> OnRefreshInputDeviceDetached;
	public Action<InputDevice> OnRefreshInputDeviceAttached;

	// Devices
	public InputDevice keyboardCursorDevice;
	public InputDevice keyboardASDWDevice;

	public InputDevice p1InputDevice;
	public InputDevice p2InputDevice;

	public List<VirtualControllerBase> ControllersP1 { get; private set; }
	public List<VirtualControllerBase> ControllersP2 { get; private set; }

	public VirtualControllerBase ControllerP1{ get; private set; }
	public VirtualControllerBase ControllerP2{ get; private set; }

	
	private void Awake()
	{
		// FindObjectsOfType counts this object too, so a count above one means another instance
		// already exists; the newcomer destroys itself and the first one keeps its lists.
		if( FindObjectsOfType<InputController>().Length > 1 ){
			Destroy( gameObject );
		}
		else{
			_instance = this;
			ControllersP1 = new List<VirtualControllerBase>();
			ControllersP2 = new List<VirtualControllerBase>();
			AnyGamepad = new VirtualAnyController();
			DontDestroyOnLoad( gameObject );
		}
	}


	private void InputManager_OnDeviceDetached( InputDevice device ){
		SDebug.Log("*** Input device detached: " + device.Name);
		if( OnRefreshInputDeviceDetached != null ){
			OnRefreshInputDeviceDetached(device);
		}
	}

	private void InputManager_OnDeviceAttached( InputDevice device ){
		SDebug.Log("*** New input device attached: " + device.Name);
		if( OnRefreshInputDeviceAttached != null ){
			OnRefreshInputDeviceAttached(device);
		}
	}

	
	private void Start ()
	{
		SDebug.Log("*** Device Name: " + SystemInfo.deviceName);
		SDebug.Log("*** Device Model: " + SystemInfo.deviceModel);

		SetupControllers();

		InputManager.OnDeviceAttached += InputManager_OnDeviceAttached;
		InputManager.OnDeviceDetached += InputManager_OnDeviceDetached;
	}


	void SetupControllers()
	{
		AddGamepadsControls();
		if (SystemInfo.deviceType == DeviceType.Desktop) {
			AddKeyboardControls ();
		} else if (SystemInfo.deviceType == DeviceType.Handheld && !PlatformManager.IsMicroconsole() && addTouchControls) {
			SDebug.Log ("Adding Touch controls");
			AddTouchControls ();
		}
		AddAIControls();
        	// Index 0 always exists because AddAIControls appends to both lists. Example: a
        	// desktop with one gamepad gives P1 [gamepad, ASDW keyboard, AI] and P2 [cursor
        	// keyboard, AI], so P1 starts on the gamepad and P2 on the keyboard.
        	ControllerP1 = ControllersP1[0];
		ControllerP2 = ControllersP2[0];
	}


	public VirtualControllerBase GetVirtualController( Player p ){
		if( p == Player.P01 )
			return ControllerP1;
		else if (p == Player.P02 )
			return ControllerP2;
		else
			throw new Exception( "Invalid player: " + p);
	}


	public InputDevice GetController( Player p ){
		if( p == Player.P01 )
			return p1InputDevice;
		else if (p == Player.P02 )
			return p2InputDevice;
		else
			return null;
	}

	/// <summary>
	/// An index outside the list throws ArgumentOutOfRangeException; any player other than P01 or
	/// P02 is ignored.
	/// </summary>
	public void SetController( Player p, int index )
	{
		if( p == Player.P01 )
			ControllerP1 = ControllersP1[index];
		else if (p == Player.P02 )
			ControllerP2 = ControllersP2[index];
	}


	private void AddAIControls(){
		/* Controller AI */
		VirtualControllerBase controllerAI = new VirtualAIController();
		controllerAI.Setup( 0 );
		// The same AI instance is shared by both players' lists.
		ControllersP1.Add( controllerAI );
		ControllersP2.Add( controllerAI );
	}


	private void AddGamepadsControls() {
		for (int i = 0; i < InputManager.Devices.Count; i++) {
			// Device 0 goes to player 1 and device 1 to player 2; a third device stops the loop,
			// so each list gets at most one gamepad.
			if (i > 1) {
				SDebug.Log ("Max 2 gamepads supported");
				break;
			}
			VirtualControllerBase controllerGamepad = new VirtualGamePad ();
			controllerGamepad.Setup (i);
			if (i == 0) {
				ControllersP1.Add (controllerGamepad);
			} else if (i == 1) {
				ControllersP2.Add (controllerGamepad);
			}
			SDebug.Log ("InputController - Adding GamePad: " + controllerGamepad.GetName());
		}
	}


	private void AddTouchControls() {
		// Controller Touch
		VirtualJoystick joystick = new VirtualJoystick();
		joystick.Setup( 0 );
		// One joystick instance serves both players.
		ControllersP1.Add(joystick);
		ControllersP2.Add(joystick);
		SDebug.Log ("InputController - Adding Touch controller: " + joystick.GetName());
	}


	private void AddKeyboardControls(){
		// Keyboards
		VirtualKeyboard keyboardASDW = new VirtualKeyboard();
		VirtualKeyboard keyboardCursor = new VirtualKeyboard();
		keyboardASDW.Setup( 2 );	// Add keyboard controls player 2 first (ASDW)
		keyboardCursor.Setup( 1 );
		// The layout set up with 2 goes to player 1's list and the one set up with 1 to player
		// 2's; their devices are then copied into the public keyboard fields.
		ControllersP1.Add(keyboardASDW);
		ControllersP2.Add(keyboardCursor);
		SDebug.Log ("InputController - Adding Keyboard controller: " + keyboardASDW.GetName());
		SDebug.Log ("InputController - Adding Keyboard controller: " + keyboardCursor.GetName());
		keyboardASDWDevice = keyboardASDW.GetDevice();
		keyboardCursorDevice = keyboardCursor.GetDevice();
	}

	internal void SetControllerType(Player player, VirtualControllerType controllerType) {
		
		if (player == Player.P01) {
			// List.Find returns null when no controller of that type was added, and that null
			// becomes the player's controller.
			ControllerP1 = ControllersP1.Find(e=>e.ControllerType.Equals(controllerType));
			SDebug.Log("Player 1 controller set to: " + ControllerP1);
		} else if (player == Player.P02) {
			ControllerP2 = ControllersP2.Find(e=>e.ControllerType.Equals(controllerType));
			SDebug.Log("Player 2 controller set to: " + ControllerP2);
		}

	}

	public List<VirtualControllerBase> GetPlayerControllers( Player p ){
		if( p == Player.P01 )
			return ControllersP1;
		else if (p == Player.P02 )
			return ControllersP2;
		return null;
	}

	internal bool HasGamepad() {
		// True when either list holds a controller whose ControllerType is Gamepad.
		bool haveP1Gamepad = ControllersP1.Find (e => e.ControllerType.Equals (VirtualControllerType.Gamepad)) != null;
		bool haveP2Gamepad = ControllersP2.Find (e => e.ControllerType.Equals (VirtualControllerType.Gamepad)) != null;
		return haveP1Gamepad || haveP2Gamepad;
	}

	internal bool SetInputDevice(Player p, InputDevice activeDevice)
	{
		// Returns true only for P01 and P02; the given device is stored as is, including null.
		bool result = false;
		if (p == Player.P01) {
			p1InputDevice = activeDevice;
			result = true;
		} else if (p == Player.P02) {
			p2InputDevice = activeDevice;
			result = true;
		} else {
			SDebug.Log ("Can't assign controller to player " + p);
		}	
		return result;
	}
}
