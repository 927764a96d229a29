namespace JALREVAN.UI;

/// <summary>
/// Thematic color of JALREVAN.UI text, consumed through JALREVAN design tokens.
/// </summary>
public enum JalrevanTextColor
{
    /// <summary>Primary text color. Default.</summary>
    Default,

    /// <summary>Muted text color.</summary>
    Secondary,

    /// <summary>Brand accent color.</summary>
    Accent,

    /// <summary>Success color.</summary>
    Success,

    /// <summary>Danger color.</summary>
    Danger,

    /// <summary>Warning color.</summary>
    Warning,

    /// <summary>Inverse text color.</summary>
    Inverse
}
