using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

/// <summary>
/// Um mapa mundi com alguns pontos marcados e, opcionalmente, uma lista de
/// apoio para a navegação por teclado.
/// </summary>
/// <remarks>
/// <para>
/// <b>Por que a lista aparece junto do desenho, e não isolada no fim.</b> A
/// lista, criada a partir de <see cref="Markers"/>, mora aqui — o chamador não a
/// escreve duas vezes e não pode esquecê-la — e o <see cref="ChildContent"/> a
/// substitui, para apresentar a mesma informação por um texto melhor. Quem monta
/// a página escolhe um dos dois; dar os dois é repetir.
/// </para>
/// <para>
/// <b>Por que o desenho fica nos pontos, e não num pino do tamanho da cabeça.</b>
/// Aqui o que aparece é a distribuição, e para isso o ponto é pequeno e do tom
/// da categoria.
/// </para>
/// </remarks>
public class JalrevanMap : ComponentBase
{
    [Parameter, EditorRequired] public string? Title { get; set; }
    [Parameter] public string? Subtitle { get; set; }
    [Parameter] public IReadOnlyList<JalrevanMapMarker> Markers { get; set; } = [];

    /// <summary>
    /// A lista apresentada para a navegação por teclado, que substitui a lista
    /// acessível criada a partir de <see cref="Markers"/>.
    /// </summary>
    [Parameter] public RenderFragment? ChildContent { get; set; }

    /// <summary>Botões do cabeçalho.</summary>
    [Parameter] public RenderFragment? Actions { get; set; }
    [Parameter] public string? Class { get; set; }

    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    /// <summary>
    /// Per-instance id, so several maps on one page never share the title id used by
    /// aria-labelledby.
    /// </summary>
    private readonly string _id = $"jalrevan-map-{Guid.NewGuid():N}";

    private static readonly JalrevanColor[] Cores = [JalrevanColor.Accent, JalrevanColor.Neutral, JalrevanColor.Success, JalrevanColor.Danger, JalrevanColor.Warning, JalrevanColor.Info];

    /// <summary>
    /// The cx and cy values are written in this 407 × 172 space. With preserveAspectRatio "none" it
    /// is stretched to the drawing's box, so the radius of 4 can render as an ellipse.
    /// </summary>
    private static string Viewbox => $"0 0 {Num(JalrevanMapProjection.Largura)} {Num(JalrevanMapProjection.Altura)}";

    /// <summary>Os pontos que entram no desenho.</summary>
    private IReadOnlyList<JalrevanMapMarker> Visiveis =>
        [.. Markers.Where(m => JalrevanMapProjection.Dentro(m.Latitude, m.Longitude))];

    /// <summary>Os pontos que não cabem nele.</summary>
    private IReadOnlyList<JalrevanMapMarker> ForaDoDesenho =>
        [.. Markers.Where(m => !JalrevanMapProjection.Dentro(m.Latitude, m.Longitude))];

    /// <summary>
    /// The wording changes with the count. One marker "Lisboa" gives "Lisboa não aparece no mapa:
    /// …". Two markers A and B give "2 lugares não aparecem no mapa (A, B): …".
    /// </summary>
    private string Aviso
    {
        get
        {
            var fora = ForaDoDesenho;
            var nomes = string.Join(", ", fora.Select(m => m.Label));
            return fora.Count == 1
                ? $"{nomes} não aparece no mapa: o desenho não alcança essa latitude."
                : $"{fora.Count} lugares não aparecem no mapa ({nomes}): o desenho não alcança essas latitudes.";
        }
    }

    /// <summary>
    /// Invariant culture keeps the decimal separator a point in SVG attributes under any current
    /// culture. "0.##" gives at most two decimals: 3.14159 → "3.14", 407 → "407".
    /// </summary>
    private static string Num(double v) => v.ToString("0.##", CultureInfo.InvariantCulture);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var tituloId = _id + "-titulo";

        builder.OpenElement(0, "section");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", Css.Join("jalrevan-map", Class));
        builder.AddAttribute(3, "aria-labelledby", tituloId);

