/// <summary>
/// How a player is driven: gamepad, keyboard, touch or AI.
/// </summary>
public enum VirtualControllerType { Gamepad, Keyboard, Touch, AI }
