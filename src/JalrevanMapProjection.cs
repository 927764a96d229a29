namespace JALREVAN.UI;

// Utilitário interno: projeta latitude/longitude no SVG do JalrevanMap com uma projeção equirretangular fixa
// — x = sx * longitude + ox, y = sy * latitude + oy — num recorte de 407 x 172.
internal static class JalrevanMapProjection
{
    private const double EscalaX = 1.1164;
    private const double DeslocamentoX = 199.373;
    private const double EscalaY = -1.2801;
    private const double DeslocamentoY = 100.733;
    public const double Largura = 407;
    public const double Altura = 172;

    /// <summary>
    /// Example: longitude 0 gives x = 199.373; longitude -178.6 gives about 0, the left edge.
    /// </summary>
    public static double X(double longitude) => EscalaX * longitude + DeslocamentoX;

    /// <summary>
    /// The scale is negative because SVG y grows downward, so higher latitudes sit nearer the top;
    /// latitude 0 gives y = 100.733.
    /// </summary>
    public static double Y(double latitude) => EscalaY * latitude + DeslocamentoY;

    /// <summary>
    /// Both edges are included, so a point landing exactly on the border counts as inside. A NaN
    /// coordinate fails every comparison and is reported as outside.
    /// </summary>
    public static bool Dentro(double latitude, double longitude)
    {
        var x = X(longitude);
        var y = Y(latitude);

        return x >= 0 && x <= Largura && y >= 0 && y <= Altura;
    }
}
