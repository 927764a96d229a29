using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace JALREVAN.UI;

/// <summary>
/// Botão compacto que abre um painel logo abaixo — o ícone de perfil, de notificações ou
/// de configurações, lá do topo da tela. ESC e o botão de fechar (mostrado quando há
/// <see cref="PanelTitle"/>) fecham o painel e devolvem o foco ao botão; quando o foco sai
/// do botão e do painel, o painel também fecha — como um menu de contas costuma se
/// comportar. Foi feito como um <c>button</c>, e não um <c>a href="#"</c>, porque o item
/// alterna o painel, não navega — e o leitor de tela precisa reconhecer que há uma ação
/// aqui, não um link de verdade.
/// </summary>
public class JalrevanWidget : ComponentBase, IDisposable
{
    // O estado de aberto/fechado do botão. Serve para mostrar ou esconder o painel, virar
    // a seta do cartão e amarrar o botão ao painel por aria-expanded.
    private bool _aberto;

    // Indica se o foco está dentro do botão ou do painel — usado para fechar quando o
    // foco some dali (perda do painel).
    private bool _temFoco;

    // Indica que algo dentro do painel acabou de ser tocado — um botão de fechar, uma
    // <c>JalrevanInput</c>, um link. Nesse caso o painel mantém o foco, em vez de fechar, porque
    // o objetivo do toque foi interagir, não sair.
    private bool _interacaoDentro;

    // Referências para devolver o foco ao painel (do botão) e ao botão (do painel, quando
    // ESC ou fechar são usados).
    private ElementReference _painel;
    /// <summary>
    /// _gatilho is the button that receives focus back after ESC or the close button. _devolverFoco
    /// asks for that to happen after the next render.
    /// </summary>
    private ElementReference _gatilho;
    private bool _devolverFoco;

    // Identificador do botão, quando nenhum Id é passado; dele saem os do painel e do
    // título, para amarrar com aria-controls e aria-labelledby. Gerado uma vez.
    private readonly string _idGerado = $"jalrevan-widget-{Guid.NewGuid():N}";

    // Cancela a espera de AoPerderFoco quando o componente é descartado.
    private readonly CancellationTokenSource _fim = new CancellationTokenSource();

    // Indica se o estado Open já foi aplicado depois da primeira renderização.
    private bool _iniciado;

    /// <summary>Conteúdo livre do painel.</summary>
    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    /// <summary>Rodapé livre (ações pequenas dentro do painel).</summary>
    [Parameter]
    public RenderFragment? Footer { get; set; }

    /// <summary>Se informado, vira cabeçalho do painel e ganha um botão para fechar.</summary>
    [Parameter]
    public string? PanelTitle { get; set; }

    /// <summary>
    /// Apenas o ícone (<see cref="JalrevanWidgetVariant.Icon"/>) ou o ícone com título, subtítulo e
    /// uma seta (<see cref="JalrevanWidgetVariant.Card"/>).
    /// </summary>
    [Parameter]
    public JalrevanWidgetVariant Variant { get; set; }

    /// <summary>Ícone mostrado dentro do botão, sempre em estilo duo-tom.</summary>
    [Parameter]
    public JalrevanIconName? Icon { get; set; }

    /// <summary>
    /// URL de uma imagem mostrada no lugar do <see cref="Icon"/> — útil quando o gatilho é o
    /// avatar da pessoa.
    /// </summary>
    [Parameter]
    public string? ImageUrl { get; set; }

    /// <summary>
    /// Texto descritivo do gatilho — "Perfil", "Notificações", "Configurações" — usado para o
    /// leitor de tela (aria-label) e como <c>title</c> no modo apenas ícone. Obrigatório.
    /// </summary>
    [Parameter, EditorRequired]
    public string Label { get; set; } = "";

    /// <summary>
    /// Nome da pessoa ou da tela, em destaque no cartão
    /// (<see cref="JalrevanWidgetVariant.Card"/>). Ignorado no modo apenas ícone.
    /// </summary>
    [Parameter]
    public string? Title { get; set; }

    /// <summary>
    /// Texto de apoio curto abaixo do <see cref="Title"/>. Só aparece no modo cartão e só
    /// quando informado, sem deixar espaço em branco quando ele não vem.
    /// </summary>
    [Parameter]
    public string? Subtitle { get; set; }

