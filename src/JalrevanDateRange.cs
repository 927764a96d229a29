namespace JALREVAN.UI;

/// <summary>
/// Um período de datas, do primeiro ao último dia (inclusive). Dois períodos com as mesmas datas são iguais.
/// </summary>
/// <param name="Start">O primeiro dia.</param>
/// <param name="End">O último dia.</param>
public sealed record JalrevanDateRange(DateOnly Start, DateOnly End);
