using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace JALREVAN.UI;

/// <summary>
/// Contato da lista lateral do bate-papo. Leva o avatar (com a presença marcada
/// quando online) e, ao lado, uma bolinha de mensagens não lidas OU o horário da
/// última conversa, nunca os dois ao mesmo tempo.
/// É um <c>&lt;button&gt;</c>; <see cref="Selected" /> troca a classe e
/// põe <c>aria-current</c> no contato aberto.
/// </summary>
public class JalrevanChatContact : ComponentBase
{
	/// <summary>
	/// The name is shown as text, and JalrevanAvatar also receives it for the fallback when there
	/// is no photo.
	/// </summary>
	[Parameter, EditorRequired]
	public string Name { get; set; } = default!;

	/// <summary>Sem foto, o avatar cai nas iniciais do <see cref="Name"/>.</summary>
	[Parameter]
	public string? AvatarUrl { get; set; }

	/// <summary>Uma linha do que chegou por último.</summary>
	[Parameter]
	public string? Preview { get; set; }

	/// <summary>Horário do último contato, já formatado pelo chamador.</summary>
	[Parameter]
	public string? TimeLabel { get; set; }

	/// <summary>Mensagens não lidas: <c>0</c> não mostra bolinha nenhuma (e preserva o horário).</summary>
	[Parameter]
	public int Unread { get; set; }

	/// <summary>
	/// When true, the avatar gets a presence dot plus hidden "(online)" text, so screen readers
	/// hear the status that the dot only shows visually.
	/// </summary>
	[Parameter]
	public bool Online { get; set; }

	/// <summary>
	/// Besides the modifier class, this puts aria-current="true" on the button. When false, the
	/// value is null and Blazor leaves the attribute out entirely.
	/// </summary>
	[Parameter]
	public bool Selected { get; set; }

	/// <summary>Abrir o contato (trocar a conversa à vista).</summary>
	[Parameter]
	public EventCallback OnClick { get; set; }

	/// <summary>
	/// Extra classes are appended after the component's own classes and never replace them.
	/// </summary>
	[Parameter]
	public string? Class { get; set; }

	/// <summary>
	/// Any attribute not declared as a parameter lands here and is spread onto the &lt;button&gt;.
	/// </summary>
	[Parameter(CaptureUnmatchedValues = true)]
	public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// Sequence numbers must stay literal constants. Gaps are allowed, but reusing or computing
		// them breaks Blazor's diffing.
		builder.OpenElement(0, "button");
		// This is set before the splat, so a caller's own "type" attribute replaces it. A default
		// button would submit any enclosing form.
		builder.AddAttribute(1, "type", "button");
		builder.AddMultipleAttributes(2, AdditionalAttributes);
		// This is added after the splat, so a captured "class" attribute is overridden. Callers
		// must pass extra classes through Class instead.
		builder.AddAttribute(3, "class", Css.Join(new string?[] { "jalrevan-chat-contact", Selected ? "jalrevan-chat-contact--selecionado" : null, Class }));
		builder.AddAttribute(4, "aria-current", Selected ? "true" : null);
		// The lambda drops the MouseEventArgs, because OnClick takes no argument.
		builder.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnClick.InvokeAsync()));

		builder.OpenElement(6, "span");
		builder.AddAttribute(7, "class", "jalrevan-chat-contact__miolo");

		builder.OpenElement(8, "span");
		builder.AddAttribute(9, "class", "jalrevan-chat-contact__avatar");
		builder.OpenComponent<JalrevanAvatar>(10);
		builder.AddComponentParameter(11, "Src", AvatarUrl);
		builder.AddComponentParameter(12, "Name", Name);
		builder.AddComponentParameter(13, "Size", JalrevanSize.Medium);
		builder.CloseComponent();
		if (Online)
		{
			builder.AddMarkupContent(14, "<span class=\"jalrevan-chat-contact__online\" aria-hidden=\"true\"></span>");
			builder.AddMarkupContent(15, "<span class=\"jalrevan-visually-hidden\">(online)</span>");
		}
		builder.CloseElement();

		builder.OpenElement(17, "span");
		builder.AddAttribute(18, "class", "jalrevan-chat-contact__texto");
		builder.OpenElement(19, "span");
		builder.AddAttribute(20, "class", "jalrevan-chat-contact__nome");
		builder.AddContent(21, Name);
		builder.CloseElement();
		if (!string.IsNullOrWhiteSpace(Preview))
		{
			builder.OpenElement(22, "span");
			builder.AddAttribute(23, "class", "jalrevan-chat-contact__previa");
			builder.AddContent(24, Preview);
			builder.CloseElement();
		}
		builder.CloseElement();

		// Any count of zero or below shows the time instead. The badge and the time never appear
		// together.
		if (Unread > 0)
		{
			builder.OpenComponent<JalrevanBadge>(25);
			builder.AddComponentParameter(26, "Count", Unread);
			builder.AddComponentParameter(27, "Color", JalrevanColor.Danger);
			builder.AddComponentParameter(28, "Class", "jalrevan-chat-contact__badge");
			// The badge number is hidden from screen readers. The hidden span below speaks it with
			// singular/plural Portuguese wording, for example 3 gives "3 mensagens não lidas".
			builder.AddComponentParameter(29, "aria-hidden", "true");
			builder.CloseComponent();
			builder.OpenElement(31, "span");
			builder.AddAttribute(32, "class", "jalrevan-visually-hidden");
			builder.AddContent(33, Unread == 1 ? "1 mensagem não lida" : $"{Unread} mensagens não lidas");
			builder.CloseElement();
		}
		else if (!string.IsNullOrWhiteSpace(TimeLabel))
		{
			builder.OpenElement(34, "span");
			builder.AddAttribute(35, "class", "jalrevan-chat-contact__horario");
			builder.AddContent(36, TimeLabel);
			builder.CloseElement();
		}

		builder.CloseElement();
		builder.CloseElement();
	}
}
