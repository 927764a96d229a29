using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace JALREVAN.UI;

/// <summary>Aspectos comuns dos gráficos: os estados e a classe raiz. O desenho de cada um é deles.</summary>
public abstract class JalrevanChartBase : ComponentBase, IAsyncDisposable
{
    [Inject] private IJSRuntime JS { get; set; } = null!;

    private IJSObjectReference? _modulo;

    private ElementReference[] _alvos = [];
    private ElementReference[] _dicas = [];

    /// <summary>Descreve o gráfico a quem não enxerga. Obrigatório: sem isso, é um desenho mudo.</summary>
    [Parameter, EditorRequired] public string Label { get; set; } = string.Empty;

    /// <summary>Coloca o gráfico em retrato de carregamento.</summary>
    [Parameter] public bool Loading { get; set; }

    /// <summary>Coloca o gráfico em retrato de gráfico vazio.</summary>
    [Parameter] public bool IsEmpty { get; set; }

    /// <summary>Coloca o gráfico em retrato de erro, mostrando a mensagem em vez do desenho.</summary>
    [Parameter] public bool Error { get; set; }

    /// <summary>Substitui, por inteiro, o retrato de gráfico vazio.</summary>
    [Parameter] public RenderFragment? Empty { get; set; }

    /// <summary>Substitui, por inteiro, o retrato de erro: você monta o que for dizer e fazer.</summary>
    [Parameter] public RenderFragment? ErrorContent { get; set; }

    /// <summary>O rosto que fica no retrato de erro, no lugar do ícone de perigo. O título e a frase continuam lá. Não tem efeito quando há um <see cref="ErrorContent"/>.</summary>
    [Parameter] public JalrevanMascotName? ErrorMascot { get; set; }

    /// <summary>Um rostinho de mascote acompanhando o retrato de carregamento.</summary>
    [Parameter] public JalrevanMascotName? LoadingMascot { get; set; }

    /// <summary>O texto do retrato de carregamento, anunciado ao leitor de tela.</summary>
    [Parameter] public string LoadingText { get; set; } = "Carregando o gráfico...";
    /// <summary>O título do retrato de gráfico vazio.</summary>
    [Parameter] public string EmptyText { get; set; } = "Ainda não há dado para este gráfico.";
    /// <summary>A manchete do retrato de erro.</summary>
    [Parameter] public string ErrorTitle { get; set; } = "Não deu para carregar o gráfico";
    /// <summary>A frase de apoio do retrato de erro.</summary>
    [Parameter] public string ErrorText { get; set; } = "Tivemos um problema técnico, por favor tente de novo em alguns minutos.";

    /// <summary>Classes para compor com as do componente.</summary>
    [Parameter] public string? Class { get; set; }

    /// <summary>Os atributos que não casam com nenhum parâmetro do gráfico.</summary>
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    /// <summary>Mostra, ao apontar e no foco, a dica com o dado de cada ponto de foco que o gráfico declara.</summary>
    [Parameter] public bool ShowTooltip { get; set; } = true;

    /// <summary>Anima a entrada do gráfico; desligado, o gráfico recebe a classe que tira a animação.</summary>
    [Parameter] public bool Animated { get; set; } = true;

    private protected string? ClasseDeAnimacao => Animated ? null : "jalrevan-chart--sem-animacao";

    /// <summary>Os pontos de foco do gráfico, cada um com a sua dica; por padrão, nenhum.</summary>
    private protected virtual IReadOnlyList<PontoDeFoco> Focos => Array.Empty<PontoDeFoco>();

