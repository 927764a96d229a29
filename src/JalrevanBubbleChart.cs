/*
 * Draws up to four slices as circles inside a fixed 312 by 244 SVG viewBox, each diameter scaled
 * by the square root of the slice value relative to the largest value. Bolhas computes all
 * geometry; the render pass turns its results into circles and in-bubble percentages, and Focos
 * turns the same results into hover boxes and tooltips. OnParametersSet rejects more slices than
 * Arranjo has layouts.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

/// <summary>
/// Grafico de bolhas do kit: uma bolha por fatia, com diametro proporcional a raiz do valor e posicao
/// fixa conforme a quantidade de fatias, ate quatro.
/// </summary>
public class JalrevanBubbleChart : JalrevanRadialChartBase
{
    /// <summary>
    /// Drawing space: the center x values of 0 and 312 in Arranjo mark the left and right edges,
    /// and Focos divides by these two sizes to express bubble bounds as percentages.
    /// </summary>
    private const double LarguraTotal = 312;
    private const double AlturaTotal = 244;
    /// <summary>
    /// The largest slice gets 212; a slice whose scaled diameter would fall below 50 is raised to
    /// 50 so it stays visible.
    /// </summary>
    private const double DiametroMaximo = 212;
    private const double DiametroMinimo = 50;
    /// <summary>
    /// A bubble narrower than this gets no percentage text inside it.
    /// </summary>
    private const double DiametroMinimoParaTexto = 46;

    // Os centros das bolhas, um arranjo por quantidade de fatias.
    private static readonly (double X, double Y)[][] Arranjo =
    [
        [(0, 122)],
        [(0, 122), (312, 122)],
        [(0, 122), (312, 108), (202.5, 183.5)],
        [(0, 122), (312, 97), (206.5, 176.5), (269, 161)],
    ];

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "figure");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", RootClass);

        if (Estado == EstadoDoGrafico.Desenho)
        {
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "jalrevan-chart__area");
            builder.OpenElement(5, "svg");
            builder.AddAttribute(6, "class", "jalrevan-chart__desenho");
            builder.AddAttribute(7, "viewBox", ViewBox);
            builder.AddAttribute(8, "role", "img");
            builder.AddAttribute(9, "aria-label", Label);
            builder.AddAttribute(10, "focusable", "false");
            foreach (var bolha in Bolhas())
            {
                builder.OpenElement(11, "g");
                // The color comes from the slice's own index in Fatias, not its bubble position,
                // so skipped non-positive slices do not shift the colors of the others.
                builder.AddAttribute(12, "class", JalrevanChartRamp.Radial(Palette, bolha.Indice, Fatias.Count));
                builder.OpenElement(13, "circle");
                builder.AddAttribute(14, "class", "jalrevan-chart__fatia");
                builder.AddAttribute(15, "cx", JalrevanChartScale.Svg(bolha.X));
                builder.AddAttribute(16, "cy", JalrevanChartScale.Svg(bolha.Y));
                builder.AddAttribute(17, "r", JalrevanChartScale.Svg(bolha.Diametro / 2));
                builder.CloseElement();
                if (bolha.Diametro >= DiametroMinimoParaTexto)
                {
                    builder.AddContent(18, Rotulo(bolha.X, bolha.Y, Porcentagem(bolha.Fracao)));
                }

                builder.CloseElement();
            }

            builder.CloseElement();
            builder.AddMarkupContent(19, "\n        ");
            builder.AddContent(20, Dicas);
            builder.CloseElement();
            builder.AddContent(21, TabelaDeDados);
        }
        else
        {
            builder.AddContent(22, EstadoAlternativo);
        }

        builder.CloseElement();
    }

    private string ViewBox => "0 0 " + JalrevanChartScale.Svg(LarguraTotal) + " " + JalrevanChartScale.Svg(AlturaTotal);

    /// <summary>
    /// Returns no bubbles when the effective total is not positive or no slice is above zero.
    /// Non-positive slices are skipped without using a layout position, so the remaining slices
    /// take the arrangement for their own count.
    /// </summary>
    private IReadOnlyList<Bolha> Bolhas()
    {
        var total = TotalEfetivo;
        var validas = Fatias.Where(f => f.Value > 0).ToList();
        if (total <= 0 || validas.Count == 0)
        {
            return [];
        }

        // O diametro cresce com a raiz do valor sobre o maior valor, sem ficar abaixo do minimo.
        var maior = validas.Max(f => f.Value);
        // The layout is chosen by the number of positive slices, and Math.Min keeps the index
        // within Arranjo.
        var centros = Arranjo[Math.Min(validas.Count, Arranjo.Length) - 1];

        var bolhas = new List<Bolha>(validas.Count);
        var posicao = 0;
        for (var indice = 0; indice < Fatias.Count; indice++)
        {
            var valor = Fatias[indice].Value;
            if (valor <= 0)
            {
                continue;
            }

            // Example: values 100 and 25 give 212 and 212 × √0.25 = 106; a value of 1 against a
            // largest value of 100 gives 21.2, which is raised to 50.
            var diametro = Math.Max(DiametroMaximo * Math.Sqrt(valor / maior), DiametroMinimo);
            var raio = diametro / 2;
            var (cx, cy) = centros[Math.Min(posicao, centros.Length - 1)];

            // Uma bolha centrada numa borda cairia com metade para fora do `viewBox`: ela e encostada
            // por dentro da borda.
            var x = cx <= 0 ? raio : cx >= LarguraTotal ? LarguraTotal - raio : cx;
            // Example of the edge rule: a 212-wide bubble on the left edge ends up at x = 106, and
            // on the right edge at 312 − 106 = 206. Fracao divides by TotalEfetivo and feeds both
            // the label and the tooltip percentage.
            bolhas.Add(new Bolha(indice, x, cy, diametro, valor / total));
            posicao++;
        }

        return bolhas;
    }

    /// <summary>
    /// Centers the text on the bubble's center both horizontally and vertically.
    /// </summary>
    private RenderFragment Rotulo(double x, double y, string texto) => b =>
    {
        b.OpenElement(0, "text");
        b.AddAttribute(1, "class", "jalrevan-chart__rotulo-interno");
        b.AddAttribute(2, "x", JalrevanChartScale.Svg(x));
        b.AddAttribute(3, "y", JalrevanChartScale.Svg(y));
        b.AddAttribute(4, "text-anchor", "middle");
        b.AddAttribute(5, "dominant-baseline", "middle");
        b.AddContent(6, texto);
        b.CloseElement();
    };

    /// <summary>
    /// Each hover area is the bubble's bounding square, expressed in percentages of the viewBox.
    /// Example: diameter 212 at (106, 122) gives left 0%, top (122 − 106) / 244 ≈ 6.6%, width 212 /
    /// 312 ≈ 67.9% and height 212 / 244 ≈ 86.9%.
    /// </summary>
    private protected override IReadOnlyList<PontoDeFoco> Focos
    {
        get
        {
            var pontos = new List<PontoDeFoco>();
            pontos.AddRange(Bolhas().Select(b => new PontoDeFoco(
                (b.X - b.Diametro / 2) / LarguraTotal * 100,
                (b.Y - b.Diametro / 2) / AlturaTotal * 100,
                b.Diametro / LarguraTotal * 100,
                b.Diametro / AlturaTotal * 100,
                Fatias[b.Indice].Name,
                [new ItemDaDica(JalrevanChartRamp.Radial(Palette, b.Indice, Fatias.Count), Porcentagem(b.Fracao), Formatar(Fatias[b.Indice].Value))])));
            return pontos;
        }
    }

    private string RootClass => Css.Join("jalrevan-chart", "jalrevan-chart--bolha", ClasseDeAnimacao, Class);

    /// <summary>
    /// Base validation runs first. Then every slice, including zero and negative ones, is counted
    /// against the four measured arrangements.
    /// </summary>
    protected override void OnParametersSet()
    {
        base.OnParametersSet();
        if (Fatias.Count > Arranjo.Length)
        {
            throw new ArgumentOutOfRangeException(nameof(Slices), Fatias.Count,
                $"O grafico de bolhas do kit vai ate {Arranjo.Length}: alem disso nao ha arranjo medido.");
        }
    }

    private sealed record Bolha(int Indice, double X, double Y, double Diametro, double Fracao);
}
