/*
 * Renders one list entry as an li, built by hand through RenderTreeBuilder. The regions come in
 * this order: an optional adornment, a text block with title and subtitle, an optional values
 * block with a trend marker, and an optional actions area. Each optional region appears only when
 * its parameter is set or non-blank. TemValores decides whether the values block exists, and
 * RootClass builds the root classes. Sequence numbers are fixed per source position, so Blazor's
 * diff can match elements between renders.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

public class JalrevanListItem : ComponentBase
{
    [Parameter] public JalrevanListItemLayout Layout { get; set; }
    /// <summary>
    /// EditorRequired only drives tooling warnings; nothing here checks Title at runtime, so an
    /// unset Title reaches AddContent as null.
    /// </summary>
    [Parameter, EditorRequired] public string Title { get; set; } = null!;
    [Parameter] public string? Subtitle { get; set; }
    [Parameter] public RenderFragment? SubtitleContent { get; set; }
    [Parameter] public RenderFragment? Adornment { get; set; }
    [Parameter] public string? Value { get; set; }
    [Parameter] public JalrevanTrend Trend { get; set; }
    [Parameter] public string? TrendLabel { get; set; }
    [Parameter] public string? ValueSubtitle { get; set; }
    [Parameter] public RenderFragment? Actions { get; set; }
    [Parameter] public string? Class { get; set; }
    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    /// <summary>
    /// True when at least one of the three values-block parts will render. Whitespace-only strings
    /// count as absent, so Value "  " with Trend None and no ValueSubtitle gives false and the
    /// whole valores div is skipped.
    /// </summary>
    private bool TemValores =>
        !string.IsNullOrWhiteSpace(Value)
        || !string.IsNullOrWhiteSpace(ValueSubtitle)
        || Trend != JalrevanTrend.None;

    /// <summary>
    /// Only OneColumn selects the one-column modifier; every other Layout value falls through to
    /// the two-column modifier. The caller's Class is joined last.
    /// </summary>
    private string RootClass =>
        Css.Join(
            "jalrevan-list-item",
            Layout == JalrevanListItemLayout.OneColumn ? "jalrevan-list-item--uma-coluna" : "jalrevan-list-item--duas-colunas",
            Class);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "li");
        // Splatted attributes are added before class, so the class written next replaces any class
        // passed among them; extra classes must go through the Class parameter.
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", RootClass);

        if (Adornment is not null)
        {
            builder.OpenElement(3, "span");
            builder.AddAttribute(4, "class", "jalrevan-list-item__adorno");
            builder.AddContent(5, Adornment);
            builder.CloseElement();
        }

        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "jalrevan-list-item__texto");

        builder.OpenElement(8, "span");
        builder.AddAttribute(9, "class", "jalrevan-list-item__titulo");
        builder.AddContent(10, Title);
        builder.CloseElement();

        // SubtitleContent wins over Subtitle when both are given. The two branches use distinct
        // sequence numbers, so the diff treats them as different elements when the choice flips.
        if (SubtitleContent is not null)
        {
            builder.OpenElement(11, "span");
            builder.AddAttribute(12, "class", "jalrevan-list-item__subtitulo");
            builder.AddContent(13, SubtitleContent);
            builder.CloseElement();
        }
        else if (!string.IsNullOrWhiteSpace(Subtitle))
        {
            builder.OpenElement(14, "span");
            builder.AddAttribute(15, "class", "jalrevan-list-item__subtitulo");
            builder.AddContent(16, Subtitle);
            builder.CloseElement();
        }

        builder.CloseElement(); // .jalrevan-list-item__texto

        if (TemValores)
        {
            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "jalrevan-list-item__valores");

            // Each part inside the values block checks its own condition, so the block can hold
            // any subset of value, trend and supporting text.
            if (!string.IsNullOrWhiteSpace(Value))
            {
                builder.OpenElement(19, "span");
                builder.AddAttribute(20, "class", "jalrevan-list-item__valor");
                builder.AddContent(21, Value);
                builder.CloseElement();
            }

            if (Trend != JalrevanTrend.None)
            {
                builder.OpenElement(22, "span");
                // Only Up gets the success color; any other trend that is not None is treated as a
                // fall, getting the danger color, down arrow and "Caiu" label.
                builder.AddAttribute(23, "class",
                    Css.Join("jalrevan-list-item__variacao", Trend == JalrevanTrend.Up ? "jalrevan-c-success" : "jalrevan-c-danger"));
                builder.OpenElement(24, "span");
                // The visible TrendLabel is hidden from assistive technology, and the icon's
                // Label, "Subiu" or "Caiu", carries the direction instead.
                builder.AddAttribute(25, "aria-hidden", "true");
                builder.AddContent(26, TrendLabel);
                builder.CloseElement();
                // Literal whitespace keeps a gap between the label and the icon as inline content.
                builder.AddMarkupContent(27, "\n                    ");
                builder.OpenComponent<JalrevanIcon>(28);
                builder.AddComponentParameter(29, "Name",
                    Trend == JalrevanTrend.Up ? JalrevanIconName.ArrowUp : JalrevanIconName.ArrowDown);
                builder.AddComponentParameter(30, "Size", 16);
                builder.AddComponentParameter(31, "Label", Trend == JalrevanTrend.Up ? "Subiu" : "Caiu");
                builder.CloseComponent();
                builder.CloseElement();
            }

            if (!string.IsNullOrWhiteSpace(ValueSubtitle))
            {
                builder.OpenElement(32, "span");
                builder.AddAttribute(33, "class", "jalrevan-list-item__valor-apoio");
                builder.AddContent(34, ValueSubtitle);
                builder.CloseElement();
            }

            builder.CloseElement(); // .jalrevan-list-item__valores
        }

        // Actions render last, after the values block, inside their own container.
        if (Actions is not null)
        {
            builder.OpenElement(35, "div");
            builder.AddAttribute(36, "class", "jalrevan-list-item__acoes");
            builder.AddContent(37, Actions);
            builder.CloseElement();
        }

        builder.CloseElement(); // </li>
    }
}
