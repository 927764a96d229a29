namespace JALREVAN.UI;

/// <summary>Uma entrada da legenda do gráfico: o nome e, se houver, o valor que acompanha.</summary>
public sealed record JalrevanChartLegendEntry(string Name, string? Value = null);
