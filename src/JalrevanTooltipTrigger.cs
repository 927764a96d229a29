namespace JALREVAN.UI;

/// <summary>
/// Indicator shown on the JALREVAN.UI tooltip trigger.
/// </summary>
public enum JalrevanTooltipTrigger
{
    /// <summary>Circled "i" icon. Default.</summary>
    Info,

    /// <summary>Circled "?" icon, for help text.</summary>
    Question
}
