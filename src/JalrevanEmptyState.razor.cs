using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

/// <summary>
/// Estado vazio: o aviso de que nao tem nada (ainda) aqui, em vez de uma area em branco muda. Nao e erro, nao e loading.
///
/// Um titulo curto, uma frase dizendo o que falta, e (opcional) a acao que resolve (novo registro, ajustar filtro, recarregar). <see cref="JalrevanIcon"/> acompanha a mensagem; <see cref="JalrevanMascot"/> pode dar mais calor quando o texto ganha fala de personagem.
/// </summary>
public class JalrevanEmptyState : ComponentBase
{
    /// <summary>Frase curta explicando por que esta vazio.</summary>
    [Parameter] public string? Description { get; set; }

    /// <summary>Icone do aviso. Aviso simples e competencia de icone.</summary>
    [Parameter] public JalrevanIconName? Icon { get; set; }

    /// <summary>Mascote no lugar do icone. So quando o vazio ganha fala de personagem.</summary>
    [Parameter] public JalrevanMascotName? Mascot { get; set; }

    /// <summary>Cor do aviso: Accent, Neutral, Danger, Success ou Warning.</summary>
    [Parameter] public JalrevanColor Color { get; set; }

    /// <summary>Titulo curto do vazio.</summary>
    [Parameter] public string Title { get; set; } = string.Empty;

    /// <summary>ChildContent, geralmente JalrevanButton com a acao que resolve o vazio (novo registro, ajustar filtro, recarregar).</summary>
    [Parameter] public RenderFragment? ChildContent { get; set; }

    /// <summary>True marca o aviso com role="status" para ser anunciado por leitores de tela.</summary>
    [Parameter] public bool Status { get; set; }

    /// <summary>Classe adicional opcional.</summary>
    [Parameter] public string? Class { get; set; }

    /// <summary>Atributos extras repassados ao elemento raiz.</summary>
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        // Extra attributes go in before class and role, so those set below take precedence over a
        // matching key in AdditionalAttributes.
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", Css.Join(new string?[]
        {
            "jalrevan-empty",
            JalrevanColorCss.Class(Color, "JalrevanEmptyState", new[] { JalrevanColor.Accent, JalrevanColor.Neutral, JalrevanColor.Danger, JalrevanColor.Success, JalrevanColor.Warning }),
            Class
        }));
        // A null value makes Blazor omit the attribute, so role="status" appears only when Status
        // is true and no empty role is written.
        builder.AddAttribute(3, "role", Status ? "status" : null);

        // Icon wins when both are set, but OnParametersSet throws first, so in practice only one
        // of the two reaches this branch.
        if (Icon is { } icone)
        {
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "jalrevan-empty__icone");
            builder.OpenComponent<JalrevanIcon>(6);
            builder.AddComponentParameter(7, "Name", icone);
            builder.AddComponentParameter(8, "Size", 32);
            builder.CloseComponent();
            builder.CloseElement();
        }
        else if (Mascot is { } mascote)
        {
            builder.OpenComponent<JalrevanMascot>(9);
            builder.AddComponentParameter(10, "Name", mascote);
            // The mascot is decorative because Title and Description already carry the message;
            // announcing the image would repeat it.
            builder.AddComponentParameter(11, "Decorative", true);
            builder.AddComponentParameter(12, "Width", 120);
            builder.AddComponentParameter(13, "Class", "jalrevan-empty__mascote");
            builder.CloseComponent();
        }

        builder.OpenElement(14, "div");
        builder.AddAttribute(15, "class", "jalrevan-empty__texto");
        builder.OpenElement(16, "p");
        builder.AddAttribute(17, "class", "jalrevan-empty__titulo");
        // The title paragraph is always rendered, even when Title is empty.
        builder.AddContent(18, Title);
        builder.CloseElement();
        // Whitespace-only text counts as absent, so no empty paragraph is rendered.
        if (!string.IsNullOrWhiteSpace(Description))
        {
            builder.OpenElement(19, "p");
            builder.AddAttribute(20, "class", "jalrevan-empty__descricao");
            builder.AddContent(21, Description);
            builder.CloseElement();
        }
        builder.CloseElement();

        // The action wrapper exists only when there is content, so its spacing does not leave a
        // gap under the text.
        if (ChildContent is not null)
        {
            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "jalrevan-empty__acao");
            builder.AddContent(24, ChildContent);
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// Icon and Mascot both fill the same slot above the text, so setting both is rejected here
    /// instead of silently preferring Icon in the render.
    /// </summary>
    protected override void OnParametersSet()
    {
        if (Icon.HasValue && Mascot.HasValue)
        {
            throw new ArgumentException("JalrevanEmptyState nao aceita Icon e Mascot ao mesmo tempo: sao duas respostas para a mesma pergunta. Escolha um dos dois.", nameof(Mascot));
        }
    }
}
