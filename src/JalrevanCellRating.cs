/*
 * Renders a table cell that wraps a JalrevanRating in compact display mode, so callers set only
 * the value, maximum, accessible label, alignment and extra classes. The td carries any unmatched
 * attributes, then a class joined from the base cell class, the alignment class and Class.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

/// <summary>
/// Table cell showing a compact, read-only rating; the value and maximum pass straight through to
/// JalrevanRating without clamping here.
/// </summary>
public class JalrevanCellRating : ComponentBase
{

    [Parameter, EditorRequired] public double Value { get; set; }

    [Parameter] public int Max { get; set; } = 5;

    [Parameter] public string? AriaLabel { get; set; }

    [Parameter] public JalrevanAlign Align { get; set; }

    [Parameter] public string? Class { get; set; }

    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "td");
        // Unmatched attributes are added before class, so any class among them is replaced by the
        // joined class set on the next line.
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", Css.Join("jalrevan-cell", JalrevanCellCss.Align(Align), Class));

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "jalrevan-cell__conteudo");

        builder.OpenComponent<JalrevanRating>(5);
        builder.AddComponentParameter(6, "Value", Value);
        builder.AddComponentParameter(7, "Max", Max);
        // Display is fixed to Compact, and callers cannot change it through this cell.
        builder.AddComponentParameter(8, "Display", JalrevanRatingDisplay.Compact);
        builder.AddComponentParameter(9, "AriaLabel", AriaLabel);
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
    }
}
