/*
 * Renders one toggle button that shows a bookmark or star icon, flips its own Marked value on
 * click and reports the new value through MarkedChanged. OnParametersSet resolves the unmarked and
 * marked labels whenever parameters arrive, and the render uses one of them for both aria-label
 * and title, so the accessible name and the hover tooltip match. aria-pressed and a modifier class
 * follow Marked.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace JALREVAN.UI;

/// <summary>
/// Um botão-toggle de favorito ou marcador — aí o usuário pode salvar listas, relatórios e
/// coisas do tipo.
/// </summary>
public class JalrevanMarkerButton : ComponentBase
{
    /* Parâmetros abaixo -- JalrevanMarkerButton */
    /// <summary>
    /// O formato do botão. Padrão: pílula.
    /// </summary>
    [Parameter]
    public JalrevanFieldShape Shape { get; set; } = JalrevanFieldShape.Pill;

    [Parameter] public JalrevanMarkerType Type { get; set; }
    [Parameter] public bool Marked { get; set; }
    [Parameter] public EventCallback<bool> MarkedChanged { get; set; }
    [Parameter] public string? Label { get; set; }
    [Parameter] public string? MarkedLabel { get; set; }
    [Parameter] public bool Disabled { get; set; }
    [Parameter] public string? Class { get; set; }

    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }
    
    /// <summary>
    /// Filled by OnParametersSet; `??` replaces only a null Label or MarkedLabel, so a label the
    /// parent passes, even an empty one, is used as given.
    /// </summary>
    private string? _rotulo;
    private string? _rotuloMarcado;

    /// <summary>
    /// The defaults are kept apart from the parameters, so they follow the current Type until the
    /// parent passes a label of its own.
    /// </summary>
    protected override void OnParametersSet()
    {
        _rotulo         = Label       ?? (Type == JalrevanMarkerType.Bookmark ? "Salvar nos marcadores"  : "Marcar como favorito");
        _rotuloMarcado  = MarkedLabel ?? (Type == JalrevanMarkerType.Bookmark ? "Tirar dos marcadores"   : "Tirar dos favoritos");
    }

    private async Task Alternar()
    {
        // Marked is flipped locally first, so the button re-renders as pressed even when the
        // parent does not bind MarkedChanged; a later parameter set from the parent replaces this
        // value.
        Marked = !Marked;
        await MarkedChanged.InvokeAsync(Marked);
    }

    /// <inheritdoc />
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "button");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "type", "button");
        // Any Shape other than Pill adds no modifier, leaving only the base square-button class.
        builder.AddAttribute(3, "class", Css.Join(new[]
        {
            "jalrevan-square-button",
            Shape == JalrevanFieldShape.Pill ? "jalrevan-square-button--pill" : null,
            Marked ? "jalrevan-square-button--marked" : null,
            Class
        }));
        builder.AddAttribute(4, "aria-pressed", Marked ? "true" : "false");
        builder.AddAttribute(5, "aria-label", Marked ? _rotuloMarcado : _rotulo);
        builder.AddAttribute(6, "title", Marked ? _rotuloMarcado : _rotulo);
        builder.AddAttribute(7, "disabled", Disabled);
        builder.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Alternar));
        builder.OpenComponent<JalrevanIcon>(9);
        // Every Type other than Bookmark shows the star, the same split OnParametersSet uses for
        // the favourite labels.
        builder.AddComponentParameter(10, "Name", Type == JalrevanMarkerType.Bookmark ? JalrevanIconName.Bookmark : JalrevanIconName.Star);
        builder.AddComponentParameter(11, "Style", JalrevanIconStyle.BoldDuotone);
        builder.AddComponentParameter(12, "Size", 20);
        builder.CloseComponent();
        builder.CloseElement();
    }
}
