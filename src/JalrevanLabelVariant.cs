namespace JALREVAN.UI;

/// <summary>
/// Visual variant for JALREVAN.UI labels.
/// </summary>
public enum JalrevanLabelVariant
{
    /// <summary>Soft tint (light bg + dark fg). Default.</summary>
    Soft,

    /// <summary>Solid color (colored bg + light fg).</summary>
    Solid
}
