using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;

namespace JALREVAN.UI;

/// <summary>
/// Subitem de navegação para links internos organizados abaixo de um grupo.
/// </summary>
public class JalrevanNavSubItem : ComponentBase
{
    /// <summary>
    /// Rótulo visível do subitem.
    /// </summary>
    [Parameter, EditorRequired]
    public string Text { get; set; } = "";

    /// <summary>
    /// URL de destino do subitem.
    /// </summary>
    [Parameter, EditorRequired]
    public string Href { get; set; } = "";

    /// <summary>
    /// Regra de correspondência usada pelo <c>NavLink</c> para marcar o link ativo.
    /// </summary>
    [Parameter]
    public NavLinkMatch Match { get; set; }

    /// <summary>
    /// Número exibido em badge à direita do texto quando maior que zero.
    /// </summary>
    [Parameter]
    public int? Badge { get; set; }

    /// <summary>
    /// Classes CSS adicionais aplicadas ao link do subitem.
    /// </summary>
    [Parameter]
    public string? Class { get; set; }

    /// <summary>
    /// Atributos HTML capturados e repassados para o <c>NavLink</c>.
    /// </summary>
    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    /// <summary>
    /// Always renders a NavLink, so active styling comes only from routing and Match; there is no
    /// Active parameter or click callback.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "li");
        builder.AddAttribute(1, "class", "jalrevan-nav-list__item");

        builder.OpenComponent<NavLink>(2);
        // Captured attributes are applied before href and class so the explicit values override
        // any duplicates.
        builder.AddMultipleAttributes(3, AdditionalAttributes);
        builder.AddComponentParameter(4, "href", Href);
        builder.AddComponentParameter(5, "Match", Match);
        // Shares the base item class with JalrevanNavItem and adds the subitem modifier for
        // indentation and sizing.
        builder.AddComponentParameter(6, "class", Css.Join("jalrevan-nav-item", "jalrevan-nav-subitem", Class));
        builder.AddComponentParameter(7, "ActiveClass", "jalrevan-nav-item--active");
        builder.AddAttribute(8, "ChildContent", (RenderFragment)(link =>
        {
            link.OpenElement(9, "span");
            link.AddAttribute(10, "class", "jalrevan-nav-item__text");
            link.AddContent(11, Text);
            link.CloseElement();

            // Null, zero and negative counts all skip the badge; e.g. Badge 5 renders the count
            // with the label "5 novos".
            if (Badge is > 0)
            {
                // Unlike JalrevanNavItem, the badge is never aria-hidden here, because subitems
                // have no collapsed aria-label that repeats the count.
                link.OpenComponent<JalrevanBadge>(12);
                link.AddComponentParameter(13, "Count", Badge.Value);
                link.AddComponentParameter(14, "Color", JalrevanColor.Danger);
                link.AddComponentParameter(15, "Label", $"{Badge} novos");
                link.AddComponentParameter(16, "Class", "jalrevan-nav-item__badge");
                link.CloseComponent();
            }
        }));
        builder.CloseComponent();

        builder.CloseElement();
    }
}
