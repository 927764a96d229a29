namespace JALREVAN.UI;

/// <summary>
/// Inner vertical layout of an JALREVAN.UI list item.
/// </summary>
public enum JalrevanListItemLayout
{
    /// <summary>Two stacked rows. Default.</summary>
    TwoColumn,

    /// <summary>Single centered row.</summary>
    OneColumn
}
