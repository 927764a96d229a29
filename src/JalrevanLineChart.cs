/*
 * Draws up to three series as smooth curves over shared categories, with a horizontal value grid,
 * optional value labels, and category labels along the bottom. X and Ancora place each category,
 * and Pontos turns a series into SVG points, skipping missing values. Focos builds one hover
 * column per category and lists each series that has a value there. The series index sets the
 * color class for both curves and tooltips, so the two stay matched.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace JALREVAN.UI;

/// <summary>
/// Grafico de linha em SVG vetorial. Desenho e interacao estritamente de serie e categoria.
/// </summary>
public class JalrevanLineChart : JalrevanSeriesChartBase
{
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

            // Grade horizontal do eixo de valores.
            builder.OpenElement(11, "g");
            builder.AddAttribute(12, "class", "jalrevan-chart__grade");
            foreach (var linha in GradeHorizontal())
            {
                builder.OpenElement(13, "line");
                // Grid lines span the plot from Margem to Margem + Comprimento. Value labels sit
                // at x = 40 and appear only when ShowAxis is set.
                builder.AddAttribute(14, "x1", JalrevanChartScale.Svg(Margem));
                builder.AddAttribute(15, "y1", JalrevanChartScale.Svg(linha.Pos));
                builder.AddAttribute(16, "x2", JalrevanChartScale.Svg(Margem + Comprimento));
                builder.AddAttribute(17, "y2", JalrevanChartScale.Svg(linha.Pos));
                builder.CloseElement();
                if (ShowAxis)
                {
                    builder.AddContent(18, Texto("jalrevan-chart__valor", 40, linha.Pos, linha.Ancora, FormatarEixo(linha.Valor)));
                }
            }

            builder.CloseElement();
            builder.AddMarkupContent(19, "\n\n            ");

            builder.OpenElement(20, "g");
            builder.AddAttribute(21, "class", "jalrevan-chart__curvas");
            for (var s = 0; s < Series.Count; s++)
            {
                var pontos = Pontos(s);
                // A series with no values draws no path, but its index still counts toward color
                // selection, so later series keep their colors.
                if (pontos.Count == 0)
                {
                    continue;
                }

                builder.OpenElement(22, "path");
                builder.AddAttribute(23, "class", "jalrevan-chart__curva " + JalrevanChartRamp.Linha(s, Series.Count));
                builder.AddAttribute(24, "d", JalrevanChartCurve.Suave(pontos));
                builder.AddAttribute(25, "fill", "none");
                // A pathLength of 1 makes stroke dash values on this path measure as fractions of
                // the whole curve, whatever its real length.
                builder.AddAttribute(26, "pathLength", "1");
                builder.CloseElement();
            }

            builder.CloseElement();
            builder.AddMarkupContent(27, "\n\n            ");

            // Categorias no eixo X.
            builder.OpenElement(28, "g");
            builder.AddAttribute(29, "class", "jalrevan-chart__categorias");
            for (var c = 0; c < Categorias.Count; c++)
            {
                // Category labels sit 18 units below the bottom of the plot area.
                builder.AddContent(30, Texto("jalrevan-chart__categoria", X(c), Y_EIXO + Altura + 18, Ancora(c), Categorias[c]));
            }

            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(31, "\n        ");
            builder.AddContent(32, Dicas);
            builder.CloseElement();
            builder.AddContent(33, TabelaDeDados);
        }
        else
        {
            builder.AddContent(34, EstadoAlternativo);
        }

        builder.CloseElement();
    }

    /// <summary>
    /// Spreads the categories evenly across Comprimento, with the first at Margem and the last at
    /// Margem + Comprimento; a single category is centered. Example: with Comprimento 400 and five
    /// categories, category 2 lands at Margem + 200.
    /// </summary>
    private double X(int categoria) =>
        Categorias.Count > 1
            ? Margem + Comprimento * categoria / (Categorias.Count - 1)
            : Margem + Comprimento / 2;

    /// <summary>
    /// The first label is anchored at its start and the last at its end, so the text of both end
    /// labels extends inward from the plot edges instead of being centered on them.
    /// </summary>
    private string Ancora(int categoria) =>
        Categorias.Count > 1
            ? (categoria == 0 ? "start" : (categoria == Categorias.Count - 1 ? "end" : "middle"))
            : "middle";

    private IReadOnlyList<(double X, double Y)> Pontos(int serie)
    {
        var lista = new List<(double X, double Y)>(Categorias.Count);
        for (var c = 0; c < Categorias.Count; c++)
        {
            var valor = Valor(serie, c);
            if (valor is null)
            {
                // A missing value is skipped: the curve goes on from the value before it to the
                // next one, so later values are drawn as the tooltips list them.
                continue;
            }

            // SVG y grows downward, so the scaled height is subtracted from the plot bottom at
            // Y_EIXO + Altura.
            lista.Add((X(c), Y_EIXO + Altura - Escala.Altura(valor.Value, Altura)));
        }

        return lista;
    }

    private protected override IReadOnlyList<PontoDeFoco> Focos
    {
        get
        {
            if (Categorias.Count == 0)
            {
                return Array.Empty<PontoDeFoco>();
            }

            // Each category gets an equal share of Comprimento as its hover width, centered on
            // X(c). Horizontal sizes then become percentages of Largura, and vertical sizes
            // percentages of the fixed 252.
            var colunaLivre = Comprimento / Math.Max(Categorias.Count, 1);
            var pontos = new List<PontoDeFoco>(Categorias.Count);
            for (var c = 0; c < Categorias.Count; c++)
            {
                var itens = new List<ItemDaDica>(Series.Count);
                for (var s = 0; s < Series.Count; s++)
                {
                    var valor = Valor(s, c);
                    if (valor is not null)
                    {
                        itens.Add(new ItemDaDica(JalrevanChartRamp.Linha(s, Series.Count), Series[s].Name, Formatar(valor.Value)));
                    }
                }

                // A category where every series is missing gets no hover column.
                if (itens.Count == 0)
                {
                    continue;
                }

                // A serie mais alta de cada categoria.
                var maior = Enumerable.Range(0, Series.Count).Select(s => Valor(s, c)).Where(v => v.HasValue).Max()!.Value;
                // The last argument is the gap from the plot top to the highest value, as a
                // percentage of Altura. Example: Altura 200 and a scaled height of 150 give 25.
                // Max always sees at least one value here, because itens is non-empty.
                pontos.Add(new PontoDeFoco(
                    (X(c) - colunaLivre / 2) / Largura * 100,
                    Y_EIXO / 252 * 100,
                    colunaLivre / Largura * 100,
                    Altura / 252 * 100,
                    Categorias[c],
                    itens,
                    (Altura - Escala.Altura(maior, Altura)) / Altura * 100));
            }

            return pontos;
        }
    }

    private string RootClass => Css.Join("jalrevan-chart", "jalrevan-chart--linha", ClasseTamanho, ClasseDeAnimacao, Class);

    /// <summary>
    /// Base validation runs first, and more than three series are rejected before any rendering.
    /// </summary>
    protected override void OnParametersSet()
    {
        base.OnParametersSet();
        if (Series is { Count: > 3 })
        {
            throw new ArgumentOutOfRangeException(nameof(Series), Series.Count, "O kit desenha no maximo tres series por grafico de linha.");
        }
    }
}
