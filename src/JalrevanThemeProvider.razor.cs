using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

/// <summary>
/// Aplica uma tinta e o contraste a uma parte da interface — como pintar uma sala de
/// uma cor a pedido, sem mexer na casa inteira. Dentro dele, os componentes do JALREVAN
/// mudam de cor. Coloque-o como embrulho, em volta de um cartão, de um bloco ou de uma página.
/// </summary>
public class JalrevanThemeProvider : ComponentBase
{
    /// <summary>
    /// Any value outside Blue and Black, including the default, becomes "purple".
    /// </summary>
    private string AccentValue => Accent switch
    {
        JalrevanAccent.Blue => "blue",
        JalrevanAccent.Black => "black",
        _ => "purple"
    };

    /// <summary>
    /// Tinta aplicada dentro desta região: <see cref="JalrevanAccent.Black"/> (caneta
    /// preta), <see cref="JalrevanAccent.Blue"/> (caneta azul-royal) ou
    /// <see cref="JalrevanAccent.Purple"/> (o violeta institucional do JALREVAN).
    /// </summary>
    [Parameter]
    public JalrevanAccent Accent { get; set; }

    /// <summary>
    /// Contraste aplicado dentro desta região: o original ou o acessível. Como as outras
    /// propriedades do provedor, ele não distribui nada pela aplicação inteira e pode ser
    /// aninhado com valores diferentes.
    /// </summary>
    [Parameter]
    public JalrevanColorScheme ColorScheme { get; set; }

    /// <summary>Conteúdo da região com a mudança de cor aplicada.</summary>
    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    /// <summary>Classes CSS extras para o envelope que aplica a mudança.</summary>
    [Parameter]
    public string? Class { get; set; }

    /// <summary>Atributos HTML comuns, repassados para o envelope dessa região.</summary>
    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object?>? AdditionalAttributes { get; set; }

    /// <inheritdoc/>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", Css.Join("jalrevan-theme", Class));
        builder.AddAttribute(3, "data-jalrevan-accent", AccentValue);
        // Any value other than Original becomes "accessible". The data attributes apply only to
        // this div's subtree, so nested providers can override them.
        builder.AddAttribute(4, "data-jalrevan-contrast", ColorScheme == JalrevanColorScheme.Original ? "original" : "accessible");
        builder.AddContent(5, ChildContent);
        builder.CloseElement();
    }
}
