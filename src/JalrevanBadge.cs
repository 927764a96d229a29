using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

/// <summary>
/// Pilula numerica suave para tabs e status compactos.
/// </summary>
/// <remarks>
/// <para>
/// O <c>JalrevanBadge</c> mostra contagem curta sem tirar atencao da area principal. Ele mantem a cor junto do numero.
/// </para>
/// </remarks>
/// <example>
/// <code>
/// &lt;JalrevanBadge Count="@Notificacoes.Count" Color="JalrevanColor.Accent" Label="Notificacoes nao lidas" /&gt;
/// &lt;JalrevanBadge Count="102" Max="99" Color="JalrevanColor.Success" /&gt;
/// </code>
/// </example>
/// <seealso cref="JalrevanColor"/>
/// <seealso cref="JalrevanLabel"/>
public class JalrevanBadge : ComponentBase
{
    /// <summary>
    /// These are the allowed colours for this badge. Neutral and Inverse are not in the list.
    /// </summary>
    private static readonly JalrevanColor[] Cores =
    {
        JalrevanColor.Accent,
        JalrevanColor.Success,
        JalrevanColor.Danger,
        JalrevanColor.Warning,
        JalrevanColor.Info
    };

    /// <summary>
    /// Numero exibido no badge.
    /// </summary>
    /// <remarks>
    /// <para>
    /// O badge mostra o numero quando <c>Count</c> cabe no maximo, com negativos exibidos como 0. Acima disso, usa <c>{Max}+</c>, por exemplo <code>99+</code>.
    /// </para>
    /// </remarks>
    [Parameter, EditorRequired] public int Count { get; set; }

    /// <summary>
    /// Maior numero real antes do sufixo <code>+</code>.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Use 99 como valor comum. Em tabs muito estreitas, 9 pode fazer mais sentido com <code>Max="9"</code>. O valor precisa ser pelo menos 1.
    /// </para>
    /// </remarks>
    [Parameter] public int Max { get; set; } = 99;

    /// <summary>
    /// Cor pedida pelo produto para a escala numerica do badge.
    /// </summary>
    /// <remarks>
    /// <para>
    /// <code>Accent</code> combina com contadores padrao. <code>Success</code>, <code>Danger</code>, <code>Warning</code> e <code>Info</code> reforçam atencao por status. <code>Neutral</code> e <code>Inverse</code> não fazem parte das cores do badge.
    /// </para>
    /// </remarks>
    [Parameter] public JalrevanColor Color { get; set; }

    /// <summary>
    /// Descricao acessivel do badge.
    /// </summary>
    /// <remarks>
    /// <para>
    /// O texto aparece por tecnologia assistiva sem repetir o numero visual. Exemplo: <code>Notificacoes nao lidas</code>.
    /// </para>
    /// </remarks>
    [Parameter] public string? Label { get; set; }

    /// <summary>
    /// Classe CSS extra adicionada ao badge.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Use para posicionamento ou ajuste leve de margem. A classe extra entra por último no badge e deve complementar o visual, nao trocar dimensao, cor, fundo ou texto do componente.
    /// </para>
    /// </remarks>
    [Parameter] public string? Class { get; set; }

    /// <summary>
    /// Parametros extras capturados pelo Blazor.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Os parametros extras entram no badge principal. Evite <code>class</code>, <code>aria-label</code>, <code>role</code> ou estilo que mude dimensao/cor para manter o visual alinhado com os tokens do JALREVAN UI.
    /// </para>
    /// </remarks>
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object?>? AdditionalAttributes { get; set; }

    /// <summary>
    /// A Count equal to Max still shows the number. With Max 99, 42 gives "42", 99 gives "99", 102
    /// gives "99+", and -3 gives "0". Invariant culture keeps the digits the same under any UI
    /// culture.
    /// </summary>
    private string Texto => Count <= Max
        ? Math.Max(Count, 0).ToString(CultureInfo.InvariantCulture)
        : $"{Max}+";

    /// <summary>
    /// A Max below 1 throws on every parameter update, before rendering.
    /// </summary>
    protected override void OnParametersSet()
    {
        if (Max < 1) throw new ArgumentOutOfRangeException(nameof(Max), Max, "O maximo precisa ser pelo menos 1.");
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "span");
        // Extra attributes come first, so the class and aria-label set below win over them.
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", Css.Join("jalrevan-badge", JalrevanColorCss.Class(Color, nameof(JalrevanBadge), Cores), Class));
        // A null Label leaves aria-label out. The class order is base, colour, then the caller's
        // Class.
        builder.AddAttribute(3, "aria-label", Label);
        builder.AddAttribute(4, "b-pkti886c28");
        builder.AddContent(5, Texto);
        builder.CloseElement();
    }
}
