/*
 * Renders a file card as a root div whose children depend on Layout. The Horizontal value lays out
 * one row: an optional checkbox, a size-24 icon, the name and meta texts, and an optional menu.
 * Any other value renders an optional overlay holding the checkbox and the menu, then a size-48
 * preview and centred texts. Marca picks the icon from Category, RootClass builds the root class
 * list from Layout, Selected and Class, and Checkbox draws the selection control. Selection is not
 * stored here: the checkbox reads Selected and only reports changes through SelectedChanged, so
 * the parent has to pass the new value back.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

// Cartão de arquivo: uma miniatura + nome + metadados (e um menu de ações opcional), em
// layout vertical (para grades) ou horizontal (para listas). Os valores e rótulos vêm do
// consumidor. Compõe JalrevanText, JalrevanMenu, JalrevanFileIcon e JalrevanIcon.
public class JalrevanFileCard : ComponentBase
{
    /// <summary>
    /// Shown as the card title and used in the checkbox aria-label. For the File category it is
    /// also handed to JalrevanUploadText.IconFor to choose the icon.
    /// </summary>
    [Parameter] [EditorRequired] public string Name { get; set; } = "";

    /// <summary>
    /// Only Horizontal selects the row markup in BuildRenderTree, and every other value renders the
    /// vertical branch. RootClass, by contrast, gives the vertical modifier only to Vertical and
    /// the horizontal modifier to everything else.
    /// </summary>
    [Parameter]
    public JalrevanFileCardLayout Layout { get; set; }

    /// <summary>
    /// File uses the name-based file icon. Folder and Image map to fixed icons, and any other value
    /// falls through to FileText in IconeCategoria.
    /// </summary>
    [Parameter]
    public JalrevanFileCardCategory Category { get; set; }

    /// <summary>
    /// A null, empty or whitespace-only value skips the secondary text component entirely rather
    /// than rendering an empty paragraph.
    /// </summary>
    [Parameter]
    public string? Meta { get; set; }

    /// <summary>
    /// Adds the checkbox. In the vertical layout it is also enough on its own to create the overlay
    /// wrapper.
    /// </summary>
    [Parameter]
    public bool Selectable { get; set; }

    /// <summary>
    /// Drives both the checked attribute and the --selected root modifier. The modifier is applied
    /// even when Selectable is false, so a card can look selected without showing a checkbox.
    /// </summary>
    [Parameter]
    public bool Selected { get; set; }

    /// <summary>
    /// Invoked with the checkbox's new state. The card never assigns Selected itself, so a two-way
    /// binding or the parent updating the parameter is what keeps the styling in step.
    /// </summary>
    [Parameter]
    public EventCallback<bool> SelectedChanged { get; set; }

    /// <summary>
    /// When non-null, a JalrevanMenu with an icon trigger is rendered and this fragment becomes its
    /// content. When null, no menu is rendered at all.
    /// </summary>
    [Parameter]
    public RenderFragment? MenuItems { get; set; }

    /// <summary>
    /// A null value falls back to "Mais ações" in both layouts.
    /// </summary>
    [Parameter]
    public string? MenuLabel { get; set; }

    [Parameter]
    public string? Class { get; set; }

    /// <summary>
    /// These attributes are splatted onto the root before class, so a "class" key here is replaced
    /// by RootClass. Extra classes have to go through Class instead.
    /// </summary>
    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The two layout branches use separate sequence ranges (3–30 and 31–60), and the helper
        // fragments continue at 61–83. This way each source position keeps a stable, unique
        // sequence number for Blazor's diffing even though the menu and text markup is written
        // twice.
        builder.OpenElement(0, "div");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", RootClass);

        if (Layout == JalrevanFileCardLayout.Horizontal)
        {
            if (Selectable)
            {
                // In the row layout the checkbox comes first, before the icon.
                builder.AddContent(3, Checkbox);
            }

            builder.OpenElement(4, "span");
            builder.AddAttribute(5, "class", "jalrevan-file-card__icon");
            builder.AddAttribute(6, "aria-hidden", "true");
            // The list row asks Marca for size 24, while the vertical preview asks for 48.
            builder.AddContent(7, Marca(24));
            builder.CloseElement();
            builder.AddMarkupContent(8, "\n        ");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "jalrevan-file-card__texts");
            builder.OpenComponent<JalrevanText>(11);
            builder.AddComponentParameter(12, "Variant", JalrevanTextVariant.TextL);
            builder.AddComponentParameter(13, "Weight", JalrevanFontWeight.SemiBold);
            builder.AddComponentParameter(14, "Element", JalrevanTextElement.P);
            builder.AddComponentParameter(15, "Class", "jalrevan-file-card__name");
            builder.AddAttribute(16, "ChildContent", (RenderFragment)(conteudo =>
            {
                conteudo.AddContent(17, Name);
            }));
            builder.CloseComponent();
            if (!string.IsNullOrWhiteSpace(Meta))
            {
                builder.OpenComponent<JalrevanText>(18);
                builder.AddComponentParameter(19, "Variant", JalrevanTextVariant.TextM);
                builder.AddComponentParameter(20, "Color", JalrevanTextColor.Secondary);
                builder.AddComponentParameter(21, "Element", JalrevanTextElement.P);
                builder.AddComponentParameter(22, "Class", "jalrevan-file-card__meta");
                builder.AddAttribute(23, "ChildContent", (RenderFragment)(conteudo =>
                {
                    conteudo.AddContent(24, Meta);
                }));
                builder.CloseComponent();
            }
            builder.CloseElement();

            // The menu sits after the texts, so it ends up at the far end of the row.
            if (MenuItems is not null)
            {
                builder.OpenComponent<JalrevanMenu>(25);
                builder.AddComponentParameter(26, "Label", MenuLabel ?? "Mais ações");
                builder.AddComponentParameter(27, "Trigger", JalrevanMenuTrigger.Icon);
                builder.AddComponentParameter(28, "Class", "jalrevan-file-card__menu");
                builder.AddAttribute(29, "ChildContent", (RenderFragment)(itens =>
                {
                    itens.AddContent(30, MenuItems);
                }));
                builder.CloseComponent();
            }
        }
        else
        {
            // The overlay div exists only when it has something to hold, so a plain card gets no
            // empty overlay layer. Inside it the checkbox precedes the menu.
            if (Selectable || MenuItems is not null)
            {
                builder.OpenElement(31, "div");
                builder.AddAttribute(32, "class", "jalrevan-file-card__overlay");
                if (Selectable)
                {
                    builder.AddContent(33, Checkbox);
                }
                if (MenuItems is not null)
                {
                    builder.OpenComponent<JalrevanMenu>(34);
                    builder.AddComponentParameter(35, "Label", MenuLabel ?? "Mais ações");
                    builder.AddComponentParameter(36, "Trigger", JalrevanMenuTrigger.Icon);
                    builder.AddComponentParameter(37, "Class", "jalrevan-file-card__menu");
                    builder.AddAttribute(38, "ChildContent", (RenderFragment)(itens =>
                    {
                        itens.AddContent(39, MenuItems);
                    }));
                    builder.CloseComponent();
                }
                builder.CloseElement();
            }

            // The overlay is emitted before the preview, so in DOM order it comes first in the
            // vertical card.
            builder.OpenElement(40, "span");
            builder.AddAttribute(41, "class", "jalrevan-file-card__preview");
            builder.AddAttribute(42, "aria-hidden", "true");
            builder.AddContent(43, Marca(48));
            builder.CloseElement();
            builder.AddMarkupContent(44, "\n        ");
            builder.OpenElement(45, "div");
            // The --centro modifier on the texts is added only in the vertical layout.
            builder.AddAttribute(46, "class", "jalrevan-file-card__texts jalrevan-file-card__texts--centro");
            builder.OpenComponent<JalrevanText>(47);
            builder.AddComponentParameter(48, "Variant", JalrevanTextVariant.TextL);
            builder.AddComponentParameter(49, "Weight", JalrevanFontWeight.SemiBold);
            builder.AddComponentParameter(50, "Element", JalrevanTextElement.P);
            builder.AddComponentParameter(51, "Class", "jalrevan-file-card__name");
            builder.AddAttribute(52, "ChildContent", (RenderFragment)(conteudo =>
            {
                conteudo.AddContent(53, Name);
            }));
            builder.CloseComponent();
            if (!string.IsNullOrWhiteSpace(Meta))
            {
                builder.OpenComponent<JalrevanText>(54);
                builder.AddComponentParameter(55, "Variant", JalrevanTextVariant.TextM);
                builder.AddComponentParameter(56, "Color", JalrevanTextColor.Secondary);
                builder.AddComponentParameter(57, "Element", JalrevanTextElement.P);
                builder.AddComponentParameter(58, "Class", "jalrevan-file-card__meta");
                builder.AddAttribute(59, "ChildContent", (RenderFragment)(conteudo =>
                {
                    conteudo.AddContent(60, Meta);
                }));
                builder.CloseComponent();
            }
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    // Ícone de preview conforme a categoria: arquivos usam JalrevanFileIcon pelo nome; pastas e
    // imagens usam JalrevanIcon (Folder2/Gallery).
    private RenderFragment<int> Marca
    {
        // Returns a fresh function on each read. Its int argument is the icon size, forwarded
        // unchanged as Size to whichever icon component is chosen, and Category is read each time
        // a size is supplied during rendering.
        get
        {
            return tamanho =>
            {
                // Every category other than File goes to JalrevanIcon with the BoldDuotone style
                // and the icon from IconeCategoria. Only File uses JalrevanFileIcon.
                if (Category != JalrevanFileCardCategory.File)
                {
                    return builder =>
                    {
                        builder.OpenComponent<JalrevanIcon>(65);
                        builder.AddComponentParameter(66, "Name", IconeCategoria);
                        builder.AddComponentParameter(67, "Style", JalrevanIconStyle.BoldDuotone);
                        builder.AddComponentParameter(68, "Size", tamanho);
                        builder.CloseComponent();
                    };
                }

                return builder =>
                {
                    builder.OpenComponent<JalrevanFileIcon>(61);
                    // The file icon is picked from the Name string, so a name without a
                    // recognisable extension relies on whatever JalrevanUploadText.IconFor returns
                    // for it.
                    builder.AddComponentParameter(62, "Name", JalrevanUploadText.IconFor(Name));
                    builder.AddComponentParameter(63, "Size", tamanho);
                    builder.CloseComponent();
                    builder.AddMarkupContent(64, "\n");
                };
            };
        }
    }

    /// <summary>
    /// Because Marca reaches this only for non-File categories, the FileText fallback applies to
    /// categories other than Folder and Image.
    /// </summary>
    private JalrevanIconName IconeCategoria => Category switch
    {
        JalrevanFileCardCategory.Folder => JalrevanIconName.Folder2,
        // Imagem usa o ícone de galeria.
        JalrevanFileCardCategory.Image => JalrevanIconName.Gallery,
        _ => JalrevanIconName.FileText
    };

    // Classe da raiz (layout + selecionado).
    private string RootClass => Css.Join(
        "jalrevan-file-card",
        Layout == JalrevanFileCardLayout.Vertical ? "jalrevan-file-card--vertical" : "jalrevan-file-card--horizontal",
        Selected ? "jalrevan-file-card--selected" : null,
        Class);

    // Caixinha de seleção (estilo .jalrevan-choice) escrita direto na marcação.
    private RenderFragment Checkbox => builder =>
    {
        // The input sits inside the label, so a click on the drawn mark toggles it. The aria-label
        // gives the control an accessible name of "Selecionar " followed by Name.
        builder.OpenElement(69, "label");
        builder.AddAttribute(70, "class", "jalrevan-choice jalrevan-file-card__check");
        builder.AddAttribute(71, "aria-label", "Selecionar " + Name);
        builder.OpenElement(72, "input");
        builder.AddAttribute(73, "type", "checkbox");
        builder.AddAttribute(74, "class", "jalrevan-choice__input");
        builder.AddAttribute(75, "checked", Selected);
        // Only a value that is the boolean true is reported as checked. Any other value, including
        // null, is passed to SelectedChanged as false.
        builder.AddAttribute(76, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => SelectedChanged.InvokeAsync(e.Value is true)));
        builder.CloseElement();
        builder.AddMarkupContent(77, "\n        ");
        builder.OpenElement(78, "span");
        // The visible tick is a size-20 Check icon inside an aria-hidden span, so assistive
        // technology relies on the real input and the label's aria-label.
        builder.AddAttribute(79, "class", "jalrevan-choice__mark jalrevan-choice__mark--checkbox");
        builder.AddAttribute(80, "aria-hidden", "true");
        builder.OpenComponent<JalrevanIcon>(81);
        builder.AddComponentParameter(82, "Name", JalrevanIconName.Check);
        builder.AddComponentParameter(83, "Size", 20);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
    };
}
