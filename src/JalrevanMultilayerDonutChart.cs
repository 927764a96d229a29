using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using static JALREVAN.UI.JalrevanChartScale;

namespace JALREVAN.UI;

/// <summary>
/// Rosca multicamada: várias roscas concêntricas, cada uma com seu raio externo e raio interno
/// vindos do diâmetro medido do kit.&#160; São cinco camadas, de fora para dentro; a fatia que vale zero fica
/// só com a trilha.
/// </summary>
public class JalrevanMultilayerDonutChart : JalrevanRadialChartBase
{
    /// <summary>
    /// Desenho: viewBox de 248 x 248.&#160; Diâmetro externo, em pontos, de cada camada, de fora para dentro,
    /// e o raio interno como fração do raio externo.
    /// </summary>
    private static readonly (double Diametro, double Espessura)[] Camadas =
        [(248, 0.93), (209.846, 0.915), (171.692, 0.9), (133.538, 0.865), (95.385, 0.82)];

    /// <summary>
    /// When this is null, the largest slice becomes the 100% mark for every ring.
    /// </summary>
    [Parameter]
    public double? Maximum { get; set; }

    /// <summary>
    /// O conteúdo do centro—todo o espaço interno já é do desenho dos anéis, então este vai sobreposto por cima.
    /// </summary>
    [Parameter]
    public string? CenterValue { get; set; }

    /// <summary>A referência de 100% de cada camada: se não foi dada, a maior das fatias.</summary>
    private double Teto => Maximum ?? (Fatias.Count == 0 ? 0 : Fatias.Max(f => Math.Max(f.Value, 0)));

    private IReadOnlyList<Anel> Aneis
    {
        get
        {
            var teto = Teto;
            var lista = new List<Anel>(Fatias.Count);
            // Only as many rings as there are slices are built, from the outside in, and never
            // more than the five measured layers.
            for (var i = 0; i < Fatias.Count && i < Camadas.Length; i++)
            {
                // The outer ring has a radius of 248 / 2 = 124 and an inner radius of 124 × 0.93 =
                // 115.32.
                var (diametro, espessura) = Camadas[i];
                var raioExterno = diametro / 2;
                // A value above the reference fills the whole ring and never wraps past it. A
                // reference of zero or less leaves every ring empty.
                var fracao = teto <= 0 ? 0 : Math.Clamp(Math.Max(Fatias[i].Value, 0) / teto, 0, 1);
                lista.Add(new Anel(i, raioExterno, raioExterno * espessura, fracao));
            }
            return lista;
        }
    }

    /// <summary>Uma camada do desenho: o raio externo, o raio interno e a fração preenchida, já calculados.</summary>
    private sealed record Anel(int Indice, double Externo, double Interno, double Fracao);

    private string ViewBox => $"0 0 {Svg(Lado)} {Svg(Lado)}";

    private protected override IReadOnlyList<PontoDeFoco> Focos
    {
        get
        {
            var lista = new List<PontoDeFoco>();
            // A ring with nothing filled gets no tooltip. The point sits at the middle of the
            // filled arc, halfway across the ring's thickness.
            lista.AddRange(Aneis.Where(a => a.Fracao > 0).Select(a => FocoDaFatia(
                a.Indice,
                JalrevanChartArc.Topo + a.Fracao * Math.Tau / 2,
                (a.Externo + a.Interno) / 2,
                [new ItemDaDica(JalrevanChartRamp.Radial(Palette, a.Indice, Fatias.Count), Porcentagem(a.Fracao), Formatar(Fatias[a.Indice].Value))])));
            return lista;
        }
    }

    private string RootClass => Css.Join("jalrevan-chart", "jalrevan-chart--rosca", "jalrevan-chart--multicamada", "jalrevan-chart--inteira", ClasseDeAnimacao, Class);

    protected override void OnParametersSet()
    {
        base.OnParametersSet();
        // More than five slices are rejected here rather than dropped silently, since there is no
        // measured diameter for a sixth ring.
        if (Fatias.Count > Camadas.Length)
            throw new ArgumentOutOfRangeException("Slices", Fatias.Count,
                $"O multicamada do kit tem {Camadas.Length} aneis: alem disso nao ha diametro medido.");
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "figure");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", RootClass);
        if (Estado == EstadoDoGrafico.Desenho)
        {
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "jalrevan-chart__radial jalrevan-chart__area");
            builder.OpenElement(5, "svg");
            builder.AddAttribute(6, "class", "jalrevan-chart__desenho");
            builder.AddAttribute(7, "viewBox", ViewBox);
            builder.AddAttribute(8, "role", "img");
            builder.AddAttribute(9, "aria-label", Label);
            builder.AddAttribute(10, "focusable", "false");

            // For each ring, the full neutral track is drawn first and the filled arc after it, so
            // the fill sits on top. Both are centred at 124, 124, the middle of the 248 viewBox.
            for (var i = 0; i < Aneis.Count; i++)
            {
                var anel = Aneis[i];
                builder.OpenElement(11, "path");
                builder.AddAttribute(12, "class", "jalrevan-chart__trilha jalrevan-chart__cor--neutral-100");
                builder.AddAttribute(13, "d", JalrevanChartArc.Setor(Centro, Centro, anel.Externo, anel.Interno, JalrevanChartArc.Topo, JalrevanChartArc.Topo + Math.Tau));
                builder.CloseElement();
                if (anel.Fracao > 0)
                {
                    builder.OpenElement(14, "path");
                    builder.AddAttribute(15, "class", "jalrevan-chart__fatia " + JalrevanChartRamp.Radial(Palette, anel.Indice, Fatias.Count));
                    // The fill starts at the same angle as the track and sweeps its fraction of a
                    // full turn, so 0.5 covers half the ring.
                    builder.AddAttribute(16, "d", JalrevanChartArc.Setor(Centro, Centro, anel.Externo, anel.Interno, JalrevanChartArc.Topo, JalrevanChartArc.Topo + anel.Fracao * Math.Tau));
                    builder.CloseElement();
                }
            }

            builder.CloseElement();
            builder.AddMarkupContent(17, "\n\n            ");
            builder.AddContent(18, Dicas);
            // The centre text is placed over the drawing, outside the svg. It is hidden from
            // assistive technology, which reaches the values through the label and the data table.
            if (CenterValue != null)
            {
                builder.OpenElement(19, "div");
                builder.AddAttribute(20, "class", "jalrevan-chart__centro");
                builder.AddAttribute(21, "aria-hidden", "true");
                builder.OpenComponent<JalrevanText>(22);
                builder.AddComponentParameter(23, "Variant", JalrevanTextVariant.DisplayXl);
                builder.AddComponentParameter(24, "Element", JalrevanTextElement.Span);
                builder.AddComponentParameter(25, "ChildContent", (RenderFragment)(centro => centro.AddContent(26, CenterValue)));
                builder.CloseComponent();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.AddContent(27, TabelaDeDados);
        }
        else
        {
            builder.AddContent(28, EstadoAlternativo);
        }
        builder.CloseElement();
    }
}
