namespace JALREVAN.UI;

/// <summary>
/// Os textos das datas no calendário e nos seletores de data, em português. Só para mostrar: os seletores enviam
/// as datas em ISO <c>yyyy-MM-dd</c> e nunca leem estes textos de volta.
/// </summary>
public static class JalrevanDateText
{
    private static readonly string[] Meses =
    [
        "Janeiro", "Fevereiro", "Março", "Abril", "Maio", "Junho",
        "Julho", "Agosto", "Setembro", "Outubro", "Novembro", "Dezembro",
    ];

    // Indexed by System.DayOfWeek: Sunday is 0.
    private static readonly string[] Dias =
    [
        "Domingo", "Segunda-feira", "Terça-feira", "Quarta-feira", "Quinta-feira", "Sexta-feira", "Sábado",
    ];

    private static readonly string[] DiasCurtos = ["Dom", "Seg", "Ter", "Qua", "Qui", "Sex", "Sáb"];

    /// <summary>O nome do mês (1 a 12), por exemplo "Março".</summary>
    public static string MonthTitle(int mes) => Meses[mes - 1];

    /// <summary>O nome do dia da semana por extenso, por exemplo "Segunda-feira".</summary>
    public static string DayOfWeek(System.DayOfWeek dia) => Dias[(int)dia];

    /// <summary>O nome curto do dia da semana, por exemplo "Seg".</summary>
    public static string DayOfWeekShort(System.DayOfWeek dia) => DiasCurtos[(int)dia];

    /// <summary>A data por extenso, por exemplo "Segunda-feira, 3 de março de 2025".</summary>
    public static string Long(DateOnly data) =>
        $"{DayOfWeek(data.DayOfWeek)}, {data.Day} de {MonthTitle(data.Month).ToLowerInvariant()} de {data.Year}";

    /// <summary>A data curta, por exemplo "03/03/2025".</summary>
    public static string Short(DateOnly data) => $"{data.Day:00}/{data.Month:00}/{data.Year:0000}";

    /// <summary>O período curto, por exemplo "03/03/2025 - 07/03/2025".</summary>
    public static string Short(JalrevanDateRange periodo) => $"{Short(periodo.Start)} - {Short(periodo.End)}";
}
