using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace JALREVAN.UI;

/// <summary>
/// The back button from <c>Back-Button.svg</c>. It is a link
/// when it carries an <see cref="Href"/> and a button otherwise.
/// </summary>
public class JalrevanBackButton : ComponentBase
{
    /// <summary>Destination when it is a link; renders a <c>&lt;button&gt;</c> otherwise.</summary>
    [Parameter] public string? Href { get; set; }

    /// <summary>Disables the button; with an <see cref="Href"/>, renders a disabled link without a destination.</summary>
    [Parameter] public bool Disabled { get; set; }
    /// <summary>The screen reader's name. Defaults to "Voltar".</summary>
    [Parameter] public string Label { get; set; } = "Voltar";

    /// <summary>The button's shape. Defaults to <c>Pill</c>.</summary>
    [Parameter] public JalrevanFieldShape Shape { get; set; } = JalrevanFieldShape.Pill;

    /// <summary>Only used when there is no <see cref="Href"/>.</summary>
    [Parameter] public EventCallback OnClick { get; set; }

    /// <summary>Appended to the component's classes.</summary>
    [Parameter] public string? Class { get; set; }

    /// <summary>The remaining attributes go to the root element.</summary>
    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    /// <summary>
    /// Only Pill adds a modifier; every other shape gets the base class alone.
    /// </summary>
    private string Classes => Css.Join(
        "jalrevan-square-button",
        Shape == JalrevanFieldShape.Pill ? "jalrevan-square-button--pill" : null,
        Class);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Must be checked before the link case. The span has no href, so it is neither focusable
        // nor navigable, but it still announces itself as a disabled link.
        if (Href != null && Disabled)
        {
            builder.OpenElement(0, "span");
            // Attributes set after the splat win, so a consumer's class is replaced. The Class
            // parameter is the way to add classes.
            builder.AddMultipleAttributes(1, AdditionalAttributes);
            builder.AddAttribute(2, "class", Classes);
            builder.AddAttribute(3, "role", "link");
            builder.AddAttribute(4, "aria-disabled", "true");
            builder.AddAttribute(5, "aria-label", Label);
            // The button shows only an icon, so Label is both the accessible name and the hover
            // tooltip.
            builder.AddAttribute(6, "title", Label);
            builder.OpenComponent<JalrevanIcon>(7);
            builder.AddComponentParameter(8, "Name", JalrevanIconName.ArrowLeft);
            builder.AddComponentParameter(9, "Size", 20);
            builder.CloseComponent();
            builder.CloseElement();
            return;
        }

        // Only null selects the button: an empty Href still renders a link.
        if (Href != null)
        {
            builder.OpenElement(10, "a");
            builder.AddMultipleAttributes(11, AdditionalAttributes);
            builder.AddAttribute(12, "href", Href);
            builder.AddAttribute(13, "class", Classes);
            builder.AddAttribute(14, "aria-label", Label);
            builder.AddAttribute(15, "title", Label);
            builder.OpenComponent<JalrevanIcon>(16);
            builder.AddComponentParameter(17, "Name", JalrevanIconName.ArrowLeft);
            builder.AddComponentParameter(18, "Size", 20);
            builder.CloseComponent();
            builder.CloseElement();
            return;
        }

        builder.OpenElement(19, "button");
        builder.AddMultipleAttributes(20, AdditionalAttributes);
        builder.AddAttribute(21, "type", "button");
        builder.AddAttribute(22, "class", Classes);
        builder.AddAttribute(23, "aria-label", Label);
        builder.AddAttribute(24, "title", Label);
        // When false, Blazor leaves the attribute out.
        builder.AddAttribute(25, "disabled", Disabled);
        // OnClick is wired only here, so it is never raised when Href is set.
        builder.AddAttribute(26, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick));
        builder.OpenComponent<JalrevanIcon>(27);
        builder.AddComponentParameter(28, "Name", JalrevanIconName.ArrowLeft);
        builder.AddComponentParameter(29, "Size", 20);
        builder.CloseComponent();
        builder.CloseElement();
    }
}
