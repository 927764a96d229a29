using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace JALREVAN.UI;

/// <summary>
/// Balão de voz do bate-papo — `.jalrevan-chat-bubble--voz`: botão de tocar/pausar,
/// onda fixa de 22 barras (as já tocadas marcadas pelo <see cref="Progress" />) e,
/// quando houver, a duração. A onda leva <c>role="img"</c> e um <c>aria-label</c>
/// com o progresso; o botão fala <see cref="PlayLabel" /> ou <see cref="PauseLabel" />.
/// </summary>
public class JalrevanChatVoice : ComponentBase
{
	/// <summary>Alturas das barras, em pixels — fixas (determinísticas).</summary>
	private static readonly int[] Barras =
	[
		8, 22, 32, 16, 10, 6, 20, 30, 12, 6, 28,
		32, 20, 6, 12, 24, 32, 22, 10, 18, 4, 14
	];

	/// <summary>Lado do balão: escolhe a classe de lado da bolha e a cor do botão.</summary>
	[Parameter]
	public JalrevanChatSide Side { get; set; }

	/// <summary>Progresso 0..1 do que já tocou — pinta as barras e compõe o <c>aria-label</c> da onda. Padrão <c>0</c>: tudo ainda por ouvir.</summary>
	[Parameter]
	public double Progress { get; set; }

	/// <summary>Está tocando? Troca o ícone (<c>JalrevanIconName.Pause</c> contra <c>Play</c>) e o rótulo falado. Padrão <c>false</c>: parado.</summary>
	[Parameter]
	public bool Playing { get; set; }

	/// <summary>Quanto o áudio dura ("0:27") — ausente, a duração não aparece e o rótulo da onda fica sem ela.</summary>
	[Parameter]
	public string? Duration { get; set; }

	/// <summary>Rótulo do botão quando NÃO toca (ação de tocar). Padrão <c>Ouvir o áudio</c>.</summary>
	[Parameter]
	public string PlayLabel { get; set; } = "Ouvir o áudio";

	/// <summary>Rótulo do botão QUANDO toca (ação de pausar). Padrão <c>Pausar o áudio</c>.</summary>
	[Parameter]
	public string PauseLabel { get; set; } = "Pausar o áudio";

	/// <summary>Alternar tocar/pausar — chamado no toque do botão. Sem reprodutor de áudio aqui: o gesto chega.</summary>
	[Parameter]
	public EventCallback OnToggle { get; set; }

	/// <summary>
	/// Appended after the bubble and voice classes.
	/// </summary>
	[Parameter]
	public string? Class { get; set; }

	[Parameter(CaptureUnmatchedValues = true)]
	public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

	private string LadoCss => Side == JalrevanChatSide.Right ? "jalrevan-chat-bubble--direita" : "jalrevan-chat-bubble--esquerda";

	/// <summary>
	/// Played bars round to the nearest bar. For example, 0.38 × 22 = 8.36 gives 8 bars, and values
	/// outside 0..1 are clamped first. Midpoints round to even, so 0.25 × 22 = 5.5 gives 6.
	/// </summary>
	private int Tocadas => (int)Math.Round(Math.Clamp(Progress, 0d, 1d) * Barras.Length);

	/// <summary>Rótulo da onda: com a duração ("Mensagem de áudio de 0:27, 38% ouvido") e sem ("Mensagem de áudio, 38% ouvido") — progresso arredondado para inteiro.</summary>
	private string NomeDaOnda
	{
		get
		{
			// Clamped the same way as the bars, so 1.5 shows "100%". For example, 0.384 gives
			// 38.4, which shows as "38%".
			var percentual = $"{Math.Round(Math.Clamp(Progress, 0d, 1d) * 100)}%";
			return string.IsNullOrWhiteSpace(Duration) ? $"Mensagem de áudio, {percentual} ouvido" : $"Mensagem de áudio de {Duration}, {percentual} ouvido";
		}
	}

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddMultipleAttributes(1, AdditionalAttributes);
		builder.AddAttribute(2, "class", Css.Join(new string?[] { "jalrevan-chat-bubble", LadoCss, "jalrevan-chat-bubble--voz", Class }));

		builder.OpenComponent<JalrevanIconButton>(3);
		builder.AddComponentParameter(4, "Icon", Playing ? JalrevanIconName.Pause : JalrevanIconName.Play);
		builder.AddComponentParameter(5, "Label", Playing ? PauseLabel : PlayLabel);
		builder.AddComponentParameter(6, "Variant", JalrevanButtonVariant.Soft);
		builder.AddComponentParameter(7, "Size", JalrevanSize.Medium);
		// The right-side bubble gets a neutral button and the left-side bubble a primary one,
		// presumably to contrast with each bubble's own colour.
		builder.AddComponentParameter(8, "Color", Side == JalrevanChatSide.Right ? JalrevanColor.Neutral : JalrevanColor.Accent);
		// OnToggle is only forwarded. Playing and Progress change only when the caller sets them
		// again.
		builder.AddComponentParameter(9, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnToggle));
		builder.AddComponentParameter(10, "Class", "jalrevan-chat-voz__botao");
		builder.CloseComponent();

		builder.OpenElement(12, "span");
		builder.AddAttribute(13, "class", "jalrevan-chat-voz__onda");
		builder.AddAttribute(14, "role", "img");
		builder.AddAttribute(15, "aria-label", NomeDaOnda);
		// The sequence numbers 16–18 repeat on every pass, which Blazor allows inside loops. The
		// bars are unkeyed and are matched by position, which is stable because the bar count is
		// fixed.
		for (var indice = 0; indice < Barras.Length; indice++)
		{
			builder.OpenElement(16, "span");
			builder.AddAttribute(17, "class", indice < Tocadas ? "jalrevan-chat-voz__barra jalrevan-chat-voz__barra--tocada" : "jalrevan-chat-voz__barra");
			// The height travels as a CSS custom property, so the stylesheet decides how it is
			// applied.
			builder.AddAttribute(18, "style", $"--jalrevan-chat-barra:{Barras[indice]}px");
			builder.CloseElement();
		}
		builder.CloseElement();

		if (!string.IsNullOrWhiteSpace(Duration))
		{
			builder.OpenElement(19, "span");
			builder.AddAttribute(20, "class", "jalrevan-chat-voz__duracao");
			builder.AddContent(21, Duration);
			builder.CloseElement();
		}

		builder.CloseElement();
	}
}
