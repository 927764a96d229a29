/*
 * Builds an SVG path of cubic Bézier segments through the given points. Suave writes a move to the
 * first point, then one "C" segment per consecutive pair, using slopes from Tangentes to place the
 * control points. Tangentes limits those slopes by the Fritsch–Carlson rule so each segment stays
 * monotone between its endpoints.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace JALREVAN.UI;

/// <summary>A curva suave que passa pelos pontos.</summary>
internal static class JalrevanChartCurve
{
    /// <summary>O caminho SVG em Bezier cúbico que passa pelos pontos, com tangentes monótonas de Fritsch-Carlson: a curva não ultrapassa os valores dos pontos vizinhos.</summary>
    internal static string Suave(IReadOnlyList<(double X, double Y)> pontos)
    {
        ArgumentNullException.ThrowIfNull(pontos);
        if (pontos.Count == 0) return string.Empty;
        int n = pontos.Count;
        // A single point gives only a move command, because Tangentes needs at least two points to
        // have any slope.
        if (n == 1) return "M " + JalrevanChartScale.Svg(pontos[0].X) + " " + JalrevanChartScale.Svg(pontos[0].Y);

        double[] tangentes = Tangentes(pontos);
        var caminho = new StringBuilder();
        caminho.Append("M ").Append(JalrevanChartScale.Svg(pontos[0].X)).Append(' ').Append(JalrevanChartScale.Svg(pontos[0].Y));
        for (int i = 0; i < n - 1; i++)
        {
            (double x0, double y0) = pontos[i];
            (double x1, double y1) = pontos[i + 1];
            // Controls sit a third of the gap in from each end; for x0=0 and x1=9 they are at x=3
            // and x=6, with y moved by tangent times 3.
            double dx = (x1 - x0) / 3d;
            double controle1Y = y0 + tangentes[i] * dx;
            double controle2Y = y1 - tangentes[i + 1] * dx;
            caminho
                .Append(" C ").Append(JalrevanChartScale.Svg(x0 + dx)).Append(' ').Append(JalrevanChartScale.Svg(controle1Y))
                .Append(' ').Append(JalrevanChartScale.Svg(x1 - dx)).Append(' ').Append(JalrevanChartScale.Svg(controle2Y))
                .Append(' ').Append(JalrevanChartScale.Svg(x1)).Append(' ').Append(JalrevanChartScale.Svg(y1));
        }

        return caminho.ToString();
    }

    private static double[] Tangentes(IReadOnlyList<(double X, double Y)> pontos)
    {
        int n = pontos.Count;
        var delta = new double[n - 1];
        var tangentes = new double[n];
        for (int i = 0; i < n - 1; i++)
        {
            double espaco = pontos[i + 1].X - pontos[i].X;
            // A zero horizontal gap gets slope 0 instead of a division by zero.
            delta[i] = espaco == 0 ? 0 : (pontos[i + 1].Y - pontos[i].Y) / espaco;
        }

        tangentes[0] = delta[0];
        tangentes[n - 1] = delta[n - 2];
        for (int i = 1; i < n - 1; i++)
            tangentes[i] = delta[i - 1] * delta[i] <= 0 ? 0 : (delta[i - 1] + delta[i]) / 2d;

        for (int i = 0; i < n - 1; i++)
        {
            if (delta[i] == 0) { tangentes[i] = 0; tangentes[i + 1] = 0; continue; }
            double a = tangentes[i] / delta[i];
            double b = tangentes[i + 1] / delta[i];
            double soma = a * a + b * b;
            // Tangents outside the radius-3 circle are scaled back onto it; with a=b=3, the sum is
            // 18 and the scale is about 0.707.
            if (soma <= 9) continue;
            double escala = 3d / Math.Sqrt(soma);
            tangentes[i] = escala * a * delta[i];
            tangentes[i + 1] = escala * b * delta[i];
        }

        return tangentes;
    }
}
