/*
 * A Blazor input that picks an icon from a popup grid, with a text filter and keyboard navigation.
 * Filtrar rebuilds the visible list each time the popup opens or the search changes. Key handlers
 * only set the _focar and _devolverFoco flags, because the target elements exist only after a
 * render. OnAfterRenderAsync then reads one flag and moves focus. The chosen value round-trips as
 * the enum member's name.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace JALREVAN.UI;

public partial class JalrevanIconSelector : JalrevanInputBase<JalrevanIconName?>
{
    /// <summary>
    /// The arrow keys up and down step by this many cards, so it acts as the grid's row width.
    /// </summary>
    const int Colunas = 6;

    bool _aberto;
    bool _focarAtivo;
    bool _focarBusca;
    bool _devolverFoco;
    int _ativo;
    string _busca = "";
    List<JalrevanIconName> _visiveis = [];
    int _total;
    ElementReference[] _refs = [];
    ElementReference _gatilho;
    ElementReference _campoBusca;

    [Parameter] public IEnumerable<JalrevanIconName>? Icons { get; set; }
    [Parameter] public Func<JalrevanIconName, string> IconText { get; set; } = PalavrasDoNome;
    [Parameter] public int MaxVisible { get; set; } = 60;
    [Parameter] public string? Class { get; set; }

    /// <summary>
    /// Splits at lower-to-upper and letter-to-digit boundaries, so "ArrowUp2" becomes "Arrow Up 2".
    /// </summary>
    static string PalavrasDoNome(JalrevanIconName nome) =>
        Regex.Replace(nome.ToString(), @"(?<=[a-z0-9])(?=[A-Z])|(?<=[A-Za-z])(?=[0-9])", " ");

    void Alternar()
    {
        // Closing here leaves focus alone. Opening clears the search and asks for focus in the
        // search box.
        if (_aberto) { _aberto = false; return; }
        _aberto = true;
        _busca = "";
        Filtrar();
        _focarBusca = true;
    }

    void Buscar(string? texto)
    {
        _busca = texto ?? "";
        Filtrar();
    }

    void Filtrar()
    {
        var todos = Icons ?? CatalogoBoldDuotone.Value;
        var termo = _busca.Trim();
        // A name matches if its display text contains the term, or its raw name contains the term
        // with spaces removed, so "arrow up" still finds ArrowUp under a custom IconText.
        var filtrados = string.IsNullOrEmpty(termo)
            ? todos.ToList()
            : todos.Where(n => IconText(n).Contains(termo, StringComparison.OrdinalIgnoreCase)
                            || n.ToString().Contains(termo.Replace(" ", ""), StringComparison.OrdinalIgnoreCase)
                 ).ToList();
        // _total keeps the full match count even when the display is capped below it.
        _total = filtrados.Count;
        // Math.Max keeps at least one slot when MaxVisible is zero or negative.
        _visiveis = filtrados.Take(Math.Max(1, MaxVisible)).ToList();
        // The refs array is rebuilt so that its indexes line up with _visiveis.
        _refs = new ElementReference[_visiveis.Count];
        // The current value's card starts active if it is shown; otherwise the first card does.
        _ativo = CurrentValue is { } atual && _visiveis.IndexOf(atual) is var indice && indice >= 0 ? indice : 0;
    }

    // Setas e Home/End só na lista: o campo de busca fica com as setas de
    // navegação do texto. Voltar para a grade foca o cartão já marcado.
    void AoTeclarBusca(KeyboardEventArgs e)
    {
        if (e.Key == "ArrowDown" && _visiveis.Count > 0) _focarAtivo = true;
        else if (e.Key == "Escape") Fechar();
    }

    async Task AoTeclarGrade(KeyboardEventArgs e)
    {
        // With _ativo 8, ArrowUp gives 2 and ArrowDown gives 14. Keys not listed give -1, which
        // fails the range check below.
        var proximo = e.Key switch
        {
            "ArrowRight" => _ativo + 1,
            "ArrowLeft" => _ativo - 1,
            "ArrowDown" => _ativo + Colunas,
            "ArrowUp" => _ativo - Colunas,
            "Home" => 0,
            "End" => _visiveis.Count - 1,
            _ => -1,
        };
        if (proximo >= 0 && proximo < _visiveis.Count) { _ativo = proximo; _focarAtivo = true; return; }
        // ArrowUp from the top row sends focus back to the search box.
        if (e.Key == "ArrowUp" && _ativo < Colunas) { _focarBusca = true; return; }

        switch (e.Key)
        {
            case "Enter" or " ": Escolher(_visiveis[_ativo]); break;
            case "Escape": Fechar(); break;
            case "Tab" when e.ShiftKey: await _campoBusca.FocusAsync(); break;
            case "Tab": Fechar(); break;
        }
    }

    void Escolher(JalrevanIconName icone)
    {
        CurrentValue = icone;
        Fechar();
    }

    void Fechar()
    {
        _aberto = false;
        _devolverFoco = true;
    }

    /// <summary>
    /// At most one focus move happens per render, checked in this order: trigger, then search box,
    /// then card. The flag is cleared before the await.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (_devolverFoco)
        {
            _devolverFoco = false;
            await _gatilho.FocusAsync();
        }
        else if (_focarBusca && _aberto)
        {
            _focarBusca = false;
            await _campoBusca.FocusAsync();
        }
        else if (_focarAtivo && _aberto && _ativo < _refs.Length)
        {
            _focarAtivo = false;
            await _refs[_ativo].FocusAsync();
        }
    }

    // Catálogo Bold Duotone por inteiro (peso e preenchimento com o mesmo
    // destaque dos demais seletores), computado uma vez por processo.
    static readonly Lazy<JalrevanIconName[]> CatalogoBoldDuotone = new(() =>
        Enum.GetValues<JalrevanIconName>().Where(n => JalrevanIconCatalog.Exists(n, JalrevanIconStyle.BoldDuotone)).ToArray());

    protected override string? FormatValueAsString(JalrevanIconName? value)
        => value is null ? null : value.ToString();

    // Rede de proteção: o campo só guarda nomes do catálogo, então este ramo
    // dispara apenas se alguém escrever o campo oculto à mão.
    protected override bool TryParseValueFromString(string? value, out JalrevanIconName? result, [NotNullWhen(false)] out string? validationErrorMessage)
    {
        validationErrorMessage = null;
        if (string.IsNullOrWhiteSpace(value)) { result = null; return true; }
        // Enum.IsDefined rejects numeric strings that Enum.TryParse would accept as undefined
        // values.
        if (Enum.TryParse<JalrevanIconName>(value, ignoreCase: true, out var icone) && Enum.IsDefined(icone)) { result = icone; return true; }
        result = null;
        validationErrorMessage = "Não reconhecemos o ícone escolhido em " + (Label ?? FieldIdentifier.FieldName) + ".";
        return false;
    }
}
