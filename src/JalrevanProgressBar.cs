using System.Globalization;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

/// <summary>
/// Barra de progresso horizontal, com rótulo e percentual opcionais.
/// </summary>
/// <example>
/// <code>
/// &lt;JalrevanProgressBar Value="62" Label="2.181 de 3.200" LabelVariant="JalrevanProgressLabelVariant.Amount" ShowValue /&gt;
/// </code>
/// </example>
public class JalrevanProgressBar : ComponentBase
{
    private static readonly JalrevanColor[] Cores =
    {
        JalrevanColor.Accent,
        JalrevanColor.Neutral,
        JalrevanColor.Success,
        JalrevanColor.Danger,
        JalrevanColor.Warning,
        JalrevanColor.Info
    };

    /// <summary>O progresso, em percentagem; fora de 0..100 é cortado aos limites.</summary>
    [Parameter] public double Value { get; set; }

    /// <summary>O texto visível da barra, por exemplo "2.181 de 3.200".</summary>
    [Parameter] public string? Label { get; set; }

    /// <summary>O nome que o leitor de ecrã anuncia; sem ele, vale o <see cref="Label"/>.</summary>
    [Parameter] public string? AriaLabel { get; set; }

    /// <summary>A disposição do rótulo: ver <see cref="JalrevanProgressLabelVariant"/>.</summary>
    [Parameter] public JalrevanProgressLabelVariant LabelVariant { get; set; }

    /// <summary>Mostra o percentual ao lado do rótulo.</summary>
    [Parameter] public bool ShowValue { get; set; }

    /// <summary>A cor da parte preenchida.</summary>
    [Parameter] public JalrevanColor Color { get; set; }

    /// <summary>A espessura da barra.</summary>
    [Parameter] public JalrevanSize Size { get; set; } = JalrevanSize.Medium;

    /// <summary>O fundo sobre o qual a barra está.</summary>
    [Parameter] public JalrevanSurface Surface { get; set; }

    /// <summary>Classes extra.</summary>
    [Parameter] public string? Class { get; set; }

    private double Percentual => Math.Clamp(double.IsNaN(Value) ? 0 : Value, 0, 100);

    private string Texto => Math.Round(Percentual).ToString(CultureInfo.InvariantCulture) + "%";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", Css.Join(
            "jalrevan-progress",
            Size switch { JalrevanSize.Small => "jalrevan-progress--small", JalrevanSize.Large => "jalrevan-progress--large", _ => "jalrevan-progress--medium" },
            LabelVariant == JalrevanProgressLabelVariant.Amount ? "jalrevan-progress--amount" : null,
            Surface == JalrevanSurface.Dark ? "jalrevan-progress--dark" : null,
            JalrevanColorCss.Class(Color, nameof(JalrevanProgressBar), Cores),
            Class));

        // Amount puts the percentage above and the amounts below; Label puts the text first.
        if (!string.IsNullOrWhiteSpace(Label) || ShowValue)
        {
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "jalrevan-progress__rotulo");
            builder.AddAttribute(4, "aria-hidden", "true");
            if (LabelVariant == JalrevanProgressLabelVariant.Amount && ShowValue)
                Valor(builder, 5);
            if (!string.IsNullOrWhiteSpace(Label))
            {
                builder.OpenElement(6, "span");
                builder.AddAttribute(7, "class", "jalrevan-progress__texto");
                builder.AddContent(8, Label);
                builder.CloseElement();
            }
            if (LabelVariant == JalrevanProgressLabelVariant.Label && ShowValue)
                Valor(builder, 9);
            builder.CloseElement();
        }

        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "jalrevan-progress__trilho");
        builder.AddAttribute(12, "role", "progressbar");
        builder.AddAttribute(13, "aria-valuenow", Math.Round(Percentual).ToString(CultureInfo.InvariantCulture));
        builder.AddAttribute(14, "aria-valuemin", "0");
        builder.AddAttribute(15, "aria-valuemax", "100");
        builder.AddAttribute(16, "aria-label", AriaLabel ?? Label);
        builder.OpenElement(17, "div");
        builder.AddAttribute(18, "class", "jalrevan-progress__barra");
        builder.AddAttribute(19, "style", "width: " + Percentual.ToString("0.##", CultureInfo.InvariantCulture) + "%");
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
    }

    private void Valor(RenderTreeBuilder builder, int sequencia)
    {
        builder.OpenRegion(sequencia);
        builder.OpenElement(0, "span");
        builder.AddAttribute(1, "class", "jalrevan-progress__valor");
        builder.AddContent(2, Texto);
        builder.CloseElement();
        builder.CloseRegion();
    }
}
