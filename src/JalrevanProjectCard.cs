/*
 * Renders a project card by building the Blazor render tree by hand. The root div holds a header
 * with either the image or a folder icon badge, plus an optional label and menu. Below it come the
 * title and an optional description, a progress block, and a footer with member avatars and an
 * optional due date. All content comes straight from the parameters. The only derived values are
 * the progress colour, checked against a fixed list of allowed colours, and the text colour that
 * matches it for the progress figure. Optional parts are left out when their parameter is null or
 * whitespace; the menu is left out only when it is null.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Collections.Generic;

namespace JALREVAN.UI;

/// <summary>
/// Cartão de projecto, reutilizável para listagem de projectos. Composto por:
/// imagem de topo (ou ícone) + label e menu à direita, título, descrição curta, barra
/// de progresso com texto e valor, rodapé com avatar group de membros + data.
/// </summary>
public class JalrevanProjectCard : ComponentBase
{
    /// <summary>URL da imagem de topo do projecto (opcional).</summary>
    [Parameter]
    public string ImageUrl { get; set; }

    /// <summary>Texto do label à direita da imagem (ex.: estado).</summary>
    [Parameter] public string Label { get; set; }

    /// <summary>Cor do label. Por defeito Danger (vermelho).</summary>
    [Parameter] public JalrevanColor LabelColor { get; set; } = JalrevanColor.Danger;

    /// <summary>Título do projecto.</summary>
    [Parameter, EditorRequired] public string Title { get; set; } = "";

    /// <summary>Descrição curta (opcional).</summary>
    [Parameter] public string Description { get; set; }

    /// <summary>Percentagem de progresso (0–100).</summary>
    [Parameter] public double ProgressPercent { get; set; }

    /// <summary>Texto descritivo do progresso (ex.: "12/24 tarefas").</summary>
    [Parameter, EditorRequired] public string ProgressText { get; set; } = "";

    /// <summary>Cor da barra de progresso.</summary>
    [Parameter] public JalrevanColor ProgressColor { get; set; }

    /// <summary>Membros do projecto (máx. 4 por defeito).</summary>
    [Parameter] public IReadOnlyList<JalrevanAvatarItem> Members { get; set; } = System.Array.Empty<JalrevanAvatarItem>();

    /// <summary>Máximo de avatares a mostrar no grupo.</summary>
    [Parameter] public int MembersMax { get; set; } = 4;

    /// <summary>Data limite (texto, ex.: "12 Jun").</summary>
    [Parameter] public string DueDate { get; set; }

    /// <summary>Conteúdo do menu de opções (<see cref="JalrevanMenuItem"/> em filhos).
    /// Quando omisso não é renderizado o menu.</summary>
    [Parameter] public RenderFragment MenuItems { get; set; }

    /// <summary>Rótulo do botão do menu (por defeito "Mais ações").</summary>
    [Parameter] public string MenuLabel { get; set; }

    /// <summary>Classes CSS adicionais.</summary>
    [Parameter] public string Class { get; set; }

    /// <summary>Atributos adicionais (root).</summary>
    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

    /// <summary>Cores válidas da barra de progresso.</summary>
    private static readonly JalrevanColor[] CoresProgresso =
    {
        JalrevanColor.Accent, JalrevanColor.Success, JalrevanColor.Danger, JalrevanColor.Warning,
    };

    /// <summary>Valor da <c>ProgressColor</c>, validado contra <see cref="CoresProgresso"/>.</summary>
    private JalrevanColor ValidatedProgressColor
    {
        get
        {
            // The call is made only for its check of ProgressColor against CoresProgresso. Its
            // return value is discarded, and the getter hands back ProgressColor unchanged, so
            // callers get the enum value rather than a CSS class.
            JalrevanColorCss.Class(ProgressColor, nameof(JalrevanProjectCard), CoresProgresso);
            return ProgressColor;
        }
    }

    /// <summary>Contraparte do <see cref="JalrevanText"/> da cor de progresso, para o
    /// <c>ProgressText</c> reflectir a cor da barra. Usa <see cref="ValidatedProgressColor"/>.</summary>
    private JalrevanTextColor ProgressTextColor =>
        ValidatedProgressColor switch
        {
            JalrevanColor.Success => JalrevanTextColor.Success,
            JalrevanColor.Danger => JalrevanTextColor.Danger,
            JalrevanColor.Warning => JalrevanTextColor.Warning,
            _ => JalrevanTextColor.Accent,
        };

    /// <summary>
    /// Each builder call carries a fixed literal sequence number tied to its place in the source,
    /// not to a runtime counter. The image branch (5–8) and the icon branch (9–14) therefore keep
    /// distinct identities when the renderer diffs one render against the next, and a new element
    /// must get a number of its own.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        // The extra attributes are added before the class attribute. The class written next takes
        // precedence over any "class" the caller passes as an unmatched attribute, so extra
        // classes must come through Class instead.
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", Css.Join(new[] { "jalrevan-project-card", Class }));

        // Cabeçalho: imagem (ou ícone) + label e menu
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "jalrevan-project-card__head");
        // A blank or whitespace-only ImageUrl counts as absent and selects the icon badge fallback
        // below.
        if (!string.IsNullOrWhiteSpace(ImageUrl))
        {
            builder.OpenElement(5, "img");
            builder.AddAttribute(6, "class", "jalrevan-project-card__image");
            builder.AddAttribute(7, "src", ImageUrl);
            // The name-only overload adds alt with no value, so the image carries no text
            // alternative of its own.
            builder.AddAttribute(8, "alt");
            builder.CloseElement();
        }
        else
        {
            builder.OpenComponent<JalrevanIconBadge>(9);
            builder.AddComponentParameter(10, "Icon", JalrevanIconName.Folder2);
            builder.AddComponentParameter(11, "Variant", JalrevanIconBadgeVariant.Neutral);
            builder.AddComponentParameter(12, "Color", JalrevanColor.Neutral);
            builder.AddComponentParameter(13, "Size", JalrevanIconBadgeSize.Large);
            builder.AddComponentParameter(14, "Class", "jalrevan-project-card__image-fallback");
            builder.CloseComponent();
        }

        // The badge row opens inside the head div. The two CloseElement calls after the menu close
        // this row first and then the head, in that order.
        builder.OpenElement(15, "div");
        builder.AddAttribute(16, "class", "jalrevan-project-card__badge-row");
        if (!string.IsNullOrWhiteSpace(Label))
        {
            builder.OpenComponent<JalrevanLabel>(17);
            builder.AddComponentParameter(18, "Color", LabelColor);
            builder.AddComponentParameter(19, "Size", JalrevanSize.Medium);
            builder.AddComponentParameter(20, "Variant", JalrevanLabelVariant.Solid);
            // The label text goes in as child content through a lambda that reads Label when the
            // fragment renders.
            builder.AddAttribute(21, "ChildContent", (RenderFragment)(content => content.AddContent(22, Label)));
            builder.CloseComponent();
        }
        if (MenuItems != null)
        {
            builder.OpenComponent<JalrevanMenu>(23);
            // Only null falls back to the default text; an empty MenuLabel is passed through as
            // is.
            builder.AddComponentParameter(24, "Label", MenuLabel ?? "Mais ações");
            builder.AddComponentParameter(25, "Trigger", JalrevanMenuTrigger.Icon);
            builder.AddComponentParameter(26, "Class", "jalrevan-project-card__menu");
            // The caller's MenuItems fragment is wrapped in a new fragment and placed as the
            // menu's child content.
            builder.AddAttribute(27, "ChildContent", (RenderFragment)(content => content.AddContent(28, MenuItems)));
            builder.CloseComponent();
        }
        builder.CloseElement();
        builder.CloseElement();
        // Adds a whitespace text node between the header and the title, so inline layout gets the
        // same gap as it would with literal markup spacing. The later AddMarkupContent calls do
        // the same between their siblings.
        builder.AddMarkupContent(29, "\n    ");

        // Título e descrição
        builder.OpenComponent<JalrevanText>(30);
        builder.AddComponentParameter(31, "Variant", JalrevanTextVariant.TextL);
        builder.AddComponentParameter(32, "Weight", JalrevanFontWeight.SemiBold);
        builder.AddComponentParameter(33, "Element", JalrevanTextElement.P);
        builder.AddComponentParameter(34, "Class", "jalrevan-project-card__title");
        // The title is always rendered, even when it is the empty default.
        builder.AddAttribute(35, "ChildContent", (RenderFragment)(content => content.AddContent(36, Title)));
        builder.CloseComponent();
        // A description made only of spaces is treated like a missing one and skipped.
        if (!string.IsNullOrWhiteSpace(Description))
        {
            builder.OpenComponent<JalrevanText>(37);
            builder.AddComponentParameter(38, "Variant", JalrevanTextVariant.TextM);
            builder.AddComponentParameter(39, "Color", JalrevanTextColor.Secondary);
            builder.AddComponentParameter(40, "Element", JalrevanTextElement.P);
            builder.AddComponentParameter(41, "Class", "jalrevan-project-card__desc");
            builder.AddAttribute(42, "ChildContent", (RenderFragment)(content => content.AddContent(43, Description)));
            builder.CloseComponent();
        }

        // Progresso
        builder.OpenElement(44, "div");
        builder.AddAttribute(45, "class", "jalrevan-project-card__progress");
        builder.OpenElement(46, "div");
        builder.AddAttribute(47, "class", "jalrevan-project-card__progress-label");
        builder.OpenComponent<JalrevanText>(48);
        builder.AddComponentParameter(49, "Variant", JalrevanTextVariant.TextM);
        builder.AddComponentParameter(50, "Color", JalrevanTextColor.Secondary);
        builder.AddComponentParameter(51, "Element", JalrevanTextElement.Span);
        builder.AddAttribute(52, "ChildContent", (RenderFragment)(content => content.AddContent(53, "Progresso")));
        builder.CloseComponent();
        builder.AddMarkupContent(54, "\n            ");
        builder.OpenComponent<JalrevanText>(55);
        builder.AddComponentParameter(56, "Variant", JalrevanTextVariant.TextM);
        builder.AddComponentParameter(57, "Weight", JalrevanFontWeight.Bold);
        builder.AddComponentParameter(58, "Element", JalrevanTextElement.Span);
        // Reading ProgressTextColor runs the colour check once, and the bar's Color parameter
        // below runs it again, so each render validates twice. For example, Warning makes the
        // figure Warning-coloured, while Accent, or any colour with no arm of its own, falls to
        // Accent.
        builder.AddComponentParameter(59, "Color", ProgressTextColor);
        builder.AddAttribute(60, "ChildContent", (RenderFragment)(content => content.AddContent(61, ProgressText)));
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(62, "\n        ");
        builder.OpenComponent<JalrevanProgressBar>(63);
        // ProgressPercent is passed through unchanged. The card does not clamp it to the
        // documented 0–100 range.
        builder.AddComponentParameter(64, "Value", ProgressPercent);
        // With ProgressText "12/24 tarefas" the accessible name becomes "Progresso: 12/24
        // tarefas". If ProgressText is null the concatenation yields just "Progresso: ".
        builder.AddComponentParameter(65, "AriaLabel", "Progresso: " + ProgressText);
        builder.AddComponentParameter(66, "Color", ValidatedProgressColor);
        builder.AddComponentParameter(67, "Size", JalrevanSize.Small);
        builder.AddComponentParameter(68, "Surface", JalrevanSurface.Light);
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(69, "\n    ");

        // Rodapé: membros + data limite
        builder.OpenElement(70, "div");
        builder.AddAttribute(71, "class", "jalrevan-project-card__footer");
        builder.OpenComponent<JalrevanAvatarGroup>(72);
        // The full member list and MembersMax go to the avatar group unchanged. The card does not
        // trim the list itself.
        builder.AddComponentParameter(73, "Items", Members);
        builder.AddComponentParameter(74, "Max", MembersMax);
        builder.CloseComponent();
        // The footer div and avatar group are emitted every time. Only the date span depends on
        // DueDate being non-blank.
        if (!string.IsNullOrWhiteSpace(DueDate))
        {
            builder.OpenElement(75, "span");
            builder.AddAttribute(76, "class", "jalrevan-project-card__due");
            builder.OpenComponent<JalrevanIcon>(77);
            builder.AddComponentParameter(78, "Name", JalrevanIconName.Calendar);
            builder.AddComponentParameter(79, "Style", JalrevanIconStyle.BoldDuotone);
            // The icon size is given as the integer 20, not through a size enum like the other
            // components.
            builder.AddComponentParameter(80, "Size", 20);
            builder.CloseComponent();
            builder.AddMarkupContent(81, "\n                ");
            builder.OpenComponent<JalrevanText>(82);
            builder.AddComponentParameter(83, "Variant", JalrevanTextVariant.TextS);
            builder.AddComponentParameter(84, "Color", JalrevanTextColor.Secondary);
            builder.AddComponentParameter(85, "Element", JalrevanTextElement.Span);
            builder.AddAttribute(86, "ChildContent", (RenderFragment)(content => content.AddContent(87, DueDate)));
            builder.CloseComponent();
            builder.CloseElement();
        }
        // Closes the footer div, and the next call closes the root div opened at the start.
        builder.CloseElement();
        builder.CloseElement();
    }
}
