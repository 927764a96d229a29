/*
 * Renders an event as a card whose root is a button when OnClick has a handler and an article
 * otherwise. BuildRenderTree chooses the root and its attributes, and both branches insert the
 * same Conteudo fragment, so the body markup is written once. RootClass and the trailing stripe
 * span both test LineColor, so the colour modifier and the stripe element appear together or not
 * at all.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace JALREVAN.UI;

/// <summary>
/// Um cartão que representa um evento: título com a faixa de estado/cor,
/// quando acontece e as pessoas que participam. Quando recebe <c>OnClick</c>,
/// vira um botão acessível.
/// </summary>
public class JalrevanEventCard : ComponentBase
{
    [Parameter, EditorRequired] public string? Title { get; set; }
    [Parameter] public string? TimeLabel { get; set; }
    [Parameter] public IReadOnlyList<JalrevanAvatarItem> Attendees { get; set; } = [];
    [Parameter] public int MaxAttendees { get; set; } = 3;
    [Parameter] public JalrevanColor? LineColor { get; set; }
    [Parameter] public EventCallback OnClick { get; set; }
    [Parameter] public string? Class { get; set; }

    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    /// <summary>
    /// The palette handed to JalrevanColorCss.Class together with the chosen colour and this
    /// component's name.
    /// </summary>
    private static readonly JalrevanColor[] Cores = [JalrevanColor.Accent, JalrevanColor.Neutral, JalrevanColor.Success, JalrevanColor.Danger, JalrevanColor.Warning, JalrevanColor.Info];

    /// <summary>
    /// With LineColor set, the stripe modifier and the class JalrevanColorCss.Class derives from
    /// that colour, this component's name and Cores form one entry. Without it, that entry is null
    /// beside the base class and Class.
    /// </summary>
    private string RootClass =>
        Css.Join("jalrevan-event-card", LineColor is { } c ? Css.Join("jalrevan-event-card--com-faixa", JalrevanColorCss.Class(c, nameof(JalrevanEventCard), Cores)) : null, Class);

    private RenderFragment Conteudo => conteudo =>
    {
        conteudo.AddMarkupContent(10, "\n        ");
        conteudo.OpenElement(11, "div");
        conteudo.AddAttribute(12, "class", "jalrevan-event-card__corpo");

        conteudo.OpenElement(13, "p");
        conteudo.AddAttribute(14, "class", "jalrevan-event-card__titulo");
        conteudo.AddContent(15, Title);
        conteudo.CloseElement();

        // The details row is emitted only for a non-blank time or at least one attendee, so a
        // title-only card gets no empty container.
        var temHorario = !string.IsNullOrWhiteSpace(TimeLabel);
        var temPessoas = Attendees.Count > 0;
        if (temHorario || temPessoas)
        {
            conteudo.OpenElement(16, "div");
            conteudo.AddAttribute(17, "class", "jalrevan-event-card__detalhes");

            if (temHorario)
            {
                conteudo.OpenElement(18, "span");
                conteudo.AddAttribute(19, "class", "jalrevan-event-card__horario");
                conteudo.OpenComponent<JalrevanIcon>(20);
                conteudo.AddComponentParameter(21, "Name", JalrevanIconName.ClockCircle);
                conteudo.AddComponentParameter(22, "Size", 16);
                conteudo.CloseComponent();
                conteudo.AddMarkupContent(23, "\n                            ");
                conteudo.OpenElement(24, "span");
                conteudo.AddContent(25, TimeLabel);
                conteudo.CloseElement();
                conteudo.CloseElement();
            }

            if (temPessoas)
            {
                conteudo.OpenComponent<JalrevanAvatarGroup>(26);
                conteudo.AddComponentParameter(27, "Items", Attendees);
                conteudo.AddComponentParameter(28, "Max", MaxAttendees);
                conteudo.AddComponentParameter(29, "Label", "Quem participa");
                conteudo.AddComponentParameter(30, "Class", "jalrevan-event-card__pessoas");
                conteudo.CloseComponent();
            }

            conteudo.CloseElement();
        }

        conteudo.CloseElement();

        // The decorative stripe comes after the body and is hidden from assistive technology; it
        // uses the same LineColor test as RootClass.
        if (LineColor.HasValue)
        {
            conteudo.AddMarkupContent(31, "<span class=\"jalrevan-event-card__faixa\" aria-hidden=\"true\"></span>");
        }
    };

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The two roots use separate sequence numbers, so when OnClick gains or loses a handler
        // the diff replaces the root element instead of patching it.
        if (OnClick.HasDelegate)
        {
            builder.OpenElement(0, "button");
            // type=button keeps the card from submitting an enclosing form.
            builder.AddAttribute(1, "type", "button");
            builder.AddMultipleAttributes(2, AdditionalAttributes);
            // Class and onclick are written after the captured attributes, so they take precedence
            // over any captured attribute of the same name.
            builder.AddAttribute(3, "class", RootClass);
            // The mouse arguments are dropped and the parameterless OnClick is invoked; passing
            // this as the receiver makes the card re-render after the handler runs.
            builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnClick.InvokeAsync()));
            builder.AddContent(5, Conteudo);
            builder.CloseElement();
            return;
        }

        builder.OpenElement(6, "article");
        builder.AddMultipleAttributes(7, AdditionalAttributes);
        builder.AddAttribute(8, "class", RootClass);
        builder.AddContent(9, Conteudo);
        builder.CloseElement();
    }
}
