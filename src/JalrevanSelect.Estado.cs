using Microsoft.AspNetCore.Components;

namespace JALREVAN.UI;

public partial class JalrevanSelect<TValue>
{
    /// <summary>
    /// Indica se a lista de opções está aberta.
    /// </summary>
    private bool _aberto;

    /// <summary>
    /// Indica se o foco volta ao gatilho depois do próximo render.
    /// </summary>
    private bool _devolverFoco;

    /// <summary>
    /// O botão que abre e fecha a lista de opções.
    /// </summary>
    private ElementReference _gatilho;
}
