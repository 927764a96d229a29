namespace JALREVAN.UI;

// Um item de trilho de navegação: o rótulo e, opcionalmente, o destino do link.
public readonly record struct JalrevanBreadcrumb(string Text, string? Href = null);
