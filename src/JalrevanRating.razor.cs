using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

public class JalrevanRating : ComponentBase
{
    private string RootClass => Css.Join(
        "jalrevan-rating",
        Display == JalrevanRatingDisplay.Stars ? "jalrevan-rating--estrelas" : "jalrevan-rating--compacta",
        Class
    );

    /// <summary>A nota, em estrelas cheias. Arredonda porque nao existe meia
    /// estrela neste kit.</summary>
    private int Cheias => (int)Math.Round(Limitado, MidpointRounding.AwayFromZero);

    /// <summary>
    /// NaN is checked first because Math.Clamp passes NaN through unchanged. Example: Value 7 with
    /// Max 5 gives 5, and -1 gives 0.
    /// </summary>
    private double Limitado => double.IsNaN(Value) ? 0 : Math.Clamp(Value, 0, Max);

    /// <summary>
    /// Written from the clamped value in the current culture, so 4.6 becomes "4,6" where the
    /// decimal separator is a comma, and 9 with Max 5 is announced as 5.
    /// </summary>
    private string ValorEscrito => Limitado.ToString("0.0", System.Globalization.CultureInfo.CurrentCulture);

    /// <summary>
    /// A blank or whitespace AriaLabel counts as omitted and falls back to the generated text, e.g.
    /// "4,6 de 5".
    /// </summary>
    private string NomeAcessivel => !string.IsNullOrWhiteSpace(AriaLabel)
        ? AriaLabel!
        : $"{ValorEscrito} de {Max}";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "span");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", RootClass);
        builder.AddAttribute(3, "role", "img");
        builder.AddAttribute(4, "aria-label", NomeAcessivel);

        // Compact mode always shows a single full star whatever the value; only the number changes.
        if (Display == JalrevanRatingDisplay.Compact)
        {
            // Uma estrela seguida do numero.
            builder.OpenElement(6, "span");
            builder.AddAttribute(7, "class", "jalrevan-rating__estrela jalrevan-rating__estrela--cheia");
            builder.OpenComponent(9, typeof(JalrevanIcon));
            builder.AddComponentParameter(10, nameof(JalrevanIcon.Name), JalrevanIconName.Star);
            builder.AddComponentParameter(11, nameof(JalrevanIcon.Style), JalrevanIconStyle.BoldDuotone);
            builder.AddComponentParameter(12, nameof(JalrevanIcon.Size), Size);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(13, "\n        ");
            builder.OpenElement(14, "span");
            builder.AddAttribute(15, "class", "jalrevan-rating__valor");
            builder.AddContent(17, ValorEscrito);
            builder.CloseElement();
        }
        else
        {
            // Uma estrela por ponto, cheia ate a nota arredondada.
            for (var n = 1; n <= Max; n++)
            {
                var cheia = n <= Cheias;
                builder.OpenElement(18, "span");
                builder.AddAttribute(19, "class",
                    cheia ? "jalrevan-rating__estrela jalrevan-rating__estrela--cheia"
                          : "jalrevan-rating__estrela jalrevan-rating__estrela--vazia");
                builder.OpenComponent(21, typeof(JalrevanIcon));
                builder.AddComponentParameter(22, nameof(JalrevanIcon.Name), JalrevanIconName.Star);
                builder.AddComponentParameter(23, nameof(JalrevanIcon.Style),
                    cheia ? JalrevanIconStyle.Bold : JalrevanIconStyle.Linear);
                builder.AddComponentParameter(24, nameof(JalrevanIcon.Size), Size);
                builder.CloseComponent();
                builder.CloseElement();
            }
        }

        builder.CloseElement();
    }

    /// <summary>
    /// A nota de 0 a <see cref="Max"/>. Obrigatoria: uma estrela sem registro
    /// nao e uma estrela vazia, e uma falta que nao pode se esconder num valor
    /// padrao. <c>NaN</c> e exibido como <c>0.0</c>.
    /// </summary>
    [Parameter, EditorRequired]
    public double Value { get; set; }

    /// <summary>
    /// O teto. 5 por padrao, que e a escala de nota do produto.
    ///
    /// Parametro, e nao constante no CSS: se alguem um dia fizer uma avaliacao
    /// de 0 a 10, a mudanca e neste parametro — e nao um componente novo.
    /// </summary>
    [Parameter]
    public int Max { get; set; } = 5;

    [Parameter]
    public JalrevanRatingDisplay Display { get; set; }

    /// <summary>
    /// O que o leitor de tela anuncia. Omitido, sai <c>"4,6 de 5"</c> — uma
    /// frase completa, sem depender de o leitor ter ido alem da estrela.
    ///
    /// <example>
    /// <code>&lt;JalrevanRating Value="4.6" AriaLabel="Nota 4,6 de 5 estrelas" /&gt;</code>
    /// </example>
    /// </summary>
    [Parameter]
    public string? AriaLabel { get; set; }

    /// <summary>
    /// Tamanho da estrela, em pixels.
    /// </summary>
    [Parameter]
    public int Size { get; set; } = 18;

    [Parameter]
    public string? Class { get; set; }

    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    protected override void OnParametersSet()
    {
        // Checked before render because Limitado calls Math.Clamp(Value, 0, Max), which throws for
        // a negative Max, and a zero Max would draw no stars.
        if (Max <= 0)
        {
            throw new ArgumentOutOfRangeException(
                nameof(Max), Max, "O teto da nota precisa ser maior que zero."
            );
        }

        if (Size <= 0)
        {
            throw new ArgumentOutOfRangeException(
                nameof(Size), Size, "O tamanho da estrela precisa ser maior que zero."
            );
        }
    }
}
