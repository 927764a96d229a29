/*
 * Renders an event pill as a button when OnClick has a handler and as a plain span otherwise, with
 * the shared Conteudo fragment inside either root. RootClass combines the selected modifier, the
 * colour class derived from Color and Cores, and the caller's Class. On the button, Selected is
 * also exposed through aria-pressed.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace JALREVAN.UI;

/// <summary>
/// Uma "pílula" de evento: título na cor do evento, opcionalmente com uma foto
/// da pessoa ao lado. Quando recebe <c>OnClick</c>, vira um botão acessível.
/// </summary>
public class JalrevanEventPill : ComponentBase
{
    [Parameter, EditorRequired] public string? Title { get; set; }
    [Parameter] public JalrevanColor Color { get; set; }
    [Parameter] public string? ImageUrl { get; set; }
    [Parameter] public string? TimeLabel { get; set; }
    [Parameter] public bool Selected { get; set; }
    [Parameter] public EventCallback OnClick { get; set; }
    [Parameter] public string? Class { get; set; }

    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    private static readonly JalrevanColor[] Cores = [JalrevanColor.Accent, JalrevanColor.Neutral, JalrevanColor.Success, JalrevanColor.Danger, JalrevanColor.Warning, JalrevanColor.Info];

    private string RootClass =>
        Css.Join(
            "jalrevan-event-pill",
            Selected ? "jalrevan-event-pill--selected" : null,
            JalrevanColorCss.Class(Color, nameof(JalrevanEventPill), Cores),
            Class);

    /// <summary>
    /// This is the method group handed to EventCallback.Factory.Create in BuildRenderTree; with
    /// this as the receiver, the pill re-renders after OnClick completes.
    /// </summary>
    private Task Clicar() => OnClick.InvokeAsync();

    private RenderFragment Conteudo => conteudo =>
    {
        if (!string.IsNullOrWhiteSpace(ImageUrl))
        {
            conteudo.OpenElement(11, "img");
            conteudo.AddAttribute(12, "class", "jalrevan-event-pill__foto");
            conteudo.AddAttribute(13, "src", ImageUrl);
            // alt is added with no value, and together with aria-hidden this marks the photo as
            // decorative.
            conteudo.AddAttribute(14, "alt");
            conteudo.AddAttribute(15, "aria-hidden", "true");
            conteudo.CloseElement();
        }

        conteudo.OpenElement(16, "span");
        conteudo.AddAttribute(17, "class", "jalrevan-event-pill__titulo");
        conteudo.AddContent(18, Title);
        conteudo.CloseElement();

        // The time is visible only to screen readers; the leading comma separates it from the
        // title when both are read aloud.
        if (!string.IsNullOrWhiteSpace(TimeLabel))
        {
            conteudo.OpenElement(19, "span");
            conteudo.AddAttribute(20, "class", "jalrevan-visually-hidden");
            conteudo.AddContent(21, ", ");
            conteudo.AddContent(22, TimeLabel);
            conteudo.CloseElement();
        }
    };

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (OnClick.HasDelegate)
        {
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "type", "button");
            builder.AddMultipleAttributes(2, AdditionalAttributes);
            builder.AddAttribute(3, "class", RootClass);
            builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Clicar));
            // A null value omits the attribute, so an unselected button carries no aria-pressed at
            // all rather than false.
            builder.AddAttribute(5, "aria-pressed", Selected ? "true" : null);
            builder.AddContent(6, Conteudo);
            builder.CloseElement();
            return;
        }

        // Without a handler the pill is a non-interactive span and never exposes aria-pressed,
        // even when Selected is true.
        builder.OpenElement(7, "span");
        builder.AddMultipleAttributes(8, AdditionalAttributes);
        builder.AddAttribute(9, "class", RootClass);
        builder.AddContent(10, Conteudo);
        builder.CloseElement();
    }
}
