namespace JALREVAN.UI;

/// <summary>
/// Trend direction of an JALREVAN.UI rating.
/// </summary>
public enum JalrevanTrend
{
    /// <summary>No trend indicator. Default.</summary>
    None,

    /// <summary>Upward trend.</summary>
    Up,

    /// <summary>Downward trend.</summary>
    Down
}
