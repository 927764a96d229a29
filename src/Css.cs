using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

// Utilitário interno: concatena classes CSS com espaço, ignorando as vazias.
internal static class Css
{
    /// <summary>
    /// Null, empty and whitespace-only entries are dropped, so no double or trailing spaces appear;
    /// Join() with no arguments returns an empty string.
    /// </summary>
    public static string Join(params string[] classes) =>
        string.Join(' ', classes.Where(c => !string.IsNullOrWhiteSpace(c)));
}
