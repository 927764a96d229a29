using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

/// <summary>
/// Shows one customer review: avatar, "Nota:" label with star rating, timestamp, author name with
/// optional detail, body text and optional photo strip. Every sequence number below is a fixed
/// literal, so the renderer can match frames between renders. The two branches use different ranges
/// and must keep their own numbers.
/// </summary>
public class JalrevanReview : ComponentBase {
    [Parameter] [EditorRequired] public string AuthorName { get; set; } = "";

    [Parameter]
    public string AvatarSrc { get; set; }

    [Parameter]
    public string AuthorDetail { get; set; }

    [Parameter] [EditorRequired] public string Timestamp { get; set; } = "";

    [Parameter] [EditorRequired] public string Text { get; set; } = "";

    [Parameter]
    public double Rating { get; set; }

    [Parameter]
    public IReadOnlyList<string>? Images { get; set; }

    [Parameter]
    public string? Class { get; set; }

    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    /// <summary>
    /// The root div closes only after the content column, so the avatar and the content sit side by
    /// side as its two children.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder) {
        __builder.OpenElement(0, "div");
        // Caller attributes are applied before "class". Blazor keeps the last value for a repeated
        // attribute, so a caller-supplied "class" is overwritten. Extra classes have to come
        // through the Class parameter, which is merged below.
        __builder.AddMultipleAttributes(1, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Collections.Generic.IEnumerable<global::System.Collections.Generic.KeyValuePair<global::System.String, object>>>((global::System.Collections.Generic.IEnumerable<global::System.Collections.Generic.KeyValuePair<global::System.String, object>>)AdditionalAttributes));
        __builder.AddAttribute(2, "class", Css.Join("jalrevan-review", Class));
        __builder.OpenComponent<JalrevanAvatar>(3);
        __builder.AddComponentParameter(4, "Src", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>(AvatarSrc));
        __builder.AddComponentParameter(5, "Name", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>(AuthorName));
        // The avatar is always Small here. AuthorName is passed as Name too, so the avatar
        // receives the author's name alongside the image source.
        __builder.AddComponentParameter(6, "Size", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::JALREVAN.UI.JalrevanSize>(JalrevanSize.Small));
        __builder.AddComponentParameter(7, "Class", "jalrevan-review__avatar");
        __builder.CloseComponent();
        __builder.AddMarkupContent(8, "\n    ");
        __builder.OpenElement(9, "div");
        __builder.AddAttribute(10, "class", "jalrevan-review__content");
        __builder.OpenElement(11, "div");
        __builder.AddAttribute(12, "class", "jalrevan-review__header");
        __builder.OpenElement(13, "div");
        __builder.AddAttribute(14, "class", "jalrevan-review__rating");
        __builder.OpenComponent<JalrevanText>(15);
        __builder.AddComponentParameter(16, "Variant", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::JALREVAN.UI.JalrevanTextVariant>(JalrevanTextVariant.TextM));
        __builder.AddComponentParameter(17, "Color", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::JALREVAN.UI.JalrevanTextColor>(JalrevanTextColor.Secondary));
        __builder.AddComponentParameter(18, "Element", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::JALREVAN.UI.JalrevanTextElement>(JalrevanTextElement.Span));
        // The label is a literal Portuguese string. It renders even when Rating is 0, because this
        // component never hides the rating row.
        __builder.AddAttribute(19, "ChildContent", (RenderFragment)((__builder2) => {
            __builder2.AddContent(20, "Nota:");
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(21, "\n                ");
        __builder.OpenComponent<JalrevanRating>(22);
        // Rating goes through as given, with no clamping or rounding. Its range is whatever
        // JalrevanRating accepts.
        __builder.AddComponentParameter(23, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Double>(Rating));
        __builder.AddComponentParameter(24, "Display", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::JALREVAN.UI.JalrevanRatingDisplay>(JalrevanRatingDisplay.Stars));
        __builder.CloseComponent();
        __builder.CloseElement();
        __builder.AddMarkupContent(25, "\n            ");
        __builder.OpenComponent<JalrevanText>(26);
        __builder.AddComponentParameter(27, "Variant", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::JALREVAN.UI.JalrevanTextVariant>(JalrevanTextVariant.TextM));
        __builder.AddComponentParameter(28, "Color", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::JALREVAN.UI.JalrevanTextColor>(JalrevanTextColor.Secondary));
        __builder.AddComponentParameter(29, "Element", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::JALREVAN.UI.JalrevanTextElement>(JalrevanTextElement.Span));
        __builder.AddAttribute(30, "ChildContent", (RenderFragment)((__builder2) => {
            // Timestamp is shown verbatim as preformatted text. No date parsing or localisation
            // happens here.
            __builder2.AddContent(31, Timestamp);
        }));
        __builder.CloseComponent();
        __builder.CloseElement();
        __builder.AddMarkupContent(32, "\n        ");
        __builder.OpenElement(33, "div");
        __builder.AddAttribute(34, "class", "jalrevan-review__name");
        __builder.OpenComponent<JalrevanText>(35);
        __builder.AddComponentParameter(36, "Variant", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::JALREVAN.UI.JalrevanTextVariant>(JalrevanTextVariant.TextM));
        __builder.AddComponentParameter(37, "Weight", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<global::JALREVAN.UI.JalrevanFontWeight>>(JalrevanFontWeight.SemiBold));
        __builder.AddComponentParameter(38, "Element", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::JALREVAN.UI.JalrevanTextElement>(JalrevanTextElement.Span));
        __builder.AddAttribute(39, "ChildContent", (RenderFragment)((__builder2) => {
            __builder2.AddContent(40, AuthorName);
        }));
        __builder.CloseComponent();
        // Null, empty or whitespace-only AuthorDetail omits the whole secondary span, including
        // the "- " separator. This avoids a dangling dash after the name.
        if (!string.IsNullOrWhiteSpace(AuthorDetail))
        {
            __builder.OpenComponent<JalrevanText>(41);
            __builder.AddComponentParameter(42, "Variant", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::JALREVAN.UI.JalrevanTextVariant>(JalrevanTextVariant.TextM));
            __builder.AddComponentParameter(43, "Color", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::JALREVAN.UI.JalrevanTextColor>(JalrevanTextColor.Secondary));
            __builder.AddComponentParameter(44, "Element", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::JALREVAN.UI.JalrevanTextElement>(JalrevanTextElement.Span));
            __builder.AddAttribute(45, "ChildContent", (RenderFragment)((__builder2) => {
                // The separator and the detail are separate frames, so AuthorDetail is written as
                // text and HTML-encoded, never parsed as markup.
                __builder2.AddContent(46, "- ");
                __builder2.AddContent(47, AuthorDetail);
            }));
            __builder.CloseComponent();
        }
        __builder.CloseElement();
        __builder.AddMarkupContent(48, "\n        ");
        __builder.OpenComponent<JalrevanText>(49);
        __builder.AddComponentParameter(50, "Variant", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::JALREVAN.UI.JalrevanTextVariant>(JalrevanTextVariant.TextM));
        __builder.AddComponentParameter(51, "Color", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::JALREVAN.UI.JalrevanTextColor>(JalrevanTextColor.Secondary));
        __builder.AddComponentParameter(52, "Element", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::JALREVAN.UI.JalrevanTextElement>(JalrevanTextElement.P));
        __builder.AddComponentParameter(53, "Class", "jalrevan-review__text");
        __builder.AddAttribute(54, "ChildContent", (RenderFragment)((__builder2) => {
            __builder2.AddContent(55, Text);
        }));
        __builder.CloseComponent();
        // A null list and an empty list are treated the same. Neither produces the
        // jalrevan-review__images wrapper, so no empty container takes up layout space.
        var __o = Images;

        if (__o is not null && __o.Count > 0)
        {
            __builder.OpenElement(56, "div");
            __builder.AddAttribute(57, "class", "jalrevan-review__images");

            // One img per entry, in list order. Duplicate URLs give duplicate images, and each URL
            // is used as the src unchanged.
            foreach (var image in Images)
            {
                __builder.OpenElement(58, "img");
                __builder.AddAttribute(59, "class", "jalrevan-review__image");
                __builder.AddAttribute(60, "src", image);
                // alt is emitted with no value, so the image carries an empty alt. loading="lazy"
                // lets the browser defer fetching off-screen photos.
                __builder.AddAttribute(61, "alt");
                __builder.AddAttribute(62, "loading", "lazy");
                __builder.CloseElement();
            }

            __builder.CloseElement();
        }

        // The first close ends the content column and the second ends the root div opened at the
        // top.
        __builder.CloseElement();
        __builder.CloseElement();
    }
}
