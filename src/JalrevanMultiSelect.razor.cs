using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace JALREVAN.UI;

/// <summary>
/// Campo de seleção de várias opções (JALREVAN 2.0). Cada escolha vira uma <em>tag</em>
/// (chip) removível no próprio campo; o controle autônomo permite escolher
/// quantas opções forem necessárias. Compõe por baixo: <see cref="JalrevanOptionList{TValue}"/>
/// (lista compartilhada, com <c>Multiple</c>), <see cref="JalrevanTagOption"/>
/// e o marco do campo (rótulo, cor de fundo, link, disabled, erro, <c>Shape</c>).
/// </summary>
/// <remarks>
/// <para>O componente integra-se ao <c>EditContext</c>. Sem interatividade, um
/// <c>&lt;select multiple&gt;</c> nativo envia os valores pelo <c>name</c>. Com interatividade,
/// cada escolha é espelhada num <c>input type="hidden"</c> com o mesmo <c>name</c>. Assim,
/// <c>DataAnnotationsValidator</c> e <c>EditForm</c> funcionam sem nenhuma ligação extra.</para>
/// <para>Os itens são fornecidos pelo consumidor em <see cref="Items"/>.</para>
/// <para><b>Teclado</b>: o gatilho abre a lista pelo clique ou pelas setas para cima e para baixo.
/// O foco nunca é pedido ao abrir. Quando a própria lista se fecha, o foco volta ao gatilho;
/// fechar clicando no fundo não o move.</para>
/// </remarks>
public class JalrevanMultiSelect<TValue> : JalrevanInputBase<IReadOnlyList<TValue>>
{
    private bool _aberto;
    private bool _devolverFoco;
    private ElementReference _gatilho;

    /// <summary>Itens disponíveis para escolha (rótulo é derivado de <see cref="ItemText"/>).</summary>
    [Parameter,EditorRequired]
    public IEnumerable<TValue> Items { get; set; } = Array.Empty<TValue>();

    /// <summary>URL literal da capa de um item, ou <see langword="null"/> para não mostrar imagem.</summary>
    [Parameter]
    public Func<TValue,string>? ItemImage { get; set; }

    /// <summary>Se o item em questão deve aparecer desabilitado na lista (default: todos habilitados).</summary>
    [Parameter]
    public Func<TValue,bool>? ItemDisabled { get; set; }

    /// <summary>Cor de fundo do campo; ver <see cref="JalrevanFieldBackground"/>. <c>Grey</c> aplica o fundo cinza.</summary>
    [Parameter]
    public JalrevanFieldBackground Background { get; set; }

    /// <summary>Texto exibido no item (default: <c>ToString()</c>).</summary>
    [Parameter]
    public Func<TValue,string> ItemText { get; set; } = i=>i?.ToString()??"";

    /// <summary>Classes de CSS adicionais na caixa do campo, após as do próprio campo.</summary>
    [Parameter]
    public string? Class { get; set; }

