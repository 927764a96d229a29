using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

/// <summary>
/// Rótulo do JALREVAN UI: chip compacto com texto curto e cor declarada no componente.
/// </summary>
/// <remarks>
/// <para>
/// Use quando um agrupamento, categoria ou estado pedir algo mais vivo que um texto cinza, mas sem virar badge de alerta. O rótulo deve trazer uma informação curta demais para virar título de bloco e específica demais para virar botão.
/// </para>
/// </remarks>
/// <example>
/// <code>
/// &lt;JalrevanLabel Color="JalrevanColor.Accent"&gt;Destaque&lt;/JalrevanLabel&gt;
/// &lt;JalrevanLabel Variant="JalrevanLabelVariant.Solid" Size="JalrevanSize.Small"&gt;GitHub&lt;/JalrevanLabel&gt;
/// </code>
/// </example>
public class JalrevanLabel : ComponentBase
{
    /// <summary>
    /// These are the allowed colours. Neutral is included here, Inverse is not.
    /// </summary>
    private static readonly JalrevanColor[] Cores =
    {
        JalrevanColor.Accent,
        JalrevanColor.Neutral,
        JalrevanColor.Success,
        JalrevanColor.Danger,
        JalrevanColor.Warning,
        JalrevanColor.Info
    };

    /// <summary>
    /// Estilo visual do rótulo.
    /// </summary>
    /// <remarks>
    /// <para>
    /// <code>Soft</code> fica bom em listas e linhas cheias de informação. <code>Solid</code> funciona melhor quando o rótulo precisa pesar mais.
    /// </para>
    /// </remarks>
    [Parameter] public JalrevanLabelVariant Variant { get; set; }

    /// <summary>
    /// Cor da unidade de rótulo.
    /// </summary>
    /// <remarks>
    /// <para>
    /// A cor alimenta o fundo suave ou solido.
    /// </para>
    /// </remarks>
    [Parameter] public JalrevanColor Color { get; set; }

    /// <summary>
    /// Tamanho visual do rótulo.
    /// </summary>
    /// <remarks>
    /// <para>
    /// <code>Small</code>, <code>Medium</code> ou <code>Large</code>; o padrão é <code>Medium</code>.
    /// </para>
    /// </remarks>
    [Parameter] public JalrevanSize Size { get; set; } = JalrevanSize.Medium;

    /// <summary>
    /// Texto do rótulo.
    /// </summary>
    /// <remarks>
    /// <para>
    /// <code>ChildContent</code> fica dentro do componente. Use só o termo principal, por exemplo <code>NuGet</code>, <code>GitHub</code> ou <code>Destaque</code>. Evite frases completas; se o texto precisar de parágrafo, o rótulo não é a peça certa.
    /// </para>
    /// </remarks>
    [Parameter] public RenderFragment? ChildContent { get; set; }

    /// <summary>
    /// Classe CSS extra adicionada ao componente.
    /// </summary>
    /// <remarks>
    /// <para>
    /// A classe extra entra por último. Não passe <code>class</code> como atributo avulso; use este parâmetro.
    /// </para>
    /// </remarks>
    [Parameter] public string? Class { get; set; }

    /// <summary>
    /// Parametros extras capturados pelo Blazor.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Os parametros extras aplicam ao span principal do rótulo. Use para dados de automação ou diagnóstico, mantendo os atributos contratuais controlados pelo componente.
    /// </para>
    /// </remarks>
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object?>? AdditionalAttributes { get; set; }

    private string RootClass
    {
        get
        {
            // Only Solid gets the solid modifier. Every other variant, the default included, is
            // soft.
            var variant = Variant == JalrevanLabelVariant.Solid ? "jalrevan-label--solid" : "jalrevan-label--soft";
            // Medium is both the default and the fallback for any size not listed.
            var size = Size switch
            {
                JalrevanSize.Small => "jalrevan-label--small",
                JalrevanSize.Large => "jalrevan-label--large",
                _ => "jalrevan-label--medium"
            };

            // The order is base, variant, size, colour, then the caller's Class last.
            return Css.Join("jalrevan-label", variant, size, JalrevanColorCss.Class(Color, nameof(JalrevanLabel), Cores), Class);
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "span");
        // Extra attributes come first, so any class among them is replaced by RootClass.
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", RootClass);
        builder.AddAttribute(3, "b-z60emypsdk");
        // A null ChildContent renders an empty span. No role or label is added, so the text itself
        // is what assistive technology reads.
        builder.AddContent(4, ChildContent);
        builder.CloseElement();
    }
}
