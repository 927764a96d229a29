using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace JALREVAN.UI;

/// <summary>
/// Uma secção recolhível de filtros dentro de <see cref="JalrevanFilter"/> — mostra o título
/// e recolhe/expande os campos de dentro dela.
/// </summary>
public class JalrevanFilterGroup : ComponentBase
{
    /// <summary>
    /// Unlike JalrevanFilter, no focus is moved when the group opens or closes.
    /// </summary>
    private bool _aberto;
    private bool _ultimoDoPai;

    private readonly string _idGerado = $"jalrevan-filter-group-{Guid.NewGuid():N}";

    /* Parâmetros abaixo -- JalrevanFilterGroup */

    /// <summary>
    /// Título da secção — obrigatório, e é o que vira nome acessível do botão.
    /// </summary>
    [Parameter, EditorRequired]
    public string Title { get; set; } = "";

    [Parameter] public RenderFragment? ChildContent { get; set; }
    [Parameter] public bool Open { get; set; }
    [Parameter] public EventCallback<bool> OpenChanged { get; set; }
    [Parameter] public bool Scroll { get; set; }
    [Parameter] public string? Id { get; set; }
    [Parameter] public string? Class { get; set; }

    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    /// <summary>
    /// Id do botão, vinculado ao <c>aria-labelledby</c> do corpo.
    /// </summary>
    private string InputId => string.IsNullOrWhiteSpace(Id) ? _idGerado : Id!;

    /// <summary>
    /// Id do corpo, vinculado ao <c>aria-controls</c> do botão.
    /// </summary>
    private string CorpoId => InputId + "-corpo";

    /// <summary>
    /// Local toggling survives re-renders where the parent repeats the same Open value. Only a real
    /// change from the parent replaces the local state.
    /// </summary>
    protected override void OnParametersSet()
    {
        // Só importa o Open do pai se ele de fato mudou — assim dá pra recolher ou abrir
        // programaticamente sem o usuário não conseguir mudar depois.
        if (Open == _ultimoDoPai)
        {
            return;
        }

        _ultimoDoPai = Open;
        _aberto = Open;
    }

    /// <inheritdoc />
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", Css.Join(new[] { "jalrevan-filter-group", _aberto ? "jalrevan-filter-group--open" : null, Class }));

        // The toggle button sits inside an h3, so each section also shows up in heading
        // navigation.
        builder.OpenElement(3, "h3");
        builder.AddAttribute(4, "class", "jalrevan-filter-group__header");
        builder.OpenElement(5, "button");
        builder.AddAttribute(6, "type", "button");
        builder.AddAttribute(7, "id", InputId);
        builder.AddAttribute(8, "class", "jalrevan-filter-group__trigger");
        builder.AddAttribute(9, "aria-expanded", _aberto ? "true" : "false");
        // aria-controls stays set even when the body is not rendered, so it can point to an id
        // that is absent while the group is collapsed.
        builder.AddAttribute(10, "aria-controls", CorpoId);
        builder.AddAttribute(11, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Alternar));
        builder.OpenElement(12, "span");
        builder.AddAttribute(13, "class", "jalrevan-filter-group__titulo");
        builder.AddContent(14, Title);
        builder.CloseElement();
        builder.AddMarkupContent(15, "\n            ");
        builder.OpenElement(16, "span");
        builder.AddAttribute(17, "class", "jalrevan-filter-group__sinal");
        builder.AddAttribute(18, "aria-hidden", "true");
        builder.OpenComponent<JalrevanIcon>(19);
        builder.AddComponentParameter(20, "Name", _aberto ? JalrevanIconName.MinusCircle : JalrevanIconName.AddCircle);
        builder.AddComponentParameter(21, "Style", JalrevanIconStyle.Bold);
        builder.AddComponentParameter(22, "Size", 20);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        if (_aberto)
        {
            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "id", CorpoId);
            builder.AddAttribute(25, "class", Css.Join(new[] { "jalrevan-filter-group__body", Scroll ? "jalrevan-filter-group__body--scroll" : null }));
            builder.AddAttribute(26, "role", "group");
            builder.AddAttribute(27, "aria-labelledby", InputId);
            // The body is focusable only when it scrolls, so keyboard users can reach it and
            // scroll it.
            builder.AddAttribute(28, "tabindex", Scroll ? "0" : null);
            builder.AddContent(29, ChildContent);
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    private async Task Alternar()
    {
        _aberto = !_aberto;
        await OpenChanged.InvokeAsync(_aberto);
    }
}
