using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;

namespace JALREVAN.UI;

/// <summary>A collapsible group of <see cref="JalrevanNavItem"/> entries. Use inside an <see cref="JalrevanSidebar"/>.</summary>
public class JalrevanNavDropdown : ComponentBase, IDisposable
{
    /// <summary>The group's label. Required.</summary>
    [Parameter, EditorRequired] public string Text { get; set; } = "";

    /// <summary>The group's icon. Default: none.</summary>
    [Parameter] public JalrevanIconName? Icon { get; set; }

    /// <summary>An image next to the label, instead of <see cref="Icon"/>. Default: <see langword="null"/>.</summary>
    [Parameter] public string? ImageUrl { get; set; }

    /// <summary>Shows a badge with this number on the group's label. Hidden at zero. Default: none.</summary>
    [Parameter] public int? Badge { get; set; }

    /// <summary>Whether the group is open. Default: <see langword="false"/>.</summary>
    [Parameter] public bool Expanded { get; set; }

    /// <summary>Called when the open state changes, so <see cref="Expanded"/> can be bound.</summary>
    [Parameter] public EventCallback<bool> ExpandedChanged { get; set; }

    /// <summary>
    /// A path this group points at, so the group opens by itself when the browser is already inside it.
    /// <see langword="null"/> means never automatic. Default: <see langword="null"/>.
    /// </summary>
    /// <remarks><para>Use the route's path without the leading slash, for example <c>Administracao/aplicativos</c>. Deeper pages of the same section match too.</para></remarks>
    [Parameter] public string? ActivePrefix { get; set; }

    /// <summary>The entries in the group: <see cref="JalrevanNavItem"/>s.</summary>
    [Parameter] public RenderFragment? ChildContent { get; set; }

    /// <summary>Classes added to the group's item.</summary>
    [Parameter] public string? Class { get; set; }

    /// <summary>Other attributes for the item.</summary>
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    /// <summary>
    /// Named cascade from the sidebar. It is false when no sidebar provides it.
    /// </summary>
    [CascadingParameter(Name = "JalrevanSidebarCollapsed")] private bool Recolhida { get; set; }
    /// <summary>
    /// Told when a flyout opens, so it can close others through FecharPorFora.
    /// </summary>
    [CascadingParameter] private JalrevanSidebar? Sidebar { get; set; }
    [Inject] private NavigationManager Navegacao { get; set; } = default!;

    private readonly string _listaId = $"jalrevan-nav-dropdown-{Guid.NewGuid():N}";
    private bool _aberto;
    private bool _iniciado;
    /// <summary>
    /// Null until the first parameters arrive. Only a change from expanded to collapsed closes the
    /// group.
    /// </summary>
    private bool? _recolhidaAnterior;
    private string ListaId => _listaId;
    private bool Aberto => _aberto;

    /// <summary>Whether the address bar is on the path this group points at.</summary>
    private bool RotaDentro
    {
        get
        {
            if (string.IsNullOrWhiteSpace(ActivePrefix)) return false;
            var alvo = ActivePrefix!.Trim('/');
            // Query and fragment are cut off, and slashes are trimmed on both sides, with case
            // ignored. With prefix Administracao/aplicativos, "administracao/aplicativos/novo?x=1"
            // matches, but "Administracao/aplicativos2" does not.
            var atual = Navegacao.ToBaseRelativePath(Navegacao.Uri).Split('?', '#')[0].Trim('/');
            return atual.Equals(alvo, StringComparison.OrdinalIgnoreCase)
                || atual.StartsWith(alvo + "/", StringComparison.OrdinalIgnoreCase);
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "li");
        builder.AddAttribute(1, "class", Css.Join("jalrevan-nav-list__item", "jalrevan-nav-dropdown",
            Aberto ? "jalrevan-nav-dropdown--open" : null));
        builder.AddAttribute(2, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, AoTeclar));

