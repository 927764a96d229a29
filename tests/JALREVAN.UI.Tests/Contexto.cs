namespace JALREVAN.UI.Tests;

/// <summary>
/// Base dos testes: o JS do kit (posicionar balões, focar elementos) responde vazio, salvo quando o teste o configura.
/// </summary>
public abstract class Contexto : BunitContext
{
    protected Contexto() => JSInterop.Mode = JSRuntimeMode.Loose;
}
