/// <summary>
/// Five platform values; Desktop is first, so it is the default.
/// </summary>
public enum Platform { Desktop, Keyboard, OUYA, GameStick, FireTV }
