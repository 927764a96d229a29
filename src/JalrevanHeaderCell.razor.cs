/*
 * Renders a column-header th with an alignment class taken from Align. When Sortable is set, the
 * content is wrapped in a button that requests the next sort direction. The cell is controlled: it
 * never changes Direction itself, it only raises DirectionChanged with the next value, which fits
 * a two-way binding on Direction. aria-sort and the arrow icon both follow the Direction passed
 * in.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace JALREVAN.UI
{
    public class JalrevanHeaderCell : ComponentBase
    {
        [Parameter]
        public RenderFragment? ChildContent { get; set; }

        [Parameter]
        public JalrevanAlign Align { get; set; }

        [Parameter]
        public bool Sortable { get; set; }

        [Parameter]
        public JalrevanSortDirection Direction { get; set; }

        [Parameter]
        public EventCallback<JalrevanSortDirection> DirectionChanged { get; set; }

        [Parameter]
        public string? Class { get; set; }

        [Parameter(CaptureUnmatchedValues = true)]
        public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

        /// <summary>
        /// Center and End get their own classes; any other Align value, including the enum's
        /// default, falls back to the start-aligned class.
        /// </summary>
        private string AlinhamentoCss => Align switch
        {
            JalrevanAlign.Center => "jalrevan-header-cell--centro",
            JalrevanAlign.End => "jalrevan-header-cell--fim",
            _ => "jalrevan-header-cell--inicio"
        };

        /// <summary>
        /// A non-sortable cell yields null, so no aria-sort is written. A sortable cell with
        /// Direction None reports "none".
        /// </summary>
        private string? AriaSort => Sortable
            ? Direction switch
            {
                JalrevanSortDirection.Ascending => "ascending",
                JalrevanSortDirection.Descending => "descending",
                _ => "none"
            }
            : null;

        /// <summary>
        /// Ascending goes to Descending, while Descending and None both go to Ascending, so the
        /// first click on an unsorted column asks for ascending.
        /// </summary>
        private Task Alternar() =>
            DirectionChanged.InvokeAsync(Direction is JalrevanSortDirection.Ascending
                ? JalrevanSortDirection.Descending
                : JalrevanSortDirection.Ascending);

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "th");
            builder.AddMultipleAttributes(1, AdditionalAttributes);
            builder.AddAttribute(2, "scope", "col");
            builder.AddAttribute(3, "class", Css.Join(new[] { "jalrevan-header-cell", AlinhamentoCss, Class }));
            // A null value here leaves aria-sort off the th entirely rather than writing an empty
            // attribute.
            builder.AddAttribute(4, "aria-sort", AriaSort);
            if (Sortable)
            {
                builder.OpenElement(5, "button");
                builder.AddAttribute(6, "type", "button");
                builder.AddAttribute(7, "class", "jalrevan-header-cell__ordenar");
                // Creating the callback with this as receiver makes the cell re-render after
                // Alternar's task completes.
                builder.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Alternar));
                builder.OpenElement(9, "span");
                builder.AddContent(10, ChildContent);
                builder.CloseElement();
                builder.AddMarkupContent(11, "\n            ");
                builder.OpenComponent<JalrevanIcon>(12);
                // The arrow points down only for Descending; both Ascending and None show the up
                // arrow.
                builder.AddComponentParameter(13, "Name", Direction == JalrevanSortDirection.Descending ? JalrevanIconName.ArrowDown : JalrevanIconName.ArrowUp);
                builder.AddComponentParameter(14, "Size", 16);
                // With Direction None, the up arrow gets the parada modifier class, so styling can
                // tell it apart from a real ascending sort.
                builder.AddComponentParameter(15, "Class", Direction == JalrevanSortDirection.None ? "jalrevan-header-cell__seta--parada" : null);
                builder.CloseComponent();
                builder.CloseElement();
            }
            else
            {
                builder.AddContent(16, ChildContent);
            }
            builder.CloseElement();
        }
    }
}
