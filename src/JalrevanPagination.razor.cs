using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace JALREVAN.UI;

public class JalrevanPagination : ComponentBase
{
    private static readonly CultureInfo Cultura = CultureInfo.InvariantCulture;

    /// <summary>
    /// A pagina em que a lista esta, a partir de 1. Funciona com <c>@bind-Page</c>.
    /// </summary>
    [Parameter]
    public int Page { get; set; } = 1;

    /// <summary>
    /// A quantidade total de paginas da lista.
    /// </summary>
    [Parameter, EditorRequired]
    public int PageCount { get; set; } = 1;

    /// <summary>
    /// Quantas paginas aparecem perto da pagina em que a lista esta.
    /// </summary>
    [Parameter]
    public int Siblings { get; set; } = 2;

    /// <summary>
    /// O nome da paginacao para quem usa seu conteudo escondido. Quem ve nao le este nome.
    /// </summary>
    [Parameter]
    public string Label { get; set; } = "Paginação";

    /// <summary>
    /// O nome da seta de ir para a pagina de antes. Quem ve nao le este nome.
    /// </summary>
    [Parameter]
    public string PreviousLabel { get; set; } = "Página anterior";

    /// <summary>
    /// O nome da seta de ir para a proxima pagina. Quem ve nao le este nome.
    /// </summary>
    [Parameter]
    public string NextLabel { get; set; } = "Próxima página";

    /// <summary>
    /// Roda quando a pessoa escolhe outra pagina.
    /// </summary>
    [Parameter]
    public EventCallback<int> PageChanged { get; set; }

    /// <summary>
    /// Trava a paginacao toda, por exemplo enquanto a lista esta atualizando.
    /// </summary>
    [Parameter]
    public bool Disabled { get; set; }

    /// <summary>
    /// Classes CSS que a pagina quer acrescentar.
    /// </summary>
    [Parameter]
    public string? Class { get; set; }

    /// <summary>
    /// Qualquer outro detalhe no elemento que exibe a paginacao.
    /// </summary>
    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    private int Atual => Math.Clamp(Page, 1, PageCount);

    /// <summary>
    /// Atual is clamped into 1..PageCount, so an out-of-range Page still renders a valid page.
    /// Math.Clamp throws when PageCount is below 1, and OnParametersSet rejects that case before
    /// any render.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "nav");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        // The "jalrevan-c-accent" class always comes before Class, so classes passed by the page
        // are added after the component's own.
        builder.AddAttribute(2, "class", Css.Join("jalrevan-pagination", "jalrevan-c-accent", Class));
        builder.AddAttribute(3, "aria-label", Label);

        builder.OpenElement(4, "ul");
        builder.AddAttribute(5, "class", "jalrevan-pagination__lista");

