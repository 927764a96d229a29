namespace JALREVAN.UI;

/// <summary>
/// Visual variant for JALREVAN.UI tags.
/// </summary>
public enum JalrevanTagVariant
{
    /// <summary>Soft tint (light bg + dark fg). Default for standalone tags.</summary>
    Soft,

    /// <summary>Solid color (colored bg + light fg). Default inside a tag group.</summary>
    Solid
}
