using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

/// <summary>
/// Cabeçalho principal de página com título, descrição, navegação e ações do contexto.
/// </summary>
public class JalrevanPageHeader : ComponentBase
{
    /// <summary>
    /// Título principal da página.
    /// </summary>
    [Parameter, EditorRequired]
    public string Title { get; set; } = "";

    /// <summary>
    /// Tipografia renderizada para o título.
    /// </summary>
    [Parameter]
    public JalrevanTextElement Element { get; set; } = JalrevanTextElement.H1;

    /// <summary>
    /// Descrição exibida abaixo do título.
    /// </summary>
    [Parameter]
    public string? Description { get; set; }

    /// <summary>
    /// Navegação contextual renderizada acima do título, normalmente com <see cref="JalrevanBreadcrumb" />.
    /// </summary>
    [Parameter]
    public RenderFragment? Breadcrumbs { get; set; }

    /// <summary>
    /// URL de uma imagem decorativa exibida antes do título.
    /// </summary>
    [Parameter]
    public string? ImageUrl { get; set; }

    /// <summary>
    /// Exibe a seta de retorno antes do conteúdo do cabeçalho.
    /// </summary>
    [Parameter]
    public bool ShowBack { get; set; }

    /// <summary>
    /// URL usada pela seta de retorno quando uma rota direta é desejada.
    /// </summary>
    [Parameter]
    public string? BackHref { get; set; }

    /// <summary>
    /// Rótulo acessível da seta de retorno.
    /// </summary>
    [Parameter]
    public string BackLabel { get; set; } = "Voltar";

    /// <summary>
    /// Callback executado pela ação de retorno quando <see cref="BackHref" /> não está definido.
    /// </summary>
    [Parameter]
    public EventCallback OnBack { get; set; }

    /// <summary>
    /// Ações secundárias ou principais alinhadas à direita do cabeçalho.
    /// </summary>
    [Parameter]
    public RenderFragment? Actions { get; set; }

    /// <summary>
    /// Classes CSS adicionais aplicadas ao contêiner do cabeçalho.
    /// </summary>
    [Parameter]
    public string? Class { get; set; }

    /// <summary>
    /// Atributos HTML capturados e aplicados ao contêiner do cabeçalho.
    /// </summary>
    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    // A seta e a imagem são agrupadas no início; a descrição só é renderizada quando informada.
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", Css.Join("jalrevan-page-header", Class));

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "jalrevan-page-header__start");

        // Href, label and callback are all passed as given; the back button decides between the
        // link and the callback.
        if (ShowBack)
        {
            builder.OpenComponent<JalrevanBackButton>(5);
            builder.AddComponentParameter(6, "Href", BackHref);
            builder.AddComponentParameter(7, "Label", BackLabel);
            // Wraps OnBack with this as receiver so the header re-renders after the back action;
            // an empty OnBack still produces a callback.
            builder.AddComponentParameter(8, "OnClick", EventCallback.Factory.Create(this, OnBack));
            builder.CloseComponent();
        }

        if (!string.IsNullOrWhiteSpace(ImageUrl))
        {
            builder.OpenElement(9, "img");
            builder.AddAttribute(10, "class", "jalrevan-page-header__img");
            builder.AddAttribute(11, "src", ImageUrl);
            // An empty alt marks the picture as decorative, so screen readers skip it and read the
            // title.
            builder.AddAttribute(12, "alt");
            builder.CloseElement();
        }

        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "jalrevan-page-header__texto");

        // Breadcrumbs sit inside the text block before the title, so they line up with the heading
        // rather than the back arrow.
        if (Breadcrumbs is not null)
        {
            builder.AddContent(15, Breadcrumbs);
        }

        builder.OpenComponent<JalrevanText>(16);
        builder.AddComponentParameter(17, "Variant", JalrevanTextVariant.DisplayS);
        // The heading level comes from Element, H1 by default, while Variant keeps the same look
        // at any level.
        builder.AddComponentParameter(18, "Element", Element);
        builder.AddComponentParameter(19, "Class", "jalrevan-page-header__titulo");
        builder.AddAttribute(20, "ChildContent", (RenderFragment)(titulo => titulo.AddContent(21, Title)));
        builder.CloseComponent();

        if (!string.IsNullOrWhiteSpace(Description))
        {
            builder.OpenElement(22, "p");
            builder.AddAttribute(23, "class", "jalrevan-page-header__descricao");
            builder.AddContent(24, Description);
            builder.CloseElement();
        }

        // Closes the text block, then the start block, so the actions end up as a sibling on the
        // right.
        builder.CloseElement();
        builder.CloseElement();

        // Without Actions no wrapper is rendered, so an empty action area takes up no space.
        if (Actions is not null)
        {
            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "jalrevan-page-header__actions");
            builder.AddContent(27, Actions);
            builder.CloseElement();
        }

        builder.CloseElement();
    }
}
