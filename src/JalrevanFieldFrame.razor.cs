using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

/// <summary>
/// Embalagem comum para campo, com rótulo, link opcional e mensagem de erro.
/// </summary>
public class JalrevanFieldFrame : ComponentBase
{
    /// <summary>Rótulo acima do campo.</summary>
    [Parameter] public string? Label { get; set; }

    /// <summary>Texto do link ao lado do rótulo.</summary>
    [Parameter] public string? LinkText { get; set; }

    /// <summary>Endereço do link ao lado do rótulo.</summary>
    [Parameter] public string? LinkHref { get; set; }

    /// <summary>Forma usada na caixa do campo.</summary>
    [Parameter] public JalrevanFieldShape Shape { get; set; }

    /// <summary>Área de texto precisa de altura própria.</summary>
    [Parameter] public bool Multiline { get; set; }

    /// <summary>Desabilita o campo.</summary>
    [Parameter] public bool Disabled { get; set; }

    /// <summary>Texto de erro do campo.</summary>
    [Parameter] public string? Error { get; set; }

    /// <summary>Conteúdo da caixa do campo.</summary>
    [Parameter] public RenderFragment? ChildContent { get; set; }

    /// <summary>Identificador da caixa do campo, usado pelo rótulo.</summary>
    [Parameter, EditorRequired] public string InputId { get; set; } = "";

    /// <summary>Identificador da mensagem de erro.</summary>
    [Parameter, EditorRequired] public string ErrorId { get; set; } = "";

    /// <summary>Classes CSS somadas à embalagem.</summary>
    [Parameter] public string? Class { get; set; }

    /// <summary>
    /// Wraps any field: optional label row, the content, then the error paragraph whose id the
    /// field can point to with aria-describedby.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", Css.Join(new string?[]
        {
            "jalrevan-field",
            Shape == JalrevanFieldShape.Pill ? "jalrevan-field--pill" : null,
            Multiline ? "jalrevan-field--multiline" : null,
            Disabled ? "jalrevan-field--disabled" : null,
            Error != null ? "jalrevan-field--error" : null,
            Class,
        }));

        // The label row appears when there is a label or link text, even if only one of them is
        // set.
        if (!string.IsNullOrWhiteSpace(Label) || !string.IsNullOrWhiteSpace(LinkText))
        {
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "jalrevan-field__label-row");
            if (!string.IsNullOrWhiteSpace(Label))
            {
                builder.OpenElement(4, "label");
                builder.AddAttribute(5, "class", "jalrevan-field__label");
                // This id is what date range triggers use in aria-labelledby, so it must stay
                // InputId + "-rotulo".
                builder.AddAttribute(6, "id", InputId + "-rotulo");
                builder.AddAttribute(7, "for", InputId);
                builder.AddContent(8, Label);
                builder.CloseElement();
            }
            // The link needs both text and address; text alone leaves an empty label row slot.
            if (!string.IsNullOrWhiteSpace(LinkText) && !string.IsNullOrWhiteSpace(LinkHref))
            {
                builder.OpenComponent<JalrevanLink>(9);
                builder.AddComponentParameter(10, "Href", LinkHref);
                builder.AddAttribute(11, "ChildContent", (RenderFragment)(conteudo => conteudo.AddContent(12, LinkText)));
                builder.CloseComponent();
            }
            builder.CloseElement();
        }

        builder.AddContent(13, ChildContent);

        // An empty error string still renders the paragraph and error style; only null hides them.
        if (Error != null)
        {
            builder.OpenElement(14, "p");
            builder.AddAttribute(15, "class", "jalrevan-field__error");
            builder.AddAttribute(16, "id", ErrorId);
            builder.AddContent(17, Error);
            builder.CloseElement();
        }

        builder.CloseElement();
    }
}
