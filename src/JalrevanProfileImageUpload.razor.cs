/*
 * Renders a profile-photo field: an optional label, a large avatar from Src or AvatarName, a
 * visible "+ ButtonText" caption and a file input, then an error paragraph when ErrorText is set.
 * The label, the input's accessible name and aria-describedby, and the error paragraph all hang
 * off one id, InputId, so they stay linked whether or not the caller passes Id. Picking a file
 * only forwards it through OnFileSelected. Reading, checking or uploading it is left to the
 * caller, and Src is not changed here.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

/// <summary>
/// Foto de perfil com seleção manual: avatar grande + um único "+ Enviar foto".
/// Captura o arquivo e entrega via OnFileSelected — o upload/backend fica no chamador.
/// </summary>
public class JalrevanProfileImageUpload : ComponentBase
{
    /// <summary>
    /// Per-instance fallback id; the N format gives 32 hex digits with no hyphens, a plain token
    /// for for and aria references.
    /// </summary>
    private readonly string _idGerado = $"jalrevan-upload-{Guid.NewGuid():N}";
    /// <summary>
    /// A blank or whitespace Id counts as absent.
    /// </summary>
    private string InputId => !string.IsNullOrWhiteSpace(Id) ? Id! : _idGerado;

    [Parameter] public string? Label { get; set; }
    [Parameter] public string? Src { get; set; }
    [Parameter] public string? AvatarName { get; set; }
    [Parameter] public string Accept { get; set; } = "image/*";
    [Parameter] public string ButtonText { get; set; } = "Enviar foto";

    /// <summary>Disparado com o arquivo escolhido (qualquer extensão) — o chamador decide o que fazer.</summary>
    [Parameter] public EventCallback<IBrowserFile> OnFileSelected { get; set; }

    [Parameter] public string? Name { get; set; }
    [Parameter] public string? Id { get; set; }
    [Parameter] public bool Disabled { get; set; }
    [Parameter] public string? ErrorText { get; set; }
    [Parameter] public string? Class { get; set; }

    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        // Extra attributes go first, so the class written next replaces any class among them;
        // extra classes belong in Class.
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", Css.Join(new[] { "jalrevan-field", "jalrevan-profile-upload", Disabled ? "jalrevan-field--disabled" : null, Class }));

        if (!string.IsNullOrWhiteSpace(Label))
        {
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "jalrevan-field__label-row");
            builder.OpenElement(5, "label");
            builder.AddAttribute(6, "class", "jalrevan-field__label");
            builder.AddAttribute(7, "for", InputId);
            builder.AddContent(8, Label);
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", "jalrevan-profile-upload__row");

        builder.OpenComponent<JalrevanAvatar>(11);
        builder.AddComponentParameter(12, "Src", Src);
        builder.AddComponentParameter(13, "Name", AvatarName);
        builder.AddComponentParameter(14, "Size", JalrevanSize.Large);
        builder.CloseComponent();
        builder.AddMarkupContent(15, "\n        ");

        builder.OpenElement(16, "span");
        builder.AddAttribute(17, "class", "jalrevan-profile-upload__picker");

        builder.OpenElement(18, "span");
        builder.AddAttribute(19, "class", "jalrevan-profile-upload__link");
        // The caption is hidden from assistive tech because the input carries its own aria-label,
        // which avoids reading the name twice.
        builder.AddAttribute(20, "aria-hidden", "true");
        builder.OpenComponent<JalrevanIcon>(21);
        builder.AddComponentParameter(22, "Name", JalrevanIconName.Add);
        builder.AddComponentParameter(23, "Size", 20);
        builder.CloseComponent();
        builder.AddMarkupContent(24, "\n                ");
        builder.AddContent(25, ButtonText);
        builder.CloseElement();
        builder.AddMarkupContent(26, "\n            ");

        builder.OpenComponent<InputFile>(27);
        builder.AddComponentParameter(28, "id", InputId);
        builder.AddComponentParameter(29, "name", Name);
        builder.AddComponentParameter(30, "class", "jalrevan-upload__input");
        builder.AddComponentParameter(31, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, Escolher));
        builder.AddComponentParameter(32, "accept", Accept);
        builder.AddComponentParameter(33, "disabled", Disabled);
        // Example: ButtonText "Enviar foto" and Label "Avatar" give "Enviar foto: Avatar"; without
        // a label only ButtonText is used.
        builder.AddComponentParameter(34, "aria-label", string.IsNullOrWhiteSpace(Label) ? ButtonText : ButtonText + ": " + Label);
        // This checks null, not blank, so an empty ErrorText still marks the input invalid and
        // points it at an empty error paragraph.
        builder.AddComponentParameter(35, "aria-describedby", ErrorText == null ? null : InputId + "-erro");
        builder.AddComponentParameter(36, "aria-invalid", ErrorText == null ? null : "true");
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();

        if (ErrorText != null)
        {
            builder.OpenElement(37, "p");
            builder.AddAttribute(38, "class", "jalrevan-field__error");
            // Must match the aria-describedby id built for the input.
            builder.AddAttribute(39, "id", InputId + "-erro");
            builder.AddContent(40, ErrorText);
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// Forwards the file as received; beyond passing Accept to the input, no type or size check is
    /// made here.
    /// </summary>
    private Task Escolher(InputFileChangeEventArgs e) => OnFileSelected.InvokeAsync(e.File);
}
