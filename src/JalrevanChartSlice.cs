namespace JALREVAN.UI;

/// <summary>Uma fatia do gráfico radial (pizza, donut, semicírculo): rótulo e valor.</summary>
public sealed record JalrevanChartSlice(string Name, double Value);
