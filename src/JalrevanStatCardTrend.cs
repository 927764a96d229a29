namespace JALREVAN.UI;

/// <summary>
/// Trend direction of an JALREVAN.UI stat card.
/// </summary>
public enum JalrevanStatCardTrend
{
    /// <summary>No trend indicator. Default.</summary>
    None,

    /// <summary>Upward trend.</summary>
    Up,

    /// <summary>Downward trend.</summary>
    Down
}
