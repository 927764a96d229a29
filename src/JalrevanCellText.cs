/*
 * Renders the default text cell: a title taken from ChildContent when it is given, otherwise from
 * Text, with an optional supporting line below. JalrevanColumn falls back to this cell when a
 * column has no template, passing Text, Align and Highlight.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

public class JalrevanCellText : ComponentBase
{

    [Parameter] public string? Text { get; set; }

    [Parameter] public RenderFragment? ChildContent { get; set; }

    /// <summary>Texto de apoio, renderizado em linha própria, abaixo do texto.</summary>
    [Parameter] public string? Supporting { get; set; }

    [Parameter] public bool Highlight { get; set; }

    [Parameter] public JalrevanAlign Align { get; set; }

    [Parameter] public string? Class { get; set; }

    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    /// <summary>
    /// Recomputed from Align on each access and used only for the td class.
    /// </summary>
    private string AlinhamentoCss => JalrevanCellCss.Align(Align);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "td");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", Css.Join("jalrevan-cell", AlinhamentoCss, Class));

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "jalrevan-cell__conteudo");

        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", Css.Join("jalrevan-cell__texto", Highlight ? "jalrevan-cell__texto--destaque" : null));

        builder.OpenElement(7, "span");
        builder.AddAttribute(8, "class", "jalrevan-cell__titulo");
        // ChildContent takes precedence over Text. When both are set, Text is ignored, and when
        // neither is set the title span renders empty.
        builder.AddContent(9, ChildContent is null ? Text : null);
        builder.AddContent(10, ChildContent);
        builder.CloseElement();

        // A whitespace-only Supporting counts as absent, so no empty second line appears.
        if (!string.IsNullOrWhiteSpace(Supporting))
        {
            builder.OpenElement(11, "span");
            builder.AddAttribute(12, "class", "jalrevan-cell__apoio");
            builder.AddContent(13, Supporting);
            builder.CloseElement();
        }

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }
}
