using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

/// <summary>
/// Alternativa de escolha única — use dentro do <JalrevanRadioGroup>, que junta as alternativas
/// e concentra o controle de validação. O estado selecionado cabe ao grupo.
/// </summary>
public class JalrevanRadio<TValue> : ComponentBase
{
    [Parameter, EditorRequired] public TValue Value { get; set; } = default!;

    /// <summary>Texto da alternativa, alternativa aos outros jeitos de dizê-lo.</summary>
    [Parameter] public string? Label { get; set; }

    /// <summary>Texto da alternativa — alternativa ao atributo "Label".</summary>
    [Parameter] public RenderFragment? ChildContent { get; set; }

    /// <summary>Lado do texto em relação à marca.</summary>
    [Parameter] public JalrevanLabelPosition LabelPosition { get; set; }

    /// <summary>Quando true, esta alternativa não recebe clique.</summary>
    [Parameter] public bool Disabled { get; set; }

    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    /// <summary>Acrescenta classes no label da alternativa, depois das do componente.</summary>
    [Parameter] public string? Class { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "label");
        // Start puts the text before the mark through the "--end" modifier class.
        builder.AddAttribute(1, "class", Css.Join(new[] { "jalrevan-choice", LabelPosition == JalrevanLabelPosition.Start ? "jalrevan-choice--end" : null, Class }));

        // InputRadio needs an enclosing InputRadioGroup, which JalrevanRadioGroup supplies.
        builder.OpenComponent<InputRadio<TValue>>(2);
        // Extra attributes go to the input itself, not to the wrapping label.
        builder.AddMultipleAttributes(3, AdditionalAttributes);
        builder.AddComponentParameter(4, "Value", Value);
        builder.AddComponentParameter(5, "class", "jalrevan-choice__input");
        builder.AddComponentParameter(6, "disabled", Disabled);
        builder.CloseComponent();

        // The mark is drawn for looks only; the real input is what assistive technology reads.
        builder.AddMarkupContent(7, "\n    <span class=\"jalrevan-choice__mark jalrevan-choice__mark--radio\" aria-hidden=\"true\"></span>");

        if (ChildContent != null || !string.IsNullOrWhiteSpace(Label))
        {
            builder.OpenElement(8, "span");
            builder.AddAttribute(9, "class", "jalrevan-choice__text");
            // ChildContent wins over Label when both are set.
            builder.AddContent(10, ChildContent ?? new RenderFragment(b => b.AddContent(0, Label)));
            builder.CloseElement();
        }

        builder.CloseElement();
    }
}
