namespace JALREVAN.UI;

/// <summary>
/// Visual variant of an JALREVAN.UI sidebar.
/// </summary>
public enum JalrevanSidebarVariant
{
    /// <summary>White surface with light-tinted icon backgrounds. Default.</summary>
    White,

    /// <summary>Accent-colored surface with white icon backgrounds.</summary>
    Colored
}
