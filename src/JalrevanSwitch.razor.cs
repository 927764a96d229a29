using System;
using System.Diagnostics.CodeAnalysis;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace JALREVAN.UI;

/// <summary>
/// Interruptor ligado/desligado. Envolve o HTML nativo: um checkbox marcado como <c>role="switch"</c> e a marca do
/// componente. O componente tipado é <c>bool</c>; o rótulo é o conteúdo filho ou, na sua falta, a propriedade
/// <see cref="Label"/>. A posição do rótulo segue o <see cref="LabelPosition"/>.
/// </summary>
public partial class JalrevanSwitch : JalrevanInputBase<bool>
{
    /// <summary>
    /// O rótulo do interruptor, em lugar da propriedade <see cref="Label"/>.
    /// </summary>
    [Parameter]
    public RenderFragment ChildContent { get; set; }

    /// <summary>
    /// A posição do rótulo em relação ao interruptor: antes ou depois.
    /// </summary>
    [Parameter]
    public JalrevanLabelPosition LabelPosition { get; set; }

    /// <summary>
    /// Classes extra.
    /// </summary>
    [Parameter]
    public string Class { get; set; }

    /// <summary>
    /// Traduz o valor da entrada: o <c>value="true"</c> da marcação ou o texto <c>"on"</c> da convenção do
    /// <c>&lt;input type="checkbox"&gt;</c>; qualquer dos dois é o <c>true</c>.
    /// </summary>
    protected override bool TryParseValueFromString(string? value, out bool result, [NotNullWhen(false)] out string? validationErrorMessage)
    {
        // The markup sends value="true" when checked, and "on" is what a checkbox without a value
        // sends; any other text, null included, means off.
        result = string.Equals(value, "true", StringComparison.OrdinalIgnoreCase) || value == "on";
        // Parsing never fails, so an unknown value turns the switch off quietly instead of showing
        // a validation error.
        validationErrorMessage = null;
        return true;
    }
}
