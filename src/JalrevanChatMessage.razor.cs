using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

/// <summary>
/// Balão de texto do bate-papo — `.jalrevan-chat-bubble--texto`. O conteúdo vem pelo
/// fragmento; o lado escolhe a classe de lado da bolha.
/// </summary>
public class JalrevanChatMessage : ComponentBase
{
	/// <summary>Lado do balão: escolhe a classe de lado da bolha.</summary>
	[Parameter]
	public JalrevanChatSide Side { get; set; }

	/// <summary>O texto do balão.</summary>
	[Parameter]
	public RenderFragment? ChildContent { get; set; }

	/// <summary>
	/// Appended after the three bubble classes.
	/// </summary>
	[Parameter]
	public string? Class { get; set; }

	[Parameter(CaptureUnmatchedValues = true)]
	public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

	/// <summary>
	/// Any value other than Right falls on the left.
	/// </summary>
	private string LadoCss => Side == JalrevanChatSide.Right ? "jalrevan-chat-bubble--direita" : "jalrevan-chat-bubble--esquerda";

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		// The class attribute added after this overrides a captured "class".
		builder.AddMultipleAttributes(1, AdditionalAttributes);
		builder.AddAttribute(2, "class", Css.Join(new string?[] { "jalrevan-chat-bubble", LadoCss, "jalrevan-chat-bubble--texto", Class }));
		builder.AddContent(3, ChildContent);
		builder.CloseElement();
	}
}
