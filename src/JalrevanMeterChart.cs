using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using static JALREVAN.UI.JalrevanChartScale;

namespace JALREVAN.UI;

/// <summary>
/// Medidor de barra horizontal segmentada: a fatia vale pelo seu comprimento.&#160; A tabela de valores,
/// que o kit não desenha, sai aqui também—é a alternativa textual do próprio gráfico.
/// </summary>
public class JalrevanMeterChart : JalrevanRadialChartBase
{
    /// <summary>
    /// Desenho: um retângulo arredondado de 284 x 100.&#160; As divisões nascem de um recorte (<c>clipPath</c>)
    /// com o mesmo contorno: as fatias cobrem o retângulo inteiro de quina a quina e o canto não decide nada.
    /// </summary>
    private const double LarguraTotal = 284;
    private const double AlturaBarra = 100;
    private const double Raio = 12;

    /// <summary>
    /// Abaixo deste comprimento a fatia fica estreita demais para o <c>%</c> e ele seria cortado pelo próprio
    /// recorte.&#160; É o caso geral, não o de um valor: as fatias são proporcionais e podem ser quantas forem.
    /// </summary>
    private const double LarguraMinimaParaTexto = 40;

    /// <summary>Identificador do recorte, único por instância para não repetir entre medidores.</summary>
    private readonly string RecorteId = $"jalrevan-medidor-{Guid.NewGuid():N}";

    private string ViewBox => $"0 0 {Svg(LarguraTotal)} {Svg(AlturaBarra)}";

    /// <summary>
    /// As fatias que valem algo, já com o comprimento em pontos do desenho e a fração de cada uma.
    /// </summary>
    private IReadOnlyList<Segmento> Segmentos()
    {
        // A zero or negative total yields no segments, so the meter shows only the neutral track
        // and no tooltips, and there is no division by zero below.
        var total = TotalEfetivo;
        if (total <= 0) return [];

        var lista = new List<Segmento>();
        var x = 0.0;
        for (var i = 0; i < Fatias.Count; i++)
        {
            // Negative values count as zero and are skipped, so they take no length and get no
            // tooltip.
            var valor = Math.Max(Fatias[i].Value, 0);
            if (valor <= 0) continue;

            // With values 3 and 1 and a total of 4, the fractions are 0.75 and 0.25 and the widths
            // are 213 and 71 points.
            var fracao = valor / total;
            var largura = fracao * LarguraTotal;
            // The original index is kept so that colour, name and value still match the source
            // slice when earlier slices were skipped.
            lista.Add(new Segmento(i, x, largura, fracao));
            // Each segment starts where the previous one ended, so segments sit edge to edge with
            // no gaps, in the order of the slices.
            x += largura;
        }
        return lista;
    }

    /// <summary>
    /// The label is centred on the given x and on half the bar height, so callers pass the middle
    /// of the segment.
    /// </summary>
    private RenderFragment Rotulo(double x, string texto) => b =>
    {
        b.OpenElement(0, "text");
        b.AddAttribute(1, "class", "jalrevan-chart__rotulo-interno");
        b.AddAttribute(2, "x", Svg(x));
        b.AddAttribute(3, "y", Svg(AlturaBarra / 2));
        b.AddAttribute(4, "text-anchor", "middle");
        b.AddAttribute(5, "dominant-baseline", "middle");
        b.AddContent(6, texto);
        b.CloseElement();
    };

    /// <summary>
    /// Only segments that have a length get a focus point, so zero and negative slices never get a
    /// tooltip.
    /// </summary>
    private protected override IReadOnlyList<PontoDeFoco> Focos
    {
        get
        {
            var lista = new List<PontoDeFoco>();
            lista.AddRange(Segmentos().Select(seg => new PontoDeFoco(
                X: seg.X / LarguraTotal * 100,
                Y: 0,
                Largura: seg.Largura / LarguraTotal * 100,
                Altura: 100,
                Titulo: Fatias[seg.Indice].Name,
                Itens: [new ItemDaDica(JalrevanChartRamp.Medidor(Palette, seg.Indice, Fatias.Count), Porcentagem(seg.Fracao), Formatar(Fatias[seg.Indice].Value))])));
            return lista;
        }
    }

    /// <summary>Uma fatia no desenho: em que ordem está, onde começa, quanto mede e qual fatia da soma é.</summary>
    private sealed record Segmento(int Indice, double X, double Largura, double Fracao);

    private string RootClass => Css.Join("jalrevan-chart", "jalrevan-chart--medidor", ClasseDeAnimacao, Class);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "figure");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", RootClass);
        // The bar is drawn only in the default state. Any other state replaces both the drawing
        // and the table with the alternative view.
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

            // The clip rectangle repeats the bar's size and corner radius. It must be declared in
            // defs before the group below refers to it by id.
            builder.OpenElement(11, "defs");
            builder.OpenElement(12, "clipPath");
            builder.AddAttribute(13, "id", RecorteId);
            builder.OpenElement(14, "rect");
            builder.AddAttribute(15, "x", "0");
            builder.AddAttribute(16, "y", "0");
            builder.AddAttribute(17, "width", Svg(LarguraTotal));
            builder.AddAttribute(18, "height", Svg(AlturaBarra));
            builder.AddAttribute(19, "rx", Svg(Raio));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(20, "\n\n            ");

            // The track goes first in the clipped group so the segments paint over it, and any
            // length the segments leave uncovered stays neutral.
            builder.OpenElement(21, "g");
            builder.AddAttribute(22, "clip-path", $"url(#{RecorteId})");
            builder.OpenElement(23, "rect");
            builder.AddAttribute(24, "class", "jalrevan-chart__trilha jalrevan-chart__cor--neutral-100");
            builder.AddAttribute(25, "x", "0");
            builder.AddAttribute(26, "y", "0");
            builder.AddAttribute(27, "width", Svg(LarguraTotal));
            builder.AddAttribute(28, "height", Svg(AlturaBarra));
            builder.CloseElement();

            // Sequence numbers stay fixed in the source and are reused on every pass of the loop,
            // which is how the render tree expects repeated content.
            foreach (var seg in Segmentos())
            {
                builder.OpenElement(29, "g");
                // The colour class goes on the group so that the segment and its label share it.
                builder.AddAttribute(30, "class", JalrevanChartRamp.Medidor(Palette, seg.Indice, Fatias.Count));
                builder.OpenElement(31, "rect");
                builder.AddAttribute(32, "class", "jalrevan-chart__fatia");
                builder.AddAttribute(33, "x", Svg(seg.X));
                builder.AddAttribute(34, "y", "0");
                builder.AddAttribute(35, "width", Svg(seg.Largura));
                builder.AddAttribute(36, "height", Svg(AlturaBarra));
                builder.CloseElement();
                // At 40 of 284 points, a segment needs about 14.1% of the total before its
                // percentage is written inside it. Narrower segments rely on the tooltip and the
                // table.
                if (seg.Largura >= LarguraMinimaParaTexto)
                    builder.AddContent(37, Rotulo(seg.X + seg.Largura / 2, Porcentagem(seg.Fracao)));
                builder.CloseElement();
            }

            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(38, "\n        ");
            builder.AddContent(39, Dicas);
            builder.CloseElement();
            builder.AddContent(40, TabelaDeDados);
        }
        else
        {
            builder.AddContent(41, EstadoAlternativo);
        }
        builder.CloseElement();
    }
}
