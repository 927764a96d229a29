namespace JALREVAN.UI;

/// <summary>
/// Coluna com uma barra de progresso horizontal e o percentual ao lado.
/// </summary>
public partial class JalrevanCellProgress
{
    /// <summary>
    /// Valor do progresso em porcentagem, entre 0 e 100.
    /// </summary>
    [Parameter, EditorRequired]
    public double Value { get; set; }

    /// <summary>
    /// Texto descritivo da barra: normalmente a parcela, como "2.181 de 3.200".
    /// </summary>
    [Parameter, EditorRequired]
    public string Label { get; set; } = string.Empty;

    /// <summary>
    /// Cor da barra preenchida.
    /// </summary>
    [Parameter]
    public JalrevanColor Color { get; set; }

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
}
