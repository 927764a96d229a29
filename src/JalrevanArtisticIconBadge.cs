using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

/// <summary>
/// Icone artistico com formas deslocadas: destaque decorativo + icone em gradiente.
/// </summary>
/// <remarks>
/// <para>
/// O <c>JalrevanArtisticIconBadge</c> aproveita bem pra card introdutorio, estado vazio, destaque de feature. Duas formas decorativas ficam atras do icone interno e a gente so parametriza as cores.
/// </para>
/// </remarks>
/// <example>
/// <code>
/// &lt;JalrevanArtisticIconBadge Icon="JalrevanIconName.Sparkle" /&gt;
/// &lt;JalrevanArtisticIconBadge Icon="JalrevanIconName.StarFour" Variant="JalrevanArtisticVariant.Glow" Color="JalrevanColor.Warning" /&gt;
/// </code>
/// </example>
/// <seealso cref="JalrevanColor"/>
public class JalrevanArtisticIconBadge : ComponentBase
{
    /// <summary>
    /// These are the colours passed as allowed to JalrevanColorCss.Class. Neutral and Inverse are
    /// left out, as the Color docs state.
    /// </summary>
    private static readonly JalrevanColor[] Cores =
    {
        JalrevanColor.Accent,
        JalrevanColor.Info,
        JalrevanColor.Success,
        JalrevanColor.Danger,
        JalrevanColor.Warning
    };

    /// <summary>
    /// Nome do icone interno. Obrigatorio: sem icone o badge perde o coracao da feature.
    /// </summary>
    /// <remarks>
    /// <para>
    /// O icone interno usa sempre <see cref="JalrevanIconStyle.BoldDuotone"/> com tamanho 26, porque a tese do badge é um glifo preenchido sobre o fundo em gradiente.
    /// </para>
    /// </remarks>
    [Parameter, EditorRequired] public JalrevanIconName Icon { get; set; }

    /// <summary>
    /// Estilo do badge artistico.
    /// </summary>
    /// <remarks>
    /// <para>
    /// <see cref="JalrevanArtisticVariant.Glow"/> aplica a classe de brilho; qualquer outro valor usa o visual em gradiente.
    /// </para>
    /// </remarks>
    [Parameter] public JalrevanArtisticVariant Variant { get; set; }

    /// <summary>
    /// Cor da acao do badge artistico.
    /// </summary>
    /// <remarks>
    /// <para>
    /// A cor vale pro gradiente do quadrado e pro icone interno. Em <see cref="JalrevanArtisticVariant.Glow"/> escolha uma cor com contraste bom com o título ao lado.
    /// </para>
    /// <para>
    /// <see cref="JalrevanColor.Neutral"/> e <see cref="JalrevanColor.Inverse"/> não fazem parte das cores suportadas pelo badge.
    /// </para>
    /// </remarks>
    [Parameter] public JalrevanColor Color { get; set; }

    /// <summary>
    /// Texto curto para acessibilidade.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Quando <c>Label</c> fica vazio, o JALREVAN UI marca o badge como decorativo e o icone tambem nasce oculto da tecnologia assistiva. Se o badge carregar significado proprio (um estado, um selo), informe um rotulo curto.
    /// </para>
    /// </remarks>
    [Parameter] public string? Label { get; set; }

    /// <summary>
    /// Classe CSS extra adicionada ao component.
    /// </summary>
    /// <remarks>
    /// <para>
    /// A classe extra entra por ultimo no root do artistico.
    /// </para>
    /// </remarks>
    [Parameter] public string? Class { get; set; }

    /// <summary>
    /// Parametros extras capturados pelo Blazor.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Os parametros extras entram no root do artistico. Não passe <c>class</c>, <c>aria-label</c> ou <c>role</c> — o contrato do componente decide isso.
    /// </para>
    /// </remarks>
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object?>? AdditionalAttributes { get; set; }

    /// <summary>
    /// Only Glow gets the glow modifier. Every other variant, the default included, gets gradient.
    /// The caller's Class comes last.
    /// </summary>
    private string RootClass =>
        Css.Join(
            "jalrevan-artistic",
            Variant == JalrevanArtisticVariant.Glow ? "jalrevan-artistic--glow" : "jalrevan-artistic--gradient",
            JalrevanColorCss.Class(Color, nameof(JalrevanArtisticIconBadge), Cores),
            Class);

    /// <summary>
    /// Built per instance, so Icon is read at render time. The two decorative spans come before the
    /// icon. The icon style, size 26 and class are fixed; only the name comes from the caller.
    /// </summary>
    private RenderFragment Conteudo => builder =>
    {
        builder.AddMarkupContent(13, "\n        <span class=\"jalrevan-artistic__a\" b-h1os31qvb2></span>\n        <span class=\"jalrevan-artistic__b\" b-h1os31qvb2></span>\n        ");
        builder.OpenComponent<JalrevanIcon>(14);
        builder.AddComponentParameter(15, "Name", Icon);
        builder.AddComponentParameter(16, "Style", JalrevanIconStyle.BoldDuotone);
        builder.AddComponentParameter(17, "Size", 26);
        builder.AddComponentParameter(18, "Class", "jalrevan-artistic__icon");
        builder.CloseComponent();
        builder.AddMarkupContent(19, "\n    ");
    };

    /// <summary>
    /// A blank or whitespace Label makes the whole badge decorative, and aria-hidden on the root
    /// hides the icon as well. Each branch has distinct sequence numbers, so a Label change
    /// replaces the root element.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (string.IsNullOrWhiteSpace(Label))
        {
            builder.OpenElement(0, "span");
            // Extra attributes come first, so the class, aria-hidden, role and aria-label set
            // after them win.
            builder.AddMultipleAttributes(1, AdditionalAttributes);
            builder.AddAttribute(2, "class", RootClass);
            builder.AddAttribute(3, "aria-hidden", "true");
            builder.AddAttribute(4, "b-h1os31qvb2");
            builder.AddContent(5, Conteudo);
            builder.CloseElement();
            return;
        }

        builder.OpenElement(6, "span");
        builder.AddMultipleAttributes(7, AdditionalAttributes);
        builder.AddAttribute(8, "class", RootClass);
        // With a label, the span is announced as a single image, so the icon inside is not read
        // separately.
        builder.AddAttribute(9, "role", "img");
        builder.AddAttribute(10, "aria-label", Label);
        builder.AddAttribute(11, "b-h1os31qvb2");
        builder.AddContent(12, Conteudo);
        builder.CloseElement();
    }
}
