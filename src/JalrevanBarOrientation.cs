namespace JALREVAN.UI;

/// <summary>
/// Defines the possible orientations for a bar component.
/// </summary>
public enum JalrevanBarOrientation
{
    /// <summary>
    /// The default orientation.
    /// </summary>
    Vertical = 0,

    /// <summary>
    /// Horizontal orientation.
    /// </summary>
    Horizontal = 1,

    /// <summary>
    /// Upside-down orientation.
    /// </summary>
    UpsideDown = 2,
}
