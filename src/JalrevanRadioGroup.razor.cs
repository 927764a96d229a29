/*
 * Wraps Blazor's InputRadioGroup in a fieldset with role radiogroup, an optional legend and an
 * error paragraph, and ties it to the value handling of its base class. The inner InputRadioGroup
 * and the radios in ChildContent see only a private EditContext cascaded around them, so they
 * never register with the surrounding form's context. Their picks come back through ValueChanged
 * and are written to CurrentValue. CascadingTypeParameter lets radios placed inside infer TValue
 * from this group.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

/// <summary>
/// Escolha única entre várias alternativas, para ir dentro de EditForm.
/// A validação aparece sozinha, abaixo do grupo.
/// </summary>
[CascadingTypeParameter(nameof(TValue))]
public class JalrevanRadioGroup<TValue> : JalrevanInputBase<TValue>
{
    /// <summary>
    /// Never written; it only gives the inner group a ValueExpression that points at this component
    /// rather than at the form model.
    /// </summary>
    private readonly TValue _espelho = default!;
    /// <summary>
    /// Created once in OnInitialized, before the first render, with this component as its model.
    /// Because the instance never changes, the cascade can be marked fixed.
    /// </summary>
    private EditContext? _contextoIsolado;

    [Parameter] public RenderFragment? ChildContent { get; set; }
    [Parameter] public JalrevanOrientation Orientation { get; set; }

    [Parameter] public string? Class { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "fieldset");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", Css.Join(new[] { "jalrevan-choice-group", Orientation == JalrevanOrientation.Vertical ? "jalrevan-choice-group--vertical" : null, Class }));
        builder.AddAttribute(3, "role", "radiogroup");
        // A disabled fieldset disables every radio inside it, on top of each radio's own Disabled.
        builder.AddAttribute(4, "disabled", Disabled);
        builder.AddAttribute(5, "aria-invalid", AriaInvalid);
        builder.AddAttribute(6, "aria-describedby", AriaDescribedBy);

        if (!string.IsNullOrWhiteSpace(Label))
        {
            builder.OpenElement(7, "legend");
            builder.AddAttribute(8, "class", "jalrevan-choice-group__legend");
            builder.AddContent(9, Label);
            builder.CloseElement();
        }

        builder.OpenComponent<CascadingValue<EditContext>>(10);
        // This value hides the form's EditContext from the inner components, so their field
        // identifiers and change notifications land here.
        builder.AddComponentParameter(11, "Value", _contextoIsolado);
        builder.AddComponentParameter(12, "IsFixed", true);
        builder.AddComponentParameter(13, "ChildContent", new RenderFragment(conteudo =>
        {
            Expression<Func<TValue>> expressao = () => _espelho;
            conteudo.OpenComponent<InputRadioGroup<TValue>>(14);
            conteudo.AddComponentParameter(15, "Value", CurrentValue);
            // The only way a pick leaves the inner group: it is written to CurrentValue, which the
            // base class handles.
            conteudo.AddComponentParameter(16, "ValueChanged", EventCallback.Factory.Create<TValue>(this, v => { CurrentValue = v; }));
            conteudo.AddComponentParameter(17, "ValueExpression", expressao);
            conteudo.AddComponentParameter(18, "Name", NameValue);
            // ChildContent is wrapped so the radios render inside InputRadioGroup, which they need
            // as their enclosing group.
            conteudo.AddComponentParameter(19, "ChildContent", new RenderFragment(interno => interno.AddContent(20, ChildContent)));
            conteudo.CloseComponent();
        }));
        builder.CloseComponent();

        builder.CloseElement();

        if (ErrorMessage != null)
        {
            builder.OpenElement(21, "p");
            builder.AddAttribute(22, "class", "jalrevan-field__error");
            builder.AddAttribute(23, "id", ErrorId);
            builder.AddContent(24, ErrorMessage);
            builder.CloseElement();
        }
    }

    protected override void OnInitialized() => _contextoIsolado = new EditContext(this);

    protected override bool TryParseValueFromString(string? value, out TValue result,
        [NotNullWhen(false)] out string? validationErrorMessage)
    {
        // Nunca usado: quem troca o valor é cada alternativa, pelo InputRadioGroup de dentro.
        result = default!;
        validationErrorMessage = null;
        return true;
    }
}
