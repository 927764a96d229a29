/*
 * Renders an upload file card with four parts: an icon, the file name, the formatted size, and,
 * when Status is not None, a status block with an icon, a live text and an optional percentage.
 * The icon comes from Icon when one is given, otherwise from the name through
 * JalrevanUploadText.IconFor. Status drives both a CSS modifier and the two switch properties that
 * choose the status icon and text. On the right, Actions takes precedence over a remove button,
 * which appears only when OnRemove has a delegate; with neither, nothing is rendered there.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace JALREVAN.UI;

/// <summary>
/// Cartão de arquivo com ícone conforme a extensão e um controle à direita.
/// </summary>
public class JalrevanFileTypeCard : ComponentBase
{
    /// <summary>Nome do arquivo.</summary>
    [Parameter, EditorRequired] public string Name { get; set; } = "";

    /// <summary>Tamanho do arquivo em bytes.</summary>
    [Parameter] public long Size { get; set; }

    /// <summary>Estado atual do envio.</summary>
    [Parameter] public JalrevanUploadStatus Status { get; set; }

    /// <summary>Progresso do envio, de 0 a 100.</summary>
    [Parameter] public int? Progress { get; set; }

    /// <summary>
    /// Faz o ícone ser usado em vez do derivado do nome.
    /// </summary>
    [Parameter] public JalrevanFileIconName? Icon { get; set; }

    /// <summary>Executado ao pedir a remoção do arquivo.</summary>
    [Parameter] public EventCallback OnRemove { get; set; }

    /// <summary>Conteúdo do lado direito que substitui o botão de remover.</summary>
    [Parameter] public RenderFragment? Actions { get; set; }

    /// <summary>Classes CSS somadas ao cartão.</summary>
    [Parameter] public string? Class { get; set; }

    /// <summary>Demais atributos HTML.</summary>
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    /// <summary>
    /// Uploading, None and any other value fall through to Refresh. None never reaches the markup,
    /// because the status block is skipped for it.
    /// </summary>
    private JalrevanIconName IconeDoEstado => Status switch
    {
        JalrevanUploadStatus.Uploaded => JalrevanIconName.Check,
        JalrevanUploadStatus.Failed => JalrevanIconName.Close,
        _ => JalrevanIconName.Refresh,
    };

    /// <summary>
    /// Follows the same mapping as the icon, so the icon and the text always agree for a given
    /// Status.
    /// </summary>
    private string TextoDoEstado => Status switch
    {
        JalrevanUploadStatus.Uploaded => "Enviado",
        JalrevanUploadStatus.Failed => "Falhou",
        _ => "Enviando",
    };

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        // Caller attributes go first, so the class built on the next line replaces any "class" the
        // caller passes; extra classes belong in Class instead.
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        // The modifier is the lower-cased enum name, so Uploaded gives
        // "jalrevan-file-card--uploaded" and None gives "jalrevan-file-card--none".
        builder.AddAttribute(2, "class", Css.Join(new string?[]
        {
            "jalrevan-file-card",
            "jalrevan-file-card--" + Status.ToString().ToLowerInvariant(),
            Class,
        }));
        builder.OpenComponent<JalrevanFileIcon>(3);
        // An explicit Icon wins; otherwise the icon is derived from the file name.
        builder.AddComponentParameter(4, "Name", Icon ?? JalrevanUploadText.IconFor(Name));
        builder.AddComponentParameter(5, "Size", 48);
        builder.AddComponentParameter(6, "Class", "jalrevan-file-card__icon");
        builder.CloseComponent();
        builder.AddMarkupContent(7, "\n    ");
        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "jalrevan-file-card__body");
        builder.OpenElement(10, "span");
        builder.AddAttribute(11, "class", "jalrevan-file-card__name");
        // The title repeats the name so the full text is available on hover.
        builder.AddAttribute(12, "title", Name);
        builder.AddContent(13, Name);
        builder.CloseElement();
        builder.AddMarkupContent(14, "\n        ");
        builder.OpenElement(15, "span");
        builder.AddAttribute(16, "class", "jalrevan-file-card__details");
        builder.OpenElement(17, "span");
        builder.AddContent(18, JalrevanUploadText.Size(Size));
        builder.CloseElement();

        // The separator and the status block render only once an upload state is set.
        if (Status != JalrevanUploadStatus.None)
        {
            builder.AddMarkupContent(19, "<span aria-hidden=\"true\">-</span>\n                ");
            builder.OpenElement(20, "span");
            builder.AddAttribute(21, "class", "jalrevan-file-card__status");
            builder.OpenElement(22, "span");
            builder.AddAttribute(23, "class", "jalrevan-file-card__status-dot");
            builder.AddAttribute(24, "aria-hidden", "true");
            builder.OpenComponent<JalrevanIcon>(25);
            builder.AddComponentParameter(26, "Name", IconeDoEstado);
            builder.AddComponentParameter(27, "Size", 10);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(28, "\n                    ");
            builder.OpenElement(29, "span");
            // The status role makes text changes, such as "Enviando" turning into "Enviado",
            // announced without moving focus.
            builder.AddAttribute(30, "role", "status");
            builder.AddContent(31, TextoDoEstado);
            builder.CloseElement();
            // The percentage appears only while uploading and only when Progress has a value,
            // clamped to 0–100, so 130 shows "100%" and -5 shows "0%".
            if (Status == JalrevanUploadStatus.Uploading && Progress is int progresso)
            {
                builder.OpenElement(32, "span");
                builder.AddContent(33, $"{Math.Clamp(progresso, 0, 100)}%");
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        builder.CloseElement();
        builder.CloseElement();

        // Caller-supplied actions replace the remove button entirely, even when OnRemove is also
        // set.
        if (Actions != null)
        {
            builder.OpenElement(34, "div");
            builder.AddAttribute(35, "class", "jalrevan-file-card__actions");
            builder.AddContent(36, Actions);
            builder.CloseElement();
        }
        else if (OnRemove.HasDelegate)
        {
            builder.OpenElement(37, "button");
            builder.AddAttribute(38, "type", "button");
            builder.AddAttribute(39, "class", "jalrevan-file-card__remove");
            builder.AddAttribute(40, "aria-label", "Remover " + Name);
            // The click is forwarded straight to OnRemove. The aria-label names the file, for
            // example "Remover relatorio.pdf", so each card's button has a distinct label.
            builder.AddAttribute(41, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnRemove));
            builder.OpenComponent<JalrevanIcon>(42);
            builder.AddComponentParameter(43, "Name", JalrevanIconName.Close);
            builder.AddComponentParameter(44, "Size", 20);
            builder.CloseComponent();
            builder.CloseElement();
        }

        builder.CloseElement();
    }
}