        builder.OpenElement(4, "header");
        builder.AddAttribute(5, "class", "jalrevan-map__cabecalho");

        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "jalrevan-map__titulos");
        builder.OpenComponent<JalrevanText>(8);
        builder.AddComponentParameter(9, "Variant", JalrevanTextVariant.DisplayS);
        builder.AddComponentParameter(10, "Element", JalrevanTextElement.P);
        builder.AddComponentParameter(11, "id", tituloId);
        builder.AddAttribute(12, "ChildContent", (RenderFragment)(titulo => titulo.AddContent(13, Title)));
        builder.CloseComponent();

        if (!string.IsNullOrWhiteSpace(Subtitle))
        {
            builder.OpenComponent<JalrevanText>(14);
            builder.AddComponentParameter(15, "Color", JalrevanTextColor.Secondary);
            builder.AddComponentParameter(16, "Class", "jalrevan-map__subtitulo");
            builder.AddAttribute(17, "ChildContent", (RenderFragment)(subtitulo => subtitulo.AddContent(18, Subtitle)));
            builder.CloseComponent();
        }
        builder.CloseElement();

        if (Actions is { } acoes)
        {
            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "jalrevan-map__acoes");
            builder.AddContent(21, acoes);
            builder.CloseElement();
        }
        builder.CloseElement();

        builder.AddMarkupContent(22, "\n\n    ");
        builder.OpenElement(23, "div");
        builder.AddAttribute(24, "class", "jalrevan-map__desenho");
        builder.AddMarkupContent(25, "<div class=\"jalrevan-map__mundo\" aria-hidden=\"true\"></div>\n\n        ");

        builder.OpenElement(26, "svg");
        builder.AddAttribute(27, "class", "jalrevan-map__marcadores");
        builder.AddAttribute(28, "viewBox", Viewbox);
        builder.AddAttribute(29, "preserveAspectRatio", "none");
        // The drawing is hidden from assistive technology and kept out of tab order. The list
        // below carries the same information.
        builder.AddAttribute(30, "aria-hidden", "true");
        builder.AddAttribute(31, "focusable", "false");
        foreach (var ponto in Visiveis)
        {
            builder.OpenElement(32, "circle");
            builder.AddAttribute(33, "class", Css.Join("jalrevan-map__ponto", JalrevanColorCss.Class(ponto.Color, nameof(JalrevanMap), Cores)));
            builder.AddAttribute(34, "cx", Num(JalrevanMapProjection.X(ponto.Longitude)));
            builder.AddAttribute(35, "cy", Num(JalrevanMapProjection.Y(ponto.Latitude)));
            builder.AddAttribute(36, "r", "4");
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();

        // ChildContent replaces the generated list, so the two are never rendered together.
        if (ChildContent is { } lista)
        {
            builder.OpenElement(37, "div");
            builder.AddAttribute(38, "class", "jalrevan-map__lista");
            builder.AddContent(39, lista);
            builder.CloseElement();
        }
        else if (Markers.Count > 0)
        {
            builder.OpenElement(40, "ul");
            builder.AddAttribute(41, "class", "jalrevan-visually-hidden");
            foreach (var marcador in Markers)
            {
                builder.OpenElement(42, "li");
                builder.AddContent(43, marcador.Label);
                // The ": value" suffix appears only for a non-blank Value, e.g. "Lisboa: 12".
                // Otherwise only the label is shown.
                builder.AddContent(44, string.IsNullOrWhiteSpace(marcador.Value) ? null : ": " + marcador.Value);
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        // Visible and announced as a status, so sighted users and screen readers both learn which
        // places the drawing leaves out.
        if (ForaDoDesenho.Count > 0)
        {
            builder.OpenElement(45, "p");
            builder.AddAttribute(46, "class", "jalrevan-map__aviso");
            builder.AddAttribute(47, "role", "status");
            builder.AddContent(48, Aviso);
            builder.CloseElement();
        }

        builder.CloseElement();
    }
}
