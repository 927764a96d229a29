using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace JALREVAN.UI;

public class JalrevanSidebar : ComponentBase
{
    /// <summary>
    /// O que aparece na lista de rotas.
    /// </summary>
    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    /// <summary>
    /// O conteudo do topo, normalmente a logo da empresa.
    /// </summary>
    [Parameter]
    public RenderFragment? Logo { get; set; }

    /// <summary>
    /// A logo menor mostrada quando o menu esta recolhido. Se voce nao der, usa a normal.
    /// </summary>
    [Parameter]
    public RenderFragment? LogoCollapsed { get; set; }

    /// <summary>
    /// Area extra no topo, abaixo da logo.
    /// </summary>
    [Parameter]
    public RenderFragment? Header { get; set; }

    /// <summary>
    /// Area extra no fim do menu, abaixo da lista.
    /// </summary>
    [Parameter]
    public RenderFragment? Footer { get; set; }

    /// <summary>
    /// A aparencia do menu: branco ou colorido.
    /// </summary>
    [Parameter]
    public JalrevanSidebarVariant Variant { get; set; }

    /// <summary>
    /// Se o menu esta recolhido. Funciona com <c>@bind-Collapsed</c>.
    /// </summary>
    [Parameter]
    public bool Collapsed { get; set; }

    /// <summary>
    /// Roda quando o menu abre ou fecha.
    /// </summary>
    [Parameter]
    public EventCallback<bool> CollapsedChanged { get; set; }

    /// <summary>
    /// Se da para abrir e fechar o menu.
    /// </summary>
    [Parameter]
    public bool Collapsible { get; set; } = true;

    /// <summary>
    /// Se a linha de destaque aparece junto do item da pagina em que a pessoa esta.
    /// </summary>
    [Parameter]
    public bool ActiveLine { get; set; } = true;

    /// <summary>
    /// O nome do menu para a tecnologia assistiva. Quem usa leitor de tela le esse nome.
    /// </summary>
    [Parameter]
    public string Label { get; set; } = "Menu principal";

    /// <summary>
    /// Classes CSS que a pagina quer acrescentar.
    /// </summary>
    [Parameter]
    public string? Class { get; set; }

    /// <summary>
    /// Qualquer outro detalhe no elemento que exibe o menu.
    /// </summary>
    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    /// <summary>
    /// _painelAberto is the group that is open now, or null. It lets only one group stay open at a
    /// time.
    /// </summary>
    private JalrevanNavDropdown? _painelAberto;

