using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace JALREVAN.UI;

/// <summary>
/// Conjunto de abas: só uma fica em destaque, e as demais seguem na mesma linha para você
/// escolher entre elas. Diferente de alternar telas, aqui o usuário vê as opções lado a
/// lado e toca na que quer.
/// <para>
/// É usado assim, sem precisar dizer onde começa e termina a escolha:
/// </para>
/// <code>
/// &lt;JalrevanTabs @bind-Value="aba" Label="Modo de ingresso"&gt;
///     &lt;JalrevanTab Value="livre"&gt;Assíncrono&lt;/JalrevanTab&gt;
///     &lt;JalrevanTab Value="sincrono"&gt;Síncrono&lt;/JalrevanTab&gt;
/// &lt;/JalrevanTabs&gt;
/// </code>
/// <para>
/// Clicar numa aba já escolhida não a "desliga": ela continua escolhida. Ao escolher uma
/// aba pelo teclado, o foco vai junto para ela.
/// </para>
/// </summary>
public class JalrevanTabs : ComponentBase
{
    /// <summary>As abas do conjunto — normalmente abas do tipo <see cref="JalrevanTab"/>, uma ao lado da outra.</summary>
    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    /// <summary>
    /// Como as opções aparecem. Com <see cref="JalrevanTabsVariant.Button"/> são cápsulas;
    /// com <see cref="JalrevanTabsVariant.Floating"/> são uma aba flutuando em cima de cada cartão
    /// de conteúdo, como um fichário.
    /// </summary>
    [Parameter]
    public JalrevanTabsVariant Variant { get; set; }

    /// <summary>
    /// Forma das cápsulas: com <see cref="JalrevanFieldShape.Pill"/> ficam arredondadas. Só vale
    /// para a variante <see cref="JalrevanTabsVariant.Button"/>.
    /// </summary>
    [Parameter]
    public JalrevanFieldShape Shape { get; set; }

    /// <summary>Cor do conjunto.</summary>
    [Parameter]
    public JalrevanColor Color { get; set; }

    /// <summary>O valor da aba escolhida.</summary>
    [Parameter]
    public string? Value { get; set; }

    /// <summary>Avisa quando outra aba é escolhida — usado por <c>bind-Value</c>.</summary>
    [Parameter]
    public EventCallback<string> ValueChanged { get; set; }

    /// <summary>Nome do conjunto, para quem usa leitor de tela. Obrigatório.</summary>
    [Parameter, EditorRequired]
    public string Label { get; set; } = "";

    /// <summary>Classes CSS extras, somadas às do conjunto.</summary>
    [Parameter]
    public string? Class { get; set; }

    /// <summary>Atributos sobrando, aplicados na caixa do conjunto.</summary>
    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object?>? AdditionalAttributes { get; set; }

    // As abas que se apresentaram, pela ordem em que aparecem.
    private readonly List<JalrevanTab> _abas = [];

    // O valor da aba escolhida. Fica aqui, e não no parâmetro, para o clique continuar
    // funcionando mesmo quando o valor não é amarrado com bind-Value.
    private string? _valor;

    // Às vezes a mudança vem de fora, pelo bind-Value. Guardamos o último valor recebido
    // para não interpretar o mesmo aviso duas vezes.
    private string? _ultimoDoPai;

    // Liga para a aba escolhida pelo teclado receber o foco assim que a tela for redesenhada.
    // Tem que esperar o redesenho: na hora da tecla, a nova aba escolhida ainda não existe.
    private bool _focarEscolhida;

    /// <summary>
    /// Only the default colour is listed as allowed for the tab set; JalrevanColorCss.Class gets
    /// this list together with the component name.
    /// </summary>
    private static readonly JalrevanColor[] Cores = [default(JalrevanColor)];

    /// <summary>
    /// The variant name becomes a modifier class in lowercase, so Button gives
    /// "jalrevan-tabs--button". The pill class is added only when the variant is Button and the shape
    /// is Pill.
    /// </summary>
    private string Classes => Css.Join(
        "jalrevan-tabs",
        "jalrevan-tabs--" + Variant.ToString().ToLowerInvariant(),
        Variant == JalrevanTabsVariant.Button && Shape == JalrevanFieldShape.Pill ? "jalrevan-tabs--pill" : null,
        JalrevanColorCss.Class(Color, "JalrevanTabs", Cores),
        Class);

    // As abas perguntam aqui como se configuram.
    internal JalrevanTabsVariant VarianteAtual => Variant;

    /// <inheritdoc/>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", Classes);

