namespace JALREVAN.UI;

/// <summary>
/// Typographic role applied to JALREVAN.UI text.
/// </summary>
public enum JalrevanTextVariant
{
    /// <summary>Display XL.</summary>
    DisplayXl,

    /// <summary>Display L.</summary>
    DisplayL,

    /// <summary>Display M.</summary>
    DisplayM,

    /// <summary>Display S.</summary>
    DisplayS,

    /// <summary>Text XL.</summary>
    TextXl,

    /// <summary>Text L.</summary>
    TextL,

    /// <summary>Text M. Default.</summary>
    TextM,

    /// <summary>Text S.</summary>
    TextS,

    /// <summary>Text XS.</summary>
    TextXs
}
