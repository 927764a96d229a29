namespace JALREVAN.UI;

/// <summary>
/// Coluna com um JalrevanLabel como selo de status.
/// </summary>
public partial class JalrevanCellLabelBadge
{
    /// <summary>
    /// Rotulo curto do status, usado quando <see cref="ChildContent"/> nao e informado.
    /// </summary>
    [Parameter]
    public string? Text { get; set; }

    /// <summary>
    /// Conteudo do selo. Quando informado, substitui o <see cref="Text"/>.
    /// </summary>
    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    /// <summary>
    /// Cor do selo, passada ao JalrevanLabel interno.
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
