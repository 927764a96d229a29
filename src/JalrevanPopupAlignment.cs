namespace JALREVAN.UI;

/// <summary>
/// Alignment of the JALREVAN.UI popup along the perpendicular axis of its trigger.
/// </summary>
public enum JalrevanPopupAlignment
{
    /// <summary>Aligned to the start of the trigger.</summary>
    Start,

    /// <summary>Aligned to the end of the trigger.</summary>
    End,

    /// <summary>Popup width matches the trigger width. Default.</summary>
    Stretch
}
