namespace JALREVAN.UI;

// A outra parte do JalrevanModal: abrir com o foco na caixa e fechar devolvendo-o.
public partial class JalrevanModal
{
    /// <summary>
    /// Open turning from false to true asks the box to take focus after the render, so Escape and
    /// the focus trap work from the start.
    /// </summary>
    protected override void OnParametersSet()
    {
        if (Open && !_estavaAberto)
        {
            _focarCaixa = true;
        }

        _estavaAberto = Open;
    }

    /// <summary>
    /// Removes the box, tells the parent through OpenChanged and asks for focus to go back to
    /// ReturnFocusTo after the render. Renders by itself, since CloseAsync may be called from
    /// outside an event of this component.
    /// </summary>
    private async Task Fechar()
    {
        Open = false;
        _estavaAberto = false;
        _devolverFoco = true;
        await OpenChanged.InvokeAsync(false);
        StateHasChanged();
    }
}
