using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace JALREVAN.UI;

/// <summary>
/// Calendário.
///
/// Escolhe um dia ou, em modo de período, um início e um fim. O mês e o ano mudam-se
/// pelas setas do cabeçalho ou pelas listas de meses e de anos.
/// </summary>
public partial class JalrevanCalendar : ComponentBase
{
    // Identifica as listas que cada controlo manda abrir.
    private readonly string _id = $"jalrevan-calendar-{Guid.NewGuid():N}";

    private ElementReference _anterior;
    private ElementReference _ano;
    /// <summary>
    /// One reference per day number; a cell writes into index Day - 1, so the slot for the focused
    /// day is filled only while the day grid is on screen.
    /// </summary>
    private readonly ElementReference[] _dias = new ElementReference[31];

    private Visao _visao = Visao.Dias;

    // O mês que a grelha mostra; a lista de meses e de anos muda-o, a dos dias escolhe.
    private DateOnly _foco;

    // Em modo de período, a primeira escolha fica aqui até vir a segunda.
    private DateOnly? _inicioParcial;

    // Pede foco para o dia em foco depois da próxima pintura da grelha.
    private bool _focarDia;
    private bool _iniciado;

    // O que o pai mandou da última vez, para distinguir uma mudança da repintura dos nossos.
    private DateOnly? _valorVisto;

    [Parameter] public DateOnly? Value { get; set; }
    [Parameter] public EventCallback<DateOnly?> ValueChanged { get; set; }

    [Parameter] public JalrevanDateRange? Range { get; set; }
    [Parameter] public EventCallback<JalrevanDateRange?> RangeChanged { get; set; }

    [Parameter] public JalrevanCalendarMode Mode { get; set; }

    [Parameter] public DateOnly? Min { get; set; }
    [Parameter] public DateOnly? Max { get; set; }
    [Parameter] public Func<DateOnly, bool>? IsDateDisabled { get; set; }

    /// <summary>O que se passa por hoje. Por omissão do relógio; o teste congela-o.</summary>
    [Parameter] public DateOnly? Today { get; set; }

    /// <summary>Mantém o teclado dentro do calendário.</summary>
    [Parameter] public bool TrapFocus { get; set; }

    /// <summary>
    /// Corre com Esc na grelha, quando o teclado está preso no calendário.
    /// Fica a cargo do pai decidir se é fechar.
    /// </summary>
    [Parameter] public EventCallback OnEscape { get; set; }

    /// <summary>Leva o foco para o dia escolhido, depois de o calendário ter pintado.</summary>
    [Parameter] public bool AutoFocus { get; set; }

    [Parameter] public string? Class { get; set; }

    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    private DateOnly Hoje => Today ?? DateOnly.FromDateTime(DateTime.Now);

    private IEnumerable<int> Anos
    {
        get
        {
            // Without Min or Max the year list spans a hundred years back and twenty forward from
            // the earlier or later of the shown year and today; Math.Max keeps the count at zero
            // when Min's year exceeds Max's.
            var primeiro = Min?.Year ?? Math.Min(_foco.Year, Hoje.Year) - 100;
            var ultimo = Max?.Year ?? Math.Max(_foco.Year, Hoje.Year) + 20;

            return Enumerable.Range(primeiro, Math.Max(0, ultimo - primeiro + 1));
        }
    }

    protected override void OnParametersSet()
    {
        // In period mode the start of the range drives which month is shown.
        var valor = Mode == JalrevanCalendarMode.Range ? Range?.Start : Value;

        // Só se segue o valor quando o pai o muda de facto; uma repintura com o mesmo valor
        // deixa o mês que se estiver a ver.
        if (_iniciado && valor == _valorVisto)
        {
            return;
        }

        _valorVisto = valor;

        // A grelha passa para o mês do valor novo, ou de hoje, dentro dos limites.
        _foco = Limitar(valor ?? Hoje);

        if (!_iniciado)
        {
            // AutoFocus is honoured only on the first parameters set, so turning it on later does
            // not steal focus.
            _focarDia = AutoFocus;
        }

        _iniciado = true;
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // The day buttons exist only in the day view, so a focus request waits until the grid is
        // shown again.
        if (!_focarDia || _visao != Visao.Dias)
        {
            return;
        }

        _focarDia = false;

        // _foco was already clamped to a real day of its month, so Day - 1 stays within 0..30.
        await _dias[_foco.Day - 1].FocusAsync();
    }

