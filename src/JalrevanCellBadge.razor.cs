namespace JALREVAN.UI;

/// <summary>
/// Coluna com selo numerico em destaque e legenda empilhada.
/// </summary>
public partial class JalrevanCellBadge
{
    /// <summary>
    /// Conteudo do selo: normalmente um rotulo curto, como o numero de um pedido.
    /// </summary>
    [Parameter]
    public RenderFragment? Badge { get; set; }

    /// <summary>
    /// Texto principal da celula.
    /// </summary>
    [Parameter]
    public string? Text { get; set; }

    /// <summary>
    /// Linha de apoio na cor neutra, mais apagada.
    /// </summary>
    [Parameter]
    public string? Supporting { get; set; }

    /// <summary>
    /// Quando verdadeiro, o texto principal recebe a cor de apoio e peso de destaque.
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
}
