/*
 * Renders text whose CSS classes and HTML tag are derived from a typographic variant, an optional
 * weight, a color and an optional explicit element. Every mapping is a switch with a default arm,
 * so values without an arm fall back to text-m, the default color, or a tag chosen from the
 * variant. The weight class is built from the effective weight, which is never null, so a weight
 * modifier class is always emitted.
 */
using Microsoft.AspNetCore.Components;

namespace JALREVAN.UI;

public partial class JalrevanText : ComponentBase
{
    [Parameter]
    public JalrevanTextVariant Variant { get; set; } = JalrevanTextVariant.TextM;

    [Parameter]
    public JalrevanFontWeight? Weight { get; set; }

    [Parameter]
    public JalrevanTextColor Color { get; set; }

    [Parameter]
    public JalrevanTextElement Element { get; set; }

    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    [Parameter]
    public string? Class { get; set; }

    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object?>? AdditionalAttributes { get; set; }

    /// <summary>
    /// The weight modifier uses the numeric enum value, so SemiBold produces jalrevan-text--w600.
    /// </summary>
    private string RootClass =>
        Css.Join("jalrevan-text", $"jalrevan-text--{VariantClass}", $"jalrevan-text--w{(int)EffectiveWeight}", $"jalrevan-text--{ColorClass}", Class);

    /// <summary>
    /// An explicit Weight wins. Without one, TextM gives Medium (500) and TextS gives Regular
    /// (400). Every other variant, including TextXs and all display sizes, gives SemiBold, so
    /// TextXs with no Weight renders at 600.
    /// </summary>
    internal JalrevanFontWeight EffectiveWeight => Weight ?? Variant switch
    {
        JalrevanTextVariant.TextM => JalrevanFontWeight.Medium,
        JalrevanTextVariant.TextS => JalrevanFontWeight.Regular,
        _ => JalrevanFontWeight.SemiBold,
    };

    /// <summary>
    /// Maps the variant to its class suffix. TextM has no arm of its own and is reached through the
    /// default arm, which also catches any other unlisted value.
    /// </summary>
    private string VariantClass => Variant switch
    {
        JalrevanTextVariant.DisplayXl => "display-xl",
        JalrevanTextVariant.DisplayL => "display-l",
        JalrevanTextVariant.DisplayM => "display-m",
        JalrevanTextVariant.DisplayS => "display-s",
        JalrevanTextVariant.TextXl => "text-xl",
        JalrevanTextVariant.TextL => "text-l",
        JalrevanTextVariant.TextS => "text-s",
        JalrevanTextVariant.TextXs => "text-xs",
        _ => "text-m",
    };

    /// <summary>
    /// Colors without an arm fall through to the default suffix, giving jalrevan-text--default.
    /// </summary>
    private string ColorClass => Color switch
    {
        JalrevanTextColor.Secondary => "secondary",
        JalrevanTextColor.Accent => "accent",
        JalrevanTextColor.Success => "success",
        JalrevanTextColor.Danger => "danger",
        JalrevanTextColor.Warning => "warning",
        JalrevanTextColor.Inverse => "inverse",
        _ => "default",
    };

    /// <summary>
    /// An Element listed here forces that tag. Any other Element value defers to the variant:
    /// DisplayXl through DisplayS map to h1 through h4, and every other variant maps to p, so
    /// DisplayM with an unlisted Element renders as h3.
    /// </summary>
    private string TagName => Element switch
    {
        JalrevanTextElement.H1 => "h1",
        JalrevanTextElement.H2 => "h2",
        JalrevanTextElement.H3 => "h3",
        JalrevanTextElement.H4 => "h4",
        JalrevanTextElement.H5 => "h5",
        JalrevanTextElement.H6 => "h6",
        JalrevanTextElement.P => "p",
        JalrevanTextElement.Span => "span",
        JalrevanTextElement.Label => "label",
        JalrevanTextElement.Div => "div",
        _ => Variant switch
        {
            JalrevanTextVariant.DisplayXl => "h1",
            JalrevanTextVariant.DisplayL => "h2",
            JalrevanTextVariant.DisplayM => "h3",
            JalrevanTextVariant.DisplayS => "h4",
            _ => "p",
        },
    };
}
