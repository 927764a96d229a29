using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;

namespace JALREVAN.UI;

/// <summary>
/// Item de navegação com link, ícone ou imagem de mídia, texto e badge opcional.
/// </summary>
public class JalrevanNavItem : ComponentBase
{
    /// <summary>
    /// URL usada quando o item renderiza um <c>NavLink</c>.
    /// </summary>
    [Parameter]
    public string? Href { get; set; }

    /// <summary>
    /// Regra de correspondência do link ativo.
    /// </summary>
    [Parameter]
    public NavLinkMatch Match { get; set; }

    /// <summary>
    /// Rótulo visível do item.
    /// </summary>
    [Parameter, EditorRequired]
    public string Text { get; set; } = "";

    /// <summary>
    /// Nome do ícone exibido na coluna de mídia.
    /// </summary>
    [Parameter]
    public JalrevanIconName? Icon { get; set; }

    /// <summary>
    /// URL de imagem decorativa exibida no lugar do ícone.
    /// </summary>
    [Parameter]
    public string? ImageUrl { get; set; }

    /// <summary>
    /// Número exibido no badge quando maior que zero.
    /// </summary>
    [Parameter]
    public int? Badge { get; set; }

    /// <summary>
    /// Indica se o item representa navegação atualmente ativa.
    /// </summary>
    [Parameter]
    public bool Active { get; set; }

    /// <summary>
    /// Callback executado quando o item sem <see cref="Href" /> é acionado.
    /// </summary>
    [Parameter]
    public EventCallback OnClick { get; set; }

    /// <summary>
    /// Classes CSS adicionais aplicadas ao link customizado ou ao botão aberto.
    /// </summary>
    [Parameter]
    public string? Class { get; set; }

    /// <summary>
    /// Atributos HTML capturados e aplicados ao link ou botão interno.
    /// </summary>
    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    /// <summary>
    /// Defaults to false when no sidebar cascades the value, so text stays visible and no tooltip
    /// or aria-label is set.
    /// </summary>
    [CascadingParameter(Name = "JalrevanSidebarCollapsed")]
    private bool Recolhida { get; set; }

    /// <summary>
    /// Null outside a sidebar; the click handler tolerates that with a null-conditional call.
    /// </summary>
    [CascadingParameter]
    private JalrevanSidebar? Sidebar { get; set; }

    /// <summary>
    /// Sidebar panels are closed first, then the caller's callback runs, even when OnClick has no
    /// delegate.
    /// </summary>
    private async Task Clicar()
    {
        Sidebar?.FecharPaineis();
        await OnClick.InvokeAsync();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "li");
        builder.AddAttribute(1, "class", "jalrevan-nav-list__item");

        // Any non-null Href, including an empty string, renders a NavLink; only null switches to
        // the button branch.
        if (Href is not null)
        {
            // NavLink continua participando do roteamento padrão do Blazor.
            builder.OpenComponent<NavLink>(2);
            // Captured attributes come first so the explicit href, class and labels set after them
            // take precedence.
            builder.AddMultipleAttributes(3, AdditionalAttributes);
            builder.AddComponentParameter(4, "href", Href);
            builder.AddComponentParameter(5, "Match", Match);
            builder.AddComponentParameter(6, "class", Classes);
            // Active is ignored here; NavLink decides the active state from the current URL and
            // Match.
            builder.AddComponentParameter(7, "ActiveClass", "jalrevan-nav-item--active");
            builder.AddComponentParameter(8, "title", Dica);
            builder.AddComponentParameter(9, "aria-label", NomeRecolhido);
            builder.AddAttribute(10, "ChildContent", (RenderFragment)(link => link.AddContent(11, Conteudo)));
            builder.CloseComponent();
        }
        else
        {
            // Itens sem href assumem semântica de botão para acessibilidade correta.
            builder.OpenElement(12, "button");
            builder.AddMultipleAttributes(13, AdditionalAttributes);
            builder.AddAttribute(14, "type", "button");
            builder.AddAttribute(15, "class", Css.Join(Classes, Active ? "jalrevan-nav-item--active" : null));
            // A null value omits aria-current, so only an active button announces itself as the
            // current page.
            builder.AddAttribute(16, "aria-current", Active ? "page" : null);
            builder.AddAttribute(17, "title", Dica);
            builder.AddAttribute(18, "aria-label", NomeRecolhido);
            builder.AddAttribute(19, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Clicar));
            builder.AddContent(20, Conteudo);
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// Zero and negative counts are treated as no badge, the same as null.
    /// </summary>
    private bool TemBadge => Badge.HasValue && Badge.Value > 0;
    private string Classes => Css.Join("jalrevan-nav-item", Class);
    private string? Dica => Recolhida ? Text : null;

    /// <summary>
    /// Only when collapsed does the item need its own accessible name, since the text may not be
    /// visible; e.g. Text "Pedidos" and Badge 3 give "Pedidos, 3 novos".
    /// </summary>
    private string? NomeRecolhido => Recolhida
        ? TemBadge ? $"{Text}, {Badge} novos" : Text
        : null;

    private RenderFragment Conteudo => conteudo =>
    {
        // An image takes precedence over Icon; a blank or whitespace ImageUrl falls back to the
        // icon.
        if (!string.IsNullOrWhiteSpace(ImageUrl))
        {
            conteudo.OpenElement(21, "span");
            conteudo.AddAttribute(22, "class", "jalrevan-nav-item__media");
            conteudo.AddAttribute(23, "aria-hidden", "true");
            conteudo.OpenElement(24, "img");
            conteudo.AddAttribute(25, "src", ImageUrl);
            // An empty alt marks the image as decorative, matching aria-hidden on its wrapper.
            conteudo.AddAttribute(26, "alt");
            conteudo.CloseElement();
            conteudo.CloseElement();
        }
        else if (Icon.HasValue)
        {
            conteudo.OpenElement(27, "span");
            conteudo.AddAttribute(28, "class", "jalrevan-nav-item__media");
            conteudo.AddAttribute(29, "aria-hidden", "true");
            conteudo.OpenComponent<JalrevanIcon>(30);
            conteudo.AddComponentParameter(31, "Name", Icon.Value);
            conteudo.AddComponentParameter(32, "Style", JalrevanIconStyle.BoldDuotone);
            conteudo.AddComponentParameter(33, "Size", 20);
            conteudo.CloseComponent();
            conteudo.CloseElement();
        }

        conteudo.OpenElement(34, "span");
        conteudo.AddAttribute(35, "class", "jalrevan-nav-item__text");
        conteudo.AddContent(36, Text);
        conteudo.CloseElement();

        if (TemBadge)
        {
            conteudo.OpenComponent<JalrevanBadge>(37);
            conteudo.AddComponentParameter(38, "Count", Badge!.Value);
            conteudo.AddComponentParameter(39, "Color", JalrevanColor.Danger);
            conteudo.AddComponentParameter(40, "Label", $"{Badge} novos");
            conteudo.AddComponentParameter(41, "Class", "jalrevan-nav-item__badge");
            // When collapsed the count is already part of the link's aria-label, so hiding the
            // badge avoids announcing it twice.
            conteudo.AddComponentParameter(42, "aria-hidden", Recolhida ? "true" : null);
            conteudo.CloseComponent();
        }
    };
}
