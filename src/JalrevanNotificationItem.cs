using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace JALREVAN.UI;

/// <summary>
/// Item de notificação com estado de leitura, marcador e ação opcional de confirmação.
/// </summary>
public class JalrevanNotificationItem : ComponentBase
{
    /// <summary>
    /// Título principal da notificação.
    /// </summary>
    [Parameter, EditorRequired]
    public string Title { get; set; } = "";

    /// <summary>
    /// Texto secundário ou descrição da notificação.
    /// </summary>
    [Parameter]
    public string? Text { get; set; }

    /// <summary>
    /// Conteúdo marcador, como ícone, iniciais ou avatar.
    /// </summary>
    [Parameter]
    public RenderFragment? Tag { get; set; }

    /// <summary>
    /// Indica se a notificação já foi lida e remove a ação de leitura.
    /// </summary>
    [Parameter]
    public bool Read { get; set; }

    /// <summary>
    /// Callback executado pela ação de marcar como lida.
    /// </summary>
    [Parameter]
    public EventCallback OnRead { get; set; }

    /// <summary>
    /// Rótulo visível da ação de leitura.
    /// </summary>
    [Parameter]
    public string ReadText { get; set; } = "Marcar como lida";

    /// <summary>
    /// Classes CSS adicionais aplicadas ao item.
    /// </summary>
    [Parameter]
    public string? Class { get; set; }

    /// <summary>
    /// Atributos HTML capturados e aplicados ao contêiner do item.
    /// </summary>
    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    // A ação só aparece em itens não lidos.
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "li");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        // Exactly one of the read or new modifiers is always present, so styles can rely on
        // either.
        builder.AddAttribute(2, "class",
            Css.Join("jalrevan-notification", Read ? "jalrevan-notification--read" : "jalrevan-notification--new", Class));

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "jalrevan-notification__corpo");

        // The marker wrapper is skipped entirely when no Tag is given, so the layout does not
        // reserve an empty slot.
        if (Tag is not null)
        {
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "jalrevan-notification__tag");
            builder.AddContent(7, Tag);
            builder.CloseElement();
        }

        builder.OpenElement(8, "p");
        builder.AddAttribute(9, "class", "jalrevan-notification__titulo");
        builder.AddContent(10, Title);
        builder.CloseElement();

        // A null, empty or whitespace-only Text renders no paragraph.
        if (!string.IsNullOrWhiteSpace(Text))
        {
            builder.OpenElement(11, "p");
            builder.AddAttribute(12, "class", "jalrevan-notification__texto");
            builder.AddContent(13, Text);
            builder.CloseElement();
        }

        builder.CloseElement();

        // The button needs both a handler and an unread state; without a delegate there would be
        // nothing to invoke, so it is not rendered.
        if (OnRead.HasDelegate && !Read)
        {
            builder.OpenElement(14, "button");
            builder.AddAttribute(15, "type", "button");
            builder.AddAttribute(16, "class", "jalrevan-notification__acao");
            // Passing this as receiver lets the component re-render after the callback; whether
            // Read changes depends on the parent.
            builder.AddAttribute(17, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnRead));

            builder.OpenComponent<JalrevanIcon>(18);
            builder.AddComponentParameter(19, "Name", JalrevanIconName.CheckCircle);
            builder.AddComponentParameter(20, "Size", 20);
            builder.CloseComponent();

            // Inserts literal whitespace between the icon and the label so they do not sit flush
            // against each other.
            builder.AddMarkupContent(21, "\n            ");

            builder.OpenElement(22, "span");
            builder.AddContent(23, ReadText);
            builder.CloseElement();

            builder.CloseElement();
        }

        builder.CloseElement();
    }
}
