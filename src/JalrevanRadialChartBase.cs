using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

/// <summary>
/// Base dos gráficos radiais (pizza, donut, semicírculo): fatias, total, paleta e tabela oculta
/// para leitores de tela.
/// </summary>
public abstract class JalrevanRadialChartBase : JalrevanChartBase
{
    /// <summary>
    /// The drawing is a 248-unit square; the center sits at half of it and the outer radius reaches
    /// its edge.
    /// </summary>
    private protected const double Lado = 248;
    private protected const double Centro = 124;
    private protected const double RaioExterno = 124;

    /// <summary>
    /// Matches the palette size; OnParametersSet rejects more slices.
    /// </summary>
    private protected const int MaximoDeFatias = 5;

    [Parameter, EditorRequired]
    public IReadOnlyList<JalrevanChartSlice> Slices { get; set; } = [];

    [Parameter]
    public JalrevanChartPalette Palette { get; set; }

    /// <summary>Formatador de valor: a unidade (moeda, litros) vive em quem usa o kit, não aqui.</summary>
    [Parameter]
    public Func<double, string?>? FormatValue { get; set; }

    /// <summary>
    /// Denominador do gráfico. Padrão: a soma das fatias. Passado acima da soma, sobra uma
    /// trilha — o que falta para fechar o total. Abaixo da soma, é rejeitado.
    /// </summary>
    [Parameter]
    public double? Total { get; set; }

    /// <summary>
    /// A null Slices is treated as an empty list, so no later member has to check for null.
    /// </summary>
    private protected IReadOnlyList<JalrevanChartSlice> Fatias => Slices ?? [];

    /// <summary>
    /// Negative values count as zero in the sum, the arcs and the percentages.
    /// </summary>
    private protected double Soma => Fatias.Sum(f => Math.Max(f.Value, 0));

    private protected double TotalEfetivo => Total ?? Soma;

    // Trilha = parte do denominador que as fatias não cobrem.
    private protected bool ComTrilha => TotalEfetivo > Soma + 1e-9;

    // Uma única fatia positiva sem trilha fecha a volta inteira: sem respiro, para o arco não
    // ficar aberto.
    private protected IReadOnlyList<Pedaco> Pedacos(double inicio, double varredura)
    {
        double total = TotalEfetivo;
        if (total <= 0) return [];

        var resultado = new List<Pedaco>(Fatias.Count);
        double cursor = inicio;
        // Only positive slices count here, so zeros or negatives alongside a single real slice
        // still give it the full, gapless turn.
        bool fatiaMeta = Fatias.Count(f => f.Value > 0) == 1 && !ComTrilha;

        for (int indice = 0; indice < Fatias.Count; indice++)
        {
            double valor = Math.Max(Fatias[indice].Value, 0);
            if (valor <= 0) continue;

            double fracao = valor / total;
            double sweep = fracao * varredura;

            // Respiro de até 0,03 rad entre fatias, nunca mais que metade da fatia.
            double respiro = fatiaMeta ? 0 : Math.Min(JalrevanChartArc.Folga, sweep / 2);
            // Zero and negative slices are skipped, so Indice keeps the position in Slices for
            // palette and focus lookups.
            resultado.Add(new Pedaco(indice, Fatias[indice], cursor, cursor + sweep - respiro, fracao));
            cursor += sweep;
        }

        return resultado;
    }

    private protected string Formatar(double valor) => FormatValue?.Invoke(valor) ?? valor.ToString("0.##");

    private protected static string Porcentagem(double fracao) => $"{fracao * 100:0.#}%";

