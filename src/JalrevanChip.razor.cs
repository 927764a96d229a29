using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

/// <summary>
/// Chip JALREVAN – <c>input type="radio"</c> nativo dentro de um rótulo clicável: as pílulas do uso interno (filtros de
/// tabela, seletores superficiais). Os radios do mesmo grupo precisam dividir o mesmo
/// <see cref="InputRadioGroup{TValue}"/> – o <c>name</c> compartilhado faz o navegador aplicar a exclusão mútua e a
/// navegação por teclas. Como <see cref="JalrevanCheckbox"/> e <see cref="JalrevanRadio{TValue}"/>, redesenha apenas o visual
/// e repassa estado e validação ao <c>InputRadio&lt;TValue&gt;</c> nativo. O conteúdo do filho é a própria legenda.
/// </summary>
/// <typeparam name="TValue">Tipo do valor representado pelo chip.</typeparam>
public class JalrevanChip<TValue> : ComponentBase
{
    /// <summary>Valor deste chip dentro do grupo.</summary>
    [Parameter, EditorRequired]
    public TValue Value { get; set; }

    /// <summary>Legenda usada quando <see cref="ChildContent"/> não é informado. Texto e ícone opcionais ficam no filho, como em <see cref="JalrevanCheckbox"/>.</summary>
    [Parameter]
    public string? Label { get; set; }

    /// <summary>Conteúdo da legenda — âncora padronizada para texto e ícone opcional do chip.</summary>
    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    /// <summary>Desativa a interação com o chip.</summary>
    [Parameter]
    public bool Disabled { get; set; }

    /// <summary>Atributos extras do <c>input</c> (como <c>name</c> e <c>class</c>); valores explícitos do componente prevalecem sobre os capturados.</summary>
    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    /// <summary>Classes extras, depois de <c>jalrevan-choice jalrevan-chip</c>.</summary>
    [Parameter]
    public string? Class { get; set; }

    /// <summary>
    /// The InputRadio needs an InputRadioGroup above it, which supplies the shared name and the
    /// selected value; this component holds neither.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "label");
        builder.AddAttribute(1, "class", Css.Join("jalrevan-choice", "jalrevan-chip", Class));
        builder.OpenComponent<InputRadio<TValue>>(2);
        // Captured attributes go in before the explicit parameters below, so a captured class or
        // disabled is overwritten by these.
        builder.AddMultipleAttributes(3, AdditionalAttributes);
        builder.AddComponentParameter(4, "Value", Value);
        builder.AddComponentParameter(5, "class", "jalrevan-choice__input");
        builder.AddComponentParameter(6, "disabled", Disabled);
        builder.CloseComponent();
        builder.AddMarkupContent(7, "\n    ");
        builder.OpenElement(8, "span");
        builder.AddAttribute(9, "class", "jalrevan-choice__text");
        // When both ChildContent and Label are null the span renders empty, leaving the radio with
        // no visible or accessible name.
        builder.AddContent(10, ChildContent ?? (RenderFragment)(legenda => legenda.AddContent(0, Label)));
        builder.CloseElement();
        builder.CloseElement();
    }
}
