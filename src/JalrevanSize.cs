namespace JALREVAN.UI;

/// <summary>
/// Size scale for JALREVAN.UI components.
/// </summary>
public enum JalrevanSize
{
    /// <summary>Small size.</summary>
    Small,

    /// <summary>Medium size. Default.</summary>
    Medium,

    /// <summary>Large size.</summary>
    Large
}
