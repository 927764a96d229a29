using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

/// <summary>
/// Anexo de arquivo dentro do bate-papo — `.jalrevan-chat-bubble--arquivo`: o ícone do
/// tipo de arquivo, o nome e, quando houver, o tamanho.
/// </summary>
public class JalrevanChatFile : ComponentBase
{
	/// <summary>Nome do arquivo.</summary>
	[Parameter, EditorRequired]
	public string Name { get; set; } = default!;

	/// <summary>Tamanho já formatado ("2,3 MB").</summary>
	[Parameter]
	public string? Size { get; set; }

	/// <summary>Tipo do ícone de arquivo.</summary>
	[Parameter]
	public JalrevanFileIconName Type { get; set; }

	/// <summary>Lado da conversa: escolhe a classe de lado da bolha.</summary>
	[Parameter]
	public JalrevanChatSide Side { get; set; }

	/// <summary>
	/// Appended after the fixed bubble classes, so it extends them rather than replacing them.
	/// </summary>
	[Parameter]
	public string? Class { get; set; }

	[Parameter(CaptureUnmatchedValues = true)]
	public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

	/// <summary>
	/// Every value other than Right, including the default, falls on the left side.
	/// </summary>
	private string LadoCss => Side == JalrevanChatSide.Right ? "jalrevan-chat-bubble--direita" : "jalrevan-chat-bubble--esquerda";

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		// Captured attributes go first, so a captured "class" is replaced by the composed class
		// that follows.
		builder.AddMultipleAttributes(1, AdditionalAttributes);
		builder.AddAttribute(2, "class", Css.Join(new string?[] { "jalrevan-chat-bubble", LadoCss, "jalrevan-chat-bubble--arquivo", Class }));

		builder.OpenComponent<JalrevanFileIcon>(3);
		builder.AddComponentParameter(4, "Name", Type);
		// The icon size is a fixed 40. The bubble never scales it.
		builder.AddComponentParameter(5, "Size", 40);
		builder.CloseComponent();

		builder.OpenElement(7, "span");
		builder.AddAttribute(8, "class", "jalrevan-chat-arquivo__texto");
		builder.OpenElement(9, "span");
		builder.AddAttribute(10, "class", "jalrevan-chat-arquivo__nome");
		builder.AddContent(11, Name);
		builder.CloseElement();
		// A null, empty or whitespace-only size leaves out the size span entirely, with no empty
		// placeholder.
		if (!string.IsNullOrWhiteSpace(Size))
		{
			builder.OpenElement(12, "span");
			builder.AddAttribute(13, "class", "jalrevan-chat-arquivo__tamanho");
			builder.AddContent(14, Size);
			builder.CloseElement();
		}
		builder.CloseElement();

		builder.CloseElement();
	}
}
