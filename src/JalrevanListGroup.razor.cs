/*
 * Lays out a titled section in three parts. The header row holds the title line (with an optional
 * badge), an optional subtitle and an optional actions menu. Below it come an optional tabs strip
 * and then an always-present body wrapper for ChildContent. Title both names the section through
 * aria-label and is shown as DisplayS text. A blank or whitespace-only BadgeText or Subtitle is
 * treated as absent.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI
{
    public class JalrevanListGroup : ComponentBase
    {
        [Parameter, EditorRequired]
        public string Title { get; set; }

        [Parameter]
        public string? Subtitle { get; set; }

        [Parameter]
        public string? BadgeText { get; set; }

        [Parameter]
        public JalrevanColor BadgeColor { get; set; }

        [Parameter]
        public RenderFragment? Badge { get; set; }

        [Parameter]
        public RenderFragment? Menu { get; set; }

        [Parameter]
        public RenderFragment? Tabs { get; set; }

        [Parameter]
        public RenderFragment? ChildContent { get; set; }

        [Parameter]
        public string? Class { get; set; }

        [Parameter(CaptureUnmatchedValues = true)]
        public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

        [Parameter]
        public string MenuLabel { get; set; } = "Ações da lista";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "section");
            builder.AddMultipleAttributes(1, AdditionalAttributes);
            builder.AddAttribute(2, "class", Css.Join(new[] { "jalrevan-list-group", Class }));
            // The section's accessible name is the same Title text shown in the heading.
            builder.AddAttribute(3, "aria-label", Title);

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "jalrevan-list-group__cabecalho");

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "jalrevan-list-group__titulos");

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "jalrevan-list-group__linha-titulo");
            builder.OpenComponent<JalrevanText>(10);
            builder.AddComponentParameter(11, "Variant", JalrevanTextVariant.DisplayS);
            builder.AddComponentParameter(12, "Element", JalrevanTextElement.P);
            builder.AddComponentParameter(13, "Class", "jalrevan-list-group__titulo");
            builder.AddAttribute(14, "ChildContent", (RenderFragment)(titulo => titulo.AddContent(15, Title)));
            builder.CloseComponent();
            // The Badge fragment wins over BadgeText. For example, Badge set and BadgeText "Novo"
            // renders only the fragment, and BadgeColor is ignored.
            if (Badge is not null)
            {
                builder.AddContent(16, Badge);
            }
            else if (!string.IsNullOrWhiteSpace(BadgeText))
            {
                builder.OpenComponent<JalrevanLabel>(17);
                builder.AddComponentParameter(18, "Color", BadgeColor);
                builder.AddAttribute(19, "ChildContent", (RenderFragment)(selo => selo.AddContent(20, BadgeText)));
                builder.CloseComponent();
            }
            builder.CloseElement();

            // A Subtitle of "  " is skipped, so no empty paragraph is rendered.
            if (!string.IsNullOrWhiteSpace(Subtitle))
            {
                builder.OpenComponent<JalrevanText>(21);
                builder.AddComponentParameter(22, "Variant", JalrevanTextVariant.TextM);
                builder.AddComponentParameter(23, "Element", JalrevanTextElement.P);
                builder.AddComponentParameter(24, "Color", JalrevanTextColor.Secondary);
                builder.AddComponentParameter(25, "Class", "jalrevan-list-group__subtitulo");
                builder.AddAttribute(26, "ChildContent", (RenderFragment)(subtitulo => subtitulo.AddContent(27, Subtitle)));
                builder.CloseComponent();
            }
            // This closes the titles block; the menu below sits beside it inside the header row.
            builder.CloseElement();

            // Menu is copied into a local, so the ChildContent lambda captures the fragment read
            // during this render.
            var menu = Menu;
            if (menu is not null)
            {
                builder.OpenComponent<JalrevanMenu>(28);
                // MenuLabel is passed as the menu's Label, together with the Icon trigger style.
                builder.AddComponentParameter(29, "Label", MenuLabel);
                builder.AddComponentParameter(30, "Trigger", JalrevanMenuTrigger.Icon);
                builder.AddComponentParameter(31, "Class", "jalrevan-list-group__menu");
                builder.AddAttribute(32, "ChildContent", (RenderFragment)(itens => itens.AddContent(33, menu)));
                builder.CloseComponent();
            }
            builder.CloseElement();

            // The tabs wrapper is emitted only when Tabs is supplied, so an empty strip never
            // appears.
            if (Tabs is not null)
            {
                builder.OpenElement(34, "div");
                builder.AddAttribute(35, "class", "jalrevan-list-group__abas");
                builder.AddContent(36, Tabs);
                builder.CloseElement();
            }

            // The body wrapper is always rendered, even when ChildContent is null.
            builder.OpenElement(37, "div");
            builder.AddAttribute(38, "class", "jalrevan-list-group__corpo");
            builder.AddContent(39, ChildContent);
            builder.CloseElement();

            builder.CloseElement();
        }
    }
}
