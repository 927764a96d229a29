using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

/// <summary>
/// A faixa horizontal que costuma ficar no topo de uma tela: à esquerda o conteúdo de
/// abertura (logo, título), e à direita, quando fornecidos, as ações do sistema (botões,
/// ícones de feedback) e o perfil do usuário. As secções da direita que vierem vazias
/// simplesmente não aparecem — passe só o que a tela precisar.
/// </summary>
public class JalrevanTopbar : ComponentBase
{
    /// <summary>Conteúdo da esquerda (logo, título da tela).</summary>
    [Parameter]
    public RenderFragment? Start { get; set; }

    /// <summary>Conteúdo da direita, antes do perfil (botões, ícones de feedback).</summary>
    [Parameter]
    public RenderFragment? Actions { get; set; }

    /// <summary>Conteúdo da direita, depois das ações (o <see cref="JalrevanUserMenu"/> normalmente).</summary>
    [Parameter]
    public RenderFragment? Profile { get; set; }

    /// <summary>Classes CSS adicionais para a faixa.</summary>
    [Parameter]
    public string? Class { get; set; }

    /// <summary>Atributos HTML extras, repassados para a faixa.</summary>
    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object?>? AdditionalAttributes { get; set; }

    /// <inheritdoc/>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "header");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", Css.Join("jalrevan-topbar", Class));

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "jalrevan-topbar__start");
        builder.AddContent(5, Start);
        builder.CloseElement();

        // The right-hand box is rendered only when there are actions or a profile, so no empty
        // container is left behind.
        if (Actions is not null || Profile is not null)
        {
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "jalrevan-topbar__end");
            if (Actions is not null)
            {
                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "jalrevan-topbar__actions");
                builder.AddContent(10, Actions);
                builder.CloseElement();
            }

            // The profile goes straight into the right-hand box with no wrapper of its own. A null
            // fragment adds nothing.
            builder.AddContent(11, Profile);
            builder.CloseElement();
        }

        builder.CloseElement();
    }
}
