/// <summary>
/// Kick strengths, chosen by Punch's normal and super punch methods.
/// </summary>
public enum KickMode { NORMAL, SUPER }
