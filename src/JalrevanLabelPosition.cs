namespace JALREVAN.UI;

/// <summary>
/// Position of the remove button inside an JALREVAN.UI label.
/// </summary>
public enum JalrevanLabelPosition
{
    /// <summary>Remove button rendered after the label title. Default.</summary>
    End,

    /// <summary>Remove button rendered before the label title.</summary>
    Start
}