    private IEnumerable<DateOnly?[]> Semanas()
    {
        var primeiro = new DateOnly(_foco.Year, _foco.Month, 1);
        var dias = DateTime.DaysInMonth(_foco.Year, _foco.Month);
        var semana = new DateOnly?[7];

        for (var dia = 1; dia <= dias; dia++)
        {
            var data = primeiro.AddDays(dia - 1);
            // Cells are indexed by DayOfWeek, so Sunday is column 0 and matches the header order
            // from Enum.GetValues<DayOfWeek>(); days before the 1st stay null and render as empty
            // cells.
            semana[(int)data.DayOfWeek] = data;

            // A week closes on Saturday or on the last day, so a month starting on Saturday yields
            // a first row holding one day, and the final row keeps nulls after the last day.
            if (data.DayOfWeek == DayOfWeek.Saturday || dia == dias)
            {
                yield return semana;
                semana = new DateOnly?[7];
            }
        }
    }

    private bool Escolhido(DateOnly dia)
    {
        if (Mode == JalrevanCalendarMode.Range)
        {
            if (_inicioParcial is { } inicio)
            {
                return dia == inicio;
            }

            return Range is { } periodo && (dia == periodo.Start || dia == periodo.End);
        }

        return Value == dia;
    }

    private string ClassesDaCelula(DateOnly dia)
    {
        // Range classes are drawn only for a closed period longer than one day, and not while a
        // first choice is pending.
        if (Mode != JalrevanCalendarMode.Range || _inicioParcial is not null || Range is not { } periodo
            || periodo.Start == periodo.End)
        {
            return "";
        }

        if (dia < periodo.Start || dia > periodo.End)
        {
            return "";
        }

        // Row edges fall on Sunday and Saturday or on the month's first and last day, so the range
        // band is rounded where each grid row breaks.
        var comeca = dia.DayOfWeek == DayOfWeek.Sunday || dia.Day == 1;
        var acaba = dia.DayOfWeek == DayOfWeek.Saturday || dia.Day == DateTime.DaysInMonth(dia.Year, dia.Month);

        return Css.Join(
            "jalrevan-calendar__cell--range",
            dia == periodo.Start ? "jalrevan-calendar__cell--range-start" : null,
            dia == periodo.End ? "jalrevan-calendar__cell--range-end" : null,
            comeca ? "jalrevan-calendar__cell--row-start" : null,
            acaba ? "jalrevan-calendar__cell--row-end" : null);
    }

    // Os dias do período já fechado, enquanto não há uma primeira escolha pendente.
    private bool NoPeriodo(DateOnly dia)
        => Mode == JalrevanCalendarMode.Range
           && _inicioParcial is null
           && Range is { } periodo
           && dia >= periodo.Start
           && dia <= periodo.End;

    private bool ForaDoLimite(DateOnly dia)
        => dia < Min || dia > Max || (IsDateDisabled?.Invoke(dia) ?? false);

    private bool MesForaDoLimite(int mes)
    {
        var primeiro = new DateOnly(_foco.Year, mes, 1);
        var ultimo = primeiro.AddMonths(1).AddDays(-1);

        // A month is blocked only when it lies wholly outside the limits; a month that overlaps
        // them by one day stays pickable.
        return ultimo < Min || primeiro > Max;
    }

