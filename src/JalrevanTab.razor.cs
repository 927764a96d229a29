using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace JALREVAN.UI;

public class JalrevanTab : ComponentBase, IDisposable
{
    /// <summary>
    /// The generated id is created once per instance, so the tab id stays the same across renders
    /// when Id is not given.
    /// </summary>
    private readonly string _idGerado = $"jalrevan-tab-{Guid.NewGuid():N}";

    private ElementReference _elemento;
    /// <summary>
    /// _ultimoDesabilitado is the Disabled value last reported to the group. It lets
    /// OnParametersSet notify the group only when Disabled actually changes.
    /// </summary>
    private bool _ultimoDesabilitado;

    /// <summary>
    /// O nome da aba. E o que a pessoa le.
    /// </summary>
    [Parameter, EditorRequired]
    public string Text { get; set; } = "";

    /// <summary>
    /// O nome que identifica a aba, igual ao usado no painel dela.
    /// </summary>
    [Parameter, EditorRequired]
    public string Value { get; set; } = "";

    /// <summary>
    /// Icone do catalogo do JALREVAN mostrado ao lado do nome.
    /// </summary>
    [Parameter]
    public JalrevanIconName? Icon { get; set; }

    /// <summary>
    /// Numero de itens mostrado ao lado do nome.
    /// </summary>
    [Parameter]
    public int? Count { get; set; }

    /// <summary>
    /// Se a aba esta tirada de uso: nao clica, nao troca, nao recebe o foco.
    /// </summary>
    [Parameter]
    public bool Disabled { get; set; }

    /// <summary>
    /// O painel que esta aba abre. A tecnologia assistiva usa isso.
    /// </summary>
    [Parameter]
    public string? PanelId { get; set; }

    /// <summary>
    /// O identificador da aba. Se voce nao der, o componente cria um.
    /// </summary>
    [Parameter]
    public string? Id { get; set; }

    /// <summary>
    /// Classes CSS que a pagina quer acrescentar.
    /// </summary>
    [Parameter]
    public string? Class { get; set; }

    /// <summary>
    /// Qualquer outro detalhe no botao da aba.
    /// </summary>
    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    [CascadingParameter]
    private JalrevanTabs? Tabs { get; set; }

    /// <summary>
    /// A blank or whitespace Id counts as not given.
    /// </summary>
    private string InputId => string.IsNullOrWhiteSpace(Id) ? _idGerado : Id;

    /// <summary>
    /// Whether the tab is selected is decided by the group, not by the tab.
    /// </summary>
    private bool Escolhida => Tabs?.Escolhida(this) ?? false;

    /// <summary>
    /// Outside a group, or in any variant other than Button, the tab uses the regular look with the
    /// underline.
    /// </summary>
    private bool Regular => Tabs is null || Tabs.VarianteAtual != JalrevanTabsVariant.Button;

    private string Classes => Css.Join(
        "jalrevan-tab",
        Regular ? "jalrevan-tab--regular" : "jalrevan-tab--button",
        Escolhida ? "jalrevan-tab--on" : null,
        Class);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "button");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "type", "button");
        builder.AddAttribute(3, "role", "tab");
        builder.AddAttribute(4, "id", InputId);
        builder.AddAttribute(5, "class", Classes);
        builder.AddAttribute(6, "aria-selected", Escolhida ? "true" : "false");
        builder.AddAttribute(7, "aria-controls", PanelId);
        // The tabindex follows a roving pattern. Only the selected tab is in the Tab key order,
        // and the others are -1, so the group can move focus between them.
        builder.AddAttribute(8, "tabindex", Escolhida ? 0 : -1);
        builder.AddAttribute(9, "disabled", Disabled);
        builder.AddAttribute(10, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Escolher));
        // This captures the button element so the group can focus it through FocarAsync.
        builder.AddElementReferenceCapture(11, referencia => _elemento = referencia);

        builder.OpenElement(12, "span");
        builder.AddAttribute(13, "class", "jalrevan-tab__conteudo");

        if (Icon is JalrevanIconName icone)
        {
            builder.OpenElement(14, "span");
            builder.AddAttribute(15, "class", "jalrevan-tab__media");
            builder.AddAttribute(16, "aria-hidden", "true");
            builder.OpenComponent<JalrevanIcon>(17);
            builder.AddComponentParameter(18, "Name", icone);
            builder.AddComponentParameter(19, "Style", JalrevanIconStyle.BoldDuotone);
            builder.AddComponentParameter(20, "Size", 20);
            builder.CloseComponent();
            builder.CloseElement();
        }

        builder.OpenElement(21, "span");
        builder.AddAttribute(22, "class", "jalrevan-tab__text");
        builder.AddContent(23, Text);
        builder.CloseElement();

        if (Count is int quantidade)
        {
            builder.OpenElement(24, "span");
            builder.AddAttribute(25, "class", "jalrevan-tab__count");
            builder.AddContent(26, quantidade.ToString(CultureInfo.InvariantCulture));
            builder.CloseElement();
        }

        builder.CloseElement();

        if (Regular)
        {
            builder.AddMarkupContent(27, "<span class=\"jalrevan-tab__linha\" aria-hidden=\"true\"></span>");
        }

        builder.CloseElement();
    }

    /// <summary>
    /// A tab outside a JalrevanTabs fails at once instead of rendering without selection. It
    /// registers with the group on its first initialisation and records the starting Disabled
    /// value, so that value is not reported as a change.
    /// </summary>
    protected override void OnInitialized()
    {
        if (Tabs is null)
        {
            throw new InvalidOperationException("JalrevanTab precisa estar dentro de um JalrevanTabs.");
        }

        Tabs.Registrar(this);
        _ultimoDesabilitado = Disabled;
    }

    /// <summary>
    /// The group is told only when Disabled flips between parameter sets, not on every parameter
    /// set.
    /// </summary>
    protected override void OnParametersSet()
    {
        if (Disabled != _ultimoDesabilitado)
        {
            _ultimoDesabilitado = Disabled;
            Tabs?.AbaMudou(this);
        }
    }

    internal ValueTask FocarAsync() => _elemento.FocusAsync();

    internal void Redesenhar() => StateHasChanged();

    private Task Escolher() => Tabs?.EscolherAsync(this) ?? Task.CompletedTask;

    /// <summary>
    /// Dispose removes the tab from the group, so a disposed tab is not kept in it.
    /// </summary>
    public void Dispose() => Tabs?.Remover(this);
}
