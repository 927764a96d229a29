using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace JALREVAN.UI;

/// <summary>
/// Componente de filtros que adiciona:
/// badge de contagem na seleção, header com título + botão de fechar e um footer
/// com botões "Aplicar" e "Limpar" — o padrão de filtros da JALREVAN.
/// </summary>
/// <remarks>
/// Pensado pra ser usado em todo componente Blazor do sistema que possa oferecer filtros:
/// coloque os filtros como ChildContent e conecte os eventos OnApply/OnClear pra aplicar
/// ou limpar os filtros da sua tela.
/// </remarks>
public class JalrevanFilter : ComponentBase, IDisposable
{
    /// <summary>
    /// Set by focusin on the wrapper and cleared by focusout; after the 60 ms wait it tells whether
    /// focus came back inside the component.
    /// </summary>
    private bool _temFoco;
    /// <summary>
    /// Set by a mousedown inside the panel, so a focus loss caused by that click refocuses the
    /// panel instead of closing it.
    /// </summary>
    private bool _interacaoDentro;
    /// <summary>
    /// Consumed once in OnAfterRenderAsync; it takes priority over _focarPainel, so a close always
    /// sends focus to the trigger.
    /// </summary>
    private bool _devolverFoco;
    /// <summary>
    /// Consumed only while the panel is open, because _painel refers to an element that exists only
    /// while the panel is rendered.
    /// </summary>
    private bool _focarPainel;

    // Seguimos o valor do Open que vem do pai.
    private bool _aberto;
    /// <summary>
    /// The last Open value received from the parent. It lets OnParametersSet tell a real change
    /// from a re-render that repeats the same value.
    /// </summary>
    private bool _ultimoDoPai;

    // O id do gatilho quando nenhum Id for passado.
    private readonly string _idGerado = $"jalrevan-filter-{Guid.NewGuid():N}";

    // Cancela a espera pela volta do foco quando o componente é descartado.
    private readonly CancellationTokenSource _fim = new();

    /// <summary>
    /// Captured on every render. FocusAsync is only called after a render, so the reference points
    /// at the live element.
    /// </summary>
    private ElementReference _gatilho;
    private ElementReference _painel;

    /* Parâmetros abaixo -- JalrevanFilter */

    /// <summary>
    /// Label ao lado do ícone do gatilho. Padrão: <c>"Filtros"</c>.
    /// </summary>
    [Parameter]
    public string Label { get; set; } = "Filtros";

    /// <summary>
    /// Título exibido no header do painel. Padrão: <c>"Filtros"</c>.
    /// </summary>
    [Parameter]
    public string Title { get; set; } = "Filtros";

    /// <summary>
    /// Texto do botão "Limpar". Padrão: <c>"Limpar"</c>.
    /// </summary>
    [Parameter]
    public string ClearText { get; set; } = "Limpar";

    /// <summary>
    /// Texto do botão "Aplicar". Padrão: <c>"Aplicar"</c>.
    /// </summary>
    [Parameter]
    public string ApplyText { get; set; } = "Aplicar";

    /// <summary>
    /// A value above zero shows the badge. Zero or a negative value hides it.
    /// </summary>
    [Parameter] public int Count { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }
    [Parameter] public bool Open { get; set; }
    [Parameter] public EventCallback<bool> OpenChanged { get; set; }
    [Parameter] public EventCallback OnApply { get; set; }
    [Parameter] public EventCallback OnClear { get; set; }
    [Parameter] public JalrevanMenuPlacement Placement { get; set; }
    [Parameter] public bool Disabled { get; set; }
    [Parameter] public string? Id { get; set; }
    [Parameter] public string? Class { get; set; }

    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    /// <summary>
    /// Id do gatilho, usado também como base dos ids do painel e do título.
    /// Gerado automaticamente quando não for passado.
    /// </summary>
    private string InputId => string.IsNullOrWhiteSpace(Id) ? _idGerado : Id!;

    /// <summary>
    /// Id do painel, que vincula o gatilho com <c>aria-controls</c>.
    /// </summary>
    private string PainelId => InputId + "-painel";

    /// <summary>
    /// Id do título, que vincula o painel com <c>aria-labelledby</c>.
    /// </summary>
    private string TituloId => InputId + "-titulo";

    /// <summary>
    /// Texto do contador, com singular e plural.
    /// </summary>
    private string ContadorLabel =>
        Count == 1 ? "1 filtro escolhido" : $"{Count} filtros escolhidos";

    /// <summary>
    /// When the parent keeps passing the same Open value, the local state wins. Example: the parent
    /// binds Open=false, the user opens the panel, and the parent re-renders with false again; the
    /// panel stays open because false equals _ultimoDoPai.
    /// </summary>
    protected override void OnParametersSet()
    {
        // Só importa o Open do pai se ele de fato mudou — assim dá pra abrir o
        // painel programaticamente sem o usuário não conseguir fechar depois.
        if (Open == _ultimoDoPai)
        {
            return;
        }

        // Both fields must be updated together. Updating only _aberto would make the next
        // identical value count as a change again.
        _ultimoDoPai = Open;
        _aberto = Open;

        // Se dá pra abrir o painel programaticamente, o foco vai pra dentro dele —
        // senão o teclado ficaria parado num botão lá fora.
        if (_aberto)
        {
            _focarPainel = true;
        }
    }

