/*
 * Renders a table cell that wraps a JalrevanAvatarGroup and adds only the td, the alignment class
 * and the extra classes around it. Items defaults to an empty array rather than null, so the group
 * always receives a list even when the parameter is omitted. Max defaults to 4 here.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

public class JalrevanCellUserGroup : ComponentBase
{

    [Parameter, EditorRequired]
    public IReadOnlyList<JalrevanAvatarItem> Items { get; set; } = Array.Empty<JalrevanAvatarItem>();

    [Parameter] public int Max { get; set; } = 4;

    [Parameter] public string? Label { get; set; }

    [Parameter] public JalrevanAlign Align { get; set; }

    [Parameter] public string? Class { get; set; }

    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "td");
        // Unmatched attributes go first, so the joined class set next overrides any class among
        // them.
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", Css.Join("jalrevan-cell", JalrevanCellCss.Align(Align), Class));

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "jalrevan-cell__conteudo");

        builder.OpenComponent<JalrevanAvatarGroup>(5);
        // Items, Max and Label go through unchanged; overflow beyond Max is handled by
        // JalrevanAvatarGroup.
        builder.AddComponentParameter(6, "Items", Items);
        builder.AddComponentParameter(7, "Max", Max);
        builder.AddComponentParameter(8, "Label", Label);
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
    }
}
