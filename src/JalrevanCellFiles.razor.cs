namespace JALREVAN.UI;

/// <summary>
/// Coluna com icone do tipo do arquivo e nome, mais detalhe e tamanho em linha de apoio.
/// </summary>
public partial class JalrevanCellFiles
{
    /// <summary>
    /// Nome do arquivo com a extensao.
    /// </summary>
    [Parameter, EditorRequired]
    public string Name { get; set; } = string.Empty;

    /// <summary>
    /// Tipo do arquivo, que escolhe o icone.
    /// </summary>
    [Parameter]
    public JalrevanFileIconName Type { get; set; }

    /// <summary>
    /// Detalhe e tamanho do arquivo, em uma unica linha separados por ponto.
    /// </summary>
    [Parameter]
    public string? Supporting { get; set; }

    /// <summary>
    /// Quando verdadeiro, o nome do arquivo recebe a cor de apoio e peso de destaque.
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