    /// <inheritdoc />
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", Css.Join(new[] { "jalrevan-filter", "jalrevan-c-accent", Class }));
        // Any focus landing in the trigger or panel marks focus as inside, which cancels a pending
        // close in AoPerderFoco.
        builder.AddAttribute(3, "onfocusin", EventCallback.Factory.Create<FocusEventArgs>(this, () => { _temFoco = true; }));
        builder.AddAttribute(4, "onfocusout", EventCallback.Factory.Create<FocusEventArgs>(this, AoPerderFoco));

        builder.OpenElement(5, "button");
        builder.AddAttribute(6, "type", "button");
        builder.AddAttribute(7, "id", InputId);
        builder.AddAttribute(8, "class", Css.Join(new[] { "jalrevan-filter__trigger", _aberto ? "jalrevan-filter__trigger--open" : null }));
        builder.AddAttribute(9, "aria-expanded", _aberto ? "true" : "false");
        // aria-controls is set only while the panel exists, because the id it points to is not
        // rendered when the panel is closed.
        builder.AddAttribute(10, "aria-controls", _aberto ? PainelId : null);
        builder.AddAttribute(11, "disabled", Disabled);
        builder.AddAttribute(12, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Alternar));
        builder.AddElementReferenceCapture(13, valor => _gatilho = valor);

        builder.OpenElement(14, "span");
        builder.AddAttribute(15, "class", "jalrevan-filter__icone");
        builder.AddAttribute(16, "aria-hidden", "true");
        builder.OpenComponent<JalrevanIcon>(17);
        builder.AddComponentParameter(18, "Name", JalrevanIconName.Tuning4);
        builder.AddComponentParameter(19, "Style", JalrevanIconStyle.Bold);
        builder.AddComponentParameter(20, "Size", 20);
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(21, "\n        ");

        builder.OpenElement(22, "span");
        builder.AddAttribute(23, "class", "jalrevan-filter__texto");
        builder.AddContent(24, Label);
        builder.CloseElement();

        if (Count > 0)
        {
            builder.OpenComponent<JalrevanBadge>(25);
            builder.AddComponentParameter(26, "Count", Count);
            builder.AddComponentParameter(27, "Color", JalrevanColor.Danger);
            builder.AddComponentParameter(28, "Label", ContadorLabel);
            builder.CloseComponent();
        }

        builder.CloseElement();

        if (_aberto)
        {
            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "id", PainelId);
            // The modifier class comes from the enum name, so Placement.BottomEnd becomes
            // "jalrevan-filter__panel--bottomend". Renaming an enum member therefore changes the
            // CSS class.
            builder.AddAttribute(31, "class", Css.Join(new[] { "jalrevan-filter__panel", "jalrevan-filter__panel--" + Placement.ToString().ToLowerInvariant() }));
            builder.AddAttribute(32, "role", "dialog");
            builder.AddAttribute(33, "aria-modal", "false");
            builder.AddAttribute(34, "aria-labelledby", TituloId);
            // A tabindex of -1 lets the panel receive focus from code without becoming a tab stop.
            builder.AddAttribute(35, "tabindex", "-1");
            // Mousedown fires before the focusout caused by the same click, so the flag is already
            // set when AoPerderFoco reads it. The click's mouseup clears it, so a click that moved no
            // focus leaves nothing behind for a later close.
            builder.AddAttribute(36, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, () => { _interacaoDentro = true; }));
            builder.AddAttribute(36, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => { _interacaoDentro = false; }));
            builder.AddAttribute(37, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, AoTeclarPainel));
            builder.AddElementReferenceCapture(38, valor => _painel = valor);

            builder.OpenElement(39, "div");
            builder.AddAttribute(40, "class", "jalrevan-filter__header");
            builder.OpenElement(41, "span");
            builder.AddAttribute(42, "class", "jalrevan-filter__titulo");
            builder.AddAttribute(43, "id", TituloId);
            builder.AddContent(44, Title);
            builder.CloseElement();
            builder.AddMarkupContent(45, "\n                ");
            builder.OpenElement(46, "button");
            builder.AddAttribute(47, "type", "button");
            builder.AddAttribute(48, "class", "jalrevan-filter__fechar");
            builder.AddAttribute(49, "aria-label", "Fechar os filtros");
            builder.AddAttribute(50, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => FecharAsync(true)));
            builder.OpenComponent<JalrevanIcon>(51);
            builder.AddComponentParameter(52, "Name", JalrevanIconName.CloseCircle);
            builder.AddComponentParameter(53, "Style", JalrevanIconStyle.Bold);
            builder.AddComponentParameter(54, "Size", 20);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(55, "\n            ");

            builder.OpenElement(56, "div");
            builder.AddAttribute(57, "class", "jalrevan-filter__body");
            builder.AddContent(58, ChildContent);
            builder.CloseElement();
            builder.AddMarkupContent(59, "\n            ");

            builder.OpenElement(60, "div");
            builder.AddAttribute(61, "class", "jalrevan-filter__footer");
            builder.OpenComponent<JalrevanButton>(62);
            builder.AddComponentParameter(63, "Variant", JalrevanButtonVariant.Outlined);
            builder.AddComponentParameter(64, "Color", JalrevanColor.Neutral);
            builder.AddComponentParameter(65, "Class", "jalrevan-filter__acao");
            // Clear does not close the panel, so the user can keep adjusting the filters after
            // clearing.
            builder.AddComponentParameter(66, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Limpar));
            builder.AddAttribute(67, "ChildContent", (RenderFragment)(conteudo => conteudo.AddContent(68, ClearText)));
            builder.CloseComponent();
            builder.AddMarkupContent(69, "\n                ");
            builder.OpenComponent<JalrevanButton>(70);
            builder.AddComponentParameter(71, "Class", "jalrevan-filter__acao");
            builder.AddComponentParameter(72, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Aplicar));
            builder.AddAttribute(73, "ChildContent", (RenderFragment)(conteudo => conteudo.AddContent(74, ApplyText)));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// The trigger both opens and closes the panel, and the parent is notified through OpenChanged.
    /// </summary>
    private async Task Alternar()
    {
        _aberto = !_aberto;

        // Quem devolve o foco é quem fez o painel sumir:
        // abriu → vai pro painel; fechou → volta pro gatilho.
        _focarPainel = _aberto;
        // Exactly one of the two focus flags is set, so focus goes either to the panel or to the
        // trigger.
        _devolverFoco = !_aberto;

        await OpenChanged.InvokeAsync(_aberto);
    }

    /// <summary>
    /// Calling this when the panel is already closed does nothing, which avoids a second
    /// OpenChanged(false).
    /// </summary>
    private async Task FecharAsync(bool devolverFoco)
    {
        if (!_aberto)
        {
            return;
        }

        _aberto = false;
        _devolverFoco = devolverFoco;
        await OpenChanged.InvokeAsync(false);
    }

    private async Task Aplicar()
    {
        // The apply handler finishes before the panel closes, so the parent sees its filters
        // applied before it receives OpenChanged(false).
        await OnApply.InvokeAsync();
        await FecharAsync(true);
    }

    private Task Limpar()
    {
        return OnClear.InvokeAsync();
    }

    private async Task AoTeclarPainel(KeyboardEventArgs e)
    {
        if (e.Key != "Escape")
        {
            return;
        }

        await FecharAsync(true);
    }

    /// <summary>
    /// Fecha o menu quando o foco sai de dentro do painel.
    /// </summary>
    /// <remarks>
    /// A gente espera um instante antes de fechar: se o foco caiu de novo dentro
    /// do painel, fica aberto.
    /// </remarks>
    private async Task AoPerderFoco()
    {
        // This is cleared before the wait. A focusin during the 60 ms sets it again, and that
        // keeps the panel open.
        _temFoco = false;
        // Read before the wait, during which the mouseup of the same click clears the flag.
        var interacaoDentro = _interacaoDentro;

        if (!_aberto)
        {
            return;
        }

        // Espera um pouco pra ver se o foco volta pra dentro do painel.
        try
        {
            // 60 ms gives focus time to move between elements inside the component, because
            // focusout fires before the next focusin.
            await Task.Delay(60, _fim.Token);
        }
        catch (OperationCanceledException)
        {
            // O componente foi descartado — nada a fazer.
            return;
        }

        // O foco voltou pra dentro, ou alguém já cuidou de fechar.
        if (_temFoco || !_aberto)
        {
            // A mousedown inside that kept focus inside is spent here too, so it cannot hold up
            // the next close.
            _interacaoDentro = false;
            return;
        }

        // O foco só "saiu" porque o usuário clicou dentro do painel.
        // Foca de volta no painel pra evitar que o menu feche.
        if (interacaoDentro)
        {
            // The flag is reset here so that only the focus loss caused by that click is treated
            // as an internal interaction.
            _interacaoDentro = false;
            await _painel.FocusAsync();
            return;
        }

        // This close sets no focus-return flag, because focus has already gone somewhere else
        // outside the component.
        _aberto = false;
        await OpenChanged.InvokeAsync(false);
        // This runs after the await and outside the original event cycle, so the re-render has to
        // be requested explicitly.
        StateHasChanged();
    }

    /// <inheritdoc />
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (_devolverFoco)
        {
            _devolverFoco = false;
            _focarPainel = false;

            await _gatilho.FocusAsync();
        }
        else if (_focarPainel && _aberto)
        {
            _focarPainel = false;

            await _painel.FocusAsync();
        }
    }

    /// <inheritdoc />
    public void Dispose()
    {
        // Solta o await que ficou esperando o foco nos filtros sair.
        _fim.Cancel();
        // Cancelling first makes a pending Task.Delay end with OperationCanceledException, which
        // AoPerderFoco treats as a plain return.
        _fim.Dispose();
    }
}
