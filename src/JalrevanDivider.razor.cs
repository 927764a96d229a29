/*
 * Parameters for a divider: an orientation, an extra CSS class, and unmatched attributes captured
 * into one dictionary.
 */
using Microsoft.AspNetCore.Components;

namespace JALREVAN.UI;

public partial class JalrevanDivider : ComponentBase
{
    [Parameter]
    public JalrevanOrientation Orientation { get; set; }

    [Parameter]
    public string? Class { get; set; }

    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object?>? AdditionalAttributes { get; set; }
}
