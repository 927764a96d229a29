namespace JALREVAN.UI;

// Utilitário interno: a partir da cor pedida, devolve a classe `jalrevan-c-<cor>` — ou falha se o componente não a aceita.
internal static class JalrevanColorCss
{
    /// <summary>
    /// The component name is used only in the error message; the supported colours are the
    /// whitelist for that component.
    /// </summary>
    public static string Class(JalrevanColor color, string componente, params JalrevanColor[] suportadas)
    {
        // An empty supported list rejects every colour, so the component cannot render any colour.
        if (!suportadas.Contains(color))
        {
            throw new ArgumentException(
                $"{componente} nao tem a cor {color}: o kit desenha so {string.Join(", ", suportadas)}.",
                nameof(color));
        }

        // Any colour not listed here, Accent included, falls to the accent class, so a new enum
        // member added without its own case here is drawn as accent.
        return color switch
        {
            JalrevanColor.Neutral => "jalrevan-c-neutral",
            JalrevanColor.Success => "jalrevan-c-success",
            JalrevanColor.Danger => "jalrevan-c-danger",
            JalrevanColor.Warning => "jalrevan-c-warning",
            JalrevanColor.Info => "jalrevan-c-info",
            JalrevanColor.Inverse => "jalrevan-c-inverse",
            _ => "jalrevan-c-accent"
        };
    }
}