    private IReadOnlyList<TValue> Escolhidos => CurrentValue ?? Array.Empty<TValue>();
    private string ListaId => $"{InputId}-lista";
    private string? RotuloId => string.IsNullOrWhiteSpace(Label) ? null : $"{InputId}-rotulo";
    private string RotuladoPor => RotuloId is null ? $"{InputId}-valor" : $"{RotuloId} {InputId}-valor";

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
        builder.AddComponentParameter(9, "Class", Css.Join(new[] { "jalrevan-select", this.Background == JalrevanFieldBackground.Grey ? "jalrevan-field--grey" : null, this.Class }));
        builder.AddComponentParameter(10, "ChildContent", new RenderFragment(this.RenderizarConteudo));
        builder.CloseComponent();
    }

    private void RenderizarConteudo(RenderTreeBuilder builder)
    {
        if(!this.RendererInfo.IsInteractive)
        {
            this.RenderizarNativo(builder);
        }
        else
        {
            // Only this branch renders the chips and the popup; the prerendered or static page
            // gets the native select instead.
            this.RenderizarInterativo(builder);
        }
    }

    // Sem interatividade, o <select multiple> nativo é quem envia os valores no formulário.
    private void RenderizarNativo(RenderTreeBuilder builder)
    {
        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "jalrevan-field__box jalrevan-field__box--tags");
        builder.OpenElement(13, "select");
        // Extra attributes go first so the id, name, multiple and class written after them take
        // precedence over a caller's values with the same names.
        builder.AddMultipleAttributes(14, this.AdditionalAttributes);
        builder.AddAttribute(15, "id", this.InputId);
        builder.AddAttribute(16, "name", this.NameValue);
        builder.AddAttribute(17, "multiple");
        builder.AddAttribute(18, "class", "jalrevan-field__input jalrevan-select__native");
        builder.AddAttribute(19, "disabled", this.Disabled);
        builder.AddAttribute(20, "aria-invalid", this.AriaInvalid);
        builder.AddAttribute(21, "aria-describedby", this.AriaDescribedBy);
        foreach(var item in this.Items)
        {
            builder.OpenElement(22, "option");
            // The option value uses the same formatting as the hidden inputs, so the posted
            // strings match whichever branch rendered the field.
            builder.AddAttribute(23, "value", Formatar(item));
            builder.AddAttribute(24, "selected", this.Escolhido(item));
            builder.AddContent(25, this.ItemText(item));
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
    }

    private void RenderizarInterativo(RenderTreeBuilder builder)
    {
        builder.OpenElement(26, "div");
        builder.AddAttribute(27, "class", "jalrevan-select__anchor");

        builder.OpenElement(28, "div");
        builder.AddAttribute(29, "class", Css.Join(new[] { "jalrevan-field__box", this.Escolhidos.Count > 0 ? "jalrevan-field__box--tags" : null, "jalrevan-select__box" }));
        foreach(var item in this.Escolhidos)
        {
            builder.OpenComponent<JalrevanTagOption>(30);
            builder.AddComponentParameter(31, "Text", this.ItemText(item));
            builder.AddComponentParameter(32, "Disabled", this.Disabled);
            builder.AddComponentParameter(33, "OnRemove", EventCallback.Factory.Create(this, () => this.Alternar(item)));
            builder.CloseComponent();
            // The hidden input sits beside each chip, so every chosen value is posted under the
            // field's name; an empty choice posts nothing for that name.
            builder.AddMarkupContent(34, "\n");
            builder.OpenElement(35, "input");
            builder.AddAttribute(36, "type", "hidden");
            builder.AddAttribute(37, "name", this.NameValue);
            builder.AddAttribute(38, "value", Formatar(item));
            builder.CloseElement();
        }

        builder.OpenElement(39, "button");
        // As in the native branch, the attributes written after this take precedence over the
        // caller's extra attributes.
        builder.AddMultipleAttributes(40, this.AdditionalAttributes);
        builder.AddAttribute(41, "type", "button");
        builder.AddAttribute(42, "id", this.InputId);
        builder.AddAttribute(43, "class", "jalrevan-select__trigger jalrevan-select__trigger--inline");
        builder.AddAttribute(44, "aria-haspopup", "listbox");
        builder.AddAttribute(45, "aria-expanded", this._aberto ? "true" : "false");
        // The list is only in the tree while open, so aria-controls is dropped when closed to
        // avoid pointing at a missing id.
        builder.AddAttribute(46, "aria-controls", this._aberto ? this.ListaId : null);
        // Names the button by the label plus the value span, for example "rotulo-id valor-id", or
        // only the value span when there is no label.
        builder.AddAttribute(47, "aria-labelledby", this.RotuladoPor);
        builder.AddAttribute(48, "disabled", this.Disabled);
        builder.AddAttribute(49, "aria-invalid", this.AriaInvalid);
        builder.AddAttribute(50, "aria-describedby", this.AriaDescribedBy);
        // Toggling here and closing from the backdrop never requests focus, so a mouse close
        // leaves focus where it was.
        builder.AddAttribute(51, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => this._aberto = !this._aberto));
        builder.AddAttribute(52, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, this.AoTeclarGatilho));
        builder.AddElementReferenceCapture(53, referencia => this._gatilho = referencia);

        builder.OpenElement(54, "span");
        builder.AddAttribute(55, "id", $"{this.InputId}-valor");
        builder.AddAttribute(56, "class", Css.Join(new[] { "jalrevan-select__value", this.Escolhidos.Count > 0 ? "jalrevan-visually-hidden" : "jalrevan-select__value--placeholder" }));
        // With items chosen the count is read out (for example "2 selecionados") while hidden
        // visually, since the chips already show the choice.
        builder.AddContent(57, this.Escolhidos.Count > 0
            ? $"{this.Escolhidos.Count} {(this.Escolhidos.Count == 1 ? "selecionado" : "selecionados")}"
            : this.Placeholder);
        builder.CloseElement();
        builder.AddMarkupContent(58, "\n");

        builder.OpenComponent<JalrevanIcon>(59);
        builder.AddComponentParameter(60, "Name", this._aberto ? JalrevanIconName.AltArrowUp : JalrevanIconName.AltArrowDown);
        builder.AddComponentParameter(61, "Size", 20);
        builder.AddComponentParameter(62, "Class", "jalrevan-field__icon");
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();

        // The backdrop catches clicks outside the list and closes it without returning focus.
        if(this._aberto)
        {
            builder.OpenElement(63, "div");
            builder.AddAttribute(64, "class", "jalrevan-select__backdrop");
            builder.AddAttribute(65, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => this.Fechar(false)));
            builder.CloseElement();
            builder.AddMarkupContent(66, "\n");

            builder.OpenComponent<JalrevanOptionList<TValue>>(67);
            builder.AddComponentParameter(68, "Id", this.ListaId);
            builder.AddComponentParameter(69, "LabelledBy", this.RotuloId);
            builder.AddComponentParameter(70, "Items", this.Items);
            builder.AddComponentParameter(71, "ItemText", this.ItemText);
            builder.AddComponentParameter(72, "ItemImage", this.ItemImage);
            builder.AddComponentParameter(73, "ItemDisabled", this.ItemDisabled);
            // The list asks this field for selection state instead of holding its own copy, so
            // chips and list marks always agree.
            builder.AddComponentParameter(74, "IsSelected", new Func<TValue, bool>(this.Escolhido));
            builder.AddComponentParameter(75, "Multiple", true);
            builder.AddComponentParameter(76, "OnPick", EventCallback.Factory.Create<TValue>(this, this.Alternar));
            // A close requested by the list itself (for example by keyboard) returns focus to the
            // trigger after the next render.
            builder.AddComponentParameter(77, "OnClose", EventCallback.Factory.Create(this, () => this.Fechar(true)));
            builder.CloseComponent();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// Uses the default equality of the element type, as does the removal in Alternar, so both
    /// agree on which item is chosen.
    /// </summary>
    private bool Escolhido(TValue item)=>this.Escolhidos.Contains(item);

    private void Alternar(TValue item)
    {
        // A new list is built each time instead of changing the current one, so the value set in
        // CurrentValue is a fresh instance on every change.
        this.CurrentValue = this.Escolhido(item)
            ? new System.Collections.Generic.List<TValue>(this.Escolhidos.Where(e=>!EqualityComparer<TValue>.Default.Equals(e,item))).AsReadOnly()
            : new System.Collections.Generic.List<TValue>(this.Escolhidos) { item }.AsReadOnly();
    }

    // As setas para cima e para baixo no gatilho abrem a lista; o roteamento das
    // teclas dentro da lista fica a cargo do JalrevanOptionList aberto.
    private void AoTeclarGatilho(KeyboardEventArgs e)
    {
        if(e.Key is "ArrowDown" or "ArrowUp")
        {
            // Only opens; the keys never close the list and are not passed on from here.
            _aberto=true;
        }
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // Devolve o foco ao gatilho quando a própria lista pediu o fechamento.
        // O foco nunca é pedido ao abrir nem ao fechar clicando no fundo.
        if(_devolverFoco)
        {
            // The flag is cleared before awaiting, so a render that happens during the focus call
            // does not ask for focus again.
            _devolverFoco=false;
            await _gatilho.FocusAsync();
        }
    }

    private void Fechar(bool devolverFoco)
    {
        _aberto=false;
        _devolverFoco=devolverFoco;
    }

    private static string? Formatar(TValue item)=>BindConverter.FormatValue(item, CultureInfo.InvariantCulture)?.ToString();

    protected override bool TryParseValueFromString(string? value, out IReadOnlyList<TValue> result, [NotNullWhen(false)] out string? validationErrorMessage)
    {
        try
        {
            // A string that does not convert, converts to null, or throws is treated as no choice
            // rather than as an error, so this parse never fails validation.
            result = BindConverter.TryConvertTo<TValue>(value, CultureInfo.InvariantCulture, out var valor) && valor is not null
                ? [valor]
                : Array.Empty<TValue>();
        }
        catch(InvalidOperationException)
        {
            result = Array.Empty<TValue>();
        }
        validationErrorMessage = null;
        // Parsing a single string yields at most one item, so a text-based value never carries
        // several choices at once.
        return true;
    }
}
