namespace JALREVAN.UI;

/// <summary>
/// Visual representation of the color scale inside an JALREVAN.UI legend.
/// </summary>
public enum JalrevanLegendRamp
{
    /// <summary>Circular conic-gradient ramp. Default representation.</summary>
    Radial,

    /// <summary>Horizontal gradient bar.</summary>
    Bar,

    /// <summary>SVG curve with tick marks.</summary>
    Line,

    /// <summary>Semicircular arc-gradient gauge with a center value.</summary>
    Meter,

    /// <summary>Dashboard diverging progress bar with a typical-value marker.</summary>
    Diverging
}