    /// <summary>
    /// NavId is created once per instance. It links the toggle buttons to the nav through
    /// aria-controls, and stays unique when the page has more than one sidebar.
    /// </summary>
    private string NavId { get; } = $"jalrevan-sidebar-{Guid.NewGuid():N}";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Children receive the sidebar itself through an unnamed cascade with IsFixed. The
        // instance never changes, so children do not track it for updates. Collapsed goes in a
        // separate cascade named "JalrevanSidebarCollapsed" that does update, so children
        // re-render when the menu opens or closes.
        builder.OpenComponent<CascadingValue<JalrevanSidebar>>(0);
        builder.AddComponentParameter(1, "Value", this);
        builder.AddComponentParameter(2, "IsFixed", true);
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(externo =>
        {
            externo.OpenComponent<CascadingValue<bool>>(4);
            externo.AddComponentParameter(5, "Value", Collapsed);
            externo.AddComponentParameter(6, "Name", "JalrevanSidebarCollapsed");
            externo.AddComponentParameter(7, "ChildContent", (RenderFragment)DesenharMenu);
            externo.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void DesenharMenu(RenderTreeBuilder menu)
    {
        menu.OpenElement(8, "aside");
        menu.AddMultipleAttributes(9, AdditionalAttributes);
        menu.AddAttribute(10, "class", Css.Join(
            "jalrevan-sidebar",
            "jalrevan-c-accent",
            Variant == JalrevanSidebarVariant.Colored ? "jalrevan-sidebar--colored" : "jalrevan-sidebar--white",
            Collapsed ? "jalrevan-sidebar--collapsed" : null,
            ActiveLine ? "jalrevan-sidebar--line" : null,
            Class));

        menu.OpenElement(11, "div");
        menu.AddAttribute(12, "class", "jalrevan-sidebar__header");

        // There are three header layouts. When collapsed and collapsible, the logo itself becomes
        // the expand button. When collapsed but not collapsible, the logo is plain. When expanded,
        // the full logo is shown, plus a collapse button if Collapsible is true.
        if (Collapsed && Collapsible)
        {
            menu.OpenElement(13, "button");
            menu.AddAttribute(14, "type", "button");
            menu.AddAttribute(15, "class", "jalrevan-sidebar__logo-button");
            menu.AddAttribute(16, "aria-label", "Expandir menu");
            menu.AddAttribute(17, "aria-expanded", "false");
            menu.AddAttribute(18, "aria-controls", NavId);
            menu.AddAttribute(19, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Alternar));
            // When LogoCollapsed is null, the full Logo is shown in the collapsed state.
            menu.AddContent(20, LogoCollapsed ?? Logo);
            menu.CloseElement();
        }
        else if (Collapsed)
        {
            menu.OpenElement(21, "div");
            menu.AddAttribute(22, "class", "jalrevan-sidebar__logo");
            menu.AddContent(23, LogoCollapsed ?? Logo);
            menu.CloseElement();
        }
        else
        {
            menu.OpenElement(24, "div");
            menu.AddAttribute(25, "class", "jalrevan-sidebar__logo");
            menu.AddContent(26, Logo);
            menu.CloseElement();

            if (Collapsible)
            {
                menu.OpenElement(27, "button");
                menu.AddAttribute(28, "type", "button");
                menu.AddAttribute(29, "class", "jalrevan-sidebar__toggle");
                menu.AddAttribute(30, "aria-label", "Recolher menu");
                menu.AddAttribute(31, "aria-expanded", "true");
                menu.AddAttribute(32, "aria-controls", NavId);
                menu.AddAttribute(33, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Alternar));
                menu.OpenComponent<JalrevanIcon>(34);
                menu.AddComponentParameter(35, "Name", JalrevanIconName.HamburgerMenu);
                menu.AddComponentParameter(36, "Size", 20);
                menu.CloseComponent();
                menu.CloseElement();
            }
        }

        menu.CloseElement();

        // Header and Footer only get a wrapper div when they are given, so no empty areas take up
        // layout space.
        if (Header is not null)
        {
            menu.OpenElement(37, "div");
            menu.AddAttribute(38, "class", "jalrevan-sidebar__top");
            menu.AddContent(39, Header);
            menu.CloseElement();
        }

        menu.OpenElement(40, "nav");
        menu.AddAttribute(41, "id", NavId);
        menu.AddAttribute(42, "class", "jalrevan-sidebar__nav jalrevan-scrollbar");
        menu.AddAttribute(43, "aria-label", Label);
        menu.AddContent(44, ChildContent);
        menu.CloseElement();

        if (Footer is not null)
        {
            menu.OpenElement(45, "div");
            menu.AddAttribute(46, "class", "jalrevan-sidebar__footer");
            menu.AddContent(47, Footer);
            menu.CloseElement();
        }

        menu.CloseElement();
    }

    /// <summary>
    /// Chamado por um grupo do menu que esta abrindo. So um grupo fica aberto de cada vez.
    /// </summary>
    internal void PainelAbriu(JalrevanNavDropdown painel)
    {
        var aberto = _painelAberto;
        if (aberto is not null && !ReferenceEquals(aberto, painel))
        {
            aberto.FecharPorFora();
        }

        _painelAberto = painel;
    }

    /// <summary>
    /// Fecha o grupo que estiver aberto agora.
    /// </summary>
    internal void FecharPaineis()
    {
        _painelAberto?.FecharPorFora();
        _painelAberto = null;
    }

    private async Task Alternar()
    {
        Collapsed = !Collapsed;
        await CollapsedChanged.InvokeAsync(Collapsed);
    }
}
