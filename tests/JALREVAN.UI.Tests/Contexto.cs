namespace JALREVAN.UI.Tests;

/// <summary>
/// Base dos testes: renderização interativa no servidor, como no exemplo; o JS do kit (posicionar balões, focar
/// elementos) responde vazio, salvo quando o teste o configura.
/// </summary>
public abstract class Contexto : BunitContext
{
    protected Contexto()
    {
        JSInterop.Mode = JSRuntimeMode.Loose;
        SetRendererInfo(new RendererInfo("Server", true));
    }
}
