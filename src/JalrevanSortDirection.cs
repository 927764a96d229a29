namespace JALREVAN.UI;

/// <summary>
/// Sort direction state of an JALREVAN.UI table column.
/// </summary>
public enum JalrevanSortDirection
{
    /// <summary>Column is not sorted.</summary>
    None,

    /// <summary>Ascending order.</summary>
    Ascending,

    /// <summary>Descending order.</summary>
    Descending
}
