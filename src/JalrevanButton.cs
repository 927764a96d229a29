using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace JALREVAN.UI;

/// <summary>
/// Botao do JALREVAN com variantes visuais, tamanhos e estados explicitos.
/// </summary>
/// <remarks>
/// <para>
/// Use <c>JalrevanButton</c> para qualquer chamada de acao do projeto. O componente expoe a <c>ElementReference</c> do botao na propriedade <c>Element</c>, para integracoes que precisem foco programatico sem trocar o botao por um div clicavel.
/// </para>
/// </remarks>
/// <example>
/// Botao principal simples:
/// <code>
/// &lt;JalrevanButton Variant="JalrevanButtonVariant.Filled" OnClick="Salvar"&gt;Salvar&lt;/JalrevanButton&gt;
/// </code>
/// </example>
/// <example>
/// Botao com icones de inicio e fim:
/// <code>
/// &lt;JalrevanButton StartIcon="JalrevanIconName.Add" EndIcon="JalrevanIconName.CaretForward"&gt;Adicionar&lt;/JalrevanButton&gt;
/// </code>
/// </example>
public class JalrevanButton : ComponentBase
{
    /// <summary>
    /// Set by the reference capture during render. Before the first render, Element holds a default
    /// reference that points to no element.
    /// </summary>
    private ElementReference _elemento;

    /// <summary>
    /// These are the allowed colours for the button. Inverse is included and Info is not.
    /// </summary>
    private static readonly JalrevanColor[] Cores =
    {
        JalrevanColor.Accent,
        JalrevanColor.Neutral,
        JalrevanColor.Success,
        JalrevanColor.Danger,
        JalrevanColor.Warning,
        JalrevanColor.Inverse
    };

    /// <summary>
    /// Variante visual do botao.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Use <see cref="JalrevanButtonVariant.Filled"/> para CTA principal, <see cref="JalrevanButtonVariant.Tonal"/> para proxima acao,
    /// <see cref="JalrevanButtonVariant.Outlined"/> para acao secundaria, <see cref="JalrevanButtonVariant.Text"/> para acao discreta e
    /// <see cref="JalrevanButtonVariant.Destructive"/> apenas para acoes de risco.
    /// </para>
    /// </remarks>
    [Parameter] public JalrevanButtonVariant Variant { get; set; }

    /// <summary>
    /// Cor da acao dentro da variante escolhida.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Use <code>JalrevanColor.Neutral</code> para ação comum, <code>Accent</code> para principal, <code>Success</code> para confirmação, <code>Warning</code> para cuidado, <code>Danger</code> para perigo explícito e <code>Inverse</code> para contrastes especiais.
    /// </para>
    /// </remarks>
    [Parameter] public JalrevanColor Color { get; set; }

    /// <summary>
    /// Icone exibido antes do texto.
    /// </summary>
    /// <remarks>
    /// <para>
    /// O icone e renderizado com tamanho 20 antes do rotulo e nao deve competir com o texto.
    /// </para>
    /// </remarks>
    [Parameter] public JalrevanIconName? StartIcon { get; set; }

    /// <summary>
    /// Icone exibido depois do texto.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Use para navegação auxiliar ou indicadores de próxima ação. Não coloque estado textual importante somente no ícone; o texto do botão continua sendo a fonte principal de compreensão.
    /// </para>
    /// </remarks>
    [Parameter] public JalrevanIconName? EndIcon { get; set; }

    /// <summary>
    /// Tipo HTML interno do botao.
    /// </summary>
    /// <remarks>
    /// <para>
    /// <see cref="JalrevanButtonType.Button"/> e o padrao. Use <see cref="JalrevanButtonType.Submit"/> apenas dentro de formulario que realmente
    /// deve ser enviado pelo proprio botao.
    /// </para>
    /// </remarks>
    [Parameter] public JalrevanButtonType Type { get; set; }

    /// <summary>
    /// Desabilita o botao.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Use <code>Disabled</code> quando a ação está temporariamente indisponível e ajuda o usuario nao tente uma acao indevida. O atributo nativo <code>disabled</code> é renderizado somente nesse caso. Sempre que possível, deixe claro em outro ponto da tela por que a acao está indisponível.
    /// </para>
    /// </remarks>
    [Parameter] public bool Disabled { get; set; }

