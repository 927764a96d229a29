namespace JALREVAN.UI;

/// <summary>
/// JALREVAN.UI standardized icon families, used in JALREVAN declarative icon calls.
/// </summary>
public enum JalrevanIconStyle
{
    /// <summary>Bold family, 24px size.</summary>
    Bold,

    /// <summary>Bold Duotone family, 24px size.</summary>
    BoldDuotone,

    /// <summary>Broken family, 24px size.</summary>
    Broken,

    /// <summary>Linear family, 24px size. The default JALREVAN icon family.</summary>
    Linear
}
