namespace JALREVAN.UI;

/// <summary>
/// Direction to open the JALREVAN.UI popup relative to its trigger.
/// </summary>
public enum JalrevanPlacement
{
    /// <summary>Popup appears above the trigger.</summary>
    Top,

    /// <summary>Popup appears below the trigger. Default.</summary>
    Bottom,

    /// <summary>Popup appears on the left of the trigger.</summary>
    Left,

    /// <summary>Popup appears on the right of the trigger.</summary>
    Right
}
