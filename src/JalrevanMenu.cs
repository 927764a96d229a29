using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace JALREVAN.UI;

/// <summary>
/// A popover menu: a trigger button with a panel of choices. Put
/// <see cref="JalrevanMenuItem"/>s in the content.
/// </summary>
public class JalrevanMenu : ComponentBase
{
    /// <summary>The contents of the menu: <see cref="JalrevanMenuItem"/>s.</summary>
    [Parameter] public RenderFragment? ChildContent { get; set; }

    /// <summary>The text that names the trigger for assistive technology, and what a tooltip shows. Required.</summary>
    /// <remarks><para>It is the only name the trigger has, so leave it blank and the trigger is unnamed.</para></remarks>
    [Parameter, EditorRequired] public string Label { get; set; } = "";

    /// <summary>What the trigger shows: a bare icon, or a button marked with an icon.</summary>
    [Parameter] public JalrevanMenuTrigger Trigger { get; set; }

    /// <summary>The icon shown on the trigger. Default: <see cref="JalrevanIconName.MenuDots2"/>.</summary>
    [Parameter] public JalrevanIconName Icon { get; set; } = JalrevanIconName.MenuDots2;

    /// <summary>Where the panel sits against the trigger.</summary>
    [Parameter] public JalrevanMenuPlacement Placement { get; set; }

    /// <summary>Whether the menu is unavailable. Default: <see langword="false"/>.</summary>
    [Parameter] public bool Disabled { get; set; }

    /// <summary>The trigger's identifier. Default: generated.</summary>
    [Parameter] public string? Id { get; set; }

    /// <summary>Classes added to the menu.</summary>
    [Parameter] public string? Class { get; set; }

    /// <summary>Other attributes for the menu.</summary>
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    /// <summary>Marks that the last enabled entry should get the focus.</summary>
    private const int UltimoItem = int.MaxValue;

    /// <summary>
    /// Each instance gets its own id, so several menus on one page never share trigger or panel
    /// ids.
    /// </summary>
    private readonly string _idGerado = $"jalrevan-menu-{Guid.NewGuid():N}";
    /// <summary>
    /// Entries in the order they registered. Arrow keys, Home and End follow this order, not the
    /// order on screen.
    /// </summary>
    private readonly List<JalrevanMenuItem> _itens = new();

    private bool _aberto;
    private bool _temFoco;
    /// <summary>
    /// Set when the key pressed in the panel is Tab, and cleared when the panel opens again. While it
    /// is false, key presses in the panel lose their browser default. The default is set at render,
    /// so the Tab itself has already lost it: AoTeclarPainel hands focus back to the trigger.
    /// </summary>
    private bool _tabSaindo;
    /// <summary>
    /// Asks for focus to move into the panel after the next render. The entries do not exist until
    /// the panel has been drawn.
    /// </summary>
    private bool _focarItem;
    /// <summary>
    /// Asks for focus to go back to the trigger after the next render. This takes precedence over
    /// _focarItem.
    /// </summary>
    private bool _devolverFoco;
    /// <summary>
    /// Index into the enabled entries only, not into _itens. It may hold UltimoItem until the panel
    /// has rendered.
    /// </summary>
    private int _ativo;
    private ElementReference _gatilho;

    /// <summary>
    /// A blank or whitespace Id counts as unset and falls back to the generated one.
    /// </summary>
    private string InputId => !string.IsNullOrWhiteSpace(Id) ? Id! : _idGerado;
    private string PainelId => InputId + "-painel";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", Css.Join("jalrevan-menu", Class));
        // Any focus inside the wrapper, on the trigger or on an entry, marks the menu as focused.
        // AoPerderFoco relies on this to cancel a pending close.
        builder.AddAttribute(3, "onfocusin", EventCallback.Factory.Create<FocusEventArgs>(this, () => { _temFoco = true; }));
        builder.AddAttribute(4, "onfocusout", EventCallback.Factory.Create<FocusEventArgs>(this, AoPerderFoco));

