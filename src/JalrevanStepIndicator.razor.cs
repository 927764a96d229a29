using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

public class JalrevanStepIndicator : ComponentBase
{
    /// <summary>
    /// O que aparece dentro da bolinha. Um numero, uma letra.
    /// </summary>
    [Parameter]
    public string? Text { get; set; }

    /// <summary>
    /// O numero usado quando voce nao passa o conteudo.
    /// </summary>
    [Parameter]
    public int Number { get; set; } = 1;

    /// <summary>
    /// Se a bolinha representa a etapa em que a pessoa esta.
    /// </summary>
    [Parameter]
    public bool Active { get; set; }

    /// <summary>
    /// Classes CSS que a pagina quer acrescentar.
    /// </summary>
    [Parameter]
    public string? Class { get; set; }

    /// <summary>
    /// Qualquer outro detalhe no elemento que exibe a bolinha.
    /// </summary>
    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    /// <summary>
    /// Text takes priority, and Number is used only when Text is null. An empty Text shows an empty
    /// circle, not the number. InvariantCulture keeps the digits the same in every culture.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "span");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", Css.Join("jalrevan-indicator", Active ? "jalrevan-indicator--active" : null, "jalrevan-c-accent", Class));
        builder.AddContent(3, Text ?? Number.ToString(CultureInfo.InvariantCulture));
        builder.CloseElement();
    }
}
