namespace JALREVAN.UI;

/// <summary>Uma série do gráfico cartesiano: nome e pontos de desenho.</summary>
public sealed record JalrevanChartSeries(string Name, IReadOnlyList<double> Values);
