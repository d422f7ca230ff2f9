/*
 * Defines an InControl device profile that turns a desktop keyboard into the second player's
 * layout. Escape feeds Action2, L feeds Action1 and K feeds Action3. The arrow keys drive the left
 * stick's X and Y axes.
 */
using UnityEngine;
using InControl;


public class PlayerCursorKeyboardProfile : UnityInputDeviceProfile
{
	public PlayerCursorKeyboardProfile()
	{
		Name = "Keyboard Player Cursor";
		Meta = "Keyboard for player with cursors - Desktop";

		SupportedPlatforms = new[]
		{
			"Windows",
			"Mac",
			"Linux"
		};

		Sensitivity = 1.0f;
		LowerDeadZone = 0.0f;

		ButtonMappings = new[]
		{
			new InputControlMapping
			{
				// Escape is mapped in both keyboard profiles, so either keyboard device reports
				// Action2 on the same key.
				Handle = "Pause",
				Target = InputControlType.Action2,
				Source = KeyCodeButton( KeyCode.Escape )
			},
			new InputControlMapping
			{
				Handle = "Jump",
				Target = InputControlType.Action1,
				Source = KeyCodeButton( KeyCode.L )
			},
			new InputControlMapping
			{
				Handle = "Fire",
				Target = InputControlType.Action3,
				Source = KeyCodeButton( KeyCode.K )
			},
		};

		AnalogMappings = new[]
		{
			new InputControlMapping
			{
				// Left and Down arrows give -1, Right and Up give +1, since the negative key comes
				// first.
				Handle = "Arrow Keys X",
				Target = InputControlType.LeftStickX,
				Source = KeyCodeAxis( KeyCode.LeftArrow, KeyCode.RightArrow )
			},
			new InputControlMapping
			{
				Handle = "Arrow Keys Y",
				Target = InputControlType.LeftStickY,
				Source = KeyCodeAxis( KeyCode.DownArrow, KeyCode.UpArrow )
			},
		};
	}
}
