using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

/// <summary>
/// Seletor de cor (bolinhas) – <c>fieldset</c>/<c>legend</c> semântico com um <c>input type="radio"</c> nativo por
/// bolinha, os radios do mesmo grupo dividem o <c>name</c> (exclusão mútua e navegação por teclas)
/// e o componente base segura o valor e a validação de campo do <c>EditForm</c>. O visto da opção
/// selecionada é um <see cref="JalrevanIcon"/>. Como <see cref="JalrevanCheckbox"/>,
/// <see cref="JalrevanChip{TValue}"/> e <see cref="JalrevanRadio{TValue}"/>, redesenha apenas o visual sobre
/// o <c>input</c> nativo.
/// </summary>
/// <typeparam name="TValue">Tipo do valor de cada bolinha (normalmente o enum da cor).</typeparam>
public class JalrevanColorPicker<TValue> : JalrevanInputBase<TValue>
{
    /// <summary>Valores oferecidos, na ordem do grupo.</summary>
    [Parameter, EditorRequired]
    public IEnumerable<TValue> Items { get; set; } = Array.Empty<TValue>();

    /// <summary>Texto accessível de cada bolinha (nome legível da cor).</summary>
    [Parameter]
    public Func<TValue, string> ItemText { get; set; } = i => i?.ToString() ?? "";

    /// <summary>Cor CSS de cada bolinha, passada na variável <c>--jalrevan-swatch</c>.</summary>
    [Parameter, EditorRequired]
    public Func<TValue, string> ItemColor { get; set; } = _ => "currentColor";

    /// <summary>Classes extras no grupo, depois de <c>jalrevan-choice-group jalrevan-color-picker</c>.</summary>
    [Parameter]
    public string? Class { get; set; }

    /// <summary>
    /// Falls back to InputId when no name is given so the radios still share one name and the
    /// browser keeps them mutually exclusive.
    /// </summary>
    private string Grupo => string.IsNullOrWhiteSpace(NameValue) ? InputId : NameValue;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "fieldset");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", Css.Join("jalrevan-choice-group", "jalrevan-color-picker", Class));
        builder.AddAttribute(3, "role", "radiogroup");
        // Disabling the fieldset disables every radio inside it, so the radios need no disabled
        // attribute of their own.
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

        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "jalrevan-color-picker__items");
        foreach (var item in Items)
        {
            // Selection uses default equality, so a value missing from Items leaves no swatch
            // checked.
            var selecionado = EqualityComparer<TValue>.Default.Equals(item, CurrentValue);
            builder.OpenElement(12, "label");
            builder.AddAttribute(13, "class", "jalrevan-color-picker__item");
            builder.AddAttribute(14, "title", ItemText(item));
            builder.OpenElement(15, "input");
            builder.AddAttribute(16, "type", "radio");
            builder.AddAttribute(17, "class", "jalrevan-choice__input");
            builder.AddAttribute(18, "name", Grupo);
            // The value is only what a native submit sends; clicks set CurrentValue straight from
            // the captured item, without parsing text.
            builder.AddAttribute(19, "value", BindConverter.FormatValue(item));
            builder.AddAttribute(20, "checked", selecionado);
            builder.AddAttribute(21, "aria-label", ItemText(item));
            // Each closure captures its own foreach item, so every swatch writes its own value.
            builder.AddAttribute(22, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, () => CurrentValue = item));
            builder.CloseElement();
            builder.AddMarkupContent(23, "\n                ");
            builder.OpenElement(24, "span");
            builder.AddAttribute(25, "class", "jalrevan-color-picker__dot");
            // ItemColor output goes into the style as is; the default "currentColor" takes the
            // text color.
            builder.AddAttribute(26, "style", "--jalrevan-swatch: " + ItemColor(item));
            builder.AddAttribute(27, "aria-hidden", "true");
            if (selecionado)
            {
                builder.OpenComponent<JalrevanIcon>(28);
                builder.AddComponentParameter(29, "Name", JalrevanIconName.Check);
                builder.AddComponentParameter(30, "Size", 16);
                builder.CloseComponent();
            }

            builder.CloseElement();
            builder.CloseElement();
        }

        builder.CloseElement();
        builder.CloseElement();
        if (ErrorMessage != null)
        {
            builder.OpenElement(31, "p");
            builder.AddAttribute(32, "class", "jalrevan-field__error");
            builder.AddAttribute(33, "id", ErrorId);
            builder.AddContent(34, ErrorMessage);
            builder.CloseElement();
        }
    }

    protected override bool TryParseValueFromString(
        string? value,
        out TValue result,
        [NotNullWhen(false)] out string? validationErrorMessage)
    {
        // TryConvertTo lança InvalidOperationException para tipos sem conversão a partir de texto;
        // isso vira erro de validação do campo em vez de quebrar o render.
        try
        {
            // Invariant culture so the text written by FormatValue in the value attribute reads
            // back the same on any server culture.
            if (BindConverter.TryConvertTo<TValue>(value, CultureInfo.InvariantCulture, out var parsed))
            {
                result = parsed;
                validationErrorMessage = null;
                return true;
            }
        }
        catch (InvalidOperationException)
        {
        }

        // The failure path goes through both a false TryConvertTo and a thrown
        // InvalidOperationException.
        result = default!;
        // Mensagem em PT-BR: o padrao do Blazor ("The {0} field is not valid.") expoe o texto em
        // ingles ao usuario.
        validationErrorMessage = $"Não reconhecemos a cor escolhida em {Label ?? FieldIdentifier.FieldName}.";
        return false;
    }
}
