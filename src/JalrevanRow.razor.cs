/*
 * Renders a table row around ChildContent, adding the selected modifier class when Selected is
 * true. aria-selected is written only for selectable rows: with Selectable false the value is null
 * and Blazor omits the attribute, whatever Selected holds.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

public class JalrevanRow : ComponentBase
{
    [Parameter] public RenderFragment? ChildContent { get; set; }
    [Parameter] public bool Selectable { get; set; }
    [Parameter] public bool Selected { get; set; }
    [Parameter] public string? Class { get; set; }
    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "tr");
        // Splatted first, so the class written below overrides a class passed among them.
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class",
            Css.Join("jalrevan-row", Selected ? "jalrevan-row--escolhida" : null, Class));
        builder.AddAttribute(3, "aria-selected",
            Selectable ? (Selected ? "true" : "false") : null);
        builder.AddContent(4, ChildContent);
        builder.CloseElement();
    }
}
