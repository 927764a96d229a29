/*
 * Renders a table cell with a lazily loaded 40 by 40 image beside a title and an optional
 * supporting line. Src and Alt go to the img as given. Text becomes the title, and Highlight adds
 * a modifier class to the text block. The td gets the unmatched attributes first and the joined
 * class after them, so the joined class wins over any class passed among them.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

public class JalrevanCellSquareImage : ComponentBase
{

    [Parameter, EditorRequired] public string Src { get; set; } = string.Empty;

    [Parameter] public string Alt { get; set; } = string.Empty;

    [Parameter] public string? Text { get; set; }

    /// <summary>Apoio em linha própria, abaixo do texto.</summary>
    [Parameter] public string? Supporting { get; set; }

    [Parameter] public bool Highlight { get; set; }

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

        builder.OpenElement(5, "img");
        builder.AddAttribute(6, "class", "jalrevan-cell__imagem");
        builder.AddAttribute(7, "src", Src);
        builder.AddAttribute(8, "alt", Alt);
        // Width and height are fixed attributes independent of the image file. Src is not checked,
        // so an empty string still renders an img element.
        builder.AddAttribute(9, "width", "40");
        builder.AddAttribute(10, "height", "40");
        builder.AddAttribute(11, "loading", "lazy");
        builder.CloseElement();

        builder.AddMarkupContent(12, "\n        ");

        builder.OpenElement(13, "div");
        // When Highlight is false, null is passed as the modifier class.
        builder.AddAttribute(14, "class", Css.Join("jalrevan-cell__texto", Highlight ? "jalrevan-cell__texto--destaque" : null));

        builder.OpenElement(15, "span");
        builder.AddAttribute(16, "class", "jalrevan-cell__titulo");
        builder.AddContent(17, Text);
        builder.CloseElement();

        // A null, empty or whitespace-only Supporting renders no second span at all, rather than
        // an empty one.
        if (!string.IsNullOrWhiteSpace(Supporting))
        {
            builder.OpenElement(18, "span");
            builder.AddAttribute(19, "class", "jalrevan-cell__apoio");
            builder.AddContent(20, Supporting);
            builder.CloseElement();
        }

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }
}
