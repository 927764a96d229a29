/*
 * Renders a keyboard-driven listbox: a focusable ul with one li option per item, where the owner
 * decides through delegates which items are selected, disabled or shown with an image.
 * OnParametersSet copies Items into a list and sizes the element-reference array that each
 * rendered option fills in. The keyboard and click handlers then work from that list, those
 * references and the active index. Arrow, Home, End and letter keys only move focus, while Enter,
 * space and clicks report the item through OnPick, and Tab or Escape ask the owner to close
 * through OnClose. The component itself never changes which items are selected.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace JALREVAN.UI;

/// <summary>
/// Lista de opções acessível, com foco gerenciado no teclado — o miolo reutilizável
/// das listas suspensas.
/// </summary>
public class JalrevanOptionList<TItem> : ComponentBase
{
    /// <summary>
    /// Copy of Items taken on each parameter set, so handlers index into the same sequence the
    /// render drew.
    /// </summary>
    private List<TItem> _itens = new();
    /// <summary>
    /// One captured reference per option, indexed like _itens; each option's capture writes into it
    /// during rendering, so its length must match the item count before the loop runs.
    /// </summary>
    private ElementReference[] _refs = Array.Empty<ElementReference>();
    /// <summary>
    /// Index of the option that last took focus or was picked; it starts at 0 and is not reset when
    /// the items change, so every use either range-checks it or wraps it.
    /// </summary>
    private int _ativo;
    /// <summary>
    /// The ul itself, which takes focus on first render when no option can.
    /// </summary>
    private ElementReference _lista;

    [Parameter, EditorRequired] public string Id { get; set; } = "";
    [Parameter] public string? LabelledBy { get; set; }
    [Parameter, EditorRequired] public IEnumerable<TItem> Items { get; set; } = Array.Empty<TItem>();
    [Parameter, EditorRequired] public Func<TItem, string> ItemText { get; set; } = i => i?.ToString() ?? "";
    [Parameter, EditorRequired] public Func<TItem, bool> IsSelected { get; set; } = _ => false;
    [Parameter] public Func<TItem, string?>? ItemImage { get; set; }
    [Parameter] public Func<TItem, bool>? ItemDisabled { get; set; }
    [Parameter] public bool Multiple { get; set; }

    /// <summary>Uma opção escolhida com Enter ou espaço.</summary>
    [Parameter] public EventCallback<TItem> OnPick { get; set; }

    /// <summary>Pedido de fechar com Escape ou Tab — o dono sabe como recompor a seleção.</summary>
    [Parameter] public EventCallback OnClose { get; set; }

    [Parameter] public string? Class { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "ul");
        builder.AddAttribute(1, "id", Id);
        builder.AddAttribute(2, "class", Css.Join(new[] { "jalrevan-option-list", Class }));
        builder.AddAttribute(3, "role", "listbox");
        builder.AddAttribute(4, "tabindex", "0");
        builder.AddAttribute(5, "aria-labelledby", LabelledBy);
        // A null value omits the attribute, so single-choice lists carry no aria-multiselectable
        // at all.
        builder.AddAttribute(6, "aria-multiselectable", Multiple ? "true" : null);
        builder.AddAttribute(7, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, AoTeclar));
        // The default action is suppressed and propagation stopped for every key, not just the
        // handled ones, so Tab does not move focus by itself here and leaving the list is up to
        // OnClose.
        builder.AddEventPreventDefaultAttribute(8, "onkeydown", true);
        builder.AddEventStopPropagationAttribute(9, "onkeydown", true);
        builder.AddElementReferenceCapture(10, r => _lista = r);

        for (var n = 0; n < _itens.Count; n++)
        {
            // Per-iteration copy of the counter, so each click handler and reference capture keeps
            // its own index.
            var indice = n;
            var item = _itens[indice];
            var selecionado = IsSelected(item);
            var desabilitado = ItemDisabled?.Invoke(item) ?? false;
            var imagem = ItemImage?.Invoke(item);

            builder.OpenElement(11, "li");
            builder.AddAttribute(12, "id", $"{Id}-{indice}");
            builder.AddAttribute(13, "role", "option");
            builder.AddAttribute(14, "tabindex", "-1");
            builder.AddAttribute(15, "class", Css.Join(new[] { "jalrevan-option", selecionado ? "jalrevan-option--selected" : null }));
            builder.AddAttribute(16, "aria-selected", selecionado ? "true" : "false");
            builder.AddAttribute(17, "aria-disabled", desabilitado ? "true" : null);
            builder.AddAttribute(18, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Escolher(indice)));
            builder.AddElementReferenceCapture(19, r => _refs[indice] = r);

            if (!string.IsNullOrWhiteSpace(imagem))
            {
                builder.OpenElement(20, "img");
                builder.AddAttribute(21, "class", "jalrevan-option__image");
                builder.AddAttribute(22, "src", imagem);
                // An alt with no text marks the image as decorative, so the option text alone
                // names the option.
                builder.AddAttribute(23, "alt");
                builder.CloseElement();
            }

            builder.OpenElement(24, "span");
            builder.AddAttribute(25, "class", "jalrevan-option__text");
            builder.AddContent(26, ItemText(item));
            builder.CloseElement();

            if (selecionado)
            {
                builder.OpenComponent<JalrevanIcon>(27);
                builder.AddComponentParameter(28, "Name", JalrevanIconName.Check);
                builder.AddComponentParameter(29, "Size", 22);
                builder.AddComponentParameter(30, "Class", "jalrevan-option__check");
                builder.CloseComponent();
            }

            builder.CloseElement();
        }

        builder.CloseElement();
    }

    protected override void OnParametersSet()
    {
        _itens = Items.ToList();
        // The array is replaced only when the count changes; with the same count the old
        // references stay until this render overwrites them.
        if (_refs.Length != _itens.Count) _refs = new ElementReference[_itens.Count];
    }

    /// <summary>O foco vai para a opção escolhida; sem ela, para a primeira, de leve.</summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // Initial focus is placed once; later renders leave focus where the keyboard put it.
        if (!firstRender) return;
        var escolhido = _itens.FindIndex(i => IsSelected(i));
        // The first selected item wins even if it is disabled; otherwise the first enabled one.
        // With no items, or all disabled, Proximo(-1, 1) gives -1 and the list itself takes focus.
        var comeco = escolhido >= 0 ? escolhido : Proximo(-1, 1);
        if (comeco < 0) await _lista.FocusAsync();
        else await Focar(comeco);
    }

    private async Task AoTeclar(KeyboardEventArgs e)
    {
        switch (e.Key)
        {
            case "ArrowDown": await Focar(Proximo(_ativo, 1)); break;
            case "ArrowUp": await Focar(Proximo(_ativo, -1)); break;
            case "Home": await Focar(Proximo(-1, 1)); break;
            // Starting at Count makes Count - 1, the last option, the first index checked.
            case "End": await Focar(Proximo(_itens.Count, -1)); break;
            case "Enter":
            case " ": await Escolher(_ativo); break;
            case "Tab":
            case "Escape": await OnClose.InvokeAsync(); break;
            default:
                // Only single letters or digits search; names such as "Shift" are longer than one
                // character and are ignored.
                if (e.Key.Length == 1 && char.IsLetterOrDigit(e.Key[0])) await Focar(PorLetra(e.Key));
                break;
        }
    }

    private async Task Escolher(int indice)
    {
        // Clicks on a disabled option and Enter on an out-of-range _ativo do nothing.
        if (indice < 0 || indice >= _itens.Count || ItemDisabled?.Invoke(_itens[indice]) == true) return;
        _ativo = indice;
        // _ativo moves before the callback, so the next key press starts from the picked option;
        // focus itself is not moved.
        await OnPick.InvokeAsync(_itens[indice]);
    }

    private async Task Focar(int indice)
    {
        // Out-of-range indices, including the -1 that Proximo can return, are a no-op.
        if (indice < 0 || indice >= _itens.Count) return;
        _ativo = indice;
        await _refs[indice].FocusAsync();
    }

    /// <summary>A próxima opção liberada, sempre na mesma direção.</summary>
    private int Proximo(int de, int passo)
    {
        // Walks from the option after de in the passo direction, skipping disabled ones. Example:
        // four items with index 3 disabled, de = 2, passo = 1: index 3 is skipped, 4 ends the
        // loop, and the fallback returns 2, so focus stays.
        for (var i = de + passo; i >= 0 && i < _itens.Count; i += passo)
            if (ItemDisabled?.Invoke(_itens[i]) != true) return i;
        // With nothing enabled that way, an in-range start is kept; a start outside the list, as
        // Home and End pass, yields -1.
        return de >= 0 && de < _itens.Count ? de : -1;
    }

    /// <summary>Foca pela letra digitada, começando da próxima opção (jeito de leitor de tela).</summary>
    private int PorLetra(string letra)
    {
        for (var k = 1; k <= _itens.Count; k++)
        {
            // The search starts after the active option and wraps, checking it last. Example:
            // three items and _ativo = 1 visit indices 2, 0, then 1.
            var i = (_ativo + k) % _itens.Count;
            if (ItemDisabled?.Invoke(_itens[i]) == true) continue;
            if (ItemText(_itens[i]).StartsWith(letra, StringComparison.CurrentCultureIgnoreCase)) return i;
        }
        // No match keeps the active index; with an empty list the loop does not run either.
        return _ativo;
    }
}