    /// <summary>As áreas de foco e os balões de dica, um por ponto de foco do gráfico.</summary>
    private protected RenderFragment Dicas => builder =>
    {
        // Read once per render so the count check, the arrays and the loop all see the same list
        // even if the override builds a new one each call.
        IReadOnlyList<PontoDeFoco> focos = Focos;
        if (!ShowTooltip || focos.Count == 0) return;

        // As referências dos alvos e dos balões acompanham o número de focos.
        if (_alvos.Length != focos.Count)
        {
            _alvos = new ElementReference[focos.Count];
            _dicas = new ElementReference[focos.Count];
        }

        // Sequence numbers come from a running counter, so with loops and the optional title they
        // shift between renders; the diff then matches elements by position, not by a stable
        // number.
        int i = 0;
        builder.OpenElement(i++, "div");
        builder.AddAttribute(i++, "class", "jalrevan-chart__dicas");
        for (int indice = 0; indice < focos.Count; indice++)
        {
            PontoDeFoco foco = focos[indice];
            // Copied to a local so each lambda keeps its own index instead of the loop variable's
            // final value.
            int indiceDoFoco = indice;
            builder.OpenElement(i++, "div");
            builder.AddAttribute(i++, "class", "jalrevan-chart__alvo");
            builder.AddAttribute(i++, "tabindex", "0");
            builder.AddAttribute(i++, "role", "img");
            builder.AddAttribute(i++, "aria-label", Resumo(foco));
            builder.AddAttribute(i++, "style", Posicao(foco));
            // Mouse and keyboard focus take the same path, so the tooltip is placed the same way
            // for both.
            builder.AddAttribute(i++, "onmouseenter", EventCallback.Factory.Create(this, () => PosicionarDica(indiceDoFoco)));
            builder.AddAttribute(i++, "onfocusin", EventCallback.Factory.Create(this, () => PosicionarDica(indiceDoFoco)));
            builder.AddElementReferenceCapture(i++, r => _alvos[indiceDoFoco] = r);

            // O balão da dica; o lado em que ele abre é decidido no módulo JS.
            builder.OpenElement(i++, "div");
            builder.AddAttribute(i++, "class", "jalrevan-chart__dica");
            // Hidden from assistive tech because the target's aria-label already carries the same
            // text; without this the data would be read twice.
            builder.AddAttribute(i++, "aria-hidden", "true");
            builder.AddElementReferenceCapture(i++, r => _dicas[indiceDoFoco] = r);
            // An empty title writes no span at all, so a tooltip can be just the item lines.
            if (foco.Titulo.Length > 0)
            {
                builder.OpenElement(i++, "span");
                builder.AddAttribute(i++, "class", "jalrevan-chart__dica-titulo");
                builder.AddContent(i++, foco.Titulo);
                builder.CloseElement();
            }
            foreach (ItemDaDica item in foco.Itens)
            {
                builder.OpenElement(i++, "span");
                builder.AddAttribute(i++, "class", "jalrevan-chart__dica-linha");
                builder.OpenElement(i++, "span");
                // Cor is expected to be a class name, such as one from JalrevanChartRamp, appended
                // to the marker's base class.
                builder.AddAttribute(i++, "class", "jalrevan-chart__dica-marca " + item.Cor);
                builder.CloseElement();
                builder.OpenElement(i++, "span");
                builder.AddAttribute(i++, "class", "jalrevan-chart__dica-nome");
                builder.AddContent(i++, item.Nome);
                builder.CloseElement();
                builder.OpenElement(i++, "span");
                builder.AddAttribute(i++, "class", "jalrevan-chart__dica-valor");
                builder.AddContent(i++, item.Valor);
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement(); // .jalrevan-chart__dica
            builder.CloseElement(); // .jalrevan-chart__alvo
        }
        builder.CloseElement();  // .jalrevan-chart__dicas
    };

    // Posição, tamanho e âncora do foco, em percentual do desenho.
    private static string Posicao(PontoDeFoco f) =>
        $"left:{JalrevanChartScale.Svg(f.X)}%;top:{JalrevanChartScale.Svg(f.Y)}%;" +
        $"width:{JalrevanChartScale.Svg(f.Largura)}%;height:{JalrevanChartScale.Svg(f.Altura)}%;" +
        $"--jalrevan-chart-ancora:{JalrevanChartScale.Svg(f.Ancora)}%";

    /// <summary>
    /// Builds the spoken text, e.g. title "Jan" with items A=3 and B=5 gives "Jan. A: 3, B: 5";
    /// with no items it is just "Jan. ".
    /// </summary>
    private static string Resumo(PontoDeFoco f)
    {
        string itens = string.Join(", ", f.Itens.Select(i => i.Nome + ": " + i.Valor));
        return f.Titulo.Length > 0 ? $"{f.Titulo}. {itens}" : itens;
    }

    /// <summary>
    /// Desenho means the chart itself; the other three replace it with EstadoAlternativo.
    /// </summary>
    private protected enum EstadoDoGrafico { Desenho, Carregando, Vazio, Erro }

    /// <summary>
    /// Precedence is error, then loading, then empty: a chart with Error and Loading both true
    /// shows the error.
    /// </summary>
    private protected EstadoDoGrafico Estado =>
        Error ? EstadoDoGrafico.Erro
        : Loading ? EstadoDoGrafico.Carregando
        : IsEmpty || SemDado ? EstadoDoGrafico.Vazio
        : EstadoDoGrafico.Desenho;

    /// <summary>
    /// Lets each chart report empty from its own data, so IsEmpty need not be set by hand.
    /// </summary>
    private protected abstract bool SemDado { get; }

    // O retrato do estado que toma o lugar do desenho: carregamento, erro ou vazio.
    // O erro usa o JalrevanEmptyState em cor de perigo, com o título e a frase de ErrorTitle e ErrorText, a não ser que ErrorContent o substitua.
    // O vazio usa o JalrevanEmptyState com EmptyText, a não ser que Empty o substitua.
    private protected RenderFragment EstadoAlternativo => builder =>
    {
        int i = 0;
        // Estado is re-evaluated at each check; the branches are exclusive because each one
        // returns.
        if (Estado == EstadoDoGrafico.Carregando)
        {
            // Com LoadingMascot, o rosto vai ao lado do texto, num invólucro próprio. Sem o rosto, o texto de sempre.
            if (LoadingMascot is { } rosto)
            {
                builder.OpenElement(i++, "div");
                builder.AddAttribute(i++, "class", "jalrevan-chart__carregando-com-mascote");
                builder.OpenComponent<JalrevanMascot>(i++);
                builder.AddComponentParameter(i++, nameof(JalrevanMascot.Name), rosto);
                builder.AddComponentParameter(i++, nameof(JalrevanMascot.Decorative), true);
                builder.AddComponentParameter(i++, nameof(JalrevanMascot.Width), 96);
                builder.CloseComponent();
            }
            // The role="status" paragraph is emitted with or without the mascot, so the loading
            // text is always announced.
            builder.OpenElement(i++, "p");
            builder.AddAttribute(i++, "class", "jalrevan-chart__carregando");
            builder.AddAttribute(i++, "role", "status");
            builder.AddContent(i++, LoadingText);
            builder.CloseElement();
            // Closes the wrapper opened only in the mascot branch; both checks must test the same
            // condition or the element tree becomes unbalanced.
            if (LoadingMascot is not null) builder.CloseElement();
            return;
        }

        if (Estado == EstadoDoGrafico.Erro)
        {
            // ErrorContent replaces the whole error view, so ErrorMascot, ErrorTitle and ErrorText
            // are ignored.
            if (ErrorContent is { } erroSimples)
            {
                builder.AddContent(i++, erroSimples);
                return;
            }

            builder.OpenComponent<JalrevanEmptyState>(i++);
            builder.AddComponentParameter(i++, nameof(JalrevanEmptyState.Color), JalrevanColor.Danger);
            // Com ErrorMascot, o rosto toma o lugar do ícone de perigo.
            if (ErrorMascot is { } rosto)
                builder.AddComponentParameter(i++, nameof(JalrevanEmptyState.Mascot), rosto);
            else
                builder.AddComponentParameter(i++, nameof(JalrevanEmptyState.Icon), JalrevanIconName.DangerTriangle);
            // Status marks the view as a live region, so the change to error or empty is
            // announced.
            builder.AddComponentParameter(i++, nameof(JalrevanEmptyState.Status), true);
            builder.AddComponentParameter(i++, nameof(JalrevanEmptyState.Title), ErrorTitle);
            builder.AddComponentParameter(i++, nameof(JalrevanEmptyState.Description), ErrorText);
            builder.CloseComponent();
            return;
        }

        // Any state that reaches here is Vazio; Desenho is not expected to render this fragment.
        RenderFragment? vazioSimples = Empty;
        if (vazioSimples is not null) { builder.AddContent(i++, vazioSimples); return; }
        builder.OpenComponent<JalrevanEmptyState>(i++);
        builder.AddComponentParameter(i++, nameof(JalrevanEmptyState.Title), EmptyText);
        builder.AddComponentParameter(i++, nameof(JalrevanEmptyState.Status), true);
        builder.CloseComponent();
    };

    protected override void OnParametersSet()
    {
        // Throws on every parameter set, so a chart without a meaningful label fails at first
        // render instead of rendering unlabeled.
        if (string.IsNullOrWhiteSpace(Label))
            throw new System.ArgumentException(
                "O grafico precisa de Label: sem nome, ele e um desenho mudo para quem usa leitor de tela.",
                nameof(Label));
    }

    /// <summary>Posiciona a dica de um foco pelo módulo JS, carregado na primeira vez.</summary>
    private protected async Task PosicionarDica(int indice)
    {
        // Guards against an event from an earlier render arriving after the arrays shrank.
        if (indice >= _alvos.Length) return;
        try
        {
            // The module is imported on first hover or focus and reused; if the import fails,
            // _modulo stays null and the next event tries again.
            _modulo ??= await JS.InvokeAsync<IJSObjectReference>("import", "./_content/JALREVAN.UI/jalrevan-posicionar.js");
            await _modulo.InvokeVoidAsync("posicionar", _alvos[indice], _dicas[indice]);
        }
        catch (JSException) { } // páginas sem o JS do produto: a dica fica como está.
        catch (JSDisconnectedException) { }
        catch (TaskCanceledException) { }
    }

    public async ValueTask DisposeAsync()
    {
        // Nothing to release if no tooltip was ever placed.
        if (_modulo is null) return;
        try { await _modulo.DisposeAsync(); }
        catch (JSDisconnectedException) { } // o circuito caiu antes da página: nada a destruir.
    }

    private protected sealed record ItemDaDica(string Cor, string Nome, string Valor);

    /// <summary>
    /// X, Y, Largura, Altura and Ancora are percentages of the drawing area, as written by Posicao.
    /// </summary>
    private protected sealed record PontoDeFoco(double X, double Y, double Largura, double Altura, string Titulo, IReadOnlyList<ItemDaDica> Itens, double Ancora = 0d);
}

internal static class JalrevanChartRamp
{
    internal const string Trilha = "jalrevan-chart__cor--neutral-100";

