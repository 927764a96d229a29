namespace JALREVAN.UI;

/// <summary>
/// Color scheme a design token stylesheet targets.
/// </summary>
public enum JalrevanSurface
{
    /// <summary>Light color scheme. Default.</summary>
    Light,

    /// <summary>Dark color scheme.</summary>
    Dark
}
