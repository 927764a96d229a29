using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

/// <summary>
/// Agrupa as mensagens de um autor no bate-papo — `.jalrevan-chat-group`: o avatar do
/// autor ao lado dos balões e, quando houver, o horário logo abaixo.
/// </summary>
public class JalrevanChatGroup : ComponentBase
{
	/// <summary>Quem falou — nome passado ao avatar.</summary>
	[Parameter, EditorRequired]
	public string Author { get; set; } = default!;

	/// <summary>Foto do autor; vazio = iniciais do nome no próprio avatar.</summary>
	[Parameter]
	public string? AvatarUrl { get; set; }

	/// <summary>Horário do último balão, já formatado pelo chamador.</summary>
	[Parameter]
	public string? TimeLabel { get; set; }

	/// <summary>Lado do avatar e dos balões.</summary>
	[Parameter]
	public JalrevanChatSide Side { get; set; }

	/// <summary>O conteúdo: um ou mais balões (<c>&lt;JalrevanChatMessage&gt;</c>, <c>&lt;JalrevanChatVoice&gt;</c>…).</summary>
	[Parameter]
	public RenderFragment? ChildContent { get; set; }

	/// <summary>
	/// Appended after the group and side classes.
	/// </summary>
	[Parameter]
	public string? Class { get; set; }

	[Parameter(CaptureUnmatchedValues = true)]
	public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

	/// <summary>
	/// Any value other than Right puts the avatar and bubbles on the left. Which way round they
	/// appear is decided only by these classes.
	/// </summary>
	private string LadoCss => Side == JalrevanChatSide.Right ? "jalrevan-chat-group--direita" : "jalrevan-chat-group--esquerda";

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		// Spread before the class attribute, so the composed class wins over a captured "class".
		builder.AddMultipleAttributes(1, AdditionalAttributes);
		builder.AddAttribute(2, "class", Css.Join(new string?[] { "jalrevan-chat-group", LadoCss, Class }));

		builder.OpenElement(3, "div");
		builder.AddAttribute(4, "class", "jalrevan-chat-group__linha");
		builder.OpenComponent<JalrevanAvatar>(5);
		builder.AddComponentParameter(6, "Src", AvatarUrl);
		builder.AddComponentParameter(7, "Name", Author);
		builder.AddComponentParameter(8, "Size", JalrevanSize.Medium);
		builder.AddComponentParameter(9, "Class", "jalrevan-chat-group__avatar");
		builder.CloseComponent();
		builder.OpenElement(11, "div");
		builder.AddAttribute(12, "class", "jalrevan-chat-group__baloes");
		// A null ChildContent renders nothing, leaving the bubble container empty.
		builder.AddContent(13, ChildContent);
		builder.CloseElement();
		builder.CloseElement();

		// The time is skipped when blank. It sits below the avatar-and-bubbles row, not inside it.
		if (!string.IsNullOrWhiteSpace(TimeLabel))
		{
			builder.OpenElement(14, "p");
			builder.AddAttribute(15, "class", "jalrevan-chat-group__horario");
			builder.AddContent(16, TimeLabel);
			builder.CloseElement();
		}

		builder.CloseElement();
	}
}
