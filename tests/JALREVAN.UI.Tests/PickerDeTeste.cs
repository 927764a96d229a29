namespace JALREVAN.UI.Tests;

/// <summary>Escreve texto no seletor de data como o envio de um formulário o faria.</summary>
public class PickerDeTeste : JalrevanDatePicker
{
    public void Escrever(string texto) => CurrentValueAsString = texto;
}