    private DateOnly Limitar(DateOnly dia)
        => Min is { } inicio && dia < inicio ? inicio : Max is { } fim && dia > fim ? fim : dia;

    private async Task Escolher(DateOnly dia)
    {
        // Keyboard navigation can land on a blocked day, but choosing it here does nothing.
        if (ForaDoLimite(dia))
        {
            return;
        }

        _foco = dia;

        if (Mode == JalrevanCalendarMode.Single)
        {
            await ValueChanged.InvokeAsync(dia);
            return;
        }

        // The first click of a period is held until the second; the two are sent ordered, so
        // picking the end first still gives Start not after End.
        if (_inicioParcial is not { } inicio)
        {
            _inicioParcial = dia;
            return;
        }

        _inicioParcial = null;

        await RangeChanged.InvokeAsync(dia < inicio ? new JalrevanDateRange(dia, inicio) : new JalrevanDateRange(inicio, dia));
    }

    private async Task AoTeclar(KeyboardEventArgs e)
    {
        var proximo = e.Key switch
        {
            "ArrowLeft" => _foco.AddDays(-1),
            "ArrowRight" => _foco.AddDays(1),
            "ArrowUp" => _foco.AddDays(-7),
            "ArrowDown" => _foco.AddDays(7),
            "Home" => _foco.AddDays(-(int)_foco.DayOfWeek),
            "End" => _foco.AddDays(6 - (int)_foco.DayOfWeek),
            "PageUp" => e.ShiftKey ? _foco.AddYears(-1) : _foco.AddMonths(-1),
            "PageDown" => e.ShiftKey ? _foco.AddYears(1) : _foco.AddMonths(1),
            _ => null as DateOnly?
        };

        if (proximo is { } dia)
        {
            // Moving past Min or Max stops at the limit instead of leaving the allowed span.
            _foco = Limitar(dia);
            _focarDia = true;

            return;
        }

        // Without the trap, Tab and Enter keep their browser default, since preventDefault follows
        // TrapFocus.
        if (!TrapFocus)
        {
            return;
        }

        // Com o teclado preso: Enter e espaço escolhem, Esc avisa o pai, Tab volta à seta do
        // mês anterior e Shift+Tab ao botão do ano.
        switch (e.Key)
        {
            case "Enter" or " ":
                await Escolher(_foco);
                break;

            case "Escape":
                await OnEscape.InvokeAsync();
                break;

            // Shift+Tab must be tested first; the plain Tab case would otherwise catch it.
            case "Tab" when e.ShiftKey:
                await _ano.FocusAsync();
                break;

            case "Tab":
                await _anterior.FocusAsync();
                break;
        }
    }

    /// <summary>Foca a ponta de cima do calendário.</summary>
    public ValueTask FocusStartAsync() => _anterior.FocusAsync();

    // --- as partes do cabeçalho --------------------------------------------------------------

    private void TrocarMes(int meses) => _foco = Limitar(_foco.AddMonths(meses));

    private void Alternar(Visao visao) => _visao = _visao == visao ? Visao.Dias : visao;

    private void EscolherMes(int mes)
    {
        // The day is capped at the new month's length, so 31 March moved to February becomes the
        // 28th or 29th.
        _foco = Limitar(new DateOnly(_foco.Year, mes, Math.Min(_foco.Day, DateTime.DaysInMonth(_foco.Year, mes))));

        VoltarAosDias();
    }

    private void EscolherAno(int ano)
    {
        // Choosing a year from 29 February keeps the month and falls to the 28th in a non-leap
        // year.
        _foco = Limitar(new DateOnly(ano, _foco.Month, Math.Min(_foco.Day, DateTime.DaysInMonth(ano, _foco.Month))));

        VoltarAosDias();
    }

    private void VoltarAosDias()
    {
        _visao = Visao.Dias;
        _focarDia = true;
    }

    private enum Visao
    {
        Dias,
        Meses,
        Anos
    }
}
