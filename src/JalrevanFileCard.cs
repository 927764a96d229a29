using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

// Cartão de arquivo: uma miniatura + nome + metadados (e um menu de ações opcional), em
// layout vertical (para grades) ou horizontal (para listas). Os valores e rótulos vêm do
// consumidor. Compõe JalrevanText, JalrevanMenu, JalrevanFileIcon e JalrevanIcon.
public class JalrevanFileCard : ComponentBase
{
    [Parameter] [EditorRequired] public string Name { get; set; } = "";

    [Parameter]
    public JalrevanFileCardLayout Layout { get; set; }

    [Parameter]
    public JalrevanFileCardCategory Category { get; set; }

    [Parameter]
    public string? Meta { get; set; }

    [Parameter]
    public bool Selectable { get; set; }

    [Parameter]
    public bool Selected { get; set; }

    [Parameter]
    public EventCallback<bool> SelectedChanged { get; set; }

    [Parameter]
    public RenderFragment? MenuItems { get; set; }

    [Parameter]
    public string? MenuLabel { get; set; }

    [Parameter]
    public string? Class { get; set; }

    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    /// <summary>
    /// The two layouts build different trees. The horizontal one puts the checkbox, icon, texts and
    /// menu in one row. The vertical one puts an overlay holding the checkbox and menu above a
    /// larger preview and centred texts.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        // Caller attributes come first, so the computed RootClass replaces any "class" passed that
        // way. Extra classes belong in Class, which RootClass merges.
        __builder.AddMultipleAttributes(1, AdditionalAttributes);
        __builder.AddAttribute(2, "class", RootClass);

