using Microsoft.AspNetCore.Components.Forms;

namespace JALREVAN.UI;

/// <summary>
/// Base dos campos ligados com <c>@bind-Value</c>: o rótulo, o atalho, o texto de ajuda, a forma e o estado
/// desligado de cada campo, e a mensagem de validação do <see cref="EditContext"/> por baixo dele.
/// </summary>
public abstract class JalrevanInputBase<T> : InputBase<T>
{
    /// <summary>
    /// Made in a field initializer, since the subclasses override OnInitialized without calling base.
    /// </summary>
    private readonly string _idGerado = $"jalrevan-campo-{Guid.NewGuid():N}";

    /// <summary>O id do campo; em branco, o componente gera um.</summary>
    [Parameter] public string? Id { get; set; }

    /// <summary>O rótulo por cima do campo.</summary>
    [Parameter] public string? Label { get; set; }

    /// <summary>O texto do atalho ao lado do rótulo.</summary>
    [Parameter] public string? LinkText { get; set; }

    /// <summary>O endereço do atalho ao lado do rótulo.</summary>
    [Parameter] public string? LinkHref { get; set; }

    /// <summary>O texto que aparece enquanto o campo está vazio.</summary>
    [Parameter] public string? Placeholder { get; set; }

    /// <summary>A forma da moldura do campo.</summary>
    [Parameter] public JalrevanFieldShape Shape { get; set; }

    /// <summary>Desliga o campo.</summary>
    [Parameter] public bool Disabled { get; set; }

    /// <summary>
    /// A blank or whitespace Id counts as unset and falls back to the generated one.
    /// </summary>
    protected string InputId => !string.IsNullOrWhiteSpace(Id) ? Id! : _idGerado;

    /// <summary>O id do parágrafo da mensagem de validação.</summary>
    protected string ErrorId => InputId + "-erro";

    /// <summary>
    /// Null when there is no name, so no empty name attribute is written.
    /// </summary>
    protected string? NameValue => string.IsNullOrEmpty(NameAttributeValue) ? null : NameAttributeValue;

    /// <summary>
    /// The first validation message of this field, or null without an EditContext or without a message.
    /// </summary>
    protected string? ErrorMessage => EditContext?.GetValidationMessages(FieldIdentifier).FirstOrDefault();

    /// <summary>"true" while the field has an error; otherwise null, so the attribute is left out.</summary>
    protected string? AriaInvalid => ErrorMessage != null ? "true" : null;

    /// <summary>Points at the error paragraph while there is one.</summary>
    protected string? AriaDescribedBy => ErrorMessage != null ? ErrorId : null;
}
