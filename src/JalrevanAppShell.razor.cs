using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;

namespace JALREVAN.UI;

/// <summary>
/// The app's frame: a sidebar, its own bar, and the page.
///
/// O estado da gaveta vem da página, e desce como um par de parâmetros
/// (<see cref="MenuOpen"/> / <see cref="MenuOpenChanged"/>) em vez de ficar
/// escondido num serviço; o botão da topbar abre e fecha a gaveta.
/// </summary>
public class JalrevanAppShell : ComponentBase, IDisposable
{
    /// <summary>
    /// Format "N" gives 32 hex digits with no hyphens. This makes the fallback id unique per
    /// instance.
    /// </summary>
    private readonly string _idGerado = $"jalrevan-app-shell-{Guid.NewGuid():N}";

    [Inject] private NavigationManager Navegacao { get; set; } = default!;

    /// <summary>
    /// O conteúdo da sidebar — normalmente um <c>JalrevanNavigationList</c>.
    /// </summary>
    [Parameter] public RenderFragment? Sidebar { get; set; }

    /// <summary>The contents of the bar above the page.</summary>
    [Parameter] public RenderFragment? Topbar { get; set; }

    /// <summary>The page below the bar.</summary>
    [Parameter] public RenderFragment? ChildContent { get; set; }

    /// <summary>The drawer's open/closed state, normally kept by the page.</summary>
    [Parameter] public bool MenuOpen { get; set; }

    /// <summary>
    /// Disparado quando a gaveta pede para abrir ou fechar: pelo botão da
    /// topbar, pela cortina, pelo <c>Escape</c> ou ao navegar. É o par de
    /// <see cref="MenuOpen"/>; sobe o estado inteiro até a página.
    /// </summary>
    [Parameter] public EventCallback<bool> MenuOpenChanged { get; set; }

    /// <summary>
    /// The id of the drawer — the one <c>aria-controls</c> points at. Left
    /// empty, the shell generates its own: a shell has no business holding two
    /// drawers under the same id just because the consumer forgot to choose
    /// one.
    /// </summary>
    [Parameter] public string? Id { get; set; }

    [Parameter] public string MenuLabel { get; set; } = "Abrir o menu";
    [Parameter] public string CloseMenuLabel { get; set; } = "Fechar o menu";

    [Parameter] public string? Class { get; set; }

    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    /// <summary>
    /// An Id that is only whitespace counts as empty.
    /// </summary>
    string MenuId => !string.IsNullOrWhiteSpace(Id) ? Id! : _idGerado;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        // The modifier follows the internal state, not MenuOpen.
        builder.AddAttribute(2, "class", Css.Join("jalrevan-app-shell", _aberto ? "jalrevan-app-shell--menu-aberto" : null, Class));
        // Placed on the root so that Escape pressed anywhere inside the shell bubbles up and
        // closes the drawer.
        builder.AddAttribute(3, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, AoTeclar));

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "id", MenuId);
        builder.AddAttribute(6, "class", "jalrevan-app-shell__aside");
        builder.AddContent(7, Sidebar);
        builder.CloseElement();

        // A button rather than a plain div, so the backdrop is focusable and has a name. It exists
        // only while the drawer is open.
        if (_aberto)
        {
            builder.OpenElement(8, "button");
            builder.AddAttribute(9, "type", "button");
            builder.AddAttribute(10, "class", "jalrevan-app-shell__cortina");
            builder.AddAttribute(11, "aria-label", CloseMenuLabel);
            builder.AddAttribute(12, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Alternar(false)));
            builder.CloseElement();
        }

        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "jalrevan-app-shell__main");

        builder.OpenElement(15, "div");
        builder.AddAttribute(16, "class", "jalrevan-app-shell__topo");

        builder.OpenElement(17, "button");
        builder.AddAttribute(18, "type", "button");
        builder.AddAttribute(19, "class", "jalrevan-app-shell__menu");
        builder.AddAttribute(20, "aria-label", _aberto ? CloseMenuLabel : MenuLabel);
        builder.AddAttribute(21, "aria-expanded", _aberto ? "true" : "false");
        builder.AddAttribute(22, "aria-controls", MenuId);
        builder.AddAttribute(23, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Alternar(!_aberto)));
        builder.AddElementReferenceCapture(24, referencia => _gatilho = referencia);
        builder.OpenComponent<JalrevanIcon>(25);
        builder.AddComponentParameter(26, "Name", JalrevanIconName.HamburgerMenu);
        builder.AddComponentParameter(27, "Size", 20);
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(28, "\n");

        builder.AddContent(29, Topbar);
        builder.CloseElement();
        builder.AddMarkupContent(30, "\n");

        builder.OpenElement(31, "main");
        builder.AddAttribute(32, "class", "jalrevan-app-shell__conteudo");
        builder.AddContent(33, ChildContent);
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Fecha a gaveta ao trocar de página. A sidebar traz a navegação, e
    /// deixar a gaveta aberta depois de um clique num item é interface que o
    /// utilizador precisa de fechar à mão.
    /// </summary>
    protected override void OnInitialized()
        => Navegacao.LocationChanged += AoNavegar;

    /// <summary>
    /// Runs outside the component's own event callbacks, so it must call StateHasChanged itself. It
    /// never sets _devolverFoco.
    /// </summary>
    private void AoNavegar(object? remetente, LocationChangedEventArgs e)
    {
        if (!_aberto) return;
        _aberto = false;
        // Nunca de volta ao gatilho: a página que abriu mudou.
        MenuOpenChanged.InvokeAsync(false);
        StateHasChanged();
    }

    /// <summary>The open/closed state.</summary>
    bool _aberto;

    /// <summary>
    /// O último valor recebido da página. Só uma mudança desse valor
    /// sobrepõe o estado interno da gaveta.
    /// </summary>
    bool _ultimoDoPai;

    /// <summary>
    /// Whether the gatilho is to take the focus back when the drawer closes.
    /// </summary>
    bool _devolverFoco;

    ElementReference _gatilho;

    protected override void OnParametersSet()
    {
        // Only a change in MenuOpen overrides the internal state. For example, the page passes
        // false, the user opens the drawer, and the page re-renders still passing false. False
        // equals _ultimoDoPai, so the drawer stays open.
        if (MenuOpen == _ultimoDoPai) return;
        _ultimoDoPai = MenuOpen;
        _aberto = MenuOpen;
    }

    /// <summary>
    /// Abre ou fecha a gaveta. Fechar devolve o foco ao gatilho.
    /// </summary>
    private async Task Alternar(bool aberto)
    {
        // Asking for the current state does nothing: there is no callback and no focus change.
        if (_aberto == aberto) return;

        _aberto = aberto;
        // Fechar pelo gatilho, cortina ou Escape devolve o foco ao botão.
        // Abrir não: o foco fica onde o utilizador o deixou.
        _devolverFoco = !aberto;
        await MenuOpenChanged.InvokeAsync(aberto);
    }

    private Task AoTeclar(KeyboardEventArgs e)
        => e.Key == "Escape" && _aberto ? Alternar(false) : Task.CompletedTask;

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (!_devolverFoco) return;
        // Cleared before the await so that a render during focusing cannot repeat it.
        _devolverFoco = false;

        await _gatilho.FocusAsync();
    }

    /// <summary>
    /// Without this, NavigationManager keeps the shell referenced and AoNavegar keeps running after
    /// disposal.
    /// </summary>
    public void Dispose() => Navegacao.LocationChanged -= AoNavegar;
}
