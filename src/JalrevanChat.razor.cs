using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

/// <summary>
/// A cena inteira do chat: a faixa do topo (com a foto e o nome de quem fala, e o que mais
/// o chamador estiver colocando ali), o painel das mensagens e, em baixo, quando fornecida,
/// a área para digitar e responder.
/// </summary>
public class JalrevanChat : ComponentBase
{
    /// <summary>Nome de quem conversa do outro lado, escrito na faixa do topo. Obrigatório.</summary>
    [Parameter, EditorRequired]
    public string Title { get; set; } = null!;

    /// <summary>Linha secundária, abaixo do nome. Só aparece quando informada.</summary>
    [Parameter]
    public string? Subtitle { get; set; }

    /// <summary>Endereço da foto de quem conversa. Sem foto, o avatar usa o nome.</summary>
    [Parameter]
    public string? AvatarUrl { get; set; }

    /// <summary>
    /// As mensagens em si: um <see cref="JalrevanMessageGroup"/> (uma por autor, em sequência),
    /// com <see cref="JalrevanMessageItem"/> dentro de cada um.
    /// </summary>
    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    /// <summary>A área de responder, no rodapé. Sem ela, o rodapé não aparece.</summary>
    [Parameter]
    public RenderFragment? Composer { get; set; }

    /// <summary>Conteúdo da direita da faixa do topo — normalmente fechar, silenciar ou recolher.</summary>
    [Parameter]
    public RenderFragment? Actions { get; set; }

    /// <summary>Nome da conversa para a tecnologia assistiva. Por padrão, "Conversa com" seguido de <see cref="Title"/>.</summary>
    [Parameter]
    public string? Label { get; set; }

    /// <summary>Classes CSS extras, somadas à do painel.</summary>
    [Parameter]
    public string? Class { get; set; }

    /// <summary>Atributos HTML comuns, repassados para o painel.</summary>
    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object?>? AdditionalAttributes { get; set; }

    /// <inheritdoc/>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "section");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", Css.Join("jalrevan-chat", Class));
        // An explicit Label, even an empty one, replaces the default name. Only null falls back to
        // "Conversa com " followed by Title.
        builder.AddAttribute(3, "aria-label", Label ?? "Conversa com " + Title);

        // A faixa do topo.
        builder.OpenElement(4, "header");
        builder.AddAttribute(5, "class", "jalrevan-chat__cabecalho");
        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "jalrevan-chat__quem");
        // The avatar receives Title as Name, so it still has something to show when AvatarUrl is
        // null.
        builder.OpenComponent<JalrevanAvatar>(8);
        builder.AddComponentParameter(9, "Src", AvatarUrl);
        builder.AddComponentParameter(10, "Name", Title);
        builder.AddComponentParameter(11, "Size", JalrevanSize.Medium);
        builder.CloseComponent();

        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "jalrevan-chat__titulos");
        builder.OpenElement(15, "p");
        builder.AddAttribute(16, "class", "jalrevan-chat__titulo");
        builder.AddContent(17, Title);
        builder.CloseElement();
        if (!string.IsNullOrWhiteSpace(Subtitle))
        {
            builder.OpenElement(18, "p");
            builder.AddAttribute(19, "class", "jalrevan-chat__subtitulo");
            builder.AddContent(20, Subtitle);
            builder.CloseElement();
        }

        builder.CloseElement();
        builder.CloseElement();

        // The actions box is always rendered, even when Actions is null, which keeps the header
        // layout stable.
        builder.OpenElement(22, "div");
        builder.AddAttribute(23, "class", "jalrevan-chat__acoes");
        builder.AddContent(24, Actions);
        builder.CloseElement();
        builder.CloseElement();

        // As mensagens.
        builder.OpenElement(26, "div");
        builder.AddAttribute(27, "class", "jalrevan-chat__mensagens");
        // role log with polite aria-live makes screen readers announce new messages without
        // interrupting the user.
        builder.AddAttribute(28, "role", "log");
        builder.AddAttribute(29, "aria-live", "polite");
        builder.AddAttribute(30, "aria-label", "Mensagens");
        builder.AddContent(31, ChildContent);
        builder.CloseElement();

        // O rodapé, só com a área de responder.
        if (Composer is not null)
        {
            builder.OpenElement(32, "footer");
            builder.AddAttribute(33, "class", "jalrevan-chat__rodape");
            builder.AddContent(34, Composer);
            builder.CloseElement();
        }

        builder.CloseElement();
    }
}
