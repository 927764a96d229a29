using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

public class JalrevanLink : ComponentBase
{
    /// <summary>
    /// No Inverse here, unlike JalrevanIconButton.
    /// </summary>
    private static readonly JalrevanColor[] Cores =
    {
        JalrevanColor.Accent,
        JalrevanColor.Neutral,
        JalrevanColor.Success,
        JalrevanColor.Danger,
    };

    private string RootClass =>
        Css.Join(
            "jalrevan-link",
            JalrevanColorCss.Class(Color, nameof(JalrevanLink), Cores),
            Disabled ? "jalrevan-link--disabled" : null,
            Class
        );

    /// <summary>
    /// Shared by both branches so an enabled and a disabled link show the same icons and content;
    /// each icon appears only when its parameter is set.
    /// </summary>
    private RenderFragment Conteudo =>
        builder =>
        {
            if (StartIcon is { } inicio)
            {
                builder.OpenComponent<JalrevanIcon>(13);
                builder.AddComponentParameter(14, nameof(JalrevanIcon.Name), inicio);
                builder.AddComponentParameter(15, nameof(JalrevanIcon.Size), 20);
                builder.CloseComponent();
            }

            builder.AddContent(16, ChildContent);

            if (EndIcon is { } fim)
            {
                builder.OpenComponent<JalrevanIcon>(17);
                builder.AddComponentParameter(18, nameof(JalrevanIcon.Name), fim);
                builder.AddComponentParameter(19, nameof(JalrevanIcon.Size), 20);
                builder.CloseComponent();
            }
        };

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Disabled swaps the element instead of styling an anchor: no href is written and no
        // tabindex is set, so the span stays out of the tab order unless one arrives through
        // AdditionalAttributes.
        if (Disabled)
        {
            builder.OpenElement(0, "span");
            builder.AddMultipleAttributes(1, AdditionalAttributes);
            builder.AddAttribute(2, "class", RootClass);
            builder.AddAttribute(3, "role", "link");
            builder.AddAttribute(4, "aria-disabled", "true");
            builder.AddContent(6, Conteudo);
            builder.CloseElement();
            // Returning here means a disabled link never gets the anchor.
            return;
        }

        // The two branches use separate sequence numbers, so toggling Disabled replaces the
        // element rather than patching it.
        builder.OpenElement(7, "a");
        builder.AddMultipleAttributes(8, AdditionalAttributes);
        builder.AddAttribute(9, "class", RootClass);
        builder.AddAttribute(10, "href", Href);
        builder.AddContent(12, Conteudo);
        builder.CloseElement();
    }

    /// <summary>
    /// O destino do link. Obrigatorio porque um link sem destino nao e um
    /// link.
    /// </summary>
    [Parameter, EditorRequired]
    public string Href { get; set; } = "";

    [Parameter]
    public JalrevanColor Color { get; set; }

    /// <summary>
    /// Icone antes do texto.
    /// </summary>
    [Parameter]
    public JalrevanIconName? StartIcon { get; set; }

    [Parameter]
    public JalrevanIconName? EndIcon { get; set; }

    /// <summary>
    /// Um link desativado <em>nao e</em> um botao desativado.
    ///
    /// Renderiza como <c>span</c> (e nao <c>button</c>), sem <c>href</c> e com
    /// <c>aria-disabled</c>: o elemento semantico muda, nao so a aparencia,
    /// para que clique, toque e teclado nao naveguem.
    /// </summary>
    [Parameter]
    public bool Disabled { get; set; }

    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    [Parameter]
    public string? Class { get; set; }

    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }
}
