/// <summary>
/// None is the default and means no player, as in lastTouched.
/// </summary>
public enum Player { None, P01, P02 }
