/*
 * Renders a date-range field inside JalrevanFieldFrame in one of two forms. Without an interactive
 * renderer it shows two native date inputs, one for the start and one for the end. With one, it
 * shows a trigger button with the formatted range and two hidden inputs carrying the ISO start and
 * end dates. While _aberto is true it also shows a backdrop and a dialog that hosts
 * JalrevanCalendar in range mode. Closing always goes through Fechar, which can set _devolverFoco
 * so that the next OnAfterRenderAsync puts focus back on the trigger captured in _gatilho. Within
 * this class, CurrentValue is assigned only in Escolher, from the calendar's RangeChanged.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace JALREVAN.UI;

/// <summary>
/// Campo de período com dois valores de data, calendário sobreposto e visual igual ao seletor de data.
/// </summary>
public class JalrevanDateRangePicker : JalrevanInputBase<JalrevanDateRange?>
{
    /// <summary>
    /// Decides whether the backdrop and dialog are rendered. A trigger click toggles it, ArrowDown
    /// or ArrowUp sets it, and only Fechar clears it.
    /// </summary>
    bool _aberto;
    /// <summary>
    /// One-shot flag read by OnAfterRenderAsync. Fechar sets it to true after a choice or Escape,
    /// and to false after a backdrop click.
    /// </summary>
    bool _devolverFoco;
    /// <summary>
    /// Trigger button reference, captured on each interactive render and used to return focus after
    /// the dialog closes.
    /// </summary>
    ElementReference _gatilho;
    /// <summary>
    /// Calendar reference, captured only while the dialog is open. The focus sentinel uses it to
    /// send Tab focus back to the calendar's start.
    /// </summary>
    JalrevanCalendar? _calendario;

    /// <summary>Menor data possível.</summary>
    [Parameter] public DateOnly? Min { get; set; }

    /// <summary>Maior data possível.</summary>
    [Parameter] public DateOnly? Max { get; set; }

    /// <summary>Informa quais datas ficam desabilitadas.</summary>
    [Parameter] public Func<DateOnly, bool>? IsDateDisabled { get; set; }

    /// <summary>Data considerada como hoje.</summary>
    [Parameter] public DateOnly? Today { get; set; }

    /// <summary>Posição do calendário em relação ao campo.</summary>
    [Parameter] public JalrevanPopupAlignment Alignment { get; set; }

    /// <summary>Classes CSS somadas ao campo.</summary>
    [Parameter] public string? Class { get; set; }

    /// <summary>
    /// Leaves the label, link, error text and id wiring to the frame, and passes the field body to
    /// it as ChildContent.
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
        // Stretch alignment adds its modifier next to the fixed select and datepicker classes,
        // followed by the caller's Class.
        builder.AddComponentParameter(9, "Class", Css.Join(new string?[]
        {
            "jalrevan-select",
            "jalrevan-datepicker",
            Alignment == JalrevanPopupAlignment.Stretch ? "jalrevan-datepicker--stretch" : null,
            Class,
        }));
        // The body is a fragment that points at RenderizarCampo, so it is rebuilt from the current
        // state each time this component renders.
        builder.AddAttribute(10, "ChildContent", (RenderFragment)RenderizarCampo);
        builder.CloseComponent();
    }

    void RenderizarCampo(RenderTreeBuilder builder)
    {
        // Event handlers only work with an interactive renderer, so a non-interactive render gets
        // the plain pair of native date inputs instead.
        if (!RendererInfo.IsInteractive)
        {
            RenderizarEstatico(builder);
            return;
        }

        builder.OpenElement(44, "div");
        builder.AddAttribute(45, "class", "jalrevan-select__anchor");
        builder.OpenElement(46, "button");
        // Caller attributes are added first, so the fixed type, id, class and aria attributes
        // added after them take precedence on name clashes.
        builder.AddMultipleAttributes(47, AdditionalAttributes);
        builder.AddAttribute(48, "type", "button");
        builder.AddAttribute(49, "id", InputId);
        builder.AddAttribute(50, "class", "jalrevan-field__box jalrevan-select__trigger");
        builder.AddAttribute(51, "aria-haspopup", "dialog");
        builder.AddAttribute(52, "aria-expanded", _aberto ? "true" : "false");
        // RotuladoPor names the label and the value span, so assistive technology reads the field
        // label followed by the chosen range.
        builder.AddAttribute(53, "aria-labelledby", RotuladoPor);
        builder.AddAttribute(54, "disabled", Disabled);
        builder.AddAttribute(55, "aria-invalid", AriaInvalid);
        builder.AddAttribute(56, "aria-describedby", AriaDescribedBy);
        // A click toggles the dialog; the event callback then re-renders this component with the
        // new _aberto.
        builder.AddAttribute(57, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _aberto = !_aberto));
        builder.AddAttribute(58, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, AoTeclarGatilho));
        // The captured button is what OnAfterRenderAsync focuses after Fechar(devolverFoco: true).
        builder.AddElementReferenceCapture(59, referencia => _gatilho = referencia);
        builder.OpenComponent<JalrevanIcon>(60);
        builder.AddComponentParameter(61, "Name", JalrevanIconName.Calendar);
        builder.AddComponentParameter(62, "Style", JalrevanIconStyle.BoldDuotone);
        builder.AddComponentParameter(63, "Size", 20);
        builder.AddComponentParameter(64, "Class", "jalrevan-field__icon");
        builder.CloseComponent();
        builder.AddMarkupContent(65, "\n                ");
        builder.OpenElement(66, "span");
        builder.AddAttribute(67, "id", InputId + "-valor");
        builder.AddAttribute(68, "class", Css.Join(new string?[]
        {
            "jalrevan-select__value",
            CurrentValue is null ? "jalrevan-select__value--placeholder" : null,
        }));
        // A null value shows Placeholder, and the null test on the class above adds the
        // placeholder modifier in exactly that case.
        builder.AddContent(69, CurrentValue is JalrevanDateRange periodo ? JalrevanDateText.Short(periodo) : Placeholder);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(70, "\n            ");
        builder.OpenElement(71, "input");
        builder.AddAttribute(72, "type", "hidden");
        // The hidden inputs let a form post carry both ends, named from Nome (for example
        // "filtro.Start" and "filtro.End") and holding the dates in ISO form.
        builder.AddAttribute(73, "name", Nome("Start"));
        builder.AddAttribute(74, "value", JalrevanDatePicker.Iso(CurrentValue?.Start));
        builder.CloseElement();
        builder.AddMarkupContent(75, "\n            ");
        builder.OpenElement(76, "input");
        builder.AddAttribute(77, "type", "hidden");
        builder.AddAttribute(78, "name", Nome("End"));
        builder.AddAttribute(79, "value", JalrevanDatePicker.Iso(CurrentValue?.End));
        builder.CloseElement();

        // The backdrop and dialog exist in the tree only while open, so the calendar and its
        // captured reference exist only then.
        if (_aberto)
        {
            builder.OpenElement(80, "div");
            builder.AddAttribute(81, "class", "jalrevan-select__backdrop");
            // Clicking outside the dialog closes it without moving focus back to the trigger.
            builder.AddAttribute(82, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Fechar(devolverFoco: false)));
            builder.CloseElement();
            builder.AddMarkupContent(83, "\n                ");
            builder.OpenElement(84, "div");
            builder.AddAttribute(85, "class", Css.Join(new string?[] { "jalrevan-datepicker__popup", JalrevanDatePicker.Popup(Alignment) }));
            builder.AddAttribute(86, "role", "dialog");
            builder.AddAttribute(87, "aria-modal", "true");
            builder.AddAttribute(88, "aria-label", "Escolher " + (Label ?? "período"));
            builder.OpenComponent<JalrevanCalendar>(89);
            builder.AddComponentParameter(90, "Mode", JalrevanCalendarMode.Range);
            // Passing the current value lets the calendar show the existing selection when it
            // opens.
            builder.AddComponentParameter(91, "Range", CurrentValue);
            // Every RangeChanged the calendar raises is routed to Escolher, which commits the
            // value and closes the dialog.
            builder.AddComponentParameter(92, "RangeChanged", EventCallback.Factory.Create<JalrevanDateRange?>(this, Escolher));
            builder.AddComponentParameter(93, "Min", Min);
            builder.AddComponentParameter(94, "Max", Max);
            builder.AddComponentParameter(95, "IsDateDisabled", IsDateDisabled);
            builder.AddComponentParameter(96, "Today", Today);
            builder.AddComponentParameter(97, "TrapFocus", true);
            builder.AddComponentParameter(98, "AutoFocus", true);
            // Escape closes the dialog and asks for focus to return to the trigger.
            builder.AddComponentParameter(99, "OnEscape", EventCallback.Factory.Create(this, () => Fechar(devolverFoco: true)));
            builder.AddComponentReferenceCapture(100, referencia => _calendario = (JalrevanCalendar)referencia);
            builder.CloseComponent();
            builder.AddMarkupContent(101, "\n                    ");
            builder.OpenElement(102, "span");
            builder.AddAttribute(103, "class", "jalrevan-datepicker__sentinel");
            builder.AddAttribute(104, "tabindex", "0");
            // This tabbable span sits after the calendar, so tabbing past the calendar lands here
            // and focus is sent back to the calendar's start. It can only receive focus while the
            // dialog, and therefore _calendario, has been rendered.
            builder.AddAttribute(105, "onfocus", EventCallback.Factory.Create<FocusEventArgs>(this, (Action)(() => _calendario!.FocusStartAsync())));
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// The first native input takes the id and the caller attributes, so the frame's label points
    /// at it. The second input names itself with an aria-label ending in ": fim". Both get the min
    /// and max attributes from Min and Max.
    /// </summary>
    void RenderizarEstatico(RenderTreeBuilder builder)
    {
        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "jalrevan-field__box");
        builder.OpenComponent<JalrevanIcon>(13);
        builder.AddComponentParameter(14, "Name", JalrevanIconName.Calendar);
        builder.AddComponentParameter(15, "Style", JalrevanIconStyle.BoldDuotone);
        builder.AddComponentParameter(16, "Size", 20);
        builder.AddComponentParameter(17, "Class", "jalrevan-field__icon");
        builder.CloseComponent();
        builder.AddMarkupContent(18, "\n            ");
        builder.OpenElement(19, "input");
        builder.AddMultipleAttributes(20, AdditionalAttributes);
        builder.AddAttribute(21, "type", "date");
        builder.AddAttribute(22, "id", InputId);
        builder.AddAttribute(23, "name", Nome("Start"));
        builder.AddAttribute(24, "class", "jalrevan-field__input");
        builder.AddAttribute(25, "value", JalrevanDatePicker.Iso(CurrentValue?.Start));
        builder.AddAttribute(26, "min", JalrevanDatePicker.Iso(Min));
        builder.AddAttribute(27, "max", JalrevanDatePicker.Iso(Max));
        builder.AddAttribute(28, "disabled", Disabled);
        builder.AddAttribute(29, "aria-invalid", AriaInvalid);
        builder.AddAttribute(30, "aria-describedby", AriaDescribedBy);
        builder.CloseElement();
        builder.AddMarkupContent(31, "\n            ");
        builder.AddMarkupContent(32, "<span class=\"jalrevan-field__suffix\" aria-hidden=\"true\">-</span>\n            ");
        builder.OpenElement(33, "input");
        builder.AddAttribute(34, "type", "date");
        builder.AddAttribute(35, "name", Nome("End"));
        builder.AddAttribute(36, "class", "jalrevan-field__input");
        builder.AddAttribute(37, "aria-label", (Label ?? "Período") + ": fim");
        builder.AddAttribute(38, "value", JalrevanDatePicker.Iso(CurrentValue?.End));
        builder.AddAttribute(39, "min", JalrevanDatePicker.Iso(Min));
        builder.AddAttribute(40, "max", JalrevanDatePicker.Iso(Max));
        builder.AddAttribute(41, "disabled", Disabled);
        builder.AddAttribute(42, "aria-invalid", AriaInvalid);
        builder.AddAttribute(43, "aria-describedby", AriaDescribedBy);
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Builds the form field name for one end of the range. For example, NameValue "filtro" with
    /// "End" gives "filtro.End"; a null or empty NameValue gives null.
    /// </summary>
    string? Nome(string parte)
        => string.IsNullOrEmpty(NameValue) ? null : NameValue + "." + parte;

    /// <summary>
    /// With InputId "p1" and Label "Data" this gives "p1-rotulo p1-valor". The "-rotulo" id matches
    /// the label element that the frame renders only for a non-blank Label, which is why a blank
    /// label leaves just "p1-valor".
    /// </summary>
    string RotuladoPor => string.IsNullOrWhiteSpace(Label)
        ? InputId + "-valor"
        : InputId + "-rotulo " + InputId + "-valor";

    /// <summary>
    /// ArrowDown and ArrowUp only open the dialog, never close it; every other key is ignored here.
    /// </summary>
    void AoTeclarGatilho(KeyboardEventArgs e)
    {
        if (e.Key is "ArrowDown" or "ArrowUp") _aberto = true;
    }

    /// <summary>
    /// Stores whatever the calendar reports, null included, and then closes with focus returning to
    /// the trigger.
    /// </summary>
    void Escolher(JalrevanDateRange? periodo)
    {
        CurrentValue = periodo;
        Fechar(devolverFoco: true);
    }

    /// <summary>
    /// Only records state. Focus is moved later, in OnAfterRenderAsync, after the render that
    /// removes the dialog.
    /// </summary>
    void Fechar(bool devolverFoco)
    {
        _aberto = false;
        _devolverFoco = devolverFoco;
    }

    /// <summary>
    /// The flag is cleared before awaiting, so a later render that does not close the dialog does
    /// not refocus the trigger again.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (!_devolverFoco) return;
        _devolverFoco = false;
        await _gatilho.FocusAsync();
    }

    /// <summary>
    /// There is no text form of the value, so parsing always succeeds and keeps the current value,
    /// and it never produces a validation message.
    /// </summary>
    protected override bool TryParseValueFromString(string? value, out JalrevanDateRange? result,
        [NotNullWhen(false)] out string? validationErrorMessage)
    {
        result = CurrentValue;
        validationErrorMessage = null;
        return true;
    }
}
