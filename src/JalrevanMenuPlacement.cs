namespace JALREVAN.UI;

/// <summary>
/// Preferred position for an JALREVAN menu panel, without viewport flipping.
/// </summary>
public enum JalrevanMenuPlacement
{
    /// <summary>Below the trigger, aligned to its end. Default.</summary>
    BottomEnd,

    /// <summary>Below the trigger, aligned to its start.</summary>
    BottomStart,

    /// <summary>Below the trigger, centered.</summary>
    BottomCenter,

    /// <summary>Above the trigger, aligned to its end.</summary>
    TopEnd,

    /// <summary>Above the trigger, aligned to its start.</summary>
    TopStart
}