        builder.OpenElement(6, "li");
        builder.OpenElement(7, "button");
        builder.AddAttribute(8, "type", "button");
        builder.AddAttribute(9, "class", "jalrevan-pagination__seta");
        builder.AddAttribute(10, "aria-label", PreviousLabel);
        // The previous arrow is disabled on the first page. With Page = 1 it is disabled, so
        // IrPara is never asked for page 0 from this button.
        builder.AddAttribute(11, "disabled", Disabled || Atual <= 1);
        builder.AddAttribute(12, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => IrPara(Atual - 1)));
        builder.OpenComponent<JalrevanIcon>(13);
        builder.AddComponentParameter(14, "Name", JalrevanIconName.AltArrowLeft);
        builder.AddComponentParameter(15, "Style", JalrevanIconStyle.Linear);
        builder.AddComponentParameter(16, "Size", 20);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        // Paginas returns only int or null. An int becomes a page button and null becomes the gap
        // marker. The loop reuses sequence numbers 17 to 26 on every pass, which is the normal
        // Blazor pattern for repeated content.
        foreach (var item in Paginas())
        {
            builder.OpenElement(17, "li");

            if (item is int numero)
            {
                var atual = numero == Atual;
                builder.OpenElement(18, "button");
                builder.AddAttribute(19, "type", "button");
                builder.AddAttribute(20, "class", Css.Join("jalrevan-indicator", atual ? "jalrevan-indicator--active" : null));
                builder.AddAttribute(21, "aria-label", "Página " + numero.ToString(Cultura));
                builder.AddAttribute(22, "aria-current", atual ? "page" : null);
                builder.AddAttribute(23, "disabled", Disabled);
                // The lambda captures the numero of this pass through the loop, so each button
                // goes to its own page.
                builder.AddAttribute(24, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => IrPara(numero)));
                builder.AddContent(25, numero.ToString(Cultura));
                builder.CloseElement();
            }
            else
            {
                // The gap is aria-hidden and cannot be clicked. Screen readers only hear the
                // numbered buttons.
                builder.AddMarkupContent(26, "<span class=\"jalrevan-indicator jalrevan-indicator--gap\" aria-hidden=\"true\">...</span>");
            }

            builder.CloseElement();
        }

        builder.OpenElement(27, "li");
        builder.OpenElement(28, "button");
        builder.AddAttribute(29, "type", "button");
        builder.AddAttribute(30, "class", "jalrevan-pagination__seta");
        builder.AddAttribute(31, "aria-label", NextLabel);
        // The next arrow is disabled on the last page. When PageCount = 1 both arrows are
        // disabled.
        builder.AddAttribute(32, "disabled", Disabled || Atual >= PageCount);
        builder.AddAttribute(33, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => IrPara(Atual + 1)));
        builder.OpenComponent<JalrevanIcon>(34);
        builder.AddComponentParameter(35, "Name", JalrevanIconName.AltArrowRight);
        builder.AddComponentParameter(36, "Style", JalrevanIconStyle.Linear);
        builder.AddComponentParameter(37, "Size", 20);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// These checks run before each render. A PageCount below 1 or a negative Siblings throws, so
    /// the window math in Paginas never sees those values.
    /// </summary>
    protected override void OnParametersSet()
    {
        if (PageCount < 1)
        {
            throw new ArgumentOutOfRangeException(nameof(PageCount), PageCount, "A lista precisa ter ao menos uma pagina.");
        }

        if (Siblings < 0)
        {
            throw new ArgumentOutOfRangeException(nameof(Siblings), Siblings, "O numero de vizinhas nao pode ser negativo.");
        }
    }

    /// <summary>
    /// Quais paginas aparecem. O <c>null</c> aparece como os tres pontos do vao no meio.
    /// As primeiras e as ultimas paginas sempre aparecem.
    /// </summary>
    private IEnumerable<int?> Paginas()
    {
        var alvo = Atual;
        var todos = 2 * Siblings + 1;
        var comeco = Math.Max(2, Math.Min(alvo - Siblings, PageCount + 1 - todos));
        var fim = Math.Min(PageCount - 1, Math.Max(alvo + Siblings, todos));

        // Se o vao entre a primeira e o que aparece caberia um numero, o vao nao serve para nada: junta os dois.
        if (comeco == 3)
        {
            // With comeco = 3 the only hidden page would be 2, and showing it takes as much room
            // as the "...". In the example with Page = 5 the list becomes 1 2 3 4 5 6 7 ... 10.
            comeco = 2;
        }

        // O mesmo vale perto do fim.
        if (fim == PageCount - 2)
        {
            fim = PageCount - 1;
        }

        // Page 1 is always listed. With PageCount = 1 the window is empty (comeco = 2, fim = 0),
        // no gaps appear, and only 1 is listed.
        yield return 1;

        if (comeco > 2)
        {
            yield return null;
        }

        for (var pagina = comeco; pagina <= fim; pagina++)
        {
            yield return pagina;
        }

        if (fim < PageCount - 1)
        {
            yield return null;
        }

        // This guard stops page 1 from being listed twice when the list has a single page.
        if (PageCount > 1)
        {
            yield return PageCount;
        }
    }

    /// <summary>
    /// IrPara clamps the target and does nothing when the page would not change, so PageChanged
    /// only fires for a real change. The Disabled check repeats the disabled attribute in case a
    /// click gets through anyway.
    /// </summary>
    private Task IrPara(int pagina)
    {
        if (Disabled)
        {
            return Task.CompletedTask;
        }

        var escolhida = Math.Clamp(pagina, 1, PageCount);
        return escolhida != Atual ? PageChanged.InvokeAsync(escolhida) : Task.CompletedTask;
    }
}
