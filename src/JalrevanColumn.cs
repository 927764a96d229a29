/*
 * Describes one column of a JalrevanDataTable and renders either its header or its cell, depending
 * on the cascaded JalrevanColumnContext. In header mode it emits a JalrevanHeaderCell showing
 * Title. Otherwise it renders ChildContent for the context's Item, or falls back to a
 * JalrevanCellText fed by Text. Title also serves as the sort key, so two columns with the same
 * Title show the same sort direction.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

public class JalrevanColumn<TItem> : ComponentBase
{

    [Parameter] public RenderFragment<TItem>? ChildContent { get; set; }

    [Parameter, EditorRequired] public string Title { get; set; } = string.Empty;

    [Parameter] public Func<TItem, string?>? Text { get; set; }

    [Parameter] public bool Highlight { get; set; }

    [Parameter] public JalrevanAlign Align { get; set; }

    [Parameter] public bool Sortable { get; set; }

    [CascadingParameter]
    private JalrevanColumnContext<TItem>? Contexto { get; set; }

    /// <summary>
    /// A column counts as sorted only when the context's SortedBy equals its Title, and every other
    /// column reports None.
    /// </summary>
    private JalrevanSortDirection DirecaoDaColuna
        => Contexto?.SortedBy == Title ? Contexto.Direction : JalrevanSortDirection.None;

    /// <summary>
    /// With no context or no OnSort handler, sorting completes at once and does nothing.
    /// </summary>
    private Task Ordenar(JalrevanSortDirection direcao)
        => Contexto?.OnSort?.Invoke(Title, direcao) ?? Task.CompletedTask;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Rendering outside a table that cascades the context throws, and the message includes
        // Title so the column can be located.
        if (Contexto is null)
        {
            throw new InvalidOperationException("<JalrevanColumn> só funciona dentro de <JalrevanDataTable>. Coluna: \"" + Title + "\".");
        }

        if (Contexto.Header)
        {
            builder.OpenComponent<JalrevanHeaderCell>(0);
            builder.AddComponentParameter(1, "Align", Align);
            builder.AddComponentParameter(2, "Sortable", Sortable);
            builder.AddComponentParameter(3, "Direction", DirecaoDaColuna);
            builder.AddComponentParameter(4, "DirectionChanged", EventCallback.Factory.Create<JalrevanSortDirection>(this, Ordenar));
            builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(conteudo => conteudo.AddContent(6, Title)));
            builder.CloseComponent();
        }
        else if (ChildContent is not null)
        {
            builder.AddContent(7, ChildContent(Contexto.Item));
        }
        else
        {
            builder.OpenComponent<JalrevanCellText>(8);
            // A null Text function yields a null title, so the fallback cell renders an empty
            // title.
            builder.AddComponentParameter(9, "Text", Text?.Invoke(Contexto.Item));
            builder.AddComponentParameter(10, "Align", Align);
            builder.AddComponentParameter(11, "Highlight", Highlight);
            builder.CloseComponent();
        }
    }
}
