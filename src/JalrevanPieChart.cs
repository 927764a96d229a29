/*
 * Renders a pie chart as SVG inside a figure. When the base state is drawing, it emits an optional
 * full-disc track, then one wedge per piece that Pedacos returns for a full turn from the top,
 * then the tooltips and the data table. In any other state only the alternate content is shown.
 * Focos calls Pedacos with the same start and sweep, so each tooltip target lines up with its
 * drawn wedge.
 */
using Microsoft.AspNetCore.Components.Rendering;
using static JALREVAN.UI.JalrevanChartScale;

namespace JALREVAN.UI;

/// <summary>
/// Pizza: uma rosca sem o miolo aberto—o mesmo traçado com raio interno zero.&#160; O desenho fica inteiro
/// dentro de um círculo de 248 px de diâmetro.
/// </summary>
public class JalrevanPieChart : JalrevanRadialChartBase
{
    private string ViewBox => $"0 0 {Svg(Lado)} {Svg(Lado)}";

    private protected override IReadOnlyList<PontoDeFoco> Focos
    {
        get
        {
            var lista = new List<PontoDeFoco>();
            // The anchor angle is the middle of the slice, so a slice from Topo to Topo+π/2 gets
            // Topo+π/4. It sits at 0.6 of the outer radius, inside the wedge rather than on its
            // rim.
            lista.AddRange(Pedacos(JalrevanChartArc.Topo, Math.Tau).Select(p => FocoDaFatia(
                p.Indice,
                (p.Inicio + p.Fim) / 2,
                RaioExterno * 0.6,
                [new ItemDaDica(JalrevanChartRamp.Radial(Palette, p.Indice, Fatias.Count), Porcentagem(p.Fracao), Formatar(p.Fatia.Value))])));
            return lista;
        }
    }

    private string RootClass => Css.Join("jalrevan-chart", "jalrevan-chart--pizza", ClasseDeAnimacao, Class);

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

            // The track is a whole disc with inner radius 0. It is emitted before the slices, so
            // in SVG document order the slices paint over it.
            if (ComTrilha)
            {
                builder.OpenElement(11, "path");
                builder.AddAttribute(12, "class", "jalrevan-chart__trilha jalrevan-chart__cor--neutral-100");
                builder.AddAttribute(13, "d", JalrevanChartArc.Setor(Centro, Centro, RaioExterno, 0, JalrevanChartArc.Topo, JalrevanChartArc.Topo + Math.Tau));
                builder.CloseElement();
            }

            foreach (var pedaco in Pedacos(JalrevanChartArc.Topo, Math.Tau))
            {
                builder.OpenElement(14, "path");
                builder.AddAttribute(15, "class", "jalrevan-chart__fatia " + JalrevanChartRamp.Radial(Palette, pedaco.Indice, Fatias.Count));
                // An inner radius of 0 turns the ring sector into a wedge that closes at the
                // centre. The slices follow one another from the top around a full turn.
                builder.AddAttribute(16, "d", JalrevanChartArc.Setor(Centro, Centro, RaioExterno, 0, pedaco.Inicio, pedaco.Fim));
                builder.CloseElement();
            }

            // This closes the svg. The tooltips stay inside the area div, and the data table
            // follows the div but stays inside the figure as the chart's text alternative.
            builder.CloseElement();
            builder.AddMarkupContent(17, "\n        ");
            builder.AddContent(18, Dicas);
            builder.CloseElement();
            builder.AddContent(19, TabelaDeDados);
        }
        else
        {
            // The figure and its extra attributes are still rendered. Only the drawing area and
            // the table are replaced.
            builder.AddContent(20, EstadoAlternativo);
        }
        builder.CloseElement();
    }
}
