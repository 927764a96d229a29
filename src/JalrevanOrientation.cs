namespace JALREVAN.UI;

/// <summary>
/// Flow axis of an JALREVAN.UI element.
/// </summary>
public enum JalrevanOrientation
{
    /// <summary>Children flow left-to-right. Default.</summary>
    Horizontal,

    /// <summary>Children flow top-to-bottom.</summary>
    Vertical
}
