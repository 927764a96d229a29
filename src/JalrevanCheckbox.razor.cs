using System.Diagnostics.CodeAnalysis;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

/// <summary>
/// Checkbox JALREVAN — um <c>input type="checkbox"</c> nativo alinhado a um rótulo clicável. <c>jalrevan-choice--end</c> troca os lados (caixa à direita do texto); <c>jalrevan-choice--indeterminate</c> mostra o tracinho do estado “parcialmente marcado” (filtro de tabela com subconjunto selecionado) sem alterar <see cref="JalrevanInputBase{T}.Value"/>; o erro aparece abaixo, ligado pelo <c>aria-describedby</c>. Como <see cref="JalrevanRadio{TValue}"/>, <see cref="JalrevanToggle"/> e <see cref="JalrevanChip{TValue}"/>, redesenha apenas o visual e delega o estado ao mesmo <c>InputBase&lt;bool&gt;</c>.
/// </summary>
public class JalrevanCheckbox : JalrevanInputBase<bool>
{
    /// <summary>
    /// Filho da direita da marca: a propria legenda. Substitui o <see cref="JalrevanInputBase{T}.Label"/> quando
    /// presente; o aviso oculto de indeterminado tambem entra neste espaco.
    /// </summary>
    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    /// <summary>
    /// Em que lados a marca fica em relacao ao conteudo. O padrao mantem a marca antes do texto;
    /// <see cref="JalrevanLabelPosition.Start"/> troca os lados de acordo com <c>jalrevan-choice--end</c>.
    /// </summary>
    [Parameter]
    public JalrevanLabelPosition LabelPosition { get; set; }

    /// <summary>
    /// <see langword="true"/> mostra o tracinho de “nem todos os itens marcados”. Não é um terceiro valor:
    /// <see cref="JalrevanInputBase{T}.Value"/> continua <see cref="bool"/>, seja marcado por completo ou nenhum.
    /// </summary>
    [Parameter]
    public bool Indeterminate { get; set; }

    /// <summary>Classes extras no rótulo, depois de <c>jalrevan-choice</c>.</summary>
    [Parameter]
    public string? Class { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "label");
        builder.AddAttribute(1, "class", Css.Join("jalrevan-choice", LabelPosition == JalrevanLabelPosition.Start ? "jalrevan-choice--end" : null, Indeterminate ? "jalrevan-choice--indeterminate" : null, Class));
        builder.OpenElement(2, "input");
        builder.AddMultipleAttributes(3, AdditionalAttributes);
        builder.AddAttribute(4, "type", "checkbox");
        builder.AddAttribute(5, "id", InputId);
        builder.AddAttribute(6, "name", NameValue);
        // A native submit sends "true" when checked and nothing when unchecked, which
        // TryParseValueFromString reads as false.
        builder.AddAttribute(7, "value", "true");
        builder.AddAttribute(8, "class", "jalrevan-choice__input");
        builder.AddAttribute(9, "checked", CurrentValue);
        builder.AddAttribute(10, "disabled", Disabled);
        builder.AddAttribute(11, "aria-invalid", AriaInvalid);
        builder.AddAttribute(12, "aria-describedby", AriaDescribedBy);
        // Only a real bool counts as checked; a string or null from the event gives false, so the
        // box never stays checked on an unexpected payload.
        builder.AddAttribute(13, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => CurrentValue = e.Value is bool marcado && marcado));
        builder.CloseElement();
        builder.AddMarkupContent(14, "\n    ");
        builder.OpenElement(15, "span");
        builder.AddAttribute(16, "class", "jalrevan-choice__mark jalrevan-choice__mark--checkbox");
        builder.AddAttribute(17, "aria-hidden", "true");
        builder.OpenComponent<JalrevanIcon>(18);
        // The dash replaces the tick while Indeterminate is set, whatever the current value, so a
        // checked box can still show the partial state.
        builder.AddComponentParameter(19, "Name", Indeterminate ? JalrevanIconName.Minus : JalrevanIconName.Check);
        builder.AddComponentParameter(20, "Size", 20);
        builder.CloseComponent();
        builder.CloseElement();
        // With neither child content nor a non-blank label, the text span is skipped, so the
        // hidden partial-state notice is also skipped.
        if (ChildContent != null || !string.IsNullOrWhiteSpace(Label))
        {
            builder.OpenElement(21, "span");
            builder.AddAttribute(22, "class", "jalrevan-choice__text");
            builder.AddContent(23, ChildContent ?? (RenderFragment)(legenda => legenda.AddContent(0, Label)));
            if (Indeterminate)
            {
                // Screen readers get the partial state only through this hidden text, because the
                // dash icon is aria-hidden and the native input carries no indeterminate flag.
                builder.AddMarkupContent(24, "<span class=\"jalrevan-visually-hidden\">(parcialmente selecionado)</span>");
            }

            builder.CloseElement();
        }

        builder.CloseElement();
        // The error paragraph sits outside the label so clicking it does not toggle the box; its
        // id is what aria-describedby points to.
        if (ErrorMessage != null)
        {
            builder.OpenElement(25, "p");
            builder.AddAttribute(26, "class", "jalrevan-field__error");
            builder.AddAttribute(27, "id", ErrorId);
            builder.AddContent(28, ErrorMessage);
            builder.CloseElement();
        }
    }

    /// <summary>
    /// Interpreta o valor enviado pelo navegador num submit de formulário não interativo (o checkbox é nativo);
    /// sem interatividade no cliente, vêm <c>"true"</c> ou <c>"on"</c>, e qualquer outro valor conta como desmarcado.
    /// </summary>
    protected override bool TryParseValueFromString(
        string? value,
        out bool result,
        [NotNullWhen(false)] out string? validationErrorMessage)
    {
        // "true" matches in any case, "on" only in lower case; null, empty or anything else gives
        // false and never fails validation.
        result = string.Equals(value, "true", StringComparison.OrdinalIgnoreCase) || value == "on";
        validationErrorMessage = null;
        return true;
    }
}
