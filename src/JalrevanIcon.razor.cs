/*
 * Renders an icon whose image URL and pixel size reach the markup as CSS custom properties in an
 * inline style. If the catalog reports no entry for the name in the requested style, Linear is
 * used instead.
 */
using Microsoft.AspNetCore.Components;

namespace JALREVAN.UI;

public partial class JalrevanIcon : ComponentBase
{
    [Inject] private NavigationManager Navigation { get; set; } = default!;

    [Parameter, EditorRequired]
    public JalrevanIconName Name { get; set; }

    [Parameter]
    public JalrevanIconStyle Style { get; set; } = JalrevanIconStyle.Linear;

    [Parameter]
    public int Size { get; set; } = 20;

    [Parameter]
    public string? Label { get; set; }

    [Parameter]
    public string? Class { get; set; }

    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object?>? AdditionalAttributes { get; set; }

    /// <summary>
    /// The catalog path is made absolute against the app's base URI. With the default Size of 20,
    /// the second property reads --jalrevan-icon-size: 20px.
    /// </summary>
    private string Estilo =>
        $"--jalrevan-icon-url: url('{Navigation.ToAbsoluteUri(JalrevanIconCatalog.PathOf(Name, EstiloEfetivo))}'); " +
        $"--jalrevan-icon-size: {Size}px";

    private JalrevanIconStyle EstiloEfetivo =>
        JalrevanIconCatalog.Exists(Name, Style) ? Style : JalrevanIconStyle.Linear;

    protected override void OnParametersSet()
    {
        // This runs each time parameters are set, so a size of zero or below throws before the
        // style string is built.
        if (Size <= 0)
            throw new ArgumentOutOfRangeException(nameof(Size), Size, "O tamanho do icone precisa ser maior que zero.");
    }
}