    /// <summary>
    /// Número inteiro exibido como etiqueta vermelha no botão — por exemplo o total de novas
    /// notificações. Zero ou menor não mostra nada. A etiqueta é tratada como decorativa pelo
    /// leitor: o total já aparece no nome acessível do botão.
    /// </summary>
    [Parameter]
    public int? Badge { get; set; }

    /// <summary>Largura do painel.</summary>
    [Parameter]
    public JalrevanWidgetPanelSize Size { get; set; }

    /// <summary>Lado do botão onde o painel abre.</summary>
    [Parameter]
    public JalrevanMenuPlacement Placement { get; set; }

    /// <summary>Desabilita o botão.</summary>
    [Parameter]
    public bool Disabled { get; set; }

    /// <summary>Indica o estado, para o uso com <c>bind-Open</c>. Defina <see cref="OpenChanged"/>.</summary>
    [Parameter]
    public bool Open
    {
        get; set;
    }

    /// <summary>Evento disparado quando o painel abre ou fecha, para manter <see cref="Open"/> sincronizado.</summary>
    [Parameter]
    public EventCallback<bool> OpenChanged { get; set; }

    /// <summary>
    /// Identificador do botão, usado para amarrar o painel por aria-labelledby. Gerado
    /// automaticamente quando <see langword="null"/>.
    /// </summary>
    [Parameter]
    public string? Id { get; set; }

    /// <summary>Classes CSS extras, somadas às da caixa do widget.</summary>
    [Parameter]
    public string? Class { get; set; }

    /// <summary>Atributos sobrando, aplicados na caixa do widget.</summary>
    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object?>? AdditionalAttributes { get; set; }

    // Identificador real usado no DOM: o do usuário, se informado, ou o gerado acima.
    private string InputId => string.IsNullOrWhiteSpace(Id) ? _idGerado : Id;

    // Identificador do painel, sempre derivado do id do botão — o sufixo único já está em _idGerado.
    private string PainelId => InputId + "-painel";

    // Identificador do título vinculado do painel (o aria-labelledby do painel).
    private string TituloId => InputId + "-titulo";

    // O nome que o leitor de tela anuncia: "Notificações, 3 novos" quando o badge está
    // visível, sem o número separado do nome — a etiqueta visual é decoração apenas.
    private string NomeAcessivel =>
        Badge is > 0 ? $"{Label}, {Badge} novos" : Label;

    /// <inheritdoc/>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var cartao = Variant == JalrevanWidgetVariant.Card;

