namespace JALREVAN.UI;

/// <summary>
/// Type of marker rendered as a pseudo-element inside an JALREVAN.UI element (like JalrevanListItem).
/// </summary>
public enum JalrevanMarkerType
{
    /// <summary>Starred marker (accent). Default.</summary>
    Favorite,

    /// <summary>Bookmarked marker (info).</summary>
    Bookmark
}
