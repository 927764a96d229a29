namespace JALREVAN.UI;

/// <summary>
/// Lower adornment of an JALREVAN.UI stat card.
/// </summary>
public enum JalrevanStatCardVisual
{
    /// <summary>No lower adornment. Default.</summary>
    None,

    /// <summary>Solid accent bar whose width tracks the percentage.</summary>
    Progress,

    /// <summary>Bitmap image slot with an obstructing illustration.</summary>
    Image
}