        builder.OpenElement(3, "button");
        builder.AddMultipleAttributes(4, AdditionalAttributes);
        builder.AddAttribute(5, "type", "button");
        builder.AddAttribute(6, "class", Css.Join("jalrevan-nav-item", "jalrevan-nav-dropdown__toggle",
            RotaDentro ? "jalrevan-nav-item--has-active" : null, Class));
        builder.AddAttribute(7, "aria-expanded", Aberto ? "true" : "false");
        builder.AddAttribute(8, "aria-controls", ListaId);
        builder.AddAttribute(9, "title", Recolhida ? Text : null);
        // When collapsed, the label text is not readable, so the name comes from here, with the
        // badge count included. A null Badge compares as not greater than 0.
        builder.AddAttribute(10, "aria-label", Recolhida
            ? (Badge > 0 ? $"{Text}, {Badge} novos" : Text)
            : null);
        builder.AddAttribute(11, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Alternar));

        if (!string.IsNullOrWhiteSpace(ImageUrl))
        {
            builder.OpenElement(12, "span");
            builder.AddAttribute(13, "class", "jalrevan-nav-item__media");
            builder.AddAttribute(14, "aria-hidden", "true");
            builder.OpenElement(15, "img");
            builder.AddAttribute(16, "src", ImageUrl);
            builder.AddAttribute(17, "alt");
            builder.CloseElement();
            builder.CloseElement();
        }
        else if (Icon is { } icone)
        {
            builder.OpenElement(18, "span");
            builder.AddAttribute(19, "class", "jalrevan-nav-item__media");
            builder.AddAttribute(20, "aria-hidden", "true");
            builder.OpenComponent<JalrevanIcon>(21);
            builder.AddComponentParameter(22, "Name", icone);
            builder.AddComponentParameter(23, "Style", JalrevanIconStyle.BoldDuotone);
            builder.AddComponentParameter(24, "Size", 20);
            builder.CloseComponent();
            builder.CloseElement();
        }

        builder.OpenElement(25, "span");
        builder.AddAttribute(26, "class", "jalrevan-nav-item__text");
        builder.AddContent(27, Text);
        builder.CloseElement();

        if (Badge > 0)
        {
            builder.OpenComponent<JalrevanBadge>(28);
            builder.AddComponentParameter(29, "Count", Badge.Value);
            builder.AddComponentParameter(30, "Color", JalrevanColor.Danger);
            builder.AddComponentParameter(31, "Label", $"{Badge} novos");
            builder.AddComponentParameter(32, "Class", "jalrevan-nav-item__badge");
            // When collapsed, the count is already in the button's name, so the badge is hidden
            // from assistive technology to avoid reading it twice.
            builder.AddComponentParameter(33, "aria-hidden", Recolhida ? "true" : null);
            builder.CloseComponent();
        }

        builder.OpenComponent<JalrevanIcon>(34);
        builder.AddComponentParameter(35, "Name", Aberto ? JalrevanIconName.AltArrowUp : JalrevanIconName.AltArrowDown);
        builder.AddComponentParameter(36, "Size", 18);
        builder.AddComponentParameter(37, "Class", "jalrevan-nav-item__chevron");
        builder.CloseComponent();
        builder.CloseElement();

        if (Aberto)
        {
            // Only the floating flyout gets a backdrop. A click outside the panel closes it.
            if (Recolhida)
            {
                builder.OpenElement(38, "div");
                builder.AddAttribute(39, "class", "jalrevan-select__backdrop jalrevan-nav-dropdown__backdrop");
                builder.AddAttribute(40, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Fechar));
                builder.CloseElement();
            }
            builder.OpenElement(41, "ul");
            builder.AddAttribute(42, "id", ListaId);
            builder.AddAttribute(43, "class", Css.Join("jalrevan-nav-submenu", Recolhida ? "jalrevan-nav-submenu--flyout" : null));
            builder.AddContent(44, ChildContent);
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// Watches route changes to close a flyout and refresh the has-active mark. Dispose removes the
    /// handler.
    /// </summary>
    protected override void OnInitialized() => Navegacao.LocationChanged += AoMudarRota;

    protected override void OnParametersSet()
    {
        if (!_iniciado)
        {
            _iniciado = true;
            // The caller's state first; when the first render lands inside this group
            // and the menu is not collapsed, it opens automatically. Expanded is written locally
            // and told to the caller, as in Alternar, so the next parameter update keeps it open
            // even when the caller binds Expanded.
            var abreSozinho = !Expanded && RotaDentro && !Recolhida;
            if (abreSozinho) _ = ExpandedChanged.InvokeAsync(true);
            _aberto = Expanded = Expanded || abreSozinho;
        }
        else
        {
            // After the first run, the parent's Expanded wins on each parameter update, including
            // over a toggle it did not bind.
            _aberto = Expanded;
        }
        // A flyout is a floating layer; one from before collapsing has no place left,
        // so it closes when the menu collapses around it.
        if (_recolhidaAnterior is { } anterior && anterior != Recolhida && Recolhida)
        {
            _aberto = false;
            // Expanded is written locally, so it matches _aberto until the parent sends a new
            // value.
            Expanded = false;
        }
        _recolhidaAnterior = Recolhida;
    }

    private async Task Alternar()
    {
        _aberto = !_aberto;
        Expanded = _aberto;
        // Only flyouts are announced to the sidebar. Inline groups may stay open together.
        if (_aberto && Recolhida) Sidebar?.PainelAbriu(this);
        await ExpandedChanged.InvokeAsync(_aberto);
    }

    private async Task Fechar()
    {
        // Returns early so a backdrop click or Escape on a closed group does not raise
        // ExpandedChanged.
        if (!_aberto) return;
        _aberto = false;
        Expanded = false;
        await ExpandedChanged.InvokeAsync(false);
    }

    /// <summary>Closes the flyout because another one opened.</summary>
    internal void FecharPorFora()
    {
        if (!_aberto) return;
        _aberto = false;
        Expanded = false;
        // Called from another component's event, so the notice and the render are sent to this
        // component's dispatcher.
        _ = InvokeAsync(async () =>
        {
            await ExpandedChanged.InvokeAsync(false);
            StateHasChanged();
        });
    }

    private async Task AoTeclar(KeyboardEventArgs e)
    {
        // Escape only closes the floating flyout, not an inline group.
        if (e.Key == "Escape" && Recolhida) await Fechar();
    }

    private void AoMudarRota(object? sender, LocationChangedEventArgs e)
    {
        // A route change shuts an open flyout.
        if (Recolhida && _aberto)
        {
            _aberto = false;
            Expanded = false;
            // Fire and forget. The handler is not async and must not block navigation.
            _ = ExpandedChanged.InvokeAsync(false);
        }
        // LocationChanged may arrive outside the renderer's context. It re-renders even without a
        // flyout so the has-active mark follows the new route.
        _ = InvokeAsync(StateHasChanged);
    }

    /// <summary>Releases the navigation handler.</summary>
    public void Dispose() => Navegacao.LocationChanged -= AoMudarRota;
}
