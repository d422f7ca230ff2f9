/*
 * Defines an InControl device profile that turns a desktop keyboard into one player's controller.
 * Escape feeds Action2, Q feeds Action1 and A feeds Action3. The S/F and D/E key pairs drive the
 * left stick's X and Y axes.
 */
using UnityEngine;
using InControl;


public class PlayerASDWKeyboardProfile : UnityInputDeviceProfile
{
	public PlayerASDWKeyboardProfile()
	{
		Name = "Keyboard Player ASDW";
		Meta = "Keyboard for player with ASDW - Desktop";

		SupportedPlatforms = new[]
		{
			"Windows",
			"Mac",
			"Linux"
		};

		// With sensitivity 1 and no lower dead zone, key axes are neither scaled nor trimmed.
		Sensitivity = 1.0f;
		LowerDeadZone = 0.0f;

		ButtonMappings = new[]
		{
			new InputControlMapping
			{
				Handle = "Pause",
				Target = InputControlType.Action2,
				Source = KeyCodeButton( KeyCode.Escape )
			},
			new InputControlMapping
			{
				Handle = "Jump",
				Target = InputControlType.Action1,
				Source = KeyCodeButton( KeyCode.Q )
			},
			new InputControlMapping
			{
				Handle = "Fire",
				Target = InputControlType.Action3,
				Source = KeyCodeButton( KeyCode.A )
			},
		};



		AnalogMappings = new[]
		{
			new InputControlMapping
			{
				// KeyCodeAxis takes the negative key first, so S and D push toward -1 and F and E
				// toward +1.
				Handle = "Arrow Keys X",
				Target = InputControlType.LeftStickX,
				Source = KeyCodeAxis( KeyCode.S, KeyCode.F )
			},
			new InputControlMapping
			{
				Handle = "Arrow Keys Y",
				Target = InputControlType.LeftStickY,
				Source = KeyCodeAxis( KeyCode.D, KeyCode.E )
			},
		};
	}
}
