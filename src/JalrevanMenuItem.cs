using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace JALREVAN.UI;

/// <summary>One entry of an <see cref="JalrevanMenu"/>: a button or a link. Put it in <see cref="JalrevanMenu"/>'s content, never on its own.</summary>
public class JalrevanMenuItem : ComponentBase, IDisposable
{
    /// <summary>What the entry says.</summary>
    [Parameter, EditorRequired] public string Text { get; set; } = "";

    /// <summary>An icon at the left of the entry.</summary>
    [Parameter] public JalrevanIconName? Icon { get; set; }

    /// <summary>Marks the entry as a destructive action. Default: <see langword="false"/>.</summary>
    /// <remarks><para>Use it for an entry that deletes, removes, or leaves, so the choice reads as such before it is made.</para></remarks>
    [Parameter] public bool Danger { get; set; }

    /// <summary>Where the entry points. Set this to make it a link instead of a button.</summary>
    [Parameter] public string? Href { get; set; }

    /// <summary>Whether the entry is unavailable. Default: <see langword="false"/>.</summary>
    [Parameter] public bool Disabled { get; set; }

    /// <summary>Called when the entry is chosen. The menu closes on its own.</summary>
    [Parameter] public EventCallback OnClick { get; set; }

    /// <summary>Classes added to the entry.</summary>
    [Parameter] public string? Class { get; set; }

    /// <summary>Other attributes for the entry.</summary>
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    [CascadingParameter] private JalrevanMenu? Menu { get; set; }
    [Inject] private NavigationManager Navegacao { get; set; } = default!;

    private ElementReference _elemento;

    /// <summary>
    /// Reuses the sidebar nav-item look, with menu-specific modifiers for danger and disabled.
    /// </summary>
    private string? Classes => Css.Join("jalrevan-nav-item", "jalrevan-menu__item",
        Danger ? "jalrevan-menu__item--danger" : null,
        Disabled ? "jalrevan-menu__item--disabled" : null, Class);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (Href != null)
        {
            builder.OpenElement(0, "a");
            builder.AddMultipleAttributes(1, AdditionalAttributes);
            // A disabled entry has no address, so a click cannot navigate past Escolher's check.
            builder.AddAttribute(2, "href", Disabled ? null : Href);
            builder.AddAttribute(3, "role", "menuitem");
            // Kept out of the Tab order. Entries are reached with the menu's arrow keys, which
            // move focus with FocarAsync.
            builder.AddAttribute(4, "tabindex", "-1");
            builder.AddAttribute(5, "class", Classes);
            builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Escolher));
            builder.AddElementReferenceCapture(7, referencia => _elemento = referencia);
            builder.AddContent(8, Conteudo);
            builder.CloseElement();
            return;
        }

        builder.OpenElement(9, "button");
        builder.AddMultipleAttributes(10, AdditionalAttributes);
        builder.AddAttribute(11, "type", "button");
        builder.AddAttribute(12, "role", "menuitem");
        builder.AddAttribute(13, "tabindex", "-1");
        builder.AddAttribute(14, "class", Classes);
        // Only the button form carries disabled. Escolher and AcionarAsync check Disabled for both
        // forms.
        builder.AddAttribute(15, "disabled", Disabled);
        builder.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Escolher));
        builder.AddElementReferenceCapture(17, referencia => _elemento = referencia);
        builder.AddContent(18, Conteudo);
        builder.CloseElement();
    }

    /// <summary>
    /// Registration happens at initialization, so keyboard order is the order entries were first
    /// created. An entry shown later joins at the end.
    /// </summary>
    protected override void OnInitialized() => Menu?.Registrar(this);

    /// <summary>
    /// Only valid once the entry has rendered and its element reference was captured.
    /// </summary>
    internal ValueTask FocarAsync() => _elemento.FocusAsync();

    /// <summary>Chooses this entry from the keyboard.</summary>
    internal async Task AcionarAsync()
    {
        if (Disabled) return;
        await Escolher();
        if (Href != null) Navegacao.NavigateTo(Href);
    }

    /// <summary>Chooses this entry: runs its action, then closes the menu.</summary>
    private async Task Escolher()
    {
        if (Disabled) return;
        // The caller's action finishes before the menu closes and focus returns to the trigger.
        await OnClick.InvokeAsync();
        // Without a surrounding menu, the action still runs and nothing closes.
        Menu?.ItemEscolhido();
    }

    private RenderFragment Conteudo => builder =>
    {
        if (Icon is { } icone)
        {
            builder.OpenElement(19, "span");
            builder.AddAttribute(20, "class", "jalrevan-nav-item__media");
            builder.AddAttribute(21, "aria-hidden", "true");
            builder.OpenComponent<JalrevanIcon>(22);
            builder.AddComponentParameter(23, "Name", icone);
            builder.AddComponentParameter(24, "Style", JalrevanIconStyle.BoldDuotone);
            builder.AddComponentParameter(25, "Size", 20);
            builder.CloseComponent();
            builder.CloseElement();
        }
        builder.OpenElement(26, "span");
        builder.AddAttribute(27, "class", "jalrevan-nav-item__text");
        builder.AddContent(28, Text);
        builder.CloseElement();
    };

    /// <summary>
    /// Leaves the menu's list, so keyboard steps never target an entry that is gone.
    /// </summary>
    public void Dispose() => Menu?.Remover(this);
}
