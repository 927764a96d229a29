namespace JALREVAN.UI;

/// <summary>
/// Visual variant for JALREVAN.UI tabs.
/// </summary>
public enum JalrevanTabsVariant
{
    /// <summary>Segmented button group.</summary>
    Button,

    /// <summary>Regular tabs (no border). Default.</summary>
    Regular,

    /// <summary>Page tabs with top border accent.</summary>
    Page
}
