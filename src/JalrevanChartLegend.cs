/*
 * Renders a list with one entry per item: a decorative color mark, the name, and, when the item
 * has a non-empty value, a colon separator followed by the value. The mark's color class comes
 * from the ramp, the palette, the item's position and the item count, so list order decides each
 * color.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace JALREVAN.UI;

/// <summary>
/// Legenda do grafico: para cada item, a marca de cor, o nome e, quando houver, o valor.
/// </summary>
public class JalrevanChartLegend : ComponentBase
{
    [Parameter] public JalrevanChartPalette Palette { get; set; }

    [Parameter] public JalrevanLegendRamp Ramp { get; set; }

    /// <summary>Aplica a variante empilhada da legenda.</summary>
    [Parameter] public bool Stacked { get; set; }

    [Parameter, EditorRequired] public IReadOnlyList<JalrevanChartLegendEntry> Items { get; set; } = Array.Empty<JalrevanChartLegendEntry>();

    [Parameter] public string Class { get; set; }

    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

    /// <summary>
    /// A null Items is treated as an empty list, which renders an empty ul.
    /// </summary>
    private IReadOnlyList<JalrevanChartLegendEntry> Itens => Items ?? Array.Empty<JalrevanChartLegendEntry>();

    private string RootClass => Css.Join("jalrevan-chart-legenda", Stacked ? "jalrevan-chart-legenda--empilhada" : null, Class);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "ul");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", RootClass);
        for (var i = 0; i < Itens.Count; i++)
        {
            var item = Itens[i];
            builder.OpenElement(3, "li");
            builder.AddAttribute(4, "class", "jalrevan-chart-legenda__item");
            builder.OpenElement(5, "span");
            // The color depends on the index i and the total count, so adding or reordering items
            // can change the color of every mark, not only the new one.
            builder.AddAttribute(6, "class", "jalrevan-chart-legenda__marca " + JalrevanChartRamp.DaLegenda(Ramp, Palette, i, Itens.Count));
            builder.AddAttribute(7, "aria-hidden", "true");
            builder.CloseElement();
            builder.AddMarkupContent(8, "\n            ");
            builder.OpenElement(9, "span");
            builder.AddAttribute(10, "class", "jalrevan-chart-legenda__nome");
            builder.AddContent(11, item.Name);
            builder.CloseElement();

            // A null or empty value drops both the separator and the value span, leaving only the
            // mark and the name.
            if (!string.IsNullOrEmpty(item.Value))
            {
                // The colon is hidden from assistive technology, so screen readers announce the
                // name and the value without it.
                builder.AddMarkupContent(12, "<span class=\"jalrevan-chart-legenda__separador\" aria-hidden=\"true\">:</span>\n                ");
                builder.OpenElement(13, "span");
                builder.AddAttribute(14, "class", "jalrevan-chart-legenda__valor");
                builder.AddContent(15, item.Value);
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        builder.CloseElement();
    }
}
