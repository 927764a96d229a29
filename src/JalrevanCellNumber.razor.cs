namespace JALREVAN.UI;

/// <summary>
/// Coluna numerica, com tendencia opcional ao lado do numero.
/// </summary>
public partial class JalrevanCellNumber
{
    /// <summary>
    /// Conteudo numerico, ja formatado como texto.
    /// </summary>
    [Parameter]
    public string? Text { get; set; }

    /// <summary>
    /// Tendencia do numero: Up ou Down exibem o icone de seta.
    /// </summary>
    [Parameter]
    public JalrevanTrend Trend { get; set; }

    /// <summary>
    /// Rotulo opcional ao lado da seta da tendencia, como o percentual de variacao.
    /// Sem rotulo, o icone ganha texto alternativo oculto para leitores de tela.
    /// </summary>
    [Parameter]
    public string? TrendLabel { get; set; }

    /// <summary>
    /// Quando verdadeiro, o numero recebe a cor de apoio e peso de destaque.
    /// </summary>
    [Parameter]
    public bool Highlight { get; set; }

    /// <summary>
    /// Alinhamento do conteudo dentro da celula.
    /// </summary>
    [Parameter]
    public JalrevanAlign Align { get; set; }

    /// <summary>
    /// Classe CSS adicional para a celula.
    /// </summary>
    [Parameter]
    public string? Class { get; set; }

    /// <summary>
    /// Atributos adicionais repassados para a celula.
    /// </summary>
    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    /// <summary>
    /// Any value other than Up, including None, maps to the danger colour. The markup only reads
    /// this when Trend is not None, so in practice Down is the only other case.
    /// </summary>
    private string TrendCss => Trend == JalrevanTrend.Up ? "jalrevan-c-success" : "jalrevan-c-danger";
}
