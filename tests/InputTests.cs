/*
 * Tests InputController, reached through its Instance, by attaching simulated pads to
 * InputManager, choosing a device type and loading a scene. They then read the virtual controllers
 * each player gets. The checks cover the order of a player's controllers: gamepad, keyboard, then
 * AI on a desktop, and touch then AI on a handheld. They also cover switching between controllers,
 * attach and detach events, and the one instance surviving a reload. Finally they check how
 * gamepad, touch, AI and any-gamepad controllers report sticks and buttons. Pad registers a device
 * under one name. LoadInputScene builds a scene whose builder adds just an InputController and
 * runs one frame.
 */
using System;
using System.Collections.Generic;
using InControl;
using UnityEngine;
using Xunit;

public class InputTests : GameTest
{
	static InputController Controller { get { return InputController.Instance; } }

	static UnityInputDevice Pad(string name)
	{
		// Name and Meta are given the same string, so a pad matches the joystick name passed to
		// Host.SetJoysticks.
		UnityInputDevice pad = new UnityInputDevice(new UnityInputDeviceProfile { Name = name, Meta = name });
		InputManager.AttachDevice(pad);
		return pad;
	}

	static void LoadInputScene(bool addTouchControls = false)
	{
		Host.AddScene("Input", () => MatchScene.Add<InputController>("InputController").addTouchControls = addTouchControls);
		Host.Load("Input");
		Host.Step();
	}

	[Fact]
	public void OnADesktopGamepadsComeFirstThenKeyboardsThenTheAI()
	{
		Host.SetJoysticks("Pad0", "Pad1", "Pad2");
		InputDevice pad0 = Pad("Pad0"), pad1 = Pad("Pad1");
		// A third pad is attached but belongs to neither player's list, since only the first two
		// are checked against P01 and P02.
		Pad("Pad2");
		LoadInputScene();

		List<VirtualControllerBase> p1 = Controller.GetPlayerControllers(Player.P01), p2 = Controller.GetPlayerControllers(Player.P02);
		// Each player's list holds three entries: its own pad, then a keyboard, then the AI, whose
		// device is null. P01 gets the ASDW keyboard and P02 the cursor keys.
		Assert.Equal(new[] { pad0, Controller.keyboardASDWDevice, null }, p1.ConvertAll(c => c.GetDevice()));
		Assert.Equal(new[] { pad1, Controller.keyboardCursorDevice, null }, p2.ConvertAll(c => c.GetDevice()));
		Assert.Equal(VirtualControllerType.AI, p1[2].ControllerType);
		Assert.Same(p1[0], Controller.GetVirtualController(Player.P01));
		Assert.Same(p2[0], Controller.GetVirtualController(Player.P02));
		// Player.None is expected to raise a plain Exception, not a more specific type.
		Assert.Throws<Exception>(() => Controller.GetVirtualController(Player.None));
		Assert.True(Controller.HasGamepad());

		Controller.SetController(Player.P01, 1);
		Assert.Same(p1[1], Controller.GetVirtualController(Player.P01));
		Controller.SetControllerType(Player.P02, VirtualControllerType.AI);
		Assert.Same(p2[2], Controller.GetVirtualController(Player.P02));
		// SetController takes an index into the three-entry list, so 3 is out of range.
		Assert.Throws<ArgumentOutOfRangeException>(() => Controller.SetController(Player.P01, 3));

		List<string> refreshed = new List<string>();
		Controller.OnRefreshInputDeviceAttached += d => refreshed.Add("+" + d.Name);
		Controller.OnRefreshInputDeviceDetached += d => refreshed.Add("-" + d.Name);
		InputDevice late = Pad("Late");
		InputManager.DetachDevice(late);
		// Attaching and then detaching a pad must raise the attached event before the detached
		// one, each with the device's name.
		Assert.Equal(new[] { "+Late", "-Late" }, refreshed);

		InputController first = Controller;
		// Reloading the scene must leave one InputController, and Instance must still be the first
		// one.
		Host.Load("Input");
		Host.Step();
		Assert.Single(UnityEngine.Object.FindObjectsOfType<InputController>());
		Assert.Same(first, Controller);
	}

	[Fact]
	public void AGamepadDrivesPlayerOneAndReadsThroughItsVirtualController()
	{
		Host.SetJoysticks("Pad");
		UnityInputDevice pad = Pad("Pad");
		Host.Load("01_GameNormalGoals");
		Host.Run(1.5f);
		VirtualControllerBase c = Controller.GetVirtualController(Player.P01);
		Assert.IsType<VirtualGamePad>(c);
		Assert.Same(pad, P(Player.P01).virtualController);

		pad.SetState(InputControlType.LeftStickX, 0.8f);
		pad.SetState(InputControlType.LeftStickY, -0.6f);
		pad.SetState(InputControlType.Action1, 1f);
		Host.Step();
		Assert.Equal(0.8f, c.GetHorizontal());
		Assert.Equal(-0.6f, c.GetVertical());
		Assert.True(c.GetJump() && c.GetJumpDown());
		Assert.True(c.GetRight() && c.GetDown());
		// Only the third assertion checks a whole cluster. Left and up must both be false for a
		// stick at (0.8, -0.6).
		Assert.False(c.GetRight() || c.GetLeft() || c.GetUp());
		Assert.False(c.GetFire() || c.GetFireDown() || c.GetPause());
		// Holding jump for 0.4 s turns GetJump false while GetJumpDown stays true. In these
		// asserts GetJump marks the first frame of a press and GetJumpDown a held button.
		Host.Run(0.4f);
		Assert.False(c.GetJump());
		Assert.True(c.GetJumpDown());
		Assert.True(P(Player.P01).transform.position.x > -3.5f);

		pad.SetState(InputControlType.Action3, 1f);
		pad.SetState(InputControlType.Action2, 1f);
		pad.SetState(InputControlType.Action4, 1f);
		Host.Step();
		// Action3 reads as fire here, as in the AI test. With Action2 and Action4 also held,
		// GetPause answers true, and the generic query reads Action4 directly.
		Assert.True(c.GetFire() && c.GetFireDown() && c.GetPause());
		Assert.True(c.GetGenericButton(InputControlType.Action4));
	}