    // Alternativa textual dos radiais: tabela visualmente oculta para leitores de tela.
    private protected RenderFragment TabelaDeDados => b =>
    {
        int seq = 0;
        double total = TotalEfetivo;

        b.OpenElement(seq++, "table");
        b.AddAttribute(seq++, "class", "jalrevan-visually-hidden");
        b.OpenElement(seq++, "caption");
        b.AddContent(seq++, Label);
        b.CloseElement();

        b.OpenElement(seq++, "thead");
        b.OpenElement(seq++, "tr");
        foreach (string cabecalho in new[] { "Fatia", "Valor", "Participação" })
        {
            b.OpenElement(seq++, "th");
            b.AddAttribute(seq++, "scope", "col");
            b.AddContent(seq++, cabecalho);
            b.CloseElement();
        }
        b.CloseElement();
        b.CloseElement();

        b.OpenElement(seq++, "tbody");
        foreach (JalrevanChartSlice fatia in Fatias)
        {
            b.OpenElement(seq++, "tr");

            b.OpenElement(seq++, "th");
            b.AddAttribute(seq++, "scope", "row");
            b.AddContent(seq++, fatia.Name);
            b.CloseElement();

            b.OpenElement(seq++, "td");
            b.AddContent(seq++, Formatar(fatia.Value));
            b.CloseElement();

            b.OpenElement(seq++, "td");
            // The share is taken over TotalEfetivo, not the sum. A negative value shows 0%, and a
            // non-positive total shows a dash.
            b.AddContent(seq++, total > 0 ? Porcentagem(Math.Max(fatia.Value, 0) / total) : "—");
            b.CloseElement();

            b.CloseElement();
        }
        b.CloseElement();

        b.CloseElement();
    };

    /// <summary>
    /// The height of the drawing the focus boxes are measured against: the full square, or less
    /// for a chart that shows only part of it.
    /// </summary>
    private protected virtual double AlturaDoDesenho => Lado;

    // Foco no meio da fatia: a âncora da tooltip é um quadrado em torno do ponto médio da fatia,
    // em percentuais do card, a mesma para o mouse e para o teclado.
    private protected JalrevanChartBase.PontoDeFoco FocoDaFatia(int indice, double anguloMeio, double raioMeio,
        IReadOnlyList<JalrevanChartBase.ItemDaDica> itens)
    {
        (double leste, double sul) = JalrevanChartArc.Ponto(Centro, Centro, raioMeio, anguloMeio);
        // The anchor box is 44 units wide: 44 / 248 × 100 ≈ 17.74% of the card on each side.
        const double Raio = 22.0;
        const double Lado_Percentual = Raio * 2 / Lado * 100.0;

        return new JalrevanChartBase.PontoDeFoco(
            (leste - Raio) / Lado * 100.0,
            (sul - Raio) / AlturaDoDesenho * 100.0,
            Lado_Percentual,
            Raio * 2 / AlturaDoDesenho * 100.0,
            Fatias[indice].Name,
            itens,
            0);
    }

    /// <summary>
    /// Charts with only zero or negative values draw the empty state, which matches Pedacos
    /// returning nothing.
    /// </summary>
    private protected override bool SemDado => Soma <= 0;

    protected override void OnParametersSet()
    {
        base.OnParametersSet();

        // The same 1e-9 tolerance as ComTrilha, so a Total that equals the sum up to rounding is
        // accepted.
        if (Total is double soma && soma < Soma - 1e-9)
        {
            // Abaixo da soma, as fatias dariam mais de uma volta.
            throw new ArgumentOutOfRangeException(nameof(Total), soma,
                $"O Total ({soma}) nao pode ser menor que a soma das fatias ({Soma}): elas dariam mais de uma volta.");
        }

        if (Fatias.Count > MaximoDeFatias)
        {
            // Sem cor definida para a sexta fatia.
            throw new ArgumentOutOfRangeException(nameof(Slices), Fatias.Count,
                $"O kit desenha no maximo {MaximoDeFatias} fatias: alem disso nao ha cor definida, e inventar degrau seria invencao nao declarada.");
        }
    }

    // Um pedaço do arco, com o fim já descontado do respiro entre fatias. `Fracao` é a fatia
    // sobre o denominador do gráfico (TotalEfetivo), não sobre a soma das fatias.
    private protected sealed record Pedaco(int Indice, JalrevanChartSlice Fatia, double Inicio, double Fim, double Fracao);
}
