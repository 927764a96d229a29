/*
 * Renders a labelled text field with an option picker attached to the right end of its box, all
 * inside JalrevanFieldFrame. The text goes through the base class's CurrentValueAsString, and the
 * chosen option is kept in Option and reported through OptionChanged. Without interactivity, a
 * native select lists the options and is posted with the form under OptionName. With
 * interactivity, a button shows the chosen option and toggles a JalrevanOptionList over a
 * backdrop. The open flag, a pending focus-return flag and the button reference are shared:
 * closing can ask for focus, and OnAfterRenderAsync moves it back to the button after the next
 * render.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace JALREVAN.UI;

/// <summary>
/// The Figma select 3023:57087: a text field with a select attached to its
/// right end. A lista abre presa à caixa, sobre uma cortina que a fecha.
/// Sem interatividade, um select nativo ocupa o lugar do botão da unidade.
/// </summary>
public class JalrevanTextFieldSelect<TOption> : JalrevanStringInputBase
{
    /// <summary>
    /// Whether the backdrop and option list are rendered. The button toggles it, the arrow keys set
    /// it, and Fechar clears it.
    /// </summary>
    bool _aberto;
    /// <summary>
    /// Set by Fechar when focus should go back to the button. It is read and cleared once, in
    /// OnAfterRenderAsync.
    /// </summary>
    bool _devolverFoco;
    /// <summary>
    /// Captured only in the interactive branch. It is the target of the focus return.
    /// </summary>
    ElementReference _gatilho;

    /// <summary>The select's value.</summary>
    [Parameter] public TOption? Option { get; set; }
    [Parameter] public EventCallback<TOption?> OptionChanged { get; set; }

    /// <summary>The select's options.</summary>
    [Parameter, EditorRequired] public IEnumerable<TOption> Options { get; set; } = Array.Empty<TOption>();

    /// <summary>Shown for an option (default: <c>ToString()</c>).</summary>
    [Parameter] public Func<TOption, string?> OptionText { get; set; } = item => item?.ToString() ?? "";

    /// <summary>Accessible name of the select (required).</summary>
    [Parameter, EditorRequired] public string OptionLabel { get; set; } = "";

    /// <summary>Form field name of the select.</summary>
    [Parameter] public string? OptionName { get; set; }

    [Parameter] public string? Class { get; set; }

    /// <summary>
    /// Both ids come from InputId, so the button's aria-controls and the list's LabelledBy point at
    /// each other. For example, an InputId of x gives x-unidade and x-lista.
    /// </summary>
    string UnidadeId => $"{InputId}-unidade";
    string ListaId => $"{InputId}-lista";

    /// <summary>
    /// O texto da opção escolhida, lido de <see cref="Option"/>; vazio quando
    /// não há opção.
    /// </summary>
    string TextoOpcao => Option is null ? "" : OptionText(Option);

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
        builder.AddComponentParameter(9, "Class", Css.Join("jalrevan-select", Class));
        // The field markup becomes the frame's ChildContent, so the label, link and error message
        // come from the frame around it.
        builder.AddComponentParameter(10, "ChildContent", (RenderFragment)RenderizarCampo);
        builder.CloseComponent();
    }

    void RenderizarCampo(RenderTreeBuilder builder)
    {
        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "jalrevan-select__anchor");

        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "jalrevan-field__box");

        builder.OpenElement(15, "input");
        builder.AddMultipleAttributes(16, AdditionalAttributes);
        builder.AddAttribute(17, "id", InputId);
        builder.AddAttribute(18, "name", NameValue);
        builder.AddAttribute(19, "type", "text");
        builder.AddAttribute(20, "class", "jalrevan-field__input");
        builder.AddAttribute(21, "value", CurrentValueAsString);
        builder.AddAttribute(22, "placeholder", Placeholder);
        builder.AddAttribute(23, "disabled", Disabled);
        builder.AddAttribute(24, "aria-invalid", AriaInvalid);
        builder.AddAttribute(25, "aria-describedby", AriaDescribedBy);
        // The text is written back only on change, not on each keystroke.
        builder.AddAttribute(26, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e =>
        {
            CurrentValueAsString = e.Value?.ToString();
        }));
        builder.CloseElement();

        // Without interactivity no handler can run, so a native select stands in for the button
        // and is submitted with the form.
        if (!RendererInfo.IsInteractive)
        {
            builder.OpenElement(27, "select");
            builder.AddAttribute(28, "name", OptionName);
            builder.AddAttribute(29, "class", "jalrevan-field__suffix jalrevan-select__native jalrevan-select__unit");
            builder.AddAttribute(30, "aria-label", OptionLabel);
            builder.AddAttribute(31, "disabled", Disabled);
            foreach (var item in Options)
            {
                builder.OpenElement(32, "option");
                builder.AddAttribute(33, "value", BindConverter.FormatValue(item, (CultureInfo?)null));
                // An option is marked selected when the default equality comparer finds it equal
                // to Option.
                builder.AddAttribute(34, "selected", EqualityComparer<TOption>.Default.Equals(item, Option));
                builder.AddContent(35, OptionText(item));
                builder.CloseElement();
            }
            builder.CloseElement();
        }
        else
        {
            builder.OpenElement(36, "button");
            builder.AddAttribute(37, "type", "button");
            builder.AddAttribute(38, "id", UnidadeId);
            builder.AddAttribute(39, "class", "jalrevan-select__unit");
            builder.AddAttribute(40, "aria-haspopup", "listbox");
            builder.AddAttribute(41, "aria-expanded", _aberto ? "true" : "false");
            // The attribute is set only while open, because the list exists only then.
            builder.AddAttribute(42, "aria-controls", _aberto ? ListaId : null);
            // The name joins the label and the current choice. For example, "Unidade" with option
            // "kg" gives "Unidade: kg", and with no option it gives "Unidade: ".
            builder.AddAttribute(43, "aria-label", OptionLabel + ": " + TextoOpcao);
            builder.AddAttribute(44, "disabled", Disabled);
            // Toggling asks for no focus return, since focus is already on the button.
            builder.AddAttribute(45, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
            {
                _aberto = !_aberto;
            }));
            builder.AddAttribute(46, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, AoTeclarGatilho));
            builder.AddElementReferenceCapture(47, referencia => _gatilho = referencia);

            builder.OpenElement(48, "span");
            builder.AddAttribute(49, "class", "jalrevan-field__suffix");
            builder.AddContent(50, TextoOpcao);
            builder.CloseElement();
            builder.AddMarkupContent(51, "\n");

            builder.OpenComponent<JalrevanIcon>(52);
            builder.AddComponentParameter(53, "Name", _aberto ? JalrevanIconName.AltArrowUp : JalrevanIconName.AltArrowDown);
            builder.AddComponentParameter(54, "Size", 20);
            builder.AddComponentParameter(55, "Class", "jalrevan-field__icon");
            builder.CloseComponent();
            builder.CloseElement();

            // The hidden input keeps the option in interactive form posts, but only when
            // OptionName is set. With a null Option, the value attribute is left out.
            if (!string.IsNullOrWhiteSpace(OptionName))
            {
                builder.OpenElement(56, "input");
                builder.AddAttribute(57, "type", "hidden");
                builder.AddAttribute(58, "name", OptionName);
                builder.AddAttribute(59, "value", Option is null ? null : BindConverter.FormatValue(Option, (CultureInfo?)null)?.ToString());
                builder.CloseElement();
            }
        }

        builder.CloseElement();

        // The backdrop and list render inside the anchor, after the box, and only while open.
        if (_aberto)
        {
            builder.OpenElement(60, "div");
            builder.AddAttribute(61, "class", "jalrevan-select__backdrop");
            builder.AddAttribute(62, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
            {
                // A click on the backdrop lands elsewhere, so focus stays where it went.
                Fechar(devolverFoco: false);
            }));
            builder.CloseElement();
            builder.AddMarkupContent(63, "\n");

            builder.OpenComponent<JalrevanOptionList<TOption>>(64);
            builder.AddComponentParameter(65, "Id", ListaId);
            builder.AddComponentParameter(66, "LabelledBy", UnidadeId);
            builder.AddComponentParameter(67, "Items", Options);
            builder.AddComponentParameter(68, "ItemText", OptionText);
            builder.AddComponentParameter(69, "IsSelected", new Func<TOption, bool>(item => EqualityComparer<TOption>.Default.Equals(item, Option)));
            builder.AddComponentParameter(70, "OnPick", EventCallback.Factory.Create<TOption>(this, Escolher));
            // Closing from the list sends focus back to the button that opened it.
            builder.AddComponentParameter(71, "OnClose", EventCallback.Factory.Create(this, () =>
            {
                Fechar(devolverFoco: true);
            }));
            builder.AddComponentParameter(72, "Class", "jalrevan-option-list--end");
            builder.CloseComponent();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// The arrow keys only open the list; closing is left to the backdrop, the list and the button.
    /// </summary>
    void AoTeclarGatilho(KeyboardEventArgs e)
    {
        if (e.Key is "ArrowDown" or "ArrowUp") _aberto = true;
    }

    /// <summary>
    /// Option is set locally first, so the button shows the choice even if the parent does not pass
    /// it back. A later parameter set from the parent can still replace it. Fechar runs before the
    /// callback is awaited, so the list is already marked closed.
    /// </summary>
    async Task Escolher(TOption item)
    {
        Option = item;
        Fechar(devolverFoco: true);
        await OptionChanged.InvokeAsync(item);
    }

    void Fechar(bool devolverFoco)
    {
        _aberto = false;
        _devolverFoco = devolverFoco;
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // firstRender is ignored; only a pending request moves focus. The flag is cleared before
        // the await, so a render during the focus call does not repeat it.
        if (!_devolverFoco) return;
        _devolverFoco = false;

        await _gatilho.FocusAsync();
    }
}
