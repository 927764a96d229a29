/*
 * Picks an optional date for a form field, rendered in one of two ways depending on whether the
 * renderer is interactive. Without interactivity it emits a native date input whose ISO value and
 * min/max bounds post straight to the form. When interactive, it emits a trigger button showing
 * the short date or the placeholder, a hidden input carrying the same ISO value under the field
 * name, and, while _aberto is true, a backdrop and a dialog hosting JalrevanCalendar. Choosing a
 * day or pressing Esc closes the popup and sets _devolverFoco, which makes OnAfterRenderAsync move
 * focus back to the trigger after the next render. Incoming text is parsed only in the exact
 * yyyy-MM-dd form, and blank text means no date.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace JALREVAN.UI;

/// <summary>
/// Seletor de data do app: botão com a data escolhida e minicalendário em popup; sem interatividade,
/// um <c>input type="date"</c> nativo.
///
/// O valor circula em ISO (<c>yyyy-MM-dd</c>, cultura invariante) entre o campo e o formulário.
/// </summary>
public class JalrevanDatePicker : JalrevanInputBase<DateOnly?>
{
    // Popup aberto: alterna no clique do gatilho, abre com as setas e fecha na escolha do dia,
    // no Esc ou no clique fora.
    private bool _aberto;

    /// <summary>
    /// Set on every close, true for day choice and Esc, false for a backdrop click; read and
    /// cleared once in OnAfterRenderAsync.
    /// </summary>
    private bool _devolverFoco;

    /// <summary>
    /// Captured only when the interactive button renders; OnAfterRenderAsync focuses it, so the
    /// focus return depends on the interactive branch having rendered.
    /// </summary>
    private ElementReference _gatilho;

    /// <summary>
    /// Captured while the popup is rendered; the focus sentinel after the calendar uses it to send
    /// focus back to the calendar's start.
    /// </summary>
    private JalrevanCalendar? _calendario;

    /// <summary>
    /// Menor dia selecionavel (inclusivo); nulo sem limite inferior. Vai ao calendario do popup e ao
    /// <c>min</c> do input <c>date</c> nativo.
    /// </summary>
    [Parameter]
    public DateOnly? Min { get; set; }

    /// <summary>Maior dia selecionavel (inclusivo), com o mesmo mecanismo de <see cref="Min"/>.</summary>
    [Parameter]
    public DateOnly? Max { get; set; }

    /// <summary>Predicado adicional por dia alem de Min/Max; compoem-se os dois mecanismos.</summary>
    [Parameter]
    public Func<DateOnly, bool>? IsDateDisabled { get; set; }

    /// <summary>
    /// Dia marcado como hoje no calendario do popup. Se omitido, usa a data do computador; isso permite
    /// controlar fuso horario e testes sem alterar a escolha do usuario.
    /// </summary>
    [Parameter]
    public DateOnly? Today { get; set; }

    /// <summary>Como o painel se ancora ao campo. <see cref="JalrevanPopupAlignment.Stretch"/> o faz do tamanho do campo.</summary>
    [Parameter]
    public JalrevanPopupAlignment Alignment { get; set; }

    /// <summary>Classes extras na caixa do campo, depois de <c>jalrevan-select jalrevan-datepicker</c>.</summary>
    [Parameter]
    public string? Class { get; set; }

    /// <summary>Id do rótulo e do valor, os dois referenciados pelo aria-labelledby (<c>InputId</c> é o id do <c>button</c>).</summary>
    private string RotuladoPor => string.IsNullOrWhiteSpace(Label) ? InputId + "-valor" : InputId + "-rotulo " + InputId + "-valor";

    /// <summary>
    /// Only End and Stretch map to a popup modifier class; any other alignment yields null, so the
    /// popup keeps just its base class.
    /// </summary>
    internal static string Popup(JalrevanPopupAlignment alinhamento) => alinhamento switch
    {
        JalrevanPopupAlignment.End => "jalrevan-datepicker__popup--end",
        JalrevanPopupAlignment.Stretch => "jalrevan-datepicker__popup--stretch",
        _ => null!
    };

    // ISO pela cultura invariante: o valor e os limites min/max do input date nao dependem da
    // cultura atual.
    internal static string? Iso(DateOnly? dia) => dia?.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

    /// <summary>
    /// The field frame receives label, link, shape, disabled state, error and ids, and the input
    /// markup goes in as its child content; Stretch also adds a modifier class to the frame itself.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<JalrevanFieldFrame>(0);
        builder.AddComponentParameter(1, "Label", Label);
        builder.AddComponentParameter(2, "LinkText", LinkText);
        builder.AddComponentParameter(3, "LinkHref", LinkHref);
        builder.AddComponentParameter(4, "Shape", Shape);
        builder.AddComponentParameter(5, "Disabled", Disabled);
        builder.AddComponentParameter(6, "Error", ErrorMessage);
        builder.AddComponentParameter(7, "InputId", InputId);
        builder.AddComponentParameter(8, "ErrorId", ErrorId);
        builder.AddComponentParameter(9, "Class", Css.Join("jalrevan-select", "jalrevan-datepicker", Alignment == JalrevanPopupAlignment.Stretch ? "jalrevan-datepicker--stretch" : null, Class));
        builder.AddAttribute(10, "ChildContent", (RenderFragment)(conteudo =>
        {
            // Static rendering has no event handlers, so a native date input does the picking and
            // posts its own value, which later comes back through TryParseValueFromString.
            if (!RendererInfo.IsInteractive)
            {
                conteudo.OpenElement(11, "div");
                conteudo.AddAttribute(12, "class", "jalrevan-field__box");
                conteudo.OpenComponent<JalrevanIcon>(13);
                conteudo.AddComponentParameter(14, "Name", JalrevanIconName.Calendar);
                conteudo.AddComponentParameter(15, "Style", JalrevanIconStyle.BoldDuotone);
                conteudo.AddComponentParameter(16, "Size", 20);
                conteudo.AddComponentParameter(17, "Class", "jalrevan-field__icon");
                conteudo.CloseComponent();
                conteudo.AddMarkupContent(18, "\n            ");
                conteudo.OpenElement(19, "input");
                // Captured attributes are added before the explicit ones, so a duplicate such as
                // type or id is overridden by the component's own value.
                conteudo.AddMultipleAttributes(20, AdditionalAttributes);
                conteudo.AddAttribute(21, "type", "date");
                conteudo.AddAttribute(22, "id", InputId);
                conteudo.AddAttribute(23, "name", NameValue);
                conteudo.AddAttribute(24, "class", "jalrevan-field__input");
                conteudo.AddAttribute(25, "value", CurrentValueAsString);
                conteudo.AddAttribute(26, "min", Iso(Min));
                conteudo.AddAttribute(27, "max", Iso(Max));
                conteudo.AddAttribute(28, "disabled", Disabled);
                conteudo.AddAttribute(29, "aria-invalid", AriaInvalid);
                conteudo.AddAttribute(30, "aria-describedby", AriaDescribedBy);
                conteudo.CloseElement();
                conteudo.CloseElement();
                // Ends the fragment here so none of the interactive markup below is emitted in
                // static mode.
                return;
            }

            conteudo.OpenElement(31, "div");
            conteudo.AddAttribute(32, "class", "jalrevan-select__anchor");
            conteudo.OpenElement(33, "button");
            conteudo.AddMultipleAttributes(34, AdditionalAttributes);
            conteudo.AddAttribute(35, "type", "button");
            conteudo.AddAttribute(36, "id", InputId);
            conteudo.AddAttribute(37, "class", "jalrevan-field__box jalrevan-select__trigger");
            conteudo.AddAttribute(38, "aria-haspopup", "dialog");
            conteudo.AddAttribute(39, "aria-expanded", _aberto ? "true" : "false");
            // With a label this lists two ids, so the button is announced as the label followed by
            // the shown value; without one only the value span names it.
            conteudo.AddAttribute(40, "aria-labelledby", RotuladoPor);
            conteudo.AddAttribute(41, "disabled", Disabled);
            conteudo.AddAttribute(42, "aria-invalid", AriaInvalid);
            conteudo.AddAttribute(43, "aria-describedby", AriaDescribedBy);
            // A click toggles the popup, so clicking the trigger while it is open closes it
            // without requesting a focus return.
            conteudo.AddAttribute(44, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _aberto = !_aberto));
            conteudo.AddAttribute(45, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, AoTeclarGatilho));
            conteudo.AddElementReferenceCapture(46, valor => _gatilho = valor);
            conteudo.OpenComponent<JalrevanIcon>(47);
            conteudo.AddComponentParameter(48, "Name", JalrevanIconName.Calendar);
            conteudo.AddComponentParameter(49, "Style", JalrevanIconStyle.BoldDuotone);
            conteudo.AddComponentParameter(50, "Size", 20);
            conteudo.AddComponentParameter(51, "Class", "jalrevan-field__icon");
            conteudo.CloseComponent();
            conteudo.AddMarkupContent(52, "\n                ");
            conteudo.OpenElement(53, "span");
            conteudo.AddAttribute(54, "id", InputId + "-valor");
            // An empty value gets the placeholder modifier, matching the placeholder text shown
            // instead of a date.
            conteudo.AddAttribute(55, "class", Css.Join("jalrevan-select__value", CurrentValue is null ? "jalrevan-select__value--placeholder" : null));
            conteudo.AddContent(56, CurrentValue is DateOnly dia ? JalrevanDateText.Short(dia) : Placeholder);
            conteudo.CloseElement();
            conteudo.CloseElement();
            conteudo.AddMarkupContent(57, "\n            ");
            // The button submits nothing, so this hidden input is what carries the ISO value under
            // the field's name when the form posts.
            conteudo.OpenElement(58, "input");
            conteudo.AddAttribute(59, "type", "hidden");
            conteudo.AddAttribute(60, "name", NameValue);
            conteudo.AddAttribute(61, "value", CurrentValueAsString);
            conteudo.CloseElement();
            // The backdrop and dialog exist in the markup only while open; closing removes the
            // calendar and its focus sentinel entirely.
            if (_aberto)
            {
                conteudo.OpenElement(62, "div");
                conteudo.AddAttribute(63, "class", "jalrevan-select__backdrop");
                // Backdrop clicks close with devolverFoco false, so no FocusAsync call follows
                // this close.
                conteudo.AddAttribute(64, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Fechar(devolverFoco: false)));
                conteudo.CloseElement();
                conteudo.AddMarkupContent(65, "\n                ");
                conteudo.OpenElement(66, "div");
                conteudo.AddAttribute(67, "class", Css.Join("jalrevan-datepicker__popup", Popup(Alignment)));
                conteudo.AddAttribute(68, "role", "dialog");
                conteudo.AddAttribute(69, "aria-modal", "true");
                conteudo.AddAttribute(70, "aria-label", "Escolher " + (Label ?? "data"));
                conteudo.OpenComponent<JalrevanCalendar>(71);
                conteudo.AddComponentParameter(72, "Value", CurrentValue);
                // A day chosen in the calendar goes through Escolher, which both stores the value
                // and closes the popup.
                conteudo.AddComponentParameter(73, "ValueChanged", EventCallback.Factory.Create<DateOnly?>(this, Escolher));
                conteudo.AddComponentParameter(74, "Min", Min);
                conteudo.AddComponentParameter(75, "Max", Max);
                conteudo.AddComponentParameter(76, "IsDateDisabled", IsDateDisabled);
                conteudo.AddComponentParameter(77, "Today", Today);
                // Focus trapping and autofocus are always requested here, so keyboard focus starts
                // inside the calendar when the dialog opens.
                conteudo.AddComponentParameter(78, "TrapFocus", true);
                conteudo.AddComponentParameter(79, "AutoFocus", true);
                conteudo.AddComponentParameter(80, "OnEscape", EventCallback.Factory.Create(this, () => Fechar(devolverFoco: true)));
                conteudo.AddComponentReferenceCapture(81, valor => _calendario = (JalrevanCalendar)valor);
                conteudo.CloseComponent();
                conteudo.AddMarkupContent(82, "\n                    ");
                // A tabbable element after the calendar: tabbing past the calendar's last stop
                // lands here and is sent to the calendar's start. The null-forgiving access relies
                // on the calendar, rendered just before it, having been captured.
                conteudo.OpenElement(83, "span");
                conteudo.AddAttribute(84, "class", "jalrevan-datepicker__sentinel");
                conteudo.AddAttribute(85, "tabindex", "0");
                conteudo.AddAttribute(86, "onfocus", EventCallback.Factory.Create<FocusEventArgs>(this, () => _calendario!.FocusStartAsync()));
                conteudo.CloseElement();
                conteudo.CloseElement();
            }

            conteudo.CloseElement();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Only ArrowDown and ArrowUp react, and they only open; an open popup stays open and every
    /// other key is ignored.
    /// </summary>
    private void AoTeclarGatilho(KeyboardEventArgs e)
    {
        if (e.Key is "ArrowDown" or "ArrowUp")
        {
            _aberto = true;
        }
    }

    /// <summary>
    /// Stores the chosen day, which may be null if the calendar sends one, and closes asking for
    /// focus to return to the trigger.
    /// </summary>
    private void Escolher(DateOnly? dia)
    {
        CurrentValue = dia;
        Fechar(devolverFoco: true);
    }

    /// <summary>
    /// Only records state; the actual focus move happens after the re-render that removes the
    /// popup.
    /// </summary>
    private void Fechar(bool devolverFoco)
    {
        _aberto = false;
        _devolverFoco = devolverFoco;
    }

    /// <summary>
    /// Runs after each render; the flag is cleared before awaiting so a render during the await
    /// does not trigger a second focus call.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (!_devolverFoco)
        {
            return;
        }

        _devolverFoco = false;
        await _gatilho.FocusAsync();
    }

    /// <summary>
    /// Uses the same invariant ISO format as the min/max bounds, so values written by the inputs
    /// parse back unchanged; null becomes null.
    /// </summary>
    protected override string? FormatValueAsString(DateOnly? value) => Iso(value);

    /// <summary>
    /// Blank or whitespace text is accepted as no date, which lets a cleared native input empty the
    /// field. Anything else must match yyyy-MM-dd exactly with no surrounding spaces, since
    /// DateTimeStyles.None allows none; otherwise the result is null and the message names the
    /// Label, falling back to the bound field's name.
    /// </summary>
    protected override bool TryParseValueFromString(
        string? value,
        out DateOnly? result,
        [NotNullWhen(false)] out string? validationErrorMessage)
    {
        validationErrorMessage = null;
        if (string.IsNullOrWhiteSpace(value))
        {
            result = null;
            return true;
        }

        if (DateOnly.TryParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var dia))
        {
            result = dia;
            return true;
        }

        result = null;
        validationErrorMessage = $"Não reconhecemos a data informada em {Label ?? FieldIdentifier.FieldName}. Use o calendário para escolher.";
        return false;
    }
}
