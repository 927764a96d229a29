namespace JALREVAN.UI;

/// <summary>
/// Size of the JALREVAN.UI widget panel surface.
/// </summary>
public enum JalrevanWidgetPanelSize
{
    /// <summary>Menu-sized panel. Default.</summary>
    Menu,

    /// <summary>Sheet-sized panel.</summary>
    Sheet
}