	[Fact]
	public void OnAHandheldTheTouchJoystickJoinsBothListsAndReportsItsButtons()
	{
		Host.SetDevice(DeviceType.Handheld, "Phone");
		GameObject zone = Host.Prefab("JoystickZone");
		MatchScene.At("Joystick", 0f, 0f, zone.transform).AddComponent<EasyJoystick>();
		foreach (string button in new[] { "LeftButton", "RightButton", "JumpButton", "FireButton" })
			MatchScene.At(button, 0f, 0f, zone.transform).AddComponent<EasyButton>();
		// The joystick zone is served as a resource holding a joystick and four buttons. The touch
		// set-up needs it; the next test shows it fails without it.
		Host.AddResource("JoystickZone", zone);
		LoadInputScene(true);

		VirtualControllerBase touch = Controller.GetVirtualController(Player.P01);
		// Both players share one touch controller with no device, and the AI follows it in second
		// place.
		Assert.Same(touch, Controller.GetVirtualController(Player.P02));
		Assert.Equal(VirtualControllerType.Touch, touch.ControllerType);
		Assert.Null(touch.GetDevice());
		Assert.Equal(VirtualControllerType.AI, Controller.GetPlayerControllers(Player.P01)[1].ControllerType);

		GameObject.Find("RightButton").GetComponent<EasyButton>().buttonState = EasyButton.ButtonState.Press;
		// A Down state makes GetJump true and GetJumpDown false. A Press state makes GetFireDown
		// true and GetFire false.
		GameObject.Find("JumpButton").GetComponent<EasyButton>().buttonState = EasyButton.ButtonState.Down;
		GameObject.Find("FireButton").GetComponent<EasyButton>().buttonState = EasyButton.ButtonState.Press;
		Assert.Equal(1f, touch.GetHorizontal());
		Assert.True(touch.GetJump() && !touch.GetJumpDown());
		Assert.True(touch.GetFireDown() && !touch.GetFire() && !touch.GetPause());
		GameObject.Find("LeftButton").GetComponent<EasyButton>().buttonState = EasyButton.ButtonState.Press;
		// With right and left both pressed, horizontal reads -1, so left wins.
		Assert.Equal(-1f, touch.GetHorizontal());
	}

	[Fact]
	public void WithoutTheJoystickPrefabTouchSetUpThrows()
	{
		Host.SetDevice(DeviceType.Handheld, "Phone");
		Host.AddScene("Input", () => MatchScene.Add<InputController>("InputController").addTouchControls = true);
		Host.Load("Input");
		// The expected ArgumentException is the type the engine's Instantiate raises for a null
		// object. The error surfaces on the first stepped frame, not during the load.
		Assert.Throws<ArgumentException>(() => Host.Step());
	}

	[Fact]
	public void TheAIAndAnyDeviceControllersAnswerAsTheyAreWritten()
	{
		UnityInputDevice pad = Pad("Pad");
		// A console device leaves P02 on the AI controller, which answers no buttons and zero on
		// both axes.
		Host.SetDevice(DeviceType.Console);
		Host.Load("01_GameNormalGoals");
		Host.Run(1.5f);
		VirtualControllerBase ai = Controller.GetVirtualController(Player.P02);
		Assert.Equal("Dummy controller - AI", ai.GetName());
		Assert.False(ai.GetJump() || ai.GetJumpDown() || ai.GetFire() || ai.GetFireDown() || ai.GetPause());
		Assert.Equal(0f, ai.GetHorizontal() + ai.GetVertical());

		// AnyGamepad reads whichever pad is attached, here the one created at the start of the
		// test.
		VirtualAnyController any = Controller.AnyGamepad;
		pad.SetState(InputControlType.LeftStickX, -1f);
		pad.SetState(InputControlType.Action3, 1f);
		Host.Step();
		Assert.Equal(-1f, any.GetHorizontal());
		Assert.True(any.GetFire() && any.GetFireDown() && !any.GetJump());

		pad.SetState(InputControlType.Menu, 1f);
		Host.Step();
		// On the second frame fire is still held, so only GetFireDown stays true. Menu is expected
		// to pause the game: time scale 0 and the pause canvas shown.
		Assert.True(!any.GetFire() && any.GetFireDown());
		Assert.Equal(0f, Time.timeScale);
		Assert.True(UnityEngine.Object.FindObjectOfType<InGamePauseButton>().pauseCanvas.activeSelf);
	}
}
