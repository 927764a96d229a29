using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

/// <summary>
/// Base dos gráficos de séries por categoria (linha, radar): as séries, as categorias, a escala de valores, a grade
/// e a tabela oculta para leitores de ecrã.
/// </summary>
public abstract class JalrevanSeriesChartBase : JalrevanChartBase
{
    /// <summary>
    /// The drawing is 252 units high: the plot area starts at Y_EIXO and is Altura tall, which
    /// leaves room for the category labels 18 units below it.
    /// </summary>
    private protected const double Largura = 560;
    private protected const double Margem = 48;
    private protected const double Comprimento = Largura - Margem - 16;
    private protected const double Y_EIXO = 12;
    private protected const double Altura = 204;

    /// <summary>As séries, cada uma com um valor por categoria.</summary>
    [Parameter, EditorRequired]
    public IReadOnlyList<JalrevanChartSeries> Series { get; set; } = [];

    /// <summary>Os nomes das categorias, na ordem dos valores das séries.</summary>
    [Parameter, EditorRequired]
    public IReadOnlyList<string> Categories { get; set; } = [];

    /// <summary>Mostra os valores da grade e os nomes das categorias.</summary>
    [Parameter]
    public bool ShowAxis { get; set; } = true;

    /// <summary>Formatador de valor: a unidade (moeda, litros) vive em quem usa o kit, não aqui.</summary>
    [Parameter]
    public Func<double, string?>? FormatValue { get; set; }

    /// <summary>O tamanho do gráfico.</summary>
    [Parameter]
    public JalrevanChartSize Size { get; set; } = JalrevanChartSize.Medium;

    /// <summary>
    /// A null Categories is treated as an empty list, so no later member has to check for null.
    /// </summary>
    private protected IReadOnlyList<string> Categorias => Categories ?? [];

    /// <summary>Computed once per parameter set, over every present value.</summary>
    private protected JalrevanChartScale Escala { get; private set; } = JalrevanChartScale.Para([]);

    private protected string ViewBox => "0 0 " + JalrevanChartScale.Svg(Largura) + " 252";

    private protected string ClasseTamanho => "jalrevan-chart--" + Size.ToString().ToLowerInvariant();

    /// <summary>The distance between two neighbouring categories; the radar measures it as an angle.</summary>
    private protected virtual double Faixa => Categorias.Count > 1 ? Comprimento / (Categorias.Count - 1) : Comprimento;

    /// <summary>
    /// The value of a series at a category; null when the series has no value there or the value
    /// is not a finite number.
    /// </summary>
    private protected double? Valor(int serie, int categoria)
    {
        var valores = Series[serie].Values;
        if (valores is null || categoria >= valores.Count) return null;
        var valor = valores[categoria];
        return double.IsFinite(valor) ? valor : null;
    }

    private IEnumerable<double> Presentes =>
        from s in Enumerable.Range(0, Series?.Count ?? 0)
        from c in Enumerable.Range(0, Categorias.Count)
        let valor = Valor(s, c)
        where valor is not null
        select valor.Value;

    private protected string Formatar(double valor) => FormatValue?.Invoke(valor) ?? valor.ToString("0.##");

    private protected string FormatarEixo(double valor) => Formatar(valor);

    /// <summary>Um texto do SVG, centrado na vertical em y.</summary>
    private protected static RenderFragment Texto(string classe, double x, double y, string ancora, string? texto) => b =>
    {
        b.OpenElement(0, "text");
        b.AddAttribute(1, "class", classe);
        b.AddAttribute(2, "x", JalrevanChartScale.Svg(x));
        b.AddAttribute(3, "y", JalrevanChartScale.Svg(y));
        b.AddAttribute(4, "text-anchor", ancora);
        b.AddAttribute(5, "dominant-baseline", "middle");
        b.AddContent(6, texto);
        b.CloseElement();
    };

    /// <summary>One grid line per scale step, its labels right-aligned left of the plot area.</summary>
    private protected IEnumerable<(double Valor, double Pos, string Ancora)> GradeHorizontal() =>
        Escala.Degraus.Select(degrau => (degrau, Y_EIXO + Escala.Y(degrau, Altura), "end"));

    // Alternativa textual: tabela visualmente oculta com todos os valores, uma linha por série.
    private protected RenderFragment TabelaDeDados => b =>
    {
        int seq = 0;
        b.OpenElement(seq++, "table");
        b.AddAttribute(seq++, "class", "jalrevan-visually-hidden");
        b.OpenElement(seq++, "caption");
        b.AddContent(seq++, Label);
        b.CloseElement();

        b.OpenElement(seq++, "thead");
        b.OpenElement(seq++, "tr");
        foreach (string cabecalho in Categorias.Prepend("Série"))
        {
            b.OpenElement(seq++, "th");
            b.AddAttribute(seq++, "scope", "col");
            b.AddContent(seq++, cabecalho);
            b.CloseElement();
        }
        b.CloseElement();
        b.CloseElement();

        b.OpenElement(seq++, "tbody");
        for (int s = 0; s < Series.Count; s++)
        {
            b.OpenElement(seq++, "tr");
            b.OpenElement(seq++, "th");
            b.AddAttribute(seq++, "scope", "row");
            b.AddContent(seq++, Series[s].Name);
            b.CloseElement();
            for (int c = 0; c < Categorias.Count; c++)
            {
                b.OpenElement(seq++, "td");
                // A missing value shows a dash, so the columns stay aligned with the categories.
                b.AddContent(seq++, Valor(s, c) is { } valor ? Formatar(valor) : "—");
                b.CloseElement();
            }
            b.CloseElement();
        }
        b.CloseElement();

        b.CloseElement();
    };

    /// <summary>No series, no categories or no present value: the empty view.</summary>
    private protected override bool SemDado => Series is not { Count: > 0 } || Categorias.Count == 0 || !Presentes.Any();

    protected override void OnParametersSet()
    {
        base.OnParametersSet();
        Escala = JalrevanChartScale.Para(Presentes);
    }
}
