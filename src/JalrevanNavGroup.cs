using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

/// <summary>
/// Agrupa itens de navegação com título de seção não interativo ou decorativo.
/// </summary>
public class JalrevanNavGroup : ComponentBase
{
    /// <summary>
    /// Título exibido antes da lista de itens.
    /// </summary>
    [Parameter]
    public string? Title { get; set; }

    /// <summary>
    /// Itens internos do grupo, preferencialmente <see cref="JalrevanNavItem" /> ou <see cref="JalrevanNavSubItem" />.
    /// </summary>
    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    /// <summary>
    /// Classes CSS adicionais aplicadas ao contêiner do grupo.
    /// </summary>
    [Parameter]
    public string? Class { get; set; }

    /// <summary>
    /// Atributos HTML capturados e aplicados ao contêiner externo.
    /// </summary>
    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    /// <summary>
    /// Cascaded by name from an ancestor; without one it stays false and the title is shown
    /// normally.
    /// </summary>
    [CascadingParameter(Name = "JalrevanSidebarCollapsed")]
    private bool Recolhida { get; set; }

    /// <summary>
    /// A new GUID per component instance keeps the id unique when several groups render on the same
    /// page, so aria-labelledby always points at its own title.
    /// </summary>
    private string TitleId { get; } = $"jalrevan-nav-group-{Guid.NewGuid():N}";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var temTitulo = !string.IsNullOrWhiteSpace(Title);

        builder.OpenElement(0, "div");
        // Added before class so that the component's own class wins over any class passed through
        // the captured attributes.
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", Css.Join("jalrevan-nav-group", Class));

        if (temTitulo)
        {
            builder.OpenElement(3, "p");
            // When collapsed the title is only visually hidden, not removed, so the list keeps its
            // accessible name.
            builder.AddAttribute(4, "class", Css.Join("jalrevan-nav-group__title", Recolhida ? "jalrevan-visually-hidden" : null));
            builder.AddAttribute(5, "id", TitleId);
            builder.AddContent(6, Title);
            builder.CloseElement();
        }

        builder.OpenElement(7, "ul");
        builder.AddAttribute(8, "class", "jalrevan-nav-list");
        // A null value makes Blazor omit the attribute, so an untitled group never references an
        // id that does not exist.
        builder.AddAttribute(9, "aria-labelledby", temTitulo ? TitleId : null);
        builder.AddContent(10, ChildContent);
        builder.CloseElement();

        builder.CloseElement();
    }
}