        // The tablist sits inside the outer box and the keydown handler is attached here, so arrow
        // keys only act while focus is inside the list.
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "jalrevan-tabs__list");
        builder.AddAttribute(5, "role", "tablist");
        builder.AddAttribute(6, "aria-label", Label);
        builder.AddAttribute(7, "aria-orientation", "horizontal");
        builder.AddAttribute(8, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, AoTeclar));

        // As abas encontram o conjunto por este valor em cascata.
        builder.OpenComponent<CascadingValue<JalrevanTabs>>(9);
        // IsFixed is true because the instance never changes, so the tabs are not re-rendered each
        // time the set renders.
        builder.AddComponentParameter(10, "Value", this);
        builder.AddComponentParameter(11, "IsFixed", true);
        builder.AddComponentParameter(12, "ChildContent", (RenderFragment)(conteudo => conteudo.AddContent(13, ChildContent)));
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
    }

    /// <inheritdoc/>
    protected override void OnParametersSet()
    {
        // A new parent value only takes effect when it differs from the last one received. That
        // way a re-render that keeps the same Value does not overwrite a choice made by click or
        // keyboard when there is no binding.
        if (Value == _ultimoDoPai)
        {
            return;
        }

        _ultimoDoPai = Value;
        _valor = Value;
        AvisarAbas();
    }

    // Pede que cada aba redesenhe sempre que a escolha muda, para o marcador e as cores
    // de todas ficarem corretos ao mesmo tempo.
    private void AvisarAbas()
    {
        foreach (var aba in _abas)
        {
            aba.Redesenhar();
        }
    }

    /// <summary>
    /// Registering the same tab twice is ignored, so the list keeps each tab once, in the order it
    /// arrived.
    /// </summary>
    internal void Registrar(JalrevanTab aba)
    {
        if (_abas.Contains(aba))
        {
            return;
        }

        _abas.Add(aba);

        // Sem nada escolhido, a primeira aba utilizável ganha por padrão — assim sempre
        // sobra uma escolhida.
        if (_valor is null && !aba.Disabled)
        {
            _valor = aba.Value;
        }
    }

    /// <summary>
    /// Only a tab that was really in the list can change the choice; removing an unknown tab does
    /// nothing.
    /// </summary>
    internal void Remover(JalrevanTab aba)
    {
        if (!_abas.Remove(aba))
        {
            return;
        }

        // Se a aba que saiu era a escolhida, entra a primeira que sobrou — assim o valor
        // do conjunto nunca aponta para uma escolha que não existe mais.
        if (aba.Value == _valor)
        {
            EscolherPrimeiraHabilitada();
        }
    }

    // Uma aba mandou avisar que a sua propriedade Disabled mudou.
    internal void AbaMudou(JalrevanTab aba)
    {
        // Se a aba acabou de ficar bloqueada e era a escolhida, soltá-la seria o mesmo que
        // escolher uma aba inutilizável. Em vez disso, entra a próxima que pode ser usada e o
        // aviso assegura que o valor do conjunto acompanhe a mudança.
        if (aba.Disabled && aba.Value == _valor)
        {
            EscolherPrimeiraHabilitada();
        }
    }

    /// <summary>
    /// When no enabled tab remains, or the first enabled tab is already chosen, nothing changes and
    /// no notice is sent.
    /// </summary>
    private void EscolherPrimeiraHabilitada()
    {
        var primeira = _abas.FirstOrDefault(a => !a.Disabled);
        if (primeira is null || primeira.Value == _valor)
        {
            return;
        }

        _valor = primeira.Value;
        AvisarAbas();
        // The notice is started without waiting for it, because this method is called from
        // synchronous paths such as Remover and AbaMudou.
        if (ValueChanged.HasDelegate)
        {
            ValueChanged.InvokeAsync(_valor);
        }
    }

    // A aba pergunta se é ela a escolhida.
    internal bool Escolhida(JalrevanTab aba) => aba.Value == _valor;

    // Escolhe uma aba, pelo clique ou pelo teclado. Clicar na aba que já está escolhida
    // não a "desliga": ela continua escolhida, só não conta como mudança.
    internal async Task EscolherAsync(JalrevanTab aba)
    {
        // A disabled tab or the tab already chosen is ignored, so ValueChanged only fires on a
        // real change.
        if (aba.Disabled || Escolhida(aba))
        {
            return;
        }

        // The choice is stored before the notice, so the tabs see the new value even when the
        // parent does not bind Value.
        _valor = aba.Value;

        // Avisa quem está usando o conjunto, para o conteúdo de baixo trocar junto.
        await ValueChanged.InvokeAsync(aba.Value);
        AvisarAbas();
    }

    // Navegação do teclado: as setas da esquerda e da direita andam, em círculo, entre as
    // abas habilitadas, Home e End vão à primeira e à última, e a seleção segue o foco.
    // A desabilitada fica de fora.
    private async Task AoTeclar(KeyboardEventArgs e)
    {
        var habilitadas = Habilitadas();
        if (habilitadas.Count == 0)
        {
            return;
        }

        // When the chosen tab is not among the enabled ones, navigation counts from the first
        // enabled tab.
        var atual = habilitadas.FindIndex(Escolhida);
        if (atual < 0)
        {
            atual = 0;
        }

        // With 3 enabled tabs and index 0, ArrowLeft gives (0 - 1 + 3) % 3 = 2, wrapping to the
        // last one. Any other key gives -1 and is ignored.
        var proximo = e.Key switch
        {
            "ArrowRight" => (atual + 1) % habilitadas.Count,
            "ArrowLeft" => (atual - 1 + habilitadas.Count) % habilitadas.Count,
            "Home" => 0,
            "End" => habilitadas.Count - 1,
            _ => -1
        };
        if (proximo < 0)
        {
            return;
        }

        // O foco vai junto para a nova aba — depois do redesenho, não agora, porque neste
        // momento a aba escolhida ainda não existe no DOM.
        _focarEscolhida = true;
        // If the tab is already chosen, EscolherAsync does nothing, yet the focus flag stays set
        // and is used after the next render.
        await EscolherAsync(habilitadas[proximo]);
    }

    private List<JalrevanTab> Habilitadas() => _abas.Where(a => !a.Disabled).ToList();

    // Depois de cada redesenho confere se há foco pendente para pôr na aba escolhida.
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (!_focarEscolhida)
        {
            return;
        }

        // The flag is cleared before awaiting, so a render that happens during the focus call does
        // not focus the tab again.
        _focarEscolhida = false;
        var aba = _abas.FirstOrDefault(Escolhida);
        if (aba is not null)
        {
            await aba.FocarAsync();
        }
    }
}
