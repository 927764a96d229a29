namespace JALREVAN.UI;

/// <summary>
/// Size variant of an JALREVAN.UI stat card.
/// </summary>
public enum JalrevanStatCardSize
{
    /// <summary>Small size.</summary>
    Small,

    /// <summary>Large size. Default.</summary>
    Large,

    /// <summary>Extra large size.</summary>
    XtraLarge
}
