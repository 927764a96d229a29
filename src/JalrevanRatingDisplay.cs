namespace JALREVAN.UI;

/// <summary>
/// Visual representation of an JALREVAN.UI rating.
/// </summary>
public enum JalrevanRatingDisplay
{
    /// <summary>Decimal number badge. Default.</summary>
    Compact,

    /// <summary>Five stars.</summary>
    Stars
}
