namespace JALREVAN.UI;

// Um evento do JalrevanCalendar: o rótulo, o instante de início e — opcional — o de término (sem o término, a duração considerada
// é de uma hora), a cor e uma imagem opcional.
public sealed record JalrevanCalendarEvent
{
    public required string Title { get; init; }

    public required DateTime Start { get; init; }

    public DateTime? End { get; init; }

    public JalrevanColor Color { get; init; }

    public string? ImageUrl { get; init; }

    /// <summary>
    /// With no End the event lasts one hour, e.g. Start 09:00 gives 10:00. An End earlier than
    /// Start is returned unchanged, not corrected.
    /// </summary>
    public DateTime EndOrDefault => End ?? Start.AddHours(1);
}
