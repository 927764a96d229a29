using System.Globalization;

namespace JALREVAN.UI;

/// <summary>
/// Escala "a régua da planilha": mínimo, máximo e os degraus da grade.
///
/// Três decisões:
/// <list type="bullet">
///   <item>O zero sempre entra no domínio, então a barra parte do chão — como a planilha.</item>
///   <item>O mínimo é arredondado PARA BAIXO no passo e o passo é redondo, então os degraus caem em valores redondos.</item>
///   <item>Por padrão, sete degraus: é o que o kit desenha.</item>
/// </list>
/// </summary>
internal sealed class JalrevanChartScale
{
    /// <summary>
    /// Grid line count when the caller passes none; Para rejects anything under two, since the step
    /// divides by (degraus - 1).
    /// </summary>
    internal const int DegrausPadrao = 7;

    private JalrevanChartScale(double minimo, double maximo, IReadOnlyList<double> degraus)
    {
        Minimo = minimo;
        Maximo = maximo;
        Degraus = degraus;
    }

    internal double Minimo { get; }
    internal double Maximo { get; }
    internal IReadOnlyList<double> Degraus { get; }

    internal static JalrevanChartScale Para(IEnumerable<double> valores, int degraus = DegrausPadrao)
    {
        ArgumentNullException.ThrowIfNull(valores);
        if (degraus < 2)
        {
            throw new ArgumentOutOfRangeException(nameof(degraus), degraus, "A grade precisa de ao menos duas linhas.");
        }

        // NaN and infinities are dropped before Min/Max, so one bad point cannot push the domain
        // to infinity.
        List<double> validos = valores.Where(v => !double.IsNaN(v) && !double.IsInfinity(v)).ToList();

        // With no usable value the axis falls back to 0..1, so Fracao never divides by zero.
        if (validos.Count == 0)
        {
            return Construir(0.0, 1.0, degraus);
        }

        // O zero entra no domínio: sem isso, uma série toda positiva deixaria o eixo "no ar" e
        // a barra não partiria do chão.
        double min = Math.Min(0.0, validos.Min());
        double max = validos.Max();

        // Epsilon makes this an exact-equality check. Because zero is in the domain, it only
        // triggers when every value is zero or all share one negative value. The span is widened
        // by 1 to keep a non-zero amplitude.
        if (Math.Abs(max - min) < double.Epsilon)
        {
            return Construir(min, min + 1.0, degraus);
        }

        // Example: data 0..37 with 7 lines gives a raw step of 37/6 ≈ 6.17, rounded to 10, so the
        // domain is 0..60.
        double passo = PassoRedondo((max - min) / (degraus - 1));
        double minimo = Math.Floor(min / passo) * passo;
        double maximo = minimo + (passo * (degraus - 1));

        // Com o mínimo arredondado para baixo, os degraus podem não alcançar o máximo do dado.
        // Sobe o passo até os degraus cobrirem o dado.
        while (maximo < max)
        {
            // Each pass at least multiplies the step by 1.5, so the loop ends once the lines reach
            // max.
            passo = PassoRedondo(passo * 1.5);
            minimo = Math.Floor(min / passo) * passo;
            maximo = minimo + (passo * (degraus - 1));
        }

        return Construir(minimo, maximo, degraus);
    }

    private static JalrevanChartScale Construir(double minimo, double maximo, int degraus)
    {
        // The step is recomputed from the bounds. For the 0..1 fallback with 7 lines it is 1/6,
        // which is not round.
        double passo = (maximo - minimo) / (degraus - 1);
        double[] graduacoes = new double[degraus];

        for (int indice = 0; indice < degraus; indice++)
        {
            graduacoes[indice] = minimo + (passo * indice);
        }

        return new JalrevanChartScale(minimo, maximo, graduacoes);
    }

    // 1, 2, 2.5, 5 × 10ⁿ: passos redondos, fáceis de ler.
    private static double PassoRedondo(double bruto)
    {
        if (bruto <= 0)
        {
            return 1.0;
        }

        // Example: 0.37 gives a power of 0.1 and a mantissa of 3.7, which rounds up to 5, so the
        // step is 0.5.
        double potencia = Math.Pow(10, Math.Floor(Math.Log10(bruto)));
        double mantissa = bruto / potencia;

        double passo = mantissa <= 1 ? 1
            : mantissa <= 2 ? 2
            : mantissa <= 2.5 ? 2.5
            : mantissa <= 5 ? 5
            : 10;

        return passo * potencia;
    }

    internal double Fracao(double valor)
    {
        if (double.IsNaN(valor))
        {
            return 0;
        }

        double amplitude = Maximo - Minimo;
        // Values outside the domain are pinned to the bottom or top edge instead of drawing
        // outside the plot.
        return amplitude <= 0 ? 0 : Math.Clamp((valor - Minimo) / amplitude, 0, 1);
    }

    internal double Altura(double valor, double altura) => Fracao(valor) * altura;

    // Eixo invertido (0 no fundo): y do desenho a partir do valor e da altura da área de plot.
    internal double Y(double valor, double altura) => altura - Altura(valor, altura);

    // Invariante e curto: "1.31" não vira "1,31" em pt-BR.
    internal static string Svg(double numero) => Math.Round(numero, 2).ToString("0.##", CultureInfo.InvariantCulture);
}
