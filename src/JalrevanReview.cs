/*
 * Renders a review as a root div with the author's avatar beside a content column. The column
 * holds a header row (a "Nota:" label with star rating, then the timestamp), the author name with
 * an optional detail, the review text, and an optional strip of images. Values go straight into
 * child components or attributes without formatting, so Timestamp and Text must already be
 * display-ready strings.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

public class JalrevanReview : ComponentBase {
    /// <summary>
    /// Used twice: as the Name given to JalrevanAvatar and as the visible author name in the
    /// content column.
    /// </summary>
    [Parameter] [EditorRequired] public string AuthorName { get; set; } = "";

    /// <summary>
    /// It has no default, so when unset it stays null and is passed to JalrevanAvatar as null.
    /// </summary>
    [Parameter]
    public string AvatarSrc { get; set; }

    /// <summary>
    /// When null, empty or whitespace-only, the detail span is omitted entirely.
    /// </summary>
    [Parameter]
    public string AuthorDetail { get; set; }

    /// <summary>
    /// Rendered verbatim in the header. No date parsing or formatting happens here.
    /// </summary>
    [Parameter] [EditorRequired] public string Timestamp { get; set; } = "";

    [Parameter] [EditorRequired] public string Text { get; set; } = "";

    [Parameter]
    public double Rating { get; set; }

    /// <summary>
    /// Each entry becomes the src of one img, in list order.
    /// </summary>
    [Parameter]
    public IReadOnlyList<string>? Images { get; set; }

    [Parameter]
    public string? Class { get; set; }

    /// <summary>
    /// Splatted onto the root before class, so a "class" key here is replaced by the joined
    /// jalrevan-review and Class value.
    /// </summary>
    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder) {
        builder.OpenElement(0, "div");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", Css.Join("jalrevan-review", Class));
        // The avatar is a direct child of the root, as a sibling of the content column rather than
        // inside it.
        builder.OpenComponent<JalrevanAvatar>(3);
        builder.AddComponentParameter(4, "Src", AvatarSrc);
        builder.AddComponentParameter(5, "Name", AuthorName);
        builder.AddComponentParameter(6, "Size", JalrevanSize.Small);
        builder.AddComponentParameter(7, "Class", "jalrevan-review__avatar");
        builder.CloseComponent();
        builder.AddMarkupContent(8, "\n    ");
        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", "jalrevan-review__content");
        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "jalrevan-review__header");
        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "jalrevan-review__rating");
        // The header starts with a rating group that pairs the fixed "Nota:" label with the stars.
        // The timestamp follows as a separate span.
        builder.OpenComponent<JalrevanText>(15);
        builder.AddComponentParameter(16, "Variant", JalrevanTextVariant.TextM);
        builder.AddComponentParameter(17, "Color", JalrevanTextColor.Secondary);
        builder.AddComponentParameter(18, "Element", JalrevanTextElement.Span);
        builder.AddAttribute(19, "ChildContent", (RenderFragment)(conteudo => {
            conteudo.AddContent(20, "Nota:");
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(21, "\n                ");
        builder.OpenComponent<JalrevanRating>(22);
        // Rating goes through as given, with no clamping or rounding. Its range is whatever
        // JalrevanRating accepts.
        builder.AddComponentParameter(23, "Value", Rating);
        builder.AddComponentParameter(24, "Display", JalrevanRatingDisplay.Stars);
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(25, "\n            ");
        builder.OpenComponent<JalrevanText>(26);
        builder.AddComponentParameter(27, "Variant", JalrevanTextVariant.TextM);
        builder.AddComponentParameter(28, "Color", JalrevanTextColor.Secondary);
        builder.AddComponentParameter(29, "Element", JalrevanTextElement.Span);
        builder.AddAttribute(30, "ChildContent", (RenderFragment)(conteudo => {
            conteudo.AddContent(31, Timestamp);
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(32, "\n        ");
        builder.OpenElement(33, "div");
        builder.AddAttribute(34, "class", "jalrevan-review__name");
        builder.OpenComponent<JalrevanText>(35);
        builder.AddComponentParameter(36, "Variant", JalrevanTextVariant.TextM);
        builder.AddComponentParameter(37, "Weight", JalrevanFontWeight.SemiBold);
        builder.AddComponentParameter(38, "Element", JalrevanTextElement.Span);
        builder.AddAttribute(39, "ChildContent", (RenderFragment)(conteudo => {
            conteudo.AddContent(40, AuthorName);
        }));
        builder.CloseComponent();
        // The dash and the detail are added as two content frames, so an AuthorDetail of "Cliente"
        // shows as "- Cliente" after the name.
        if (!string.IsNullOrWhiteSpace(AuthorDetail))
        {
            builder.OpenComponent<JalrevanText>(41);
            builder.AddComponentParameter(42, "Variant", JalrevanTextVariant.TextM);
            builder.AddComponentParameter(43, "Color", JalrevanTextColor.Secondary);
            builder.AddComponentParameter(44, "Element", JalrevanTextElement.Span);
            builder.AddAttribute(45, "ChildContent", (RenderFragment)(conteudo => {
                conteudo.AddContent(46, "- ");
                conteudo.AddContent(47, AuthorDetail);
            }));
            builder.CloseComponent();
        }
        builder.CloseElement();
        builder.AddMarkupContent(48, "\n        ");
        builder.OpenComponent<JalrevanText>(49);
        builder.AddComponentParameter(50, "Variant", JalrevanTextVariant.TextM);
        builder.AddComponentParameter(51, "Color", JalrevanTextColor.Secondary);
        builder.AddComponentParameter(52, "Element", JalrevanTextElement.P);
        builder.AddComponentParameter(53, "Class", "jalrevan-review__text");
        builder.AddAttribute(54, "ChildContent", (RenderFragment)(conteudo => {
            conteudo.AddContent(55, Text);
        }));
        builder.CloseComponent();
        // A null list and an empty list are treated the same. Neither produces the
        // jalrevan-review__images wrapper, so no empty container takes up layout space.
        if (Images is not null && Images.Count > 0)
        {
            builder.OpenElement(56, "div");
            builder.AddAttribute(57, "class", "jalrevan-review__images");

            // Every img reuses sequence numbers 58–62 and has no key, so when the list changes
            // Blazor matches the images by position.
            foreach (var image in Images)
            {
                builder.OpenElement(58, "img");
                builder.AddAttribute(59, "class", "jalrevan-review__image");
                builder.AddAttribute(60, "src", image);
                // Passing only a name adds a boolean attribute, which renders a bare alt. HTML
                // treats that as empty alternative text, so screen readers skip these images.
                builder.AddAttribute(61, "alt");
                // Lazy loading lets the browser defer fetching images that are off-screen.
                builder.AddAttribute(62, "loading", "lazy");
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        // The first close ends the content column, and the second ends the root div.
        builder.CloseElement();
        builder.CloseElement();
    }
}
