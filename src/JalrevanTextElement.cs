namespace JALREVAN.UI;

/// <summary>
/// Semantic HTML element rendered by JALREVAN.UI text.
/// </summary>
public enum JalrevanTextElement
{
    /// <summary>Derive the element from <see cref="JalrevanTextVariant"/>. Default.</summary>
    Auto,

    /// <summary>Renders <c>&lt;h1&gt;</c>.</summary>
    H1,

    /// <summary>Renders <c>&lt;h2&gt;</c>.</summary>
    H2,

    /// <summary>Renders <c>&lt;h3&gt;</c>.</summary>
    H3,

    /// <summary>Renders <c>&lt;h4&gt;</c>.</summary>
    H4,

    /// <summary>Renders <c>&lt;h5&gt;</c>.</summary>
    H5,

    /// <summary>Renders <c>&lt;h6&gt;</c>.</summary>
    H6,

    /// <summary>Renders <c>&lt;p&gt;</c>.</summary>
    P,

    /// <summary>Renders <c>&lt;span&gt;</c>.</summary>
    Span,

    /// <summary>Renders <c>&lt;label&gt;</c>.</summary>
    Label,

    /// <summary>Renders <c>&lt;div&gt;</c>.</summary>
    Div
}
