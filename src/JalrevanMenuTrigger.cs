namespace JALREVAN.UI;

/// <summary>
/// Visual appearance of an JALREVAN.UI menu's default trigger.
/// </summary>
public enum JalrevanMenuTrigger
{
    /// <summary>Button with label and arrow. Default.</summary>
    Button,

    /// <summary>Icon button with tooltip, used under the sidebar.</summary>
    Icon
}
