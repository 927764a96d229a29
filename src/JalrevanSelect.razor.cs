using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;

namespace JALREVAN.UI;

/// <summary>
/// Lista de escolha. Sem interatividade é um <c>&lt;select&gt;</c> nativo; com interatividade é um gatilho que abre a
/// lista de opções, com a imagem da opção escolhida à esquerda do descritivo. Um campo escondido leva o valor no envio
/// do formulário.
/// </summary>
public partial class JalrevanSelect<TValue> : JalrevanInputBase<TValue>
{
    /// <summary>
    /// As opções de onde o utilizador escolhe.
    /// </summary>
    [Parameter, EditorRequired]
    public IEnumerable<TValue> Items { get; set; } = System.Array.Empty<TValue>();

    /// <summary>
    /// A imagem de cada opção, à esquerda do descritivo.
    /// </summary>
    [Parameter]
    public Func<TValue, string> ItemImage { get; set; }

    /// <summary>
    /// O descritivo de cada opção.
    /// </summary>
    [Parameter]
    public Func<TValue, string> ItemText { get; set; } = i => i?.ToString() ?? "";

    /// <summary>
    /// As opções que não se podem escolher.
    /// </summary>
    [Parameter]
    public Func<TValue, bool> ItemDisabled { get; set; }

    /// <summary>
    /// O fundo da pergunta: <see cref="JalrevanFieldBackground.White"/> ou <see cref="JalrevanFieldBackground.Grey"/>.
    /// </summary>
    [Parameter]
    public JalrevanFieldBackground Background { get; set; }

    /// <summary>
    /// Classes extra.
    /// </summary>
    [Parameter]
    public string Class { get; set; }

    /// <summary>
    /// Indica se já há uma opção escolhida (e se essa opção está entre as que existem).
    /// </summary>
    private bool TemValor => CurrentValue is not null && Items.Any(i => EqualityComparer<TValue>.Default.Equals(i, CurrentValue));

    /// <summary>
    /// O identificador da lista de opções (relaciona-se com `aria-controls`).
    /// </summary>
    private string ListaId => $"{InputId}-lista";

    /// <summary>
    /// O identificador do descritivo da pergunta, quando esta tem etiqueta visível.
    /// </summary>
    private string RotuloId => string.IsNullOrWhiteSpace(Label) ? null : $"{InputId}-rotulo";

    /// <summary>
    /// Os identificadores que dão nome ao gatilho: o da etiqueta, quando existe, e o do valor atual.
    /// </summary>
    private string RotuladoPor => RotuloId is null ? $"{InputId}-valor" : $"{RotuloId} {InputId}-valor";

    /// <summary>
    /// Abre ou fecha a lista de opções, conforme esteja aberta ou fechada.
    /// </summary>
    private void Alternar() => _aberto = !_aberto;

    /// <summary>
    /// As setas para cima e para baixo abrem a lista de opções.
    /// </summary>
    private void AoTeclarGatilho(KeyboardEventArgs e)
    {
        // Only the arrow keys are handled here; Enter and Space already reach the button as a
        // click and toggle the list through Alternar.
        if (e.Key is "ArrowDown" or "ArrowUp")
        {
            _aberto = true;
        }
    }

    /// <summary>
    /// Chamado pela lista ao escolher uma opção: guarda-a e fecha a lista.
    /// </summary>
    /// <param name="item">A opção escolhida.</param>
    private void Escolher(TValue item)
    {
        // Setting CurrentValue goes through the input base, so the value is pushed to the bound
        // field and the edit context before the list closes.
        CurrentValue = item;
        // Picking an option returns focus to the trigger; closing by the backdrop passes false, so
        // a click elsewhere keeps focus where the user put it.
        Fechar(devolverFoco: true);
    }

    /// <summary>
    /// Fecha a lista de opções. Com <paramref name="devolverFoco"/> verdadeiro, o foco volta ao gatilho a seguir ao
    /// render.
    /// </summary>
    /// <param name="devolverFoco">Verdadeiro para devolver o foco ao gatilho depois do render.</param>
    private void Fechar(bool devolverFoco)
    {
        _aberto = false;
        _devolverFoco = devolverFoco;
    }

    /// <summary>
    /// Devolve o foco ao gatilho depois do render em que a lista fechou.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // Most renders leave the flag false and do nothing; the trigger is focused only in the
        // render that follows a close asking for it.
        if (!_devolverFoco)
        {
            return;
        }

        // The flag is cleared before the await so that a render arriving while FocusAsync is
        // pending does not focus the trigger a second time.
        _devolverFoco = false;
        await _gatilho.FocusAsync();
    }

    /// <summary>
    /// Escreve a opção como texto, conforme o conversor do Blazor, na cultura invariante com que a escolha é lida.
    /// </summary>
    private static string Formatar(TValue item) => BindConverter.FormatValue(item, CultureInfo.InvariantCulture)?.ToString();

    /// <summary>
    /// Formata o valor atual para o campo escondido que o leva no envio do formulário.
    /// </summary>
    protected override string? FormatValueAsString(TValue value) => value is null ? null : Formatar(value);

    /// <summary>
    /// Interpreta a escolha feita no <c>&lt;select&gt;</c> nativo, que o navegador devolve como texto.
    /// </summary>
    protected override bool TryParseValueFromString(string? value, out TValue result, [NotNullWhen(false)] out string? validationErrorMessage)
    {
        try
        {
            // Invariant culture matches Formatar, which writes option values through the same
            // converter, so the text sent by the native select parses back to the same item.
            if (BindConverter.TryConvertTo<TValue>(value, CultureInfo.InvariantCulture, out var convertido))
            {
                result = convertido;
                validationErrorMessage = null;
                return true;
            }
        }
        catch (InvalidOperationException)
        {
            // Não há conversor para o tipo da escolha: cai no aviso de erro.
        }

        // An empty value from the placeholder option, or any text the converter rejects, ends here
        // and becomes a validation message naming the field.
        result = default;
        // The label is preferred; without one the bound property's name keeps the message from
        // being left without a subject.
        validationErrorMessage = $"Não reconhecemos a opção escolhida em {Label ?? FieldIdentifier.FieldName}.";
        return false;
    }
}
