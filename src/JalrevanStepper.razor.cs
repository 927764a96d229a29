using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

public class JalrevanStepper : ComponentBase
{
    /// <summary>
    /// A quantidade de etapas do passo a passo.
    /// </summary>
    [Parameter, EditorRequired]
    public int Count { get; set; } = 1;

    /// <summary>
    /// Em qual etapa a pessoa esta: 1 e a primeira. Se passar do fim do passo a passo, fica na ultima.
    /// </summary>
    [Parameter]
    public int Current { get; set; } = 1;

    /// <summary>
    /// O nome do passo a passo para a tecnologia assistiva.
    /// </summary>
    [Parameter]
    public string Label { get; set; } = "Progresso";

    /// <summary>
    /// Classes CSS que a pagina quer acrescentar.
    /// </summary>
    [Parameter]
    public string? Class { get; set; }

    /// <summary>
    /// Qualquer outro detalhe no elemento que exibe o passo a passo.
    /// </summary>
    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    /// <summary>
    /// The extra Math.Max makes Atual safe to read even when Count &lt; 1, because Math.Clamp would
    /// throw with a maximum below 1. Example: Current = 7 with Count = 4 gives 4. Current = 0 gives
    /// 1.
    /// </summary>
    private int Atual => Math.Clamp(Current, 1, Math.Max(Count, 1));

    /// <summary>
    /// Texto gives screen readers a readable value, for example "Passo 2 de 4", in place of a bare
    /// number.
    /// </summary>
    private string Texto => $"Passo {Atual} de {Count}";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", Css.Join("jalrevan-stepper", "jalrevan-c-accent", Class));
        // The container is the progressbar. Its aria-valuemin, aria-valuemax and aria-valuenow use
        // the same 1-based, clamped value that marks the step.
        builder.AddAttribute(3, "role", "progressbar");
        builder.AddAttribute(4, "aria-label", Label);
        builder.AddAttribute(5, "aria-valuemin", "1");
        builder.AddAttribute(6, "aria-valuemax", Count);
        builder.AddAttribute(7, "aria-valuenow", Atual);
        builder.AddAttribute(8, "aria-valuetext", Texto);

        // There is one decorative span per step, hidden from screen readers. Only the span equal
        // to Atual gets the "on" class.
        for (var passo = 1; passo <= Count; passo++)
        {
            builder.OpenElement(9, "span");
            builder.AddAttribute(10, "class", Css.Join("jalrevan-stepper__passo", passo == Atual ? "jalrevan-stepper__passo--on" : null));
            builder.AddAttribute(11, "aria-hidden", "true");
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// A Count below 1 throws before render, so the bar always has at least one step.
    /// </summary>
    protected override void OnParametersSet()
    {
        if (Count < 1)
        {
            throw new ArgumentOutOfRangeException(nameof(Count), Count, "O passo a passo precisa de ao menos um passo.");
        }
    }
}