    /// <summary>
    /// Callback disparado pelo clique nativo do botao.
    /// </summary>
    /// <remarks>
    /// <para>
    /// O callback recebe <code>MouseEventArgs</code>. Não use mecanismo paralelo de evento no pai para o mesmo clique, porque isso duplica ações assíncronas e cria bugs de estado.
    /// </para>
    /// </remarks>
    [Parameter] public EventCallback<MouseEventArgs> OnClick { get; set; }

    /// <summary>
    /// Texto principal do botao.
    /// </summary>
    /// <remarks>
    /// <para>
    /// <code>ChildContent</code> permite rótulo composto. Em ação comum, mantenha o texto visível também para leitores de tela. Se você colocar apenas ícones, use <code>AdditionalAttributes</code> com <code>aria-label</code> ou <code>aria-labelledby</code>.
    /// </para>
    /// </remarks>
    [Parameter] public RenderFragment? ChildContent { get; set; }

    /// <summary>
    /// Classe CSS extra adicionada ao botao.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Prefira passar <code>class</code> sem abrir mão da variante/cor do botao. A classe extra vem depois das classes da variante e deve complementar o visual, não substituir apenas cor de fundo por cima de uma borda ou peso incompatível.
    /// </para>
    /// </remarks>
    [Parameter] public string? Class { get; set; }

    /// <summary>
    /// Parametros extras capturados pelo Blazor.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Os parametros extras entram no botao renderizado. <code>type</code>, <code>class</code>, <code>disabled</code> e <code>onclick</code> sao definidos depois e prevalecem sobre eles.
    /// </para>
    /// </remarks>
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object?>? AdditionalAttributes { get; set; }

    /// <summary>
    /// Referencia nativa do botao quando o aplicativo precisar de interop.
    /// </summary>
    /// <remarks>
    /// <para>
    /// A propriedade permite focar, medir ou conectar comportamento externo sem localizar o botao por seletor global. Exemplo: guarde a referencia em campo privado e use com <code>ElementReference</code>.
    /// </para>
    /// </remarks>
    public ElementReference Element => _elemento;

    /// <summary>
    /// The order is base, variant modifier, colour, one modifier for each icon present, then the
    /// caller's Class. The icon modifiers depend only on whether the icon is set.
    /// </summary>
    private string RootClass =>
        Css.Join(
            "jalrevan-button",
            "jalrevan-button--" + JalrevanButtonCss.Variant(Variant),
            JalrevanColorCss.Class(Color, nameof(JalrevanButton), Cores),
            StartIcon.HasValue ? "jalrevan-button--start-icon" : null,
            EndIcon.HasValue ? "jalrevan-button--end-icon" : null,
            Class);

    private string TypeValue => JalrevanButtonCss.Type(Type);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Extra attributes go first. On a name clash, the type, class, disabled and onclick added
        // after them win, as the AdditionalAttributes docs state.
        builder.OpenElement(0, "button");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "type", TypeValue);
        builder.AddAttribute(3, "class", RootClass);
        // A false value leaves the disabled attribute out of the markup, and true writes it.
        builder.AddAttribute(4, "disabled", Disabled);
        // The click handler is attached on every render, whether or not the parent set OnClick.
        builder.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick));
        builder.AddAttribute(6, "b-k8es3bl632");
        // This must follow all attributes, because attributes have to come right after the element
        // opens. The reference is captured after each render, so Element is only current once
        // rendering has happened.
        builder.AddElementReferenceCapture(7, valor => _elemento = valor);

        // An icon is added only when set. A null icon adds neither the element nor its modifier
        // class. Size 20 is fixed for both icons.
        if (StartIcon is JalrevanIconName iconeInicio)
        {
            builder.OpenComponent<JalrevanIcon>(8);
            builder.AddComponentParameter(9, "Name", iconeInicio);
            builder.AddComponentParameter(10, "Size", 20);
            builder.CloseComponent();
        }

        // The label span is always present, even with no ChildContent. Icon-only buttons therefore
        // still carry an empty span and need an aria-label passed through AdditionalAttributes.
        builder.OpenElement(11, "span");
        builder.AddAttribute(12, "class", "jalrevan-button__label");
        builder.AddAttribute(13, "b-k8es3bl632");
        builder.AddContent(14, ChildContent);
        builder.CloseElement();

        if (EndIcon is JalrevanIconName iconeFim)
        {
            builder.OpenComponent<JalrevanIcon>(15);
            builder.AddComponentParameter(16, "Name", iconeFim);
            builder.AddComponentParameter(17, "Size", 20);
            builder.CloseComponent();
        }

        builder.CloseElement();
    }
}