    // As cores plenas, uma por índice; a rampa radial monocromática, por total de séries.
    private static readonly string[] Cheias = ["accent-500", "warning-500", "success-500", "danger-500", "info-500"];
    /// <summary>
    /// The row is picked by series count: with 3 series, indices 0..2 get 500, 300, 100.
    /// </summary>
    private static readonly string[][] RadialMono =
    [
        ["500"],
        ["500", "100"],
        ["500", "300", "100"],
        ["500", "300", "200", "100"],
        ["500", "400", "300", "200", "100"],
    ];
    // O medidor é de até três arcos.
    private static readonly string[][] MedidorMono = [["500"], ["500", "300"], ["500", "100", "300"]];
    // As barras e as linhas, de até três séries.
    private static readonly string[][] BarraMono = [["500"], ["100", "500"], ["100", "300", "500"]];
    /// <summary>
    /// Lines put the strongest tone first, bars put it last: two bars are 100 then 500, two lines
    /// 500 then 100.
    /// </summary>
    private static readonly string[][] LinhaMono = [["500"], ["500", "100"], ["500", "300", "100"]];

    /// <summary>A classe da cor por índice; além do último, repete-o.</summary>
    private static string Classe(string[][] rampa, JalrevanChartPalette paleta, int indice, int total)
    {
        // Full colour ignores the ramp and the total; indices past the fifth reuse the last
        // entry, info-500.
        if (paleta == JalrevanChartPalette.FullColor)
            return "jalrevan-chart__cor--" + Cheias[Math.Clamp(indice, 0, Cheias.Length - 1)];
        // The total is clamped, so 0 series reads the first row and more series than rows reads
        // the last.
        string[] disponiveis = rampa[Math.Clamp(total, 1, rampa.Length) - 1];
        // The index is clamped too: 6 radial series with index 5 give accent-100, the last tone of
        // the 5-row.
        return "jalrevan-chart__cor--accent-" + disponiveis[Math.Clamp(indice, 0, disponiveis.Length - 1)];
    }

