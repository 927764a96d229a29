namespace JALREVAN.UI;

/// <summary>
/// Matemática pura de arco SVG para os gráficos de donut.
///
/// <para>Tudo em coordenada absoluta e segmentos independentes: nenhum arco continua o
/// ponto final do outro.</para>
/// </summary>
internal static class JalrevanChartArc
{
    /// <summary>
    /// Topo do círculo, em radianos de sistema matemático (x→, y↓). O topo do círculo é -90°,
    /// não 0°.
    /// </summary>
    internal const double Topo = 3d * System.Math.PI / 2d;

    internal const double Esquerda = System.Math.PI;

    /// <summary>
    /// Folga angular, em rad.
    /// </summary>
    internal const double Folga = 0.03d;

    internal static (double X, double Y) Ponto(double cx, double cy, double raio, double angulo)
    {
        return (
            cx + (raio * System.Math.Cos(angulo)),
            cy + (raio * System.Math.Sin(angulo)));
    }

    /// <summary>
    /// Path de um setor (raio interno 0) ou um aro (raio interno &gt; 0). Segmento
    /// isolado por arco: a flag de arco grande sai de <c>fim - inicio</c>, não de uma constante,
    /// e uma geometria fechada de 360° — degenerada em SVG — vira um anel explícito.
    /// </summary>
    internal static string Setor(
        double cx,
        double cy,
        double raioExterno,
        double raioInterno,
        double inicio,
        double fim)
    {
        // A zero or negative span yields an empty path, so nothing is drawn.
        if (fim <= inicio)
        {
            return string.Empty;
        }

        // Spans within 1e-6 of a full turn count as full, absorbing floating-point rounding.
        if (fim - inicio >= (2d * System.Math.PI) - 0.000001d)
        {
            // The inner ring uses the opposite sweep, so under the nonzero fill rule it cuts a
            // hole.
            return raioInterno > 0
                ? $"{Anel(cx, cy, raioExterno)} {Anel(cx, cy, raioInterno, 0)}"
                : Anel(cx, cy, raioExterno);
        }

        // Large-arc flag: a 4-rad span gives 1, a 2-rad span gives 0.
        var flag = fim - inicio > System.Math.PI ? 1 : 0;
        var (xExt0, yExt0) = Ponto(cx, cy, raioExterno, inicio);
        var (xExt1, yExt1) = Ponto(cx, cy, raioExterno, fim);

        if (raioInterno <= 0)
        {
            return
                $"M {N(cx)} {N(cy)} L {N(xExt0)} {N(yExt0)} " +
                $"A {N(raioExterno)} {N(raioExterno)} 0 {flag} 1 {N(xExt1)} {N(yExt1)} Z";
        }

        // The inner edge runs from end back to start, so the path closes as one band.
        var (xInt1, yInt1) = Ponto(cx, cy, raioInterno, fim);
        var (xInt0, yInt0) = Ponto(cx, cy, raioInterno, inicio);
        return
            $"M {N(xExt0)} {N(yExt0)} " +
            $"A {N(raioExterno)} {N(raioExterno)} 0 {flag} 1 {N(xExt1)} {N(yExt1)} " +
            $"L {N(xInt1)} {N(yInt1)} " +
            $"A {N(raioInterno)} {N(raioInterno)} 0 {flag} 0 {N(xInt0)} {N(yInt0)} Z";
    }

    private static string Anel(double cx, double cy, double raio, int sentido = 1)
    {
        // Two half-circle arcs, because a single arc whose endpoints coincide draws nothing in
        // SVG.
        var xEsq = cx - raio;
        var xDir = cx + raio;
        return
            $"M {N(xEsq)} {N(cy)} " +
            $"A {N(raio)} {N(raio)} 0 1 {sentido} {N(xDir)} {N(cy)} " +
            $"A {N(raio)} {N(raio)} 0 1 {sentido} {N(xEsq)} {N(cy)} Z";
    }

    private static string N(double numero)
    {
        return JalrevanChartScale.Svg(numero);
    }
}