        // Only Horizontal takes this branch. Every other Layout value falls through to the
        // vertical markup.
        if (Layout == JalrevanFileCardLayout.Horizontal)
        {
            if (Selectable)
            {
                // The same Checkbox fragment is used in both layouts, so its markup and change
                // handling stay identical.
                __builder.AddContent(3, Checkbox);
            }

            __builder.OpenElement(4, "span");
            __builder.AddAttribute(5, "class", "jalrevan-file-card__icon");
            __builder.AddAttribute(6, "aria-hidden", "true");
            // 24 is the icon size in list rows. The grid preview uses 48.
            __builder.AddContent(7, Marca(24));
            __builder.CloseElement();
            __builder.AddMarkupContent(8, "\n        ");
            __builder.OpenElement(9, "div");
            __builder.AddAttribute(10, "class", "jalrevan-file-card__texts");
            __builder.OpenComponent<JalrevanText>(11);
            __builder.AddComponentParameter(12, "Variant", JalrevanTextVariant.TextL);
            __builder.AddComponentParameter(13, "Weight", (JalrevanFontWeight?)JalrevanFontWeight.SemiBold);
            __builder.AddComponentParameter(14, "Element", JalrevanTextElement.P);
            __builder.AddComponentParameter(15, "Class", "jalrevan-file-card__name");
            __builder.AddAttribute(16, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.AddContent(17, Name);
            }));
            __builder.CloseComponent();
            // Null or whitespace-only Meta drops the metadata line entirely, rather than rendering
            // an empty paragraph.
            if (!string.IsNullOrWhiteSpace(Meta))
            {
                __builder.OpenComponent<JalrevanText>(18);
                __builder.AddComponentParameter(19, "Variant", JalrevanTextVariant.TextM);
                __builder.AddComponentParameter(20, "Color", JalrevanTextColor.Secondary);
                __builder.AddComponentParameter(21, "Element", JalrevanTextElement.P);
                __builder.AddComponentParameter(22, "Class", "jalrevan-file-card__meta");
                __builder.AddAttribute(23, "ChildContent", (RenderFragment)(__builder2 =>
                {
                    __builder2.AddContent(24, Meta);
                }));
                __builder.CloseComponent();
            }
            __builder.CloseElement();

            // A null MenuItems means no menu trigger at all. An empty fragment still renders a
            // trigger that opens an empty menu.
            if (MenuItems is not null)
            {
                __builder.OpenComponent<JalrevanMenu>(25);
                // The fallback applies only when MenuLabel is null. An empty string is passed
                // through as is.
                __builder.AddComponentParameter(26, "Label", MenuLabel ?? "Mais ações");
                __builder.AddComponentParameter(27, "Trigger", JalrevanMenuTrigger.Icon);
                __builder.AddComponentParameter(28, "Class", "jalrevan-file-card__menu");
                __builder.AddAttribute(29, "ChildContent", (RenderFragment)(__builder2 =>
                {
                    __builder2.AddContent(30, MenuItems);
                }));
                __builder.CloseComponent();
            }
        }
        else
        {
            // The overlay div is created only when it will contain something, so cards with
            // neither selection nor menu carry no empty overlay.
            if (Selectable || MenuItems is not null)
            {
                __builder.OpenElement(31, "div");
                __builder.AddAttribute(32, "class", "jalrevan-file-card__overlay");
                if (Selectable)
                {
                    __builder.AddContent(33, Checkbox);
                }
                if (MenuItems is not null)
                {
                    __builder.OpenComponent<JalrevanMenu>(34);
                    __builder.AddComponentParameter(35, "Label", MenuLabel ?? "Mais ações");
                    __builder.AddComponentParameter(36, "Trigger", JalrevanMenuTrigger.Icon);
                    __builder.AddComponentParameter(37, "Class", "jalrevan-file-card__menu");
                    __builder.AddAttribute(38, "ChildContent", (RenderFragment)(__builder2 =>
                    {
                        __builder2.AddContent(39, MenuItems);
                    }));
                    __builder.CloseComponent();
                }
                __builder.CloseElement();
            }

            // The preview comes after the overlay in document order, so the checkbox and menu
            // precede it for keyboard and reader navigation.
            __builder.OpenElement(40, "span");
            __builder.AddAttribute(41, "class", "jalrevan-file-card__preview");
            __builder.AddAttribute(42, "aria-hidden", "true");
            __builder.AddContent(43, Marca(48));
            __builder.CloseElement();
            __builder.AddMarkupContent(44, "\n        ");
            __builder.OpenElement(45, "div");
            __builder.AddAttribute(46, "class", "jalrevan-file-card__texts jalrevan-file-card__texts--centro");
            __builder.OpenComponent<JalrevanText>(47);
            __builder.AddComponentParameter(48, "Variant", JalrevanTextVariant.TextL);
            __builder.AddComponentParameter(49, "Weight", (JalrevanFontWeight?)JalrevanFontWeight.SemiBold);
            __builder.AddComponentParameter(50, "Element", JalrevanTextElement.P);
            __builder.AddComponentParameter(51, "Class", "jalrevan-file-card__name");
            __builder.AddAttribute(52, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.AddContent(53, Name);
            }));
            __builder.CloseComponent();
            if (!string.IsNullOrWhiteSpace(Meta))
            {
                __builder.OpenComponent<JalrevanText>(54);
                __builder.AddComponentParameter(55, "Variant", JalrevanTextVariant.TextM);
                __builder.AddComponentParameter(56, "Color", JalrevanTextColor.Secondary);
                __builder.AddComponentParameter(57, "Element", JalrevanTextElement.P);
                __builder.AddComponentParameter(58, "Class", "jalrevan-file-card__meta");
                __builder.AddAttribute(59, "ChildContent", (RenderFragment)(__builder2 =>
                {
                    __builder2.AddContent(60, Meta);
                }));
                __builder.CloseComponent();
            }
            __builder.CloseElement();
        }

        // Closes the root div for both layouts.
        __builder.CloseElement();
    }

    // Ícone de preview conforme a categoria: arquivos usam JalrevanFileIcon pelo nome; pastas e
    // imagens usam JalrevanIcon (Folder2/Gallery).
    private RenderFragment<int> Marca
    {
        // Returns a fresh fragment on each call. The size is chosen by the caller, and Category
        // and Name are read at render time, so parameter changes take effect on the next render.
        get
        {
            return tamanho =>
            {
                // Every category except File uses the generic category icon. Only real files get
                // an icon derived from their name.
                if (Category != JalrevanFileCardCategory.File)
                {
                    return __builder2 =>
                    {
                        // Sequence numbers 61–68 belong to this fragment's own frames. They only
                        // need to be stable within each branch here.
                        __builder2.OpenComponent<JalrevanIcon>(65);
                        __builder2.AddComponentParameter(66, "Name", IconeCategoria);
                        __builder2.AddComponentParameter(67, "Style", JalrevanIconStyle.BoldDuotone);
                        __builder2.AddComponentParameter(68, "Size", tamanho);
                        __builder2.CloseComponent();
                    };
                }

                return __builder2 =>
                {
                    __builder2.OpenComponent<JalrevanFileIcon>(61);
                    // The file icon is picked from the Name string, so a name without a
                    // recognisable extension relies on whatever JalrevanUploadText.IconFor returns
                    // for it.
                    __builder2.AddComponentParameter(62, "Name", JalrevanUploadText.IconFor(Name));
                    __builder2.AddComponentParameter(63, "Size", tamanho);
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(64, "\n");
                };
            };
        }
    }

    /// <summary>
    /// Only reached for non-File categories. The FileText default covers any Category value other
    /// than Folder or Image.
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
    private RenderFragment Checkbox => __builder2 =>
    {
        // Wrapping the input in a label makes the whole box clickable. aria-label gives it an
        // accessible name that includes the file name.
        __builder2.OpenElement(69, "label");
        __builder2.AddAttribute(70, "class", "jalrevan-choice jalrevan-file-card__check");
        __builder2.AddAttribute(71, "aria-label", "Selecionar " + Name);
        __builder2.OpenElement(72, "input");
        __builder2.AddAttribute(73, "type", "checkbox");
        __builder2.AddAttribute(74, "class", "jalrevan-choice__input");
        // Checked state always comes from Selected. The card never changes Selected itself, so the
        // parent has to store the value sent through SelectedChanged (for example via
        // @bind-Selected). Otherwise the next render shows the old state again.
        __builder2.AddAttribute(75, "checked", Selected);
        // Any ChangeEventArgs value other than the boolean true is reported as false. With no
        // SelectedChanged bound, InvokeAsync does nothing.
        __builder2.AddAttribute(76, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => SelectedChanged.InvokeAsync(e.Value is true)));
        __builder2.CloseElement();
        __builder2.AddMarkupContent(77, "\n        ");
        __builder2.OpenElement(78, "span");
        __builder2.AddAttribute(79, "class", "jalrevan-choice__mark jalrevan-choice__mark--checkbox");
        // The check mark is decorative, so it is hidden from assistive technology. The input
        // carries the state.
        __builder2.AddAttribute(80, "aria-hidden", "true");
        __builder2.OpenComponent<JalrevanIcon>(81);
        __builder2.AddComponentParameter(82, "Name", JalrevanIconName.Check);
        __builder2.AddComponentParameter(83, "Size", 20);
        __builder2.CloseComponent();
        __builder2.CloseElement();
        __builder2.CloseElement();
    };
}
