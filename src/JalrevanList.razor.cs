/*
 * Renders a list container that shows exactly one of four states (items, loading, error or empty),
 * picked by Estado from the Error, Loading and IsEmpty flags. IsEmpty is never derived from
 * ChildContent, so the caller must set it. Supplying MaxHeight turns the container into a
 * scrollable, focusable, labelled group with an inline max-height. The error and empty states use
 * the caller's fragments when given, and otherwise fall back to JalrevanEmptyState filled from the
 * text parameters.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI
{
    public class JalrevanList : ComponentBase
    {
        [Parameter]
        public RenderFragment? ChildContent { get; set; }

        [Parameter]
        public string? Label { get; set; }

        [Parameter]
        public string? MaxHeight { get; set; }

        [Parameter]
        public bool Loading { get; set; }

        [Parameter]
        public bool IsEmpty { get; set; }

        [Parameter]
        public bool Error { get; set; }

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
        public string? Class { get; set; }

        [Parameter(CaptureUnmatchedValues = true)]
        public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

        /// <summary>
        /// Precedence is Error, then Loading, then IsEmpty. For example, Error and Loading both
        /// true gives Erro, and Loading with IsEmpty gives Carregando.
        /// </summary>
        private EstadoDaLista Estado => Error
            ? EstadoDaLista.Erro
            : Loading
                ? EstadoDaLista.Carregando
                : IsEmpty
                    ? EstadoDaLista.Vazio
                    : EstadoDaLista.Itens;

        /// <summary>
        /// MaxHeight is inserted verbatim, so it must include its CSS unit: "20rem" yields
        /// "max-height: 20rem".
        /// </summary>
        private string? Estilo => MaxHeight is null
            ? null
            : "max-height: " + MaxHeight;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // A scrollable container gets tabindex 0 so it can be focused and scrolled from the
            // keyboard, plus role group and Label as its name. Without MaxHeight these values are
            // null and the attributes are omitted.
            var rolavel = MaxHeight is not null;

            builder.OpenElement(0, "div");
            builder.AddMultipleAttributes(1, AdditionalAttributes);
            builder.AddAttribute(2, "class", Css.Join(new[] { "jalrevan-list", rolavel ? "jalrevan-list--rolagem jalrevan-scrollbar" : null, Class }));
            builder.AddAttribute(3, "style", Estilo);
            builder.AddAttribute(4, "tabindex", rolavel ? "0" : null);
            builder.AddAttribute(5, "role", rolavel ? "group" : null);
            builder.AddAttribute(6, "aria-label", rolavel ? Label : null);

            switch (Estado)
            {
                case EstadoDaLista.Itens:
                    builder.OpenElement(7, "ul");
                    builder.AddAttribute(8, "class", "jalrevan-list__itens");
                    // The ul carries Label in every mode, so a scrollable list names both the
                    // group and the list.
                    builder.AddAttribute(9, "aria-label", Label);
                    builder.AddContent(10, ChildContent);
                    builder.CloseElement();
                    break;

                case EstadoDaLista.Carregando:
                    builder.OpenElement(11, "p");
                    builder.AddAttribute(12, "class", "jalrevan-list__carregando");
                    // role status marks the loading text as a live status message for assistive
                    // technology.
                    builder.AddAttribute(13, "role", "status");
                    builder.AddContent(14, LoadingText);
                    builder.CloseElement();
                    break;

                case EstadoDaLista.Erro:
                    // A caller-supplied ErrorContent replaces the whole default error block,
                    // including ErrorTitle and ErrorText.
                    if (ErrorContent is not null)
                    {
                        builder.AddContent(15, ErrorContent);
                    }
                    else
                    {
                        builder.OpenComponent<JalrevanEmptyState>(16);
                        builder.AddComponentParameter(17, "Color", JalrevanColor.Danger);
                        builder.AddComponentParameter(18, "Icon", JalrevanIconName.DangerTriangle);
                        // Status true is passed for both the error and the empty fallback.
                        builder.AddComponentParameter(19, "Status", true);
                        builder.AddComponentParameter(20, "Title", ErrorTitle);
                        builder.AddComponentParameter(21, "Description", ErrorText);
                        builder.CloseComponent();
                    }
                    break;

                // Only Vazio reaches this branch, since Itens, Carregando and Erro are handled
                // above.
                default:
                    // An Empty fragment takes precedence, and EmptyText is then unused.
                    if (Empty is not null)
                    {
                        builder.AddContent(22, Empty);
                    }
                    else
                    {
                        builder.OpenComponent<JalrevanEmptyState>(23);
                        builder.AddComponentParameter(24, "Title", EmptyText);
                        builder.AddComponentParameter(25, "Status", true);
                        builder.CloseComponent();
                    }
                    break;
            }

            builder.CloseElement();
        }

        private enum EstadoDaLista
        {
            Itens,
            Carregando,
            Vazio,
            Erro
        }
    }
}
