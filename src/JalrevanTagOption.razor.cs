/*
 * Parameters for a tag: required text, a variant, a disabled flag, an OnRemove callback, an extra
 * CSS class, and unmatched attributes captured into one dictionary.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace JALREVAN.UI;

public partial class JalrevanTagOption : ComponentBase
{
    [Parameter]
    public JalrevanTagVariant Variant { get; set; }

    [Parameter, EditorRequired]
    public string Text { get; set; } = "";

    [Parameter]
    public EventCallback OnRemove { get; set; }

    [Parameter]
    public bool Disabled { get; set; }

    [Parameter]
    public string? Class { get; set; }

    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object?>? AdditionalAttributes { get; set; }
}
