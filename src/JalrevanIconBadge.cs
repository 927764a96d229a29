using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

/// <summary>
/// Ícone dentro de um quadrado de cantos redondos: destaque decorativo de um estado vazio ou de um cartão sem imagem.
/// </summary>
/// <example>
/// <code>
/// &lt;JalrevanIconBadge Icon="JalrevanIconName.Gallery" Size="JalrevanIconBadgeSize.Large" /&gt;
/// </code>
/// </example>
public class JalrevanIconBadge : ComponentBase
{
    private static readonly JalrevanColor[] Cores =
    {
        JalrevanColor.Accent,
        JalrevanColor.Neutral
    };

    /// <summary>O ícone.</summary>
    [Parameter, EditorRequired] public JalrevanIconName Icon { get; set; }

    /// <summary>O estilo: ver <see cref="JalrevanIconBadgeVariant"/>.</summary>
    [Parameter] public JalrevanIconBadgeVariant Variant { get; set; }

    /// <summary>A cor do quadrado e do ícone.</summary>
    [Parameter] public JalrevanColor Color { get; set; }

    /// <summary>O tamanho do quadrado.</summary>
    [Parameter] public JalrevanIconBadgeSize Size { get; set; } = JalrevanIconBadgeSize.Medium;

    /// <summary>Classes extra.</summary>
    [Parameter] public string? Class { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "span");
        builder.AddAttribute(1, "class", Css.Join(
            "jalrevan-icon-badge",
            "jalrevan-icon-badge--" + Variant.ToString().ToLowerInvariant(),
            "jalrevan-icon-badge--" + Size.ToString().ToLowerInvariant(),
            JalrevanColorCss.Class(Color, nameof(JalrevanIconBadge), Cores),
            Class));
        builder.AddAttribute(2, "aria-hidden", "true");
        builder.OpenComponent<JalrevanIcon>(3);
        builder.AddComponentParameter(4, "Name", Icon);
        builder.AddComponentParameter(5, "Style", JalrevanIconStyle.BoldDuotone);
        builder.AddComponentParameter(6, "Size", Size switch
        {
            JalrevanIconBadgeSize.Small => 16,
            JalrevanIconBadgeSize.Large => 28,
            JalrevanIconBadgeSize.XLarge => 36,
            _ => 20
        });
        builder.CloseComponent();
        builder.CloseElement();
    }
}
