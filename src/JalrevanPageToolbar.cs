using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

/// <summary>
/// Barra de ferramentas para ações, filtros ou seletores fora dos formulários internos.
/// </summary>
public class JalrevanPageToolbar : ComponentBase
{
    /// <summary>
    /// Ações renderizadas à esquerda da ferramenta.
    /// </summary>
    [Parameter]
    public RenderFragment? Start { get; set; }

    /// <summary>
    /// Ações renderizadas à direita da ferramenta.
    /// </summary>
    [Parameter]
    public RenderFragment? End { get; set; }

    /// <summary>
    /// Classes CSS adicionais aplicadas ao contêiner da barra.
    /// </summary>
    [Parameter]
    public string? Class { get; set; }

    /// <summary>
    /// Atributos HTML capturados e aplicados ao contêiner da barra.
    /// </summary>
    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    // As áreas são opcionais para permitir filtros apenas no início ou apenas no final.
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        // The base class comes before any extra classes so callers can add modifiers without
        // replacing it.
        builder.AddAttribute(2, "class", Css.Join("jalrevan-page-toolbar", Class));

        // Each side renders only when given, so a toolbar with only End still puts it in the end
        // container, and CSS keeps it on the right.
        if (Start is not null)
        {
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "jalrevan-page-toolbar__start");
            builder.AddContent(5, Start);
            builder.CloseElement();
        }

        // End always follows Start in the markup, whatever order the parameters were set in.
        if (End is not null)
        {
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "jalrevan-page-toolbar__end");
            builder.AddContent(8, End);
            builder.CloseElement();
        }

        builder.CloseElement();
    }
}