        builder.OpenElement(5, "button");
        builder.AddAttribute(6, "type", "button");
        builder.AddAttribute(7, "id", InputId);
        builder.AddAttribute(8, "class", Css.Join("jalrevan-menu__trigger",
            Trigger == JalrevanMenuTrigger.Icon ? "jalrevan-menu__trigger--icon" : "jalrevan-menu__trigger--button"));
        builder.AddAttribute(9, "aria-haspopup", "menu");
        builder.AddAttribute(10, "aria-expanded", _aberto ? "true" : "false");
        // Points at the panel only while it is in the page, so it never names a missing id.
        builder.AddAttribute(11, "aria-controls", _aberto ? PainelId : null);
        builder.AddAttribute(12, "aria-label", Label);
        builder.AddAttribute(13, "title", Label);
        builder.AddAttribute(14, "disabled", Disabled);
        builder.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Alternar));
        builder.AddAttribute(16, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, AoTeclarGatilho));
        builder.AddElementReferenceCapture(17, referencia => _gatilho = referencia);
        builder.OpenComponent<JalrevanIcon>(18);
        builder.AddComponentParameter(19, "Name", Icon);
        builder.AddComponentParameter(20, "Style", JalrevanIconStyle.Bold);
        builder.AddComponentParameter(21, "Size", Trigger == JalrevanMenuTrigger.Icon ? 18 : 20);
        builder.CloseComponent();
        builder.CloseElement();

        if (_aberto)
        {
            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "id", PainelId);
            builder.AddAttribute(24, "class", Css.Join("jalrevan-menu__panel",
                "jalrevan-menu__panel--" + Placement.ToString().ToLowerInvariant()));
            builder.AddAttribute(25, "role", "menu");
            builder.AddAttribute(26, "aria-labelledby", InputId);
            builder.AddAttribute(27, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, AoTeclarPainel));
            // Stops arrows, Space, Home and End from scrolling the page or activating natively.
            // Tab is stopped too; it closes the menu with focus back on the trigger.
            builder.AddEventPreventDefaultAttribute(28, "onkeydown", !_tabSaindo);
            // Fixed cascade of this menu, so entries can register with it and report a choice.
            // Changes to the menu do not re-render every entry.
            builder.OpenComponent<CascadingValue<JalrevanMenu>>(29);
            builder.AddComponentParameter(30, "Value", this);
            builder.AddComponentParameter(31, "IsFixed", true);
            builder.AddComponentParameter(32, "ChildContent", (RenderFragment)(conteudo => conteudo.AddContent(33, ChildContent)));
            builder.CloseComponent();
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    internal void Registrar(JalrevanMenuItem item)
    {
        // An entry registers at most once, so a repeated call cannot make keyboard steps land on
        // it twice.
        if (!_itens.Contains(item)) _itens.Add(item);
    }

    internal void Remover(JalrevanMenuItem item) => _itens.Remove(item);
    internal void ItemEscolhido() { Fechar(devolverFoco: true); StateHasChanged(); }

    private void Alternar()
    {
        _aberto = !_aberto;
        if (!_aberto) return;
        _tabSaindo = false;
        // Opening by click targets the first enabled entry. Focus moves in OnAfterRenderAsync,
        // once the entries exist.
        _ativo = 0;
        _focarItem = true;
    }

    private void AoTeclarGatilho(KeyboardEventArgs e)
    {
        var seta = e.Key == "ArrowDown" || e.Key == "ArrowUp";
        // Only the arrow keys open the menu from the trigger, and only while it is closed. Enter
        // and Space reach Alternar through the button's click.
        if (!seta || _aberto) return;
        _aberto = true;
        _tabSaindo = false;
        // ArrowUp targets the last entry. The number of enabled entries is unknown until they
        // render, so the marker is resolved then.
        _ativo = e.Key == "ArrowUp" ? UltimoItem : 0;
        _focarItem = true;
    }

    private async Task AoTeclarPainel(KeyboardEventArgs e)
    {
        _tabSaindo = e.Key == "Tab";
        var itens = Habilitados();
        // With no enabled entries there is nothing to move to or activate. Only Escape and Tab
        // still close the menu.
        if (itens.Count == 0)
        {
            if (e.Key == "Escape") Fechar(devolverFoco: true);
            else if (e.Key == "Tab") Fechar(devolverFoco: true);
            return;
        }

        switch (e.Key)
        {
            case "ArrowDown":
                await Focar(Proximo(1));
                break;
            case "ArrowUp":
                await Focar(Proximo(-1));
                break;
            case "Home":
                await Focar(0);
                break;
            case "End":
                await Focar(itens.Count - 1);
                break;
            case "Enter":
            case " ":
                // _ativo is clamped because it can be UltimoItem or past the end after entries
                // were removed or disabled.
                await itens[Math.Clamp(_ativo, 0, itens.Count - 1)].AcionarAsync();
                break;
            case "Escape":
                Fechar(devolverFoco: true);
                break;
            case "Tab":
                // The browser's own Tab move was stopped with the other keys, so focus goes back
                // to the trigger instead of falling to the page when the panel goes away.
                Fechar(devolverFoco: true);
                break;
        }
    }

    private List<JalrevanMenuItem> Habilitados() => _itens.Where(i => !i.Disabled).ToList();

    private int Proximo(int passo)
    {
        var total = Habilitados().Count;
        if (total == 0) return 0;
        // Wraps around both ends. With 4 entries, _ativo 0 and step -1 gives (0 - 1 + 4) % 4 = 3;
        // _ativo 3 and step 1 gives 0.
        return (_ativo + passo + total) % total;
    }

    private async Task Focar(int indice)
    {
        var itens = Habilitados();
        if (itens.Count == 0) return;
        _ativo = Math.Clamp(indice, 0, itens.Count - 1);
        await itens[_ativo].FocarAsync();
    }

    private async Task AoPerderFoco()
    {
        _temFoco = false;
        if (!_aberto) return;
        // Moving focus between the trigger and an entry fires focusout before focusin. The short
        // wait lets that focusin set _temFoco again, so the menu stays open.
        await Task.Delay(60);
        if (_temFoco || !_aberto) return;
        Fechar(devolverFoco: false);
        // This runs after an await, outside the event that started it, so it has to ask for a
        // render itself.
        StateHasChanged();
    }

    private void Fechar(bool devolverFoco)
    {
        _aberto = false;
        _devolverFoco = devolverFoco;
    }

    /// <summary>
    /// Focus can only move once the element is in the page, so both requests are carried out after
    /// render. Each flag is cleared before awaiting, so it acts once.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (_devolverFoco)
        {
            _devolverFoco = false;
            await _gatilho.FocusAsync();
        }
        else if (_focarItem && _aberto)
        {
            _focarItem = false;
            var itens = Habilitados();
            // Resolves the UltimoItem marker to the real last index now that the enabled entries
            // are known.
            if (itens.Count > 0)
                await Focar(_ativo == UltimoItem ? itens.Count - 1 : _ativo);
        }
    }
}
