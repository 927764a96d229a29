/*
 * Renders an icon-only button: a button element whose only visible content is a JalrevanIcon,
 * named for screen readers through Label, which also becomes the hover title. RootClass builds the
 * CSS classes from variant, size, color and the caller's Class. BuildRenderTree writes the
 * caller's attributes before its own, so on a name clash the component's type, class, disabled,
 * aria-label, title and onclick win. OnParametersSet rejects a blank Label before rendering.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace JALREVAN.UI;

public class JalrevanIconButton : ComponentBase
{
    /// <summary>
    /// Colors this button accepts, handed to JalrevanColorCss.Class with the component name;
    /// JalrevanLink keeps a shorter list without Inverse.
    /// </summary>
    private static readonly JalrevanColor[] Cores =
    {
        JalrevanColor.Accent,
        JalrevanColor.Neutral,
        JalrevanColor.Success,
        JalrevanColor.Danger,
        JalrevanColor.Inverse,
    };

    /// <summary>
    /// Any Size other than Small or Large falls back to the medium modifier. Color goes to
    /// JalrevanColorCss.Class together with the component name and the allowed Cores list.
    /// </summary>
    private string RootClass =>
        Css.Join(
            "jalrevan-icon-button",
            "jalrevan-icon-button--" + JalrevanButtonCss.Variant(Variant),
            Size switch
            {
                JalrevanSize.Small => "jalrevan-icon-button--small",
                JalrevanSize.Large => "jalrevan-icon-button--large",
                _ => "jalrevan-icon-button--medium",
            },
            JalrevanColorCss.Class(Color, nameof(JalrevanIconButton), Cores),
            Class
        );

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "button");
        // The caller's attributes are splatted first because Blazor keeps the last attribute of a
        // given name, so the explicit attributes below override any entry of the same name here.
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "type", JalrevanButtonCss.Type(Type));
        builder.AddAttribute(3, "class", RootClass);
        // Blazor leaves a bool attribute out when it is false, so the button carries disabled only
        // when Disabled is true.
        builder.AddAttribute(4, "disabled", Disabled);
        builder.AddAttribute(5, "aria-label", Label);
        builder.AddAttribute(6, "title", Label);
        builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick));
        builder.OpenComponent<JalrevanIcon>(9);
        builder.AddComponentParameter(10, nameof(JalrevanIcon.Name), Icon);
        builder.AddComponentParameter(11, nameof(JalrevanIcon.Size), 20);
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// O texto do botao. Um icone sem texto nao se le: sem isto o botao e
    /// anunciado como "botao" e nada mais. Por isso e obrigatorio, nao
    /// opcional.
    /// </summary>
    [Parameter, EditorRequired]
    public string Label { get; set; } = "";

    [Parameter, EditorRequired]
    public JalrevanIconName Icon { get; set; }

    [Parameter]
    public JalrevanButtonVariant Variant { get; set; }

    [Parameter]
    public JalrevanColor Color { get; set; }

    [Parameter]
    public JalrevanSize Size { get; set; } = JalrevanSize.Medium;

    [Parameter]
    public JalrevanButtonType Type { get; set; }

    [Parameter]
    public bool Disabled { get; set; }

    [Parameter]
    public EventCallback<MouseEventArgs> OnClick { get; set; }

    [Parameter]
    public string? Class { get; set; }

    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    protected override void OnParametersSet()
    {
        if (string.IsNullOrWhiteSpace(Label))
        {
            // A null, empty or whitespace-only Label, such as a single space, throws here, so the
            // component fails instead of rendering a button with no accessible name.
            throw new ArgumentException(
                "JalrevanIconButton precisa de Label: sem texto visivel, "
                + "e o unico nome que o leitor de tela anuncia.",
                nameof(Label)
            );
        }
    }
}
