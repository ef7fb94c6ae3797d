/// <summary>
/// Set together with the sprite by UIButtonDot.Refresh.
/// </summary>
public enum UIButtonDotMode { Stronger, Using, Get }
