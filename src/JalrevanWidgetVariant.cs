namespace JALREVAN.UI;

/// <summary>
/// Visual variant of an JALREVAN.UI widget shortcut.
/// </summary>
public enum JalrevanWidgetVariant
{
    /// <summary>Icon button. Default.</summary>
    Icon,

    /// <summary>Widget card.</summary>
    Card
}
