using System.Linq;

using Microsoft.AspNetCore.Components;

namespace JALREVAN.UI;

public partial class JalrevanMascot : ComponentBase
{
    /// <summary>Mascote a ser exibido.</summary>
    [Parameter, EditorRequired]
    public JalrevanMascotName Name { get; set; }

    /// <summary>Largura de <b>exibicao</b>, em pixels (nao e a largura do arquivo).</summary>
    [Parameter]
    public int Width { get; set; } = 320;

    /// <summary>Texto alternativo (opcional).</summary>
    [Parameter]
    public string? Alt { get; set; }

    /// <summary>Mascote <i>decorativo</i>: oculta da tecnologia assistiva (<c>aria-hidden</c>).</summary>
    [Parameter]
    public bool Decorative { get; set; }

    /// <summary>Declara <c>sizes</c> quando o tamanho real de exibicao difere de <see cref="Width" />.</summary>
    [Parameter]
    public string? Sizes { get; set; }

    /// <summary>Carrega de imediato (<c>eager</c>) em vez de preguica diferida (<c>lazy</c>).</summary>
    [Parameter]
    public bool Eager { get; set; }

    /// <summary>Classes CSS adicionais do elemento raiz.</summary>
    [Parameter]
    public string? Class { get; set; }

    /// <summary>Parametros adicionais repassados ao elemento raiz.</summary>
    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object?>? AdditionalAttributes { get; set; }

    // ---- derivados ----

    private JalrevanMascotInfo Info => JalrevanMascotCatalog.Por[Name];

    /// <summary>
    /// An empty Alt still overrides the catalog text, since only null falls back; when Decorative
    /// is set the markup ignores it and emits alt empty.
    /// </summary>
    private string TextoAlternativo => Alt ?? Info.Alt;

    /// <summary>
    /// The displayed width is the Width parameter as given, not a file width.
    /// </summary>
    private int Largura => Width;

    /// <summary>
    /// Height follows the mascot's aspect ratio, rounded to the nearest pixel; with Width 320 and
    /// Proporcao 1.25 it is 400.
    /// </summary>
    private int Altura => (int)Math.Round(Width * Info.Proporcao);

    /// <summary>Caminho de cada fonte. Servido de <c>_content/JALREVAN.UI/</c>.</summary>
    private string Caminho(int largura)
        => $"_content/JALREVAN.UI/mascotes/{Info.Arquivo}-{largura}.webp";

    /// <summary>
    /// Each catalog width becomes one srcset entry, as in mascotes/name-640.webp 640w; the plain
    /// src uses the last width in the list.
    /// </summary>
    private string ConjuntoDeFontes
        => string.Join(", ", Info.Larguras.Select(l => $"{Caminho(l)} {l}w"));
}
