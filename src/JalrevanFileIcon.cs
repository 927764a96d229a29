using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

/// <summary>
/// A imagem colorida de um tipo de ficheiro (PDF, imagem, pasta...). Decorativa: o nome do ficheiro aparece sempre ao
/// lado dela.
/// </summary>
public class JalrevanFileIcon : ComponentBase
{
    /// <summary>O tipo de ficheiro.</summary>
    [Parameter, EditorRequired] public JalrevanFileIconName Name { get; set; }

    /// <summary>A largura e a altura, em pixels.</summary>
    [Parameter] public int Size { get; set; } = 40;

    /// <summary>Classes extra.</summary>
    [Parameter] public string? Class { get; set; }

    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object?>? AdditionalAttributes { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "img");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", Css.Join("jalrevan-file-icon", Class));
        builder.AddAttribute(3, "src", JalrevanIconCatalog.PathOf(Name));
        builder.AddAttribute(4, "width", Size);
        builder.AddAttribute(5, "height", Size);
        builder.AddAttribute(6, "alt", "");
        builder.CloseElement();
    }
}
