/*
 * Draws a full ring or a half ring of slices in SVG, optionally over a neutral track, optionally
 * cut into dashes, and with optional centered content. Shape sets the start angle, the sweep and
 * the viewBox height, and Thickness sets the inner radius. Pedacos yields the per-slice arcs
 * (start, end, index, fraction), and both the drawing and Focos use them, so hover targets follow
 * the drawn slices. Trechos sits between each arc and JalrevanChartArc.Setor and turns the arc
 * into one or more paths.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace JALREVAN.UI;

/// <summary>
/// Grafico de rosca, inteiro ou de meia-volta.
/// </summary>
public class JalrevanDonutChart : JalrevanRadialChartBase
{
    // A meia-volta leva 17 tracos.
    private const int TracosNaMeiaVolta = 17;

    [Parameter] public JalrevanDonutShape Shape { get; set; }

    [Parameter] public JalrevanDonutThickness Thickness { get; set; }

    /// <summary>
    /// O numero exibido no centro da rosca.
    /// </summary>
    [Parameter] public string CenterValue { get; set; }

    /// <summary>O detalhe exibido sob o numero.</summary>
    [Parameter] public RenderFragment CenterDetail { get; set; }

    /// <summary>Desenha a trilha e as fatias tracejadas.</summary>
    [Parameter] public bool Dashed { get; set; }

    /// <summary>
    /// Example: an outer radius of 100 gives an inner radius of 64 when Thick and 93 for any other
    /// thickness.
    /// </summary>
    private double RaioInterno => RaioExterno * (Thickness == JalrevanDonutThickness.Thick ? 0.64 : 0.93);

    private bool Meia => Shape == JalrevanDonutShape.Half;

    /// <summary>The half ring's drawing is only RaioExterno tall.</summary>
    private protected override double AlturaDoDesenho => Meia ? RaioExterno : Lado;

    private double Inicio => Meia ? JalrevanChartArc.Esquerda : JalrevanChartArc.Topo;

    private double Varredura => Meia ? Math.PI : 2 * Math.PI;

    /// <summary>
    /// The half ring's viewBox is only RaioExterno tall, so just the upper half of the circle is visible.
    /// </summary>
    private string ViewBox => Meia
        ? "0 0 " + JalrevanChartScale.Svg(2 * RaioExterno) + " " + JalrevanChartScale.Svg(RaioExterno)
        : "0 0 " + JalrevanChartScale.Svg(2 * RaioExterno) + " " + JalrevanChartScale.Svg(2 * RaioExterno);

    /// <summary>
    /// Com <see cref="Dashed"/>, corta o arco em tracos alinhados a partir do inicio da rosca, com uma folga
    /// entre um traco e o seguinte; sem ele, devolve o arco inteiro.
    /// </summary>
    private IEnumerable<(double De, double Ate)> Trechos(double de, double ate)
    {
        if (!Dashed)
        {
            yield return (de, ate);
            yield break;
        }

        // Each dash step is one seventeenth of a half turn, which gives 17 dashes on the half ring
        // and 34 on the full ring. The gap is capped at a third of a step, so every unclipped dash
        // keeps at least two thirds of a step.
        const double passo = Math.PI / TracosNaMeiaVolta;
        var folga = Math.Min(JalrevanChartArc.Folga, passo / 3);
        // Dashes sit on a grid measured from Inicio, not from the arc's start, so slice dashes
        // line up with track dashes. The loop begins at the first grid point at or after de and
        // stops before ate, and the 1e-9 tolerances keep rounding from adding or dropping a dash
        // exactly on a boundary. Example: the half ring from Inicio to Inicio + π yields i = 0
        // through 16.
        for (var i = (int)Math.Ceiling((de - Inicio) / passo - 1e-9);
             Inicio + i * passo < ate - 1e-9;
             i++)
        {
            var a = Inicio + i * passo;
            // A dash that would pass ate is clipped there, and a clip that leaves no length is
            // discarded by the check below.
            var b = Math.Min(a + passo - folga, ate);
            if (b > a)
            {
                yield return (a, b);
            }
        }
    }

    private protected override IReadOnlyList<PontoDeFoco> Focos
    {
        get
        {
            var pontos = new List<PontoDeFoco>();
            // Creates one hover point per slice piece. FocoDaFatia receives the piece's middle
            // angle and the radius halfway between the inner and outer radius; with an outer
            // radius of 100 and Thick, that radius is 82.
            pontos.AddRange(Pedacos(Inicio, Varredura).Select(p => FocoDaFatia(p.Indice, (p.Inicio + p.Fim) / 2, (RaioExterno + RaioInterno) / 2,
                [new ItemDaDica(JalrevanChartRamp.Radial(Palette, p.Indice, Fatias.Count), Porcentagem(p.Fracao), Formatar(p.Fatia.Value))])));
            return pontos;
        }
    }

    private string RootClass => Css.Join("jalrevan-chart", "jalrevan-chart--rosca",
        Meia ? "jalrevan-chart--meia" : "jalrevan-chart--inteira",
        Thickness == JalrevanDonutThickness.Thick ? "jalrevan-chart--grossa" : "jalrevan-chart--fina",
        Dashed ? "jalrevan-chart--tracejada" : null,
        ClasseDeAnimacao, Class);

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
            // The track is drawn before the slices so the slices paint over it. With Dashed, it
            // uses the same dash grid.
            if (ComTrilha)
            {
                // `cor--neutral-100` do kit: cor sem ordem de series, decorativa.
                foreach (var (de, ate) in Trechos(Inicio, Inicio + Varredura))
                {
                    builder.OpenElement(11, "path");
                    builder.AddAttribute(12, "class", "jalrevan-chart__trilha jalrevan-chart__cor--neutral-100");
                    // Every path is centered at (RaioExterno, RaioExterno), which keeps the whole
                    // ring within the 2R-wide viewBox.
                    builder.AddAttribute(13, "d", JalrevanChartArc.Setor(RaioExterno, RaioExterno, RaioExterno, RaioInterno, de, ate));
                    builder.CloseElement();
                }
            }

            foreach (var pedaco in Pedacos(Inicio, Varredura))
            {
                foreach (var (de, ate) in Trechos(pedaco.Inicio, pedaco.Fim))
                {
                    builder.OpenElement(14, "path");
                    // The slice color comes from the piece's index among all slices.
                    builder.AddAttribute(15, "class", "jalrevan-chart__fatia " + JalrevanChartRamp.Radial(Palette, pedaco.Indice, Fatias.Count));
                    builder.AddAttribute(16, "d", JalrevanChartArc.Setor(RaioExterno, RaioExterno, RaioExterno, RaioInterno, de, ate));
                    builder.CloseElement();
                }
            }

            builder.CloseElement();
            builder.AddMarkupContent(17, "\n\n            ");
            builder.AddContent(18, Dicas);

            // The center box is emitted only when there is a value or a detail. An empty-string
            // value still counts as present.
            if (CenterValue is not null || CenterDetail is not null)
            {
                // O miolo da rosca fica fora da arvore de acessibilidade.
                builder.OpenElement(19, "div");
                builder.AddAttribute(20, "class", "jalrevan-chart__centro");
                builder.AddAttribute(21, "aria-hidden", "true");
                if (CenterValue is not null)
                {
                    // The value renders as a span in JalrevanText's DisplayXl variant, and
                    // CenterDetail follows it inside the same box.
                    builder.OpenComponent<JalrevanText>(22);
                    builder.AddComponentParameter(23, "Variant", JalrevanTextVariant.DisplayXl);
                    builder.AddComponentParameter(24, "Element", JalrevanTextElement.Span);
                    builder.AddAttribute(25, "ChildContent", (RenderFragment)(conteudo =>
                    {
                        conteudo.AddContent(26, CenterValue);
                    }));
                    builder.CloseComponent();
                }

                builder.AddContent(27, CenterDetail);
                builder.CloseElement();
            }

            builder.CloseElement();
            builder.AddContent(28, TabelaDeDados);
        }
        else
        {
            builder.AddContent(29, EstadoAlternativo);
        }

        builder.CloseElement();
    }
}
