/*
 * Lays out a currency converter but does no converting itself: it renders a section named by
 * Title, with a header holding the title, an optional subtitle and an optional icon-triggered
 * menu, and a body holding the caller's From and To fragments, an optional rate line and one
 * action button. The section's colour class comes from JalrevanColorCss.Class, given Color, the
 * component name and the Cores list, while the button takes Color as it is. A click on the button
 * goes to OnConvert, so the caller must read the fields, compute the result and update Rate.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace JALREVAN.UI;

/// <summary>
/// Superfície pronta para converter valores entre moedas.
/// O componente organiza a interface; a aplicação continua responsável pela busca,
/// cálculo, arredondamento e formatação.
/// </summary>
public class JalrevanCurrencyConverter : ComponentBase
{
    /// <summary>
    /// The colour list handed to JalrevanColorCss.Class together with the component name. It
    /// currently holds only Accent.
    /// </summary>
    private static readonly JalrevanColor[] Cores =
    [
        JalrevanColor.Accent
    ];

    [Parameter, EditorRequired]
    public string Title { get; set; } = default!;

    [Parameter]
    public string? Subtitle { get; set; }

    [Parameter]
    public RenderFragment? From { get; set; }

    [Parameter]
    public RenderFragment? To { get; set; }

    [Parameter]
    public string? Rate { get; set; }

    [Parameter]
    public string ActionText { get; set; } = "Converter";

    [Parameter]
    public JalrevanIconName ActionIcon { get; set; } = JalrevanIconName.Login3;

    [Parameter]
    public EventCallback OnConvert { get; set; }

    [Parameter]
    public bool Disabled { get; set; }

    [Parameter]
    public string MenuLabel { get; set; } = "Ações do conversor";

    [Parameter]
    public RenderFragment? Menu { get; set; }

    [Parameter]
    public JalrevanColor Color { get; set; }

    [Parameter]
    public string? Class { get; set; }

    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "section");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        // The class list joins the fixed base class, the colour class and the caller's Class,
        // which may be null when none was passed.
        builder.AddAttribute(2, "class", Css.Join(new string?[] { "jalrevan-converter", JalrevanColorCss.Class(Color, nameof(JalrevanCurrencyConverter), Cores), Class }));
        // The section takes its accessible name from the same Title text shown in the header.
        builder.AddAttribute(3, "aria-label", Title);

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "jalrevan-converter__cabecalho");

        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "jalrevan-converter__titulos");
        builder.OpenComponent<JalrevanText>(8);
        builder.AddComponentParameter(9, "Variant", JalrevanTextVariant.DisplayS);
        builder.AddComponentParameter(10, "Element", JalrevanTextElement.P);
        builder.AddComponentParameter(11, "Class", "jalrevan-converter__titulo");
        // The title reaches JalrevanText as a child fragment, because the text component takes its
        // content only as a RenderFragment.
        builder.AddComponentParameter(12, "ChildContent", (RenderFragment)(titulo => titulo.AddContent(13, Title)));
        builder.CloseComponent();
        // A subtitle that is null, empty or only whitespace renders nothing, so no empty paragraph
        // is left in the header.
        if (!string.IsNullOrWhiteSpace(Subtitle))
        {
            builder.OpenComponent<JalrevanText>(14);
            builder.AddComponentParameter(15, "Variant", JalrevanTextVariant.TextM);
            builder.AddComponentParameter(16, "Element", JalrevanTextElement.P);
            builder.AddComponentParameter(17, "Color", JalrevanTextColor.Secondary);
            builder.AddComponentParameter(18, "Class", "jalrevan-converter__subtitulo");
            builder.AddComponentParameter(19, "ChildContent", (RenderFragment)(subtitulo => subtitulo.AddContent(20, Subtitle)));
            builder.CloseComponent();
        }
        builder.CloseElement();

        // The local copy is what the fragment below captures, so the menu items render from the
        // Menu value read during this render pass.
        var menu = Menu;
        if (menu != null)
        {
            // With no Menu the header holds only the titles; otherwise the menu opens from an icon
            // trigger named by MenuLabel.
            builder.OpenComponent<JalrevanMenu>(21);
            builder.AddComponentParameter(22, "Label", MenuLabel);
            builder.AddComponentParameter(23, "Trigger", JalrevanMenuTrigger.Icon);
            builder.AddComponentParameter(24, "Class", "jalrevan-converter__menu");
            builder.AddComponentParameter(25, "ChildContent", (RenderFragment)(itens => itens.AddContent(26, menu)));
            builder.CloseComponent();
        }
        builder.CloseElement();

        builder.OpenElement(28, "div");
        builder.AddAttribute(29, "class", "jalrevan-converter__corpo");

        builder.OpenElement(30, "div");
        builder.AddAttribute(31, "class", "jalrevan-converter__campos");
        // From renders before To, so the order of the two fields on screen follows these two
        // calls.
        builder.AddContent(32, From);
        builder.AddContent(34, To);
        // The rate line appears only for non-blank text, and its status role lets assistive
        // technology announce it when the caller changes Rate after a conversion.
        if (!string.IsNullOrWhiteSpace(Rate))
        {
            builder.OpenElement(35, "p");
            builder.AddAttribute(36, "class", "jalrevan-converter__taxa");
            builder.AddAttribute(37, "role", "status");
            builder.OpenComponent<JalrevanIcon>(38);
            builder.AddComponentParameter(39, "Name", JalrevanIconName.InfoCircle);
            builder.AddComponentParameter(40, "Style", JalrevanIconStyle.BoldDuotone);
            builder.AddComponentParameter(41, "Size", 18);
            builder.CloseComponent();
            builder.OpenElement(43, "span");
            builder.AddContent(44, Rate);
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.CloseElement();

        builder.OpenComponent<JalrevanButton>(46);
        // Color goes to the button as given, without the Cores list used for the section class.
        builder.AddComponentParameter(47, "Color", Color);
        builder.AddComponentParameter(48, "Class", "jalrevan-converter__acao");
        builder.AddComponentParameter(49, "StartIcon", ActionIcon);
        // The mouse event arguments are dropped, and OnConvert runs with no arguments.
        builder.AddComponentParameter(50, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnConvert));
        // Disabled acts on the button alone, and the From and To fields stay as the caller renders
        // them.
        builder.AddComponentParameter(51, "Disabled", Disabled);
        builder.AddComponentParameter(52, "ChildContent", (RenderFragment)(acao => acao.AddContent(53, ActionText)));
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
    }
}
