using System.Diagnostics.CodeAnalysis;

namespace JALREVAN.UI;

/// <summary>
/// Base dos campos de texto: o valor é o próprio texto, sem conversão.
/// </summary>
public abstract class JalrevanStringInputBase : JalrevanInputBase<string?>
{
    protected override bool TryParseValueFromString(string? value, out string? result, [NotNullWhen(false)] out string? validationErrorMessage)
    {
        result = value;
        validationErrorMessage = null;
        return true;
    }
}
