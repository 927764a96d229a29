/*
 * Renders a table cell with a user's avatar beside the name and an optional supporting line. Name
 * is used twice: it is passed to JalrevanAvatar and also shown as the title text, so the cell
 * shows the name whether or not Src is set. Src may be null, and JalrevanAvatar decides what to
 * show in that case.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

public class JalrevanCellUser : ComponentBase
{

    [Parameter, EditorRequired] public string Name { get; set; } = string.Empty;

    [Parameter] public string? Src { get; set; }

    /// <summary>Texto de apoio, renderizado em linha própria, abaixo do texto.</summary>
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

        builder.OpenComponent<JalrevanAvatar>(5);
        builder.AddComponentParameter(6, "Src", Src);
        builder.AddComponentParameter(7, "Name", Name);
        // "style" is passed as a component parameter, so JalrevanAvatar must accept it, for
        // example by capturing unmatched attributes, or rendering fails.
        builder.AddComponentParameter(8, "Size", JalrevanSize.Large);
        // The inline size pins the avatar to 40 pixels, matching the image cell, whatever
        // JalrevanSize.Large gives.
        builder.AddComponentParameter(9, "style", "width:40px;height:40px");
        builder.CloseComponent();

        builder.AddMarkupContent(10, "\n        ");

        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", Css.Join("jalrevan-cell__texto", Highlight ? "jalrevan-cell__texto--destaque" : null));

        builder.OpenElement(13, "span");
        builder.AddAttribute(14, "class", "jalrevan-cell__titulo");
        // The title comes from Name rather than a separate text parameter, so an empty Name leaves
        // the title empty.
        builder.AddContent(15, Name);
        builder.CloseElement();

        // A null, empty or whitespace-only Supporting leaves out the second span.
        if (!string.IsNullOrWhiteSpace(Supporting))
        {
            builder.OpenElement(16, "span");
            builder.AddAttribute(17, "class", "jalrevan-cell__apoio");
            builder.AddContent(18, Supporting);
            builder.CloseElement();
        }

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }
}