        builder.OpenElement(0, "div");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", Css.Join("jalrevan-widget", cartao ? "jalrevan-widget--card" : null, Class));
        // focusin and focusout bubble, so the outer box sees focus moving into or out of both the
        // button and the panel.
        builder.AddAttribute(3, "onfocusin", EventCallback.Factory.Create<FocusEventArgs>(this, () => _temFoco = true));
        builder.AddAttribute(4, "onfocusout", EventCallback.Factory.Create<FocusEventArgs>(this, AoPerderFoco));
        builder.AddAttribute(5, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, AoTeclar));

        // O gatilho.
        builder.OpenElement(6, "button");
        builder.AddAttribute(7, "type", "button");
        builder.AddAttribute(8, "id", InputId);
        builder.AddAttribute(9, "class", Css.Join("jalrevan-widget__trigger", cartao ? "jalrevan-widget__trigger--card" : "jalrevan-widget__trigger--icon"));
        builder.AddAttribute(10, "aria-haspopup", "dialog");
        builder.AddAttribute(11, "aria-expanded", _aberto ? "true" : "false");
        // aria-controls only points at the panel while it is open, because the panel exists in the
        // DOM only then.
        builder.AddAttribute(12, "aria-controls", _aberto ? PainelId : null);
        builder.AddAttribute(13, "aria-label", NomeAcessivel);
        builder.AddAttribute(14, "title", cartao ? null : Label);
        builder.AddAttribute(15, "disabled", Disabled);
        builder.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Alternar));
        builder.AddElementReferenceCapture(17, referencia => _gatilho = referencia);

        if (!string.IsNullOrWhiteSpace(ImageUrl))
        {
            builder.OpenElement(18, "img");
            builder.AddAttribute(19, "class", "jalrevan-widget__image");
            builder.AddAttribute(20, "src", ImageUrl);
            // The image has an empty alt so it is treated as decoration; the button name comes
            // from aria-label.
            builder.AddAttribute(21, "alt");
            builder.CloseElement();
        }
        else if (Icon is { } icone)
        {
            builder.OpenElement(22, "span");
            builder.AddAttribute(23, "class", "jalrevan-widget__icon");
            builder.AddAttribute(24, "aria-hidden", "true");
            builder.OpenComponent<JalrevanIcon>(25);
            builder.AddComponentParameter(26, "Name", icone);
            builder.AddComponentParameter(27, "Style", JalrevanIconStyle.BoldDuotone);
            builder.AddComponentParameter(28, "Size", 20);
            builder.CloseComponent();
            builder.CloseElement();
        }

        if (cartao)
        {
            builder.OpenElement(29, "span");
            builder.AddAttribute(30, "class", "jalrevan-widget__texto");
            builder.OpenElement(31, "span");
            builder.AddAttribute(32, "class", "jalrevan-widget__titulo");
            builder.AddContent(33, Title);
            builder.CloseElement();
            if (!string.IsNullOrWhiteSpace(Subtitle))
            {
                builder.OpenElement(34, "span");
                builder.AddAttribute(35, "class", "jalrevan-widget__subtitulo");
                builder.AddContent(36, Subtitle);
                builder.CloseElement();
            }

            builder.CloseElement();

            builder.OpenComponent<JalrevanIcon>(38);
            builder.AddComponentParameter(39, "Name", _aberto ? JalrevanIconName.AltArrowUp : JalrevanIconName.AltArrowDown);
            builder.AddComponentParameter(40, "Size", 22);
            builder.AddComponentParameter(41, "Class", "jalrevan-widget__chevron");
            builder.CloseComponent();
        }

        // A null, zero or negative Badge does not render the tag. The count is already read out
        // through NomeAcessivel.
        if (Badge is > 0)
        {
            builder.OpenComponent<JalrevanBadge>(42);
            builder.AddComponentParameter(43, "Count", Badge.Value);
            builder.AddComponentParameter(44, "Color", JalrevanColor.Danger);
            builder.AddComponentParameter(45, "Label", $"{Badge} novos");
            builder.AddComponentParameter(46, "Class", "jalrevan-widget__badge");
            builder.AddComponentParameter(47, "aria-hidden", "true");
            builder.CloseComponent();
        }

        builder.CloseElement();

        // O painel.
        if (_aberto)
        {
            builder.OpenElement(48, "div");
            builder.AddAttribute(49, "id", PainelId);
            builder.AddAttribute(50, "class", Css.Join(
                "jalrevan-widget__panel",
                "jalrevan-widget__panel--" + Size.ToString().ToLowerInvariant(),
                "jalrevan-menu__panel--" + Placement.ToString().ToLowerInvariant()));
            builder.AddAttribute(51, "role", "dialog");
            // With no PanelTitle there is no h2, so the dialog takes its name from the button.
            builder.AddAttribute(52, "aria-labelledby", string.IsNullOrWhiteSpace(PanelTitle) ? InputId : TituloId);
            builder.AddAttribute(53, "tabindex", "-1");
            // The mousedown on the panel fires before the focusout that the click causes. This
            // flag tells AoPerderFoco not to close the panel; the click's mouseup clears it, so a
            // click that moved no focus leaves nothing behind for a later close.
            builder.AddAttribute(54, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, () => _interacaoDentro = true));
            builder.AddAttribute(54, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => _interacaoDentro = false));
            builder.AddElementReferenceCapture(55, referencia => _painel = referencia);

            if (!string.IsNullOrWhiteSpace(PanelTitle))
            {
                builder.OpenElement(56, "div");
                builder.AddAttribute(57, "class", "jalrevan-widget__header");
                builder.OpenElement(58, "h2");
                builder.AddAttribute(59, "id", TituloId);
                builder.AddAttribute(60, "class", "jalrevan-widget__header-titulo");
                builder.AddContent(61, PanelTitle);
                builder.CloseElement();

                builder.OpenElement(63, "button");
                builder.AddAttribute(64, "type", "button");
                builder.AddAttribute(65, "class", "jalrevan-widget__close");
                builder.AddAttribute(66, "aria-label", "Fechar " + PanelTitle);
                builder.AddAttribute(67, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, FecharPeloBotao));
                builder.OpenComponent<JalrevanIcon>(68);
                builder.AddComponentParameter(69, "Name", JalrevanIconName.Close);
                builder.AddComponentParameter(70, "Size", 24);
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.OpenElement(71, "div");
            builder.AddAttribute(72, "class", "jalrevan-widget__body jalrevan-scrollbar");
            builder.AddContent(73, ChildContent);
            builder.CloseElement();

            if (Footer is not null)
            {
                builder.OpenElement(74, "div");
                builder.AddAttribute(75, "class", "jalrevan-widget__footer");
                builder.AddContent(76, Footer);
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        builder.CloseElement();
    }

    /// <inheritdoc/>
    protected override void OnParametersSet()
    {
        // On the first pass Open is always taken as the initial state. After that, an outside
        // value is only accepted when OpenChanged has a delegate, so an unbound Open does not undo
        // internal toggles.
        if (!_iniciado)
        {
            _iniciado = true;
            _aberto = Open;
            return;
        }

        // Sincroniza o estado interno com o valor que veio de fora (para usuários que
        // escolhem <c>bind-Open</c>).
        if (Open != _aberto && OpenChanged.HasDelegate)
        {
            _aberto = Open;
        }
    }

    private async Task Alternar()
    {
        // A click on the button clears any inside-interaction mark left over, so it cannot stop a
        // later close on focus loss.
        _interacaoDentro = false;
        _aberto = !_aberto;
        // Open is also written locally, so the next OnParametersSet does not see a difference and
        // reopen or close the panel by mistake.
        Open = _aberto;
        await OpenChanged.InvokeAsync(_aberto);
    }

    private async Task AoTeclar(KeyboardEventArgs e)
    {
        // ESC fecha o painel e devolve o foco ao gatilho — como um menu de contas nativo.
        if (e.Key == "Escape" && _aberto)
        {
            Fechar(devolverFoco: true);
            await OpenChanged.InvokeAsync(false);
        }
    }

    // O botão de fechar do cabeçalho: fecha, devolve o foco ao gatilho e avisa quem usa
    // bind-Open, como o ESC.
    private async Task FecharPeloBotao()
    {
        Fechar(devolverFoco: true);
        await OpenChanged.InvokeAsync(false);
    }

    // Perdeu o foco dentro da caixa do botão ou do painel: aguarda um intervalo breve e,
    // se nada recebeu o foco (saiu para fora dos dois), fecha — o mesmo padrão de um menu
    // de contas que some quando o usuário toca em qualquer outro ponto da tela. Se a
    // interação foi dentro do painel (foi sinalizado com _interacaoDentro no mousedown),
    // o clique é respeitado e o foco volta ao painel — o usuário só escolheu um item.
    private async Task AoPerderFoco()
    {
        _temFoco = false;
        // Read before the wait, during which the mouseup of the same click clears the flag.
        var interacaoDentro = _interacaoDentro;
        if (!_aberto)
        {
            return;
        }

        try
        {
            // The 60 ms wait lets focusin on the new element arrive first. If focus moved inside
            // the box, _temFoco is true again and the panel stays open.
            await Task.Delay(60, _fim.Token);
        }
        catch (OperationCanceledException)
        {
            // Cancellation only happens on Dispose; after that the component must not touch state
            // or render.
            return;
        }

        if (_temFoco || !_aberto)
        {
            // A mousedown inside that kept focus inside is spent here too, so it cannot hold up
            // the next close.
            _interacaoDentro = false;
            return;
        }

        if (interacaoDentro)
        {
            _interacaoDentro = false;
            // The mark is used once: it is cleared, and focus goes back to the panel, which takes
            // focus through tabindex -1.
            await _painel.FocusAsync();
            return;
        }

        Fechar(devolverFoco: false);
        await OpenChanged.InvokeAsync(false);
        // StateHasChanged is called explicitly because the close happens after an await that
        // follows the Task.Delay.
        StateHasChanged();
    }

    /// <inheritdoc/>
    public void Dispose()
    {
        // Cancelling first stops any AoPerderFoco still waiting, before the source is disposed.
        _fim.Cancel();
        _fim.Dispose();
    }

    // Fecha o painel, sinalizando se o foco deve ser devolvido para o botão (depois de uma
    // renderização confirmada, pois o painel pode ainda não exista no DOM neste momento).
    private void Fechar(bool devolverFoco)
    {
        _aberto = false;
        Open = false;
        _devolverFoco = devolverFoco;
    }

    /// <inheritdoc/>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // Devolve o foco ao gatilho só depois da renderização confirmada — o painel ainda
        // não existe no DOM no mesmo ciclo do ESC.
        if (!_devolverFoco)
        {
            return;
        }

        _devolverFoco = false;
        await _gatilho.FocusAsync();
    }
}
