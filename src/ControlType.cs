/// <summary>
/// The input controls: one direction and four action buttons.
/// </summary>
public enum ControlType { Direction, Action1, Action2, Action3, Action4 }
