namespace JALREVAN.UI;

/// <summary>
/// Content layout of an JALREVAN.UI progress row's label area.
/// </summary>
public enum JalrevanProgressLabelVariant
{
    /// <summary>Single label, 50% width. Default.</summary>
    Label,

    /// <summary>Percentage above, value amounts below.</summary>
    Amount
}
