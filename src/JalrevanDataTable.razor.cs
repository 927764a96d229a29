/*
 * Wraps JalrevanTable. It forwards its own state, slot and text parameters, and computes IsEmpty
 * itself. It also supplies two generated fragments. Head cascades a header-mode
 * JalrevanColumnContext around Columns. Body emits one JalrevanRow per item, each cascading an
 * item-mode context around that same Columns fragment. Sort state only comes in through SortedBy
 * and Direction. Sort requests only go out through the OnSort callback, which the header context's
 * delegate invokes, so the parent owns the ordering of Items.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI
{
    /// <summary>
    /// Renders rows through JalrevanTable, cascading a column context so the same Columns fragment
    /// draws header cells once and body cells once per item.
    /// </summary>
    public class JalrevanDataTable<TItem> : ComponentBase
    {
        [Parameter, EditorRequired]
        public string Caption { get; set; } = string.Empty;

        [Parameter]
        public IReadOnlyList<TItem>? Items { get; set; }

        [Parameter]
        public RenderFragment? Columns { get; set; }

        [Parameter]
        public string? SortedBy { get; set; }

        [Parameter]
        public JalrevanSortDirection Direction { get; set; }

        [Parameter]
        public EventCallback<(string Coluna, JalrevanSortDirection Direcao)> OnSort { get; set; }

        [Parameter]
        public bool Selectable { get; set; }

        [Parameter]
        public Func<TItem, bool>? IsSelected { get; set; }

        [Parameter]
        public bool Loading { get; set; }

        [Parameter]
        public bool Error { get; set; }

        [Parameter]
        public RenderFragment? Header { get; set; }

        [Parameter]
        public RenderFragment? Toolbar { get; set; }

        [Parameter]
        public RenderFragment? Footer { get; set; }

        [Parameter]
        public RenderFragment? Empty { get; set; }

        [Parameter]
        public RenderFragment? ErrorContent { get; set; }

        [Parameter]
        public string LoadingText { get; set; } = "Carregando...";

        [Parameter]
        public string EmptyText { get; set; } = "Nada para mostrar aqui ainda.";

        [Parameter]
        public string ErrorTitle { get; set; } = "Não deu para carregar";

        [Parameter]
        public string ErrorText { get; set; } = "Tivemos um problema técnico, por favor tente de novo em alguns minutos.";

        [Parameter]
        public JalrevanMascotName? ErrorMascot { get; set; }

        [Parameter]
        public JalrevanMascotName? LoadingMascot { get; set; }

        [Parameter]
        public string? Class { get; set; }

        [Parameter(CaptureUnmatchedValues = true)]
        public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

        /// <summary>
        /// A null Items is treated as an empty list, so the count in IsEmpty and the loop in Body
        /// need no null checks.
        /// </summary>
        private IReadOnlyList<TItem> Linhas => Items ?? Array.Empty<TItem>();

        /// <summary>
        /// A fresh header context is built each time this is read. Its OnSort delegate packs the
        /// column and direction into the tuple expected by the OnSort EventCallback, so sort
        /// requests reach the parent without this component holding any sort state.
        /// </summary>
        private JalrevanColumnContext<TItem> ContextoDoCabecalho => new()
        {
            Header = true,
            SortedBy = SortedBy,
            Direction = Direction,
            OnSort = (coluna, direcao) => OnSort.InvokeAsync((coluna, direcao))
        };

        /// <summary>
        /// Row contexts set only the item and leave Header, SortedBy, Direction and OnSort at their
        /// defaults.
        /// </summary>
        private JalrevanColumnContext<TItem> ContextoDaLinha(TItem item) => new()
        {
            Item = item
        };

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<JalrevanTable>(0);
            builder.AddMultipleAttributes(1, AdditionalAttributes);
            builder.AddComponentParameter(2, "Caption", Caption);
            builder.AddComponentParameter(3, "Class", Class);
            builder.AddComponentParameter(4, "Loading", Loading);
            builder.AddComponentParameter(5, "Error", Error);
            // The table is empty only when it is neither loading nor failed. For example, Items
            // null with Loading false and Error false gives Count 0 and IsEmpty true. Zero rows
            // while Loading is true gives IsEmpty false, so the empty message does not compete
            // with the loading state.
            builder.AddComponentParameter(6, "IsEmpty", !Loading && !Error && Linhas.Count == 0);
            builder.AddComponentParameter(7, "Header", Header);
            builder.AddComponentParameter(8, "Toolbar", Toolbar);
            builder.AddComponentParameter(9, "Footer", Footer);
            builder.AddComponentParameter(10, "Empty", Empty);
            builder.AddComponentParameter(11, "ErrorContent", ErrorContent);
            builder.AddComponentParameter(12, "LoadingText", LoadingText);
            builder.AddComponentParameter(13, "EmptyText", EmptyText);
            builder.AddComponentParameter(14, "ErrorTitle", ErrorTitle);
            builder.AddComponentParameter(15, "ErrorText", ErrorText);
            builder.AddComponentParameter(16, "ErrorMascot", ErrorMascot);
            builder.AddComponentParameter(17, "LoadingMascot", LoadingMascot);
            // The lambda is cast to RenderFragment so it has a concrete delegate type to pass as
            // the Head attribute.
            builder.AddAttribute(18, "Head", (RenderFragment)(cabecalho =>
            {
                cabecalho.OpenComponent<CascadingValue<JalrevanColumnContext<TItem>>>(19);
                cabecalho.AddComponentParameter(20, "Value", ContextoDoCabecalho);
                cabecalho.AddComponentParameter(21, "ChildContent", (RenderFragment)(colunas => colunas.AddContent(22, Columns)));
                cabecalho.CloseComponent();
            }));
            builder.AddAttribute(23, "Body", (RenderFragment)(corpo =>
            {
                // Linhas is read when JalrevanTable renders the Body fragment, so it uses the
                // Items current at that render.
                foreach (var linha in Linhas)
                {
                    corpo.OpenComponent<JalrevanRow>(24);
                    corpo.AddComponentParameter(25, "Selectable", Selectable);
                    // Selected is always false when Selectable is off, and a missing IsSelected
                    // also yields false. For example, Selectable true with no IsSelected marks no
                    // row as selected.
                    corpo.AddComponentParameter(26, "Selected", Selectable && (IsSelected?.Invoke(linha) ?? false));
                    corpo.AddAttribute(27, "ChildContent", (RenderFragment)(conteudo =>
                    {
                        conteudo.OpenComponent<CascadingValue<JalrevanColumnContext<TItem>>>(28);
                        conteudo.AddComponentParameter(29, "Value", ContextoDaLinha(linha));
                        // Every row reuses the same Columns fragment; only the cascaded context
                        // differs from row to row.
                        conteudo.AddComponentParameter(30, "ChildContent", (RenderFragment)(colunas => colunas.AddContent(31, Columns)));
                        conteudo.CloseComponent();
                    }));
                    // Keying each row by its item lets the renderer keep a JalrevanRow with its
                    // item when Items is reordered or filtered. Items must be distinct, because
                    // Blazor rejects duplicate key values among siblings.
                    corpo.SetKey(linha);
                    corpo.CloseComponent();
                }
            }));
            builder.CloseComponent();
        }
    }
}
