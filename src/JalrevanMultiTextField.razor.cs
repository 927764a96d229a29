using System.Diagnostics.CodeAnalysis;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace JALREVAN.UI;

/// <summary>
/// Campo de texto com várias tags (JALREVAN 2.0), controlado. Cada tag é um chip
/// removível (<see cref="JalrevanTagOption"/>) preenchido pelo próprio utilizador
/// num input de texto, em que Enter/vírgula confirmam. Compõe por baixo o marco do
/// campo (rótulo, <c>Shape</c>, link, disabled, erro) e o chip, reaproveitando
/// <c>.jalrevan-field__box--tags</c>.
/// </summary>
/// <remarks>
/// <para>O componente integra-se ao <c>EditContext</c>. Cada tag é espelhada num
/// <c>input type="hidden"</c> com o <c>name</c> do próprio campo, e o input de texto fica
/// fora do <em>form</em>. Assim, o submit normal já vem com os valores, e o
/// <c>DataAnnotationsValidator</c> do EditForm standard funciona sem nenhuma ligação extra.</para>
/// </remarks>
public class JalrevanMultiTextField : JalrevanInputBase<IReadOnlyList<string>>
{
    /// <summary>Classes de CSS adicionais na caixa do campo, após as do próprio campo.</summary>
    [Parameter]
    public string? Class { get; set; }

    private IReadOnlyList<string> Tags => CurrentValue ?? Array.Empty<string>();
    private string _rascunho=string.Empty;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<JalrevanFieldFrame>(0);
        builder.AddComponentParameter(1, "Label", this.Label);
        builder.AddComponentParameter(2, "LinkText", this.LinkText);
        builder.AddComponentParameter(3, "LinkHref", this.LinkHref);
        builder.AddComponentParameter(4, "Shape", this.Shape);
        builder.AddComponentParameter(5, "Disabled", this.Disabled);
        builder.AddComponentParameter(6, "Error", this.ErrorMessage);
        builder.AddComponentParameter(7, "InputId", this.InputId);
        builder.AddComponentParameter(8, "ErrorId", this.ErrorId);
        builder.AddComponentParameter(9, "Class", this.Class);
        builder.AddComponentParameter(10, "ChildContent", new RenderFragment(this.RenderizarConteudo));
        builder.CloseComponent();
    }

    private void RenderizarConteudo(RenderTreeBuilder builder)
    {
        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", Tags.Count > 0 ? "jalrevan-field__box jalrevan-field__box--tags" : "jalrevan-field__box");
        foreach(var tag in Tags)
        {
            builder.OpenComponent<JalrevanTagOption>(13);
            builder.AddComponentParameter(14, "Text", tag);
            builder.AddComponentParameter(15, "Disabled", this.Disabled);
            builder.AddComponentParameter(16, "OnRemove", EventCallback.Factory.Create(this, () => this.Remover(tag)));
            builder.CloseComponent();
            builder.AddMarkupContent(17, "\n");
            builder.OpenElement(18, "input");
            builder.AddAttribute(19, "type", "hidden");
            builder.AddAttribute(20, "name", this.NameValue);
            builder.AddAttribute(21, "value", tag);
            builder.CloseElement();
        }

        builder.OpenElement(22, "input");
        builder.AddMultipleAttributes(23, this.AdditionalAttributes);
        builder.AddAttribute(24, "id", this.InputId);
        builder.AddAttribute(25, "type", "text");
        builder.AddAttribute(26, "class", "jalrevan-field__input");
        // Points the text input at a form id that is never rendered, so the draft text is left out
        // of the submit and only the hidden tag inputs are posted.
        builder.AddAttribute(27, "form", "jalrevan-sem-formulario");
        builder.AddAttribute(28, "value", _rascunho);
        builder.AddAttribute(29, "placeholder", Tags.Count == 0 ? this.Placeholder : null);
        builder.AddAttribute(30, "disabled", this.Disabled);
        builder.AddAttribute(31, "aria-invalid", this.AriaInvalid);
        builder.AddAttribute(32, "aria-describedby", this.AriaDescribedBy);
        // The draft is kept on every keystroke because Adicionar reads it when Enter is pressed; a
        // comma arrives here, already in the text.
        builder.AddAttribute(33, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e => this.AoDigitar(e.Value?.ToString() ?? string.Empty)));
        // As @bind does: the renderer takes the typed text as the box's last value, so an emptied
        // draft clears the box even when the draft was already empty (a lone comma).
        builder.SetUpdatesAttributeName("value");
        builder.AddAttribute(34, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, this.AoTeclar));
        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// A comma typed at the end turns the draft into a tag as well: the browser has already put it
    /// in the text, which is why Adicionar strips a trailing comma.
    /// </summary>
    private void AoDigitar(string texto)
    {
        if(texto.EndsWith(','))
            this.Adicionar(texto);
        else
            _rascunho = texto;
    }

    private void AoTeclar(KeyboardEventArgs e)
    {
        if(e.Key=="Enter")
        {
            this.Adicionar(_rascunho);
        }
        else if(e.Key=="Backspace" && _rascunho.Length==0 && Tags.Count>0)
        {
            // Backspace on an empty draft removes the last tag; with text in the draft it only
            // edits the text.
            this.Remover(Tags[^1]);
        }
    }

    private void Adicionar(string texto)
    {
        // Trims, drops trailing commas, then trims again; for example " foo ,," becomes "foo".
        var valor = texto.Trim().TrimEnd(',').Trim();
        // The draft is cleared even when the value is rejected, so a blank or duplicate entry
        // still empties the box.
        _rascunho = string.Empty;
        // The duplicate check ignores case, so "Foo" is refused when "foo" already exists, while
        // Remover compares exactly.
        if(valor.Length==0 || Tags.Contains(valor,StringComparer.OrdinalIgnoreCase))
            return;
        this.CurrentValue = [ ..Tags, valor];
    }

    /// <summary>
    /// Every tag equal to the given text is removed; this is always at most one because Adicionar
    /// refuses duplicates.
    /// </summary>
    private void Remover(string tag)=>this.CurrentValue = new System.Collections.Generic.List<string>(Tags.Where(t=>t!=tag)).AsReadOnly();

    protected override bool TryParseValueFromString(string? value, out IReadOnlyList<string> result, [NotNullWhen(false)] out string? validationErrorMessage)
    {
        // Blank or whitespace text gives an empty list rather than one blank tag; otherwise the
        // whole string becomes a single tag without splitting on commas.
        result = !string.IsNullOrWhiteSpace(value) ? [value] : Array.Empty<string>();
        validationErrorMessage = null;
        return true;
    }
}
