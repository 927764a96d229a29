namespace JALREVAN.UI;

/// <summary>
/// Right-side adornment of an JALREVAN.UI stat card.
/// </summary>
public enum JalrevanStatCardAdornment
{
    /// <summary>No right-side adornment. Default.</summary>
    None,

    /// <summary>Icon in a rounded light-tinted square background.</summary>
    Icon,

    /// <summary>Trend badge (up or down percentage).</summary>
    Badge
}
