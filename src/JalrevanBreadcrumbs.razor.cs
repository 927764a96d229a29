using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

/// <summary>
/// Breadcrumbs separated by slashes. The last item is the current page and
/// is rendered as text, even when it has an <see cref="JalrevanBreadcrumb.Href"/>;
/// earlier items without an <see cref="JalrevanBreadcrumb.Href"/> are text too.
/// </summary>
public class JalrevanBreadcrumbs : ComponentBase
{
    /// <summary>The breadcrumb items, ordered from the root to the current page.</summary>
    [Parameter, EditorRequired] public IEnumerable<JalrevanBreadcrumb> Items { get; set; } = Array.Empty<JalrevanBreadcrumb>();

    /// <summary>The navigation's accessible name. Defaults to "Caminho da página".</summary>
    [Parameter] public string Label { get; set; } = "Caminho da página";

    /// <summary>Appended to the component's classes.</summary>
    [Parameter] public string? Class { get; set; }

    /// <summary>The remaining attributes go to the root element.</summary>
    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    /// <summary>
    /// Items is materialised once per parameter set so that rendering can use Count and indexing
    /// without enumerating the source again.
    /// </summary>
    private List<JalrevanBreadcrumb> _itens = new();

    protected override void OnParametersSet()
    {
        _itens = Items.ToList();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "nav");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", Css.Join("jalrevan-breadcrumbs", Class));
        builder.AddAttribute(3, "aria-label", Label);

        builder.OpenElement(4, "ol");
        // With no items, an empty list is rendered.
        for (var i = 0; i < _itens.Count; i++)
        {
            var item = _itens[i];
            // With a single item, that item is also the last one and is shown as the current page.
            var ultimo = i == _itens.Count - 1;

            builder.OpenElement(5, "li");
            // An Href that is only whitespace is treated as absent.
            if (!ultimo && !string.IsNullOrWhiteSpace(item.Href))
            {
                builder.OpenElement(6, "a");
                builder.AddAttribute(7, "href", item.Href);
                builder.AddContent(8, item.Text);
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(9, "span");
                // A null value leaves the attribute out, so only the last item carries
                // aria-current.
                builder.AddAttribute(10, "aria-current", ultimo ? "page" : null);
                builder.AddContent(11, item.Text);
                builder.CloseElement();
            }

            if (!ultimo)
            {
                // Hidden from screen readers so the slashes are not read aloud. No separator
                // follows the last item.
                builder.AddMarkupContent(12, "<span class=\"jalrevan-breadcrumbs__separador\" aria-hidden=\"true\">/</span>");
            }
            builder.CloseElement();
        }
        builder.CloseElement();

        builder.CloseElement();
    }
}
