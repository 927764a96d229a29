namespace JALREVAN.UI;

/// <summary>
/// Grafico de radar para comparar um numero fixo de categorias por serie.
/// </summary>
public partial class JalrevanRadarChart : JalrevanSeriesChartBase
{
    private const double LarguraDoQuadro = 360d;

    private const double AlturaDoQuadro = 320d;

    /// <summary>
    /// The centre of the 360 × 320 frame.
    /// </summary>
    private const double MeioX = 180d;

    private const double MeioY = 160d;

    /// <summary>
    /// Radius 112 plus the 14-unit label offset reaches 126 from the centre, leaving 34 units above
    /// it inside the 320-high frame.
    /// </summary>
    private const double RaioExterno = 112d;

    private const double AfastamentoDoRotulo = 14d;

    private const double FolgaDoFoco = 22d;

    /// <summary>
    /// Mantem as areas sobrepostas legiveis: com menos de tres, o grafico vira segmento ou ponto.
    /// </summary>
    private const int MinimoDeCategorias = 3;

    /// <summary>Angulo entre duas categorias vizinhas.</summary>
    private protected override double Faixa => Categorias.Count == 0 ? 0d : 2 * Math.PI / Categorias.Count;

    private string ViewBox => "0 0 " + JalrevanChartScale.Svg(LarguraDoQuadro) + " " + JalrevanChartScale.Svg(AlturaDoQuadro);

    /// <summary>A primeira categoria fica no topo; as seguintes andam em sentido horario.</summary>
    private double Angulo(int categoria) => JalrevanChartArc.Topo + (Faixa * categoria);

    /// <summary>O ponto da categoria informada, na fracao dada do raio externo.</summary>
    private (double X, double Y) Ponto(int categoria, double fracao)
        => JalrevanChartArc.Ponto(MeioX, MeioY, RaioExterno * fracao, Angulo(categoria));

    private (double X, double Y) PontoDoRotulo(int categoria)
        => JalrevanChartArc.Ponto(MeioX, MeioY, RaioExterno + AfastamentoDoRotulo, Angulo(categoria));

    /// <summary>Todos os vertices de um degrau da teia de fundo.</summary>
    private string Teia(double fracao)
        => string.Join(
            " ",
            Enumerable.Range(0, Categorias.Count).Select(c =>
            {
                (double x, double y) = Ponto(c, fracao);
                return JalrevanChartScale.Svg(x) + "," + JalrevanChartScale.Svg(y);
            }));

    /// <summary>
    /// Desenha a area de uma serie. Com um ponto faltante nao ha um poligono partido: ela ficara completa apenas
    /// na tabela alternativa, que e sempre a fonte de verdade.
    /// </summary>
    private string? Poligono(int serie)
    {
        var vertices = new List<string>(Categorias.Count);

        for (int c = 0; c < Categorias.Count; c++)
        {
            // A single missing value drops the whole series' area instead of drawing a broken
            // polygon.
            if (Valor(serie, c) is not { } valor)
            {
                return null;
            }

            (double x, double y) = Ponto(c, Escala.Fracao(valor));
            vertices.Add(JalrevanChartScale.Svg(x) + "," + JalrevanChartScale.Svg(y));
        }

        // With fewer than three vertices the shape would collapse to a segment or point, so
        // nothing is drawn. Zero categories also end here with null.
        return vertices.Count < MinimoDeCategorias ? null : string.Join(" ", vertices);
    }

    /// <summary>
    /// A tolerance of one unit keeps labels at the top and bottom centred, even when floating-point
    /// error moves x slightly off MeioX.
    /// </summary>
    private static string Ancora(double x) => x < (MeioX - 1) ? "end" : x > (MeioX + 1) ? "start" : "middle";

    /// <summary>
    /// Os focos acompanham cada vertice externo da teia. Sem nenhum valor legivel na categoria, nao ha dica
    /// a abrir e a categoria fica sem foco.
    /// </summary>
    private protected override IReadOnlyList<PontoDeFoco> Focos
    {
        get
        {
            // This also covers zero categories, which OnParametersSet allows through.
            if (Categorias.Count < MinimoDeCategorias)
            {
                return Array.Empty<PontoDeFoco>();
            }

            var focos = new List<PontoDeFoco>(Categorias.Count);

            for (int c = 0; c < Categorias.Count; c++)
            {
                var itens = new List<ItemDaDica>(Series.Count);

                for (int s = 0; s < Series.Count; s++)
                {
                    if (Valor(s, c) is not { } valor)
                    {
                        continue;
                    }

                    // This uses the same colour class as the series polygon, so each tip entry
                    // matches its area.
                    itens.Add(new ItemDaDica(JalrevanChartRamp.Linha(s, Series.Count), Series[s].Name, Formatar(valor)));
                }

                // A category where every series is missing gets no focus area.
                if (itens.Count == 0)
                {
                    continue;
                }

                (double x, double y) = Ponto(c, 1);

                // The hover box is a square 2 × 22 units wide, centred on the outer vertex. Its
                // position and size are stored as percentages of the 360 × 320 frame, so the
                // overlay scales with the SVG. For example, a vertex at x = 180 gives a left edge
                // of (180 − 22) / 360 × 100 ≈ 43.9% and a width of 44 / 360 × 100 ≈ 12.2%.
                focos.Add(new PontoDeFoco(
                    (x - FolgaDoFoco) / LarguraDoQuadro * 100,
                    (y - FolgaDoFoco) / AlturaDoQuadro * 100,
                    2 * FolgaDoFoco / LarguraDoQuadro * 100,
                    2 * FolgaDoFoco / AlturaDoQuadro * 100,
                    Categorias[c],
                    itens,
                    0));
            }

            return focos;
        }
    }

    private string RootClass => Css.Join("jalrevan-chart", "jalrevan-chart--radar", ClasseDeAnimacao, Class);

    /// <inheritdoc />
    protected override void OnParametersSet()
    {
        base.OnParametersSet();

        // A null Series passes this check.
        if (Series is { Count: > 3 })
        {
            // Mais areas cobrem a metade da teia e nenhuma das comparacoes fica de pe.
            throw new ArgumentOutOfRangeException(
                nameof(Series),
                Series.Count,
                "O radar desenha no maximo tres series: alem disso as areas se cobrem e nenhuma fica legivel.");
        }

        int qtd = Categorias.Count;
        // Zero categories is allowed. Only one or two categories are rejected.
        if (qtd > 0 && qtd < MinimoDeCategorias)
        {
            // Com duas categorias o fluxo radial vira um segmento; com uma, um ponto.
            throw new ArgumentOutOfRangeException(
                "Categories",
                Categorias.Count,
                $"O radar precisa de ao menos {MinimoDeCategorias} categorias: com duas ele vira um segmento e com uma, um ponto.");
        }
    }
}
