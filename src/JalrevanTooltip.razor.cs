/*
 * Wraps a trigger and a text bubble that are linked by a per-instance id, and listens for pointer,
 * focus and keyboard events on the wrapper span. The default trigger is an icon button; a custom
 * ChildContent receives the id so it can reference the bubble itself. After the first render a
 * JavaScript module is imported, and on pointer entry or focus its posicionar function receives
 * the wrapper and bubble references. Escape sets a dismissed flag that adds a CSS modifier, and
 * the pointer or focus leaving clears it. DisposeAsync releases the module.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace JALREVAN.UI;

public class JalrevanTooltip : ComponentBase, IAsyncDisposable
{
    /// <summary>
    /// Set only by Escape and cleared by Reabrir. RootClass reads it to add the dismissed modifier.
    /// </summary>
    private bool _dispensado;
    private ElementReference _raiz;
    private ElementReference _balao;
    /// <summary>
    /// Stays null until the first-render import succeeds. Posicionar and DisposeAsync both check it
    /// before use.
    /// </summary>
    private IJSObjectReference? _modulo;
    /// <summary>
    /// Created once per instance, so it stays the same across renders. The N format gives 32 hex
    /// digits with no hyphens after the jalrevan-tooltip- prefix.
    /// </summary>
    private readonly string _id = $"jalrevan-tooltip-{Guid.NewGuid():N}";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "span");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", RootClass);
        builder.AddAttribute(3, "data-jalrevan-lado", LadoAttr);
        // Each handler is created with this component as receiver, so every event re-renders it
        // and any change to _dispensado shows up in RootClass.
        builder.AddAttribute(4, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, AoTeclar));
        builder.AddAttribute(5, "onmouseenter", EventCallback.Factory.Create<MouseEventArgs>(this, AoAbrirComPonteiro));
        builder.AddAttribute(6, "onmouseleave", EventCallback.Factory.Create<MouseEventArgs>(this, Reabrir));
        builder.AddAttribute(7, "onfocusin", EventCallback.Factory.Create<FocusEventArgs>(this, Posicionar));
        builder.AddAttribute(8, "onfocusout", EventCallback.Factory.Create<FocusEventArgs>(this, Reabrir));
        builder.AddElementReferenceCapture(10, valor => _raiz = valor);

        if (ChildContent is null)
        {
            builder.OpenElement(11, "button");
            builder.AddAttribute(12, "type", "button");
            builder.AddAttribute(13, "class", "jalrevan-tooltip__trigger");
            builder.AddAttribute(14, "aria-label", TriggerLabel);
            builder.AddAttribute(15, "aria-describedby", _id);
            builder.OpenComponent<JalrevanIcon>(17);
            builder.AddComponentParameter(18, nameof(JalrevanIcon.Name),
                Trigger == JalrevanTooltipTrigger.Question ? JalrevanIconName.QuestionCircle : JalrevanIconName.InfoCircle);
            builder.AddComponentParameter(19, nameof(JalrevanIcon.Style), JalrevanIconStyle.BoldDuotone);
            builder.AddComponentParameter(20, nameof(JalrevanIcon.Size), 14);
            builder.CloseComponent();
            builder.CloseElement();
        }
        else
        {
            // The caller's trigger receives _id so it can point aria-describedby at the bubble,
            // just as the default button does.
            builder.AddContent(21, ChildContent(_id));
        }

        builder.OpenElement(22, "span");
        builder.AddAttribute(23, "class", "jalrevan-tooltip__bubble");
        builder.AddAttribute(24, "role", "tooltip");
        builder.AddAttribute(25, "id", _id);
        builder.AddElementReferenceCapture(27, valor => _balao = valor);
        builder.AddContent(28, Text);
        builder.CloseElement();

        builder.CloseElement();
    }

    private async Task Posicionar()
    {
        // If the import has not finished yet, or has failed, positioning is skipped without any
        // error.
        if (_modulo is null) return;

        try
        {
            // A script error, a dropped connection or a cancelled call is swallowed here, so a
            // failed positioning does not surface as an error from the event handler.
            await _modulo.InvokeVoidAsync("posicionar", _raiz, _balao);
        }
        catch (JSException) { }
        catch (JSDisconnectedException) { }
        catch (TaskCanceledException) { }
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // JS interop is not available before the first render. A single import is enough because
        // _modulo is kept for the component's whole lifetime.
        if (!firstRender) return;

        try
        {
            _modulo = await JS.InvokeAsync<IJSObjectReference>(
                "import", "./_content/JALREVAN.UI/jalrevan-posicionar.js"
            );
        }
        catch (JSException) { }
        catch (JSDisconnectedException) { }
        catch (TaskCanceledException) { }
    }

    public async ValueTask DisposeAsync()
    {
        // Only a lost connection is tolerated here; any other failure during disposal propagates
        // to the caller.
        if (_modulo is null) return;

        try
        {
            await _modulo.DisposeAsync();
        }
        catch (JSDisconnectedException) { }
    }

    [Inject] private IJSRuntime JS { get; set; } = default!;

    private string RootClass => Css.Join(
        "jalrevan-tooltip",
        Placement switch
        {
            JalrevanPlacement.Bottom => "jalrevan-tooltip--bottom",
            JalrevanPlacement.Left => "jalrevan-tooltip--left",
            JalrevanPlacement.Right => "jalrevan-tooltip--right",
            _ => "jalrevan-tooltip--top",
        },
        _dispensado ? "jalrevan-tooltip--dismissed" : null,
        Class
    );

    /// <summary>
    /// Matches the placement modifier in RootClass, including the top fallback for any value that
    /// is not listed.
    /// </summary>
    private string LadoAttr => Placement switch
    {
        JalrevanPlacement.Bottom => "bottom",
        JalrevanPlacement.Left => "left",
        JalrevanPlacement.Right => "right",
        _ => "top",
    };

    private void AoTeclar(KeyboardEventArgs e)
    {
        // Only the Escape key dismisses the bubble; any other key leaves the state unchanged.
        if (e.Key == "Escape")
        {
            _dispensado = true;
        }
    }

    /// <summary>
    /// Sai do Escape e volta sozinho: o estado some com o foco ou com o
    /// ponteiro.
    /// </summary>
    private void Reabrir() => _dispensado = false;

    private async Task AoAbrirComPonteiro()
    {
        // Pointer entry first undoes an earlier Escape, then asks the script to position the
        // bubble.
        Reabrir();
        await Posicionar();
    }

    /// <summary>
    /// O texto do balão. Obrigatório: um tooltip sem texto não informa nada.
    /// </summary>
    [Parameter, EditorRequired]
    public string Text { get; set; } = "";

    /// <summary>
    /// Onde o balão nasce em relação ao gatilho.
    /// </summary>
    [Parameter]
    public JalrevanPlacement Placement { get; set; }

    /// <summary>
    /// O ícone do gatilho padrão: informação ou pergunta.
    /// </summary>
    [Parameter]
    public JalrevanTooltipTrigger Trigger { get; set; }

    /// <summary>
    /// O gatilho próprio, no lugar do ⓘ.
    ///
    /// Recebe o <c>id</c> do balão, para apontá-lo em
    /// <c>aria-describedby</c>. Use um gatilho focável.
    /// </summary>
    [Parameter]
    public RenderFragment<string>? ChildContent { get; set; }

    /// <summary>
    /// O rótulo acessível do gatilho padrão, para substituir.
    /// </summary>
    [Parameter]
    public string TriggerLabel { get; set; } = "Mais informacoes";

    [Parameter]
    public string? Class { get; set; }

    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    /// <summary>
    /// A blank Text throws before rendering, so an empty bubble is rejected instead of shown.
    /// </summary>
    protected override void OnParametersSet()
    {
        if (string.IsNullOrWhiteSpace(Text))
        {
            throw new ArgumentException("JalrevanTooltip precisa de Text.", nameof(Text));
        }
    }
}
