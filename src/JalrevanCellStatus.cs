/*
 * Renders a table cell with a status marker, a dot followed by the text, inside a span whose
 * colour class comes from JalrevanColorCss.Class. Color defaults to Neutral, and alignment and
 * extra classes are applied to the td as in the other cells.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

public class JalrevanCellStatus : ComponentBase
{
    /// <summary>
    /// Colours accepted by this cell; JalrevanColorCss.Class receives this list and the component
    /// name for Color.
    /// </summary>
    private static readonly JalrevanColor[] Cores =
    {
        JalrevanColor.Accent, JalrevanColor.Neutral, JalrevanColor.Success,
        JalrevanColor.Danger, JalrevanColor.Warning, JalrevanColor.Info
    };

    [Parameter] public string? Text { get; set; }

    [Parameter] public bool Highlight { get; set; }

    [Parameter] public JalrevanColor Color { get; set; } = JalrevanColor.Neutral;

    [Parameter] public JalrevanAlign Align { get; set; }

    [Parameter] public string? Class { get; set; }

    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "td");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", Css.Join("jalrevan-cell", JalrevanCellCss.Align(Align), Class));

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "jalrevan-cell__conteudo");

        builder.OpenElement(5, "span");
        // JalrevanColorCss.Class decides how a Color outside Cores is handled; this cell does not
        // check it.
        builder.AddAttribute(6, "class", Css.Join("jalrevan-cell__estado", JalrevanColorCss.Class(Color, nameof(JalrevanCellStatus), Cores)));
        // The dot is fixed markup marked aria-hidden, so assistive technology reads only the text.
        // The trailing newline and spaces add a whitespace text node between the dot and the text.
        builder.AddMarkupContent(7, "<span class=\"jalrevan-cell__bolinha\" aria-hidden=\"true\"></span>\n            ");

        builder.OpenElement(8, "span");
        // Unlike the other cells, Highlight puts the modifier class on the title span itself
        // rather than on a wrapping text block.
        builder.AddAttribute(9, "class", Highlight ? "jalrevan-cell__titulo jalrevan-cell__texto--destaque" : "jalrevan-cell__titulo");
        builder.AddContent(10, Text);
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }
}