    /// <summary>Os arcos e polígonos empilhados: o primeiro, o mais escuro.</summary>
    internal static string Radial(JalrevanChartPalette paleta, int indice, int total) =>
        Classe(RadialMono, paleta, indice, total);

    /// <summary>Uma marca da legenda, na rampa do tipo indicado.</summary>
    internal static string DaLegenda(JalrevanLegendRamp tipo, JalrevanChartPalette paleta, int indice, int total) =>
        tipo switch
        {
            JalrevanLegendRamp.Bar => Barra(indice, total),
            JalrevanLegendRamp.Line => Linha(indice, total),
            JalrevanLegendRamp.Meter => Medidor(paleta, indice, total),
            JalrevanLegendRamp.Diverging => Divergente(indice),
            _ => Radial(paleta, indice, total),
        };

    /// <summary>Os arcos do medidor, em rampa à parte.</summary>
    internal static string Medidor(JalrevanChartPalette paleta, int indice, int total) =>
        Classe(MedidorMono, paleta, indice, total);

    /// <summary>As barras, sempre na rampa monocromática: o último índice no mais forte.</summary>
    internal static string Barra(int indice, int total) => Classe(BarraMono, JalrevanChartPalette.Monochromatic, indice, total);

    /// <summary>As linhas, sempre na rampa monocromática: o primeiro índice no mais forte.</summary>
    internal static string Linha(int indice, int total) => Classe(LinhaMono, JalrevanChartPalette.Monochromatic, indice, total);

    /// <summary>O primeiro índice em accent-500, os demais em danger-500.</summary>
    internal static string Divergente(int indice) => indice == 0 ? "jalrevan-chart__cor--accent-500" : "jalrevan-chart__cor--danger-500";
}
