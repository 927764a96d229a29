/*
 * Renders a Blazor image-upload field: an optional label row, a list of the parent's upload items
 * with per-status badge, progress, retry and remove controls, and a drop zone holding a hint, a
 * decorative button and an InputFile. The parent owns Items and the component never edits them; it
 * only reports chosen files through OnFilesSelected and item actions through OnRemove and OnRetry.
 * Selections pass through Escolher, which rejects any batch larger than MaxFiles and records a
 * local error. Two private fields carry state between renders: _arrastando drives the drag
 * highlight and _erro holds the local error, which takes precedence over the parent's ErrorText.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace JALREVAN.UI;

public class JalrevanMediaUpload : ComponentBase
{
    /// <summary>
    /// Defaults to an empty array, so without this parameter the list is skipped and the large
    /// gallery badge appears in the drop zone.
    /// </summary>
    [Parameter] public IReadOnlyList<JalrevanUploadItem> Items { get; set; } = Array.Empty<JalrevanUploadItem>();
    [Parameter] public string? Label { get; set; }
    [Parameter] public string? LinkText { get; set; }
    [Parameter] public string? LinkHref { get; set; }
    [Parameter] public EventCallback<IReadOnlyList<IBrowserFile>> OnFilesSelected { get; set; }
    [Parameter] public EventCallback<JalrevanUploadItem> OnRemove { get; set; }
    [Parameter] public EventCallback<JalrevanUploadItem> OnRetry { get; set; }
    [Parameter] public bool Multiple { get; set; } = true;
    /// <summary>
    /// Used twice: Escolher rejects batches above this count, and the same value is the limit
    /// passed to GetMultipleFiles.
    /// </summary>
    [Parameter] public int MaxFiles { get; set; } = 10;
    [Parameter] public string Accept { get; set; } = "image/*";
    [Parameter] public string ButtonText { get; set; } = "Adicionar imagem";
    [Parameter] public string Hint { get; set; } = "Arraste e solte a imagem aqui ou clique em adicionar";
    [Parameter] public string? Name { get; set; }
    [Parameter] public string? Id { get; set; }
    [Parameter] public bool Disabled { get; set; }
    [Parameter] public string? ErrorText { get; set; }
    [Parameter] public string? Class { get; set; }
    /// <summary>
    /// These attributes are applied to the outer div before its class, and in Blazor the later
    /// attribute wins, so a "class" here is replaced and extra classes must go through Class.
    /// </summary>
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    /// <summary>
    /// Created once per instance in "N" format (hex digits, no hyphens), so the label's for, the
    /// hint id and aria-describedby stay linked across renders when Id is not set.
    /// </summary>
    private readonly string _idGerado = $"jalrevan-upload-{Guid.NewGuid():N}";
    /// <summary>
    /// True from dragenter until dragleave, drop or a file selection, and used only to add the
    /// dragging class to the drop zone.
    /// </summary>
    private bool _arrastando;
    /// <summary>
    /// Set only by Escolher when a batch is too large, and cleared by the next accepted selection.
    /// </summary>
    private string? _erro;

    /// <summary>
    /// Once the local error is cleared, the parent's ErrorText is shown again.
    /// </summary>
    private string? Erro => _erro ?? ErrorText;
    private string InputId => !string.IsNullOrWhiteSpace(Id) ? Id : _idGerado;
    /// <summary>
    /// Joins the hint id with the error id only while an error is shown, matching the ids given to
    /// the hint and error paragraphs below.
    /// </summary>
    private string DescritoPor => Css.Join(InputId + "-dica", Erro is not null ? InputId + "-erro" : null);

    private async Task Escolher(InputFileChangeEventArgs e)
    {
        // A finished selection ends the drag highlight even if no dragleave or drop event was
        // handled.
        _arrastando = false;
        // The whole batch is refused, not trimmed: with MaxFiles 10, twelve files yield the error
        // and nothing reaches the parent, while exactly ten are accepted.
        if (e.FileCount > MaxFiles)
        {
            // MaxFiles 1 selects the singular "imagem".
            _erro = $"Escolha no máximo {MaxFiles} {(MaxFiles == 1 ? "imagem" : "imagens")} por vez. Nenhuma imagem foi adicionada.";
            return;
        }
        _erro = null;
        // GetMultipleFiles throws when there are more files than its limit, so the check above
        // must run first; the parent is expected to turn these files into Items.
        await OnFilesSelected.InvokeAsync(e.GetMultipleFiles(MaxFiles));
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", Css.Join("jalrevan-field", "jalrevan-upload", "jalrevan-upload--media", Disabled ? "jalrevan-field--disabled" : null, Class));

        // The row appears if either text is present, but the link needs both LinkText and
        // LinkHref, so LinkText alone produces a row with no link.
        if (!string.IsNullOrWhiteSpace(Label) || !string.IsNullOrWhiteSpace(LinkText))
        {
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "jalrevan-field__label-row");

            if (!string.IsNullOrWhiteSpace(Label))
            {
                builder.OpenElement(5, "label");
                builder.AddAttribute(6, "class", "jalrevan-field__label");
                // Pointing at InputId makes a click on the label open the file picker of the
                // InputFile rendered below.
                builder.AddAttribute(7, "for", InputId);
                builder.AddContent(8, Label);
                builder.CloseElement();
            }

            if (!string.IsNullOrWhiteSpace(LinkText) && !string.IsNullOrWhiteSpace(LinkHref))
            {
                builder.OpenComponent<JalrevanLink>(9);
                builder.AddComponentParameter(10, "Href", LinkHref);
                builder.AddAttribute(11, "ChildContent", (RenderFragment)(conteudo => {
                    conteudo.AddContent(12, LinkText);
                }
                ));
                builder.CloseComponent();
            }

            builder.CloseElement();
        }

        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "jalrevan-upload__container jalrevan-upload__container--media");

        // With no items the list is omitted entirely and the drop zone shows its large badge
        // instead.
        if (Items.Count > 0)
        {
            builder.OpenElement(15, "ul");
            builder.AddAttribute(16, "class", "jalrevan-media-list");
            // A null Label gives the list the name "Imagens de envio".
            builder.AddAttribute(17, "aria-label", "Imagens de " + (Label ?? "envio"));
            foreach (JalrevanUploadItem item in Items)
            {
                builder.OpenElement(18, "li");
                // The status name becomes a modifier class, for example Uploading gives
                // "jalrevan-media--uploading", so renaming an enum member changes the CSS hook.
                builder.AddAttribute(19, "class", Css.Join("jalrevan-media", "jalrevan-media--" + item.Status.ToString().ToLowerInvariant()));
                // Keying by the item lets Blazor keep each li when items are reordered or removed;
                // keys must be unique in the list, because Blazor rejects duplicate keys.
                builder.SetKey(item);

                // Without a preview URL, a placeholder span with role img carries the file name as
                // its accessible label.
                if (!string.IsNullOrWhiteSpace(item.PreviewUrl))
                {
                    builder.OpenElement(20, "img");
                    builder.AddAttribute(21, "class", "jalrevan-media__img");
                    builder.AddAttribute(22, "src", item.PreviewUrl);
                    builder.AddAttribute(23, "alt", item.Name);
                    builder.CloseElement();
                }
                else
                {
                    builder.OpenElement(24, "span");
                    builder.AddAttribute(25, "class", "jalrevan-media__img jalrevan-media__img--empty");
                    builder.AddAttribute(26, "role", "img");
                    builder.AddAttribute(27, "aria-label", item.Name);
                    builder.OpenComponent<JalrevanIcon>(28);
                    builder.AddComponentParameter(29, "Name", JalrevanIconName.Gallery);
                    builder.AddComponentParameter(30, "Size", 24);
                    builder.CloseComponent();
                    builder.CloseElement();
                }

                // Only Uploaded, Uploading and Failed add markup; any other status shows just the
                // image and the remove button.
                switch (item.Status)
                {
                    case JalrevanUploadStatus.Uploaded:
                        builder.OpenElement(31, "span");
                        builder.AddAttribute(32, "class", "jalrevan-media__badge jalrevan-media__badge--success");
                        builder.AddAttribute(33, "role", "img");
                        builder.AddAttribute(34, "aria-label", "Enviado");
                        builder.OpenComponent<JalrevanIcon>(35);
                        builder.AddComponentParameter(36, "Name", JalrevanIconName.Check);
                        builder.AddComponentParameter(37, "Size", 16);
                        builder.CloseComponent();
                        builder.CloseElement();
                        break;
                    case JalrevanUploadStatus.Uploading:
                        builder.OpenElement(38, "span");
                        builder.AddAttribute(39, "class", "jalrevan-media__progress");
                        builder.OpenComponent<JalrevanLabel>(40);
                        builder.AddComponentParameter(41, "Size", JalrevanSize.Small);
                        builder.AddComponentParameter(42, "aria-hidden", "true");
                        builder.AddAttribute(43, "ChildContent", (RenderFragment)(conteudo => {
                            // Clamping keeps the visible text in range: progress 130 shows "100%"
                            // and -5 shows "0%". This label is aria-hidden, and screen readers
                            // hear the hidden status text instead.
                            conteudo.AddContent(44, $"{Math.Clamp(item.Progress, 0, 100)}%");
                        }
                        ));
                        builder.CloseComponent();
                        builder.AddMarkupContent(45, "\n                                    ");
                        builder.OpenElement(46, "span");
                        builder.AddAttribute(47, "class", "jalrevan-visually-hidden");
                        builder.AddAttribute(48, "role", "status");
                        builder.AddContent(49, "Enviando ");
                        builder.AddContent(50, item.Name);
                        builder.CloseElement();
                        builder.CloseElement();
                        break;
                    case JalrevanUploadStatus.Failed:
                        // The retry button appears only when the parent supplies a handler;
                        // otherwise a failed item is marked only by its modifier class.
                        if (OnRetry.HasDelegate)
                        {
                            builder.OpenElement(51, "button");
                            builder.AddAttribute(52, "type", "button");
                            builder.AddAttribute(53, "class", "jalrevan-media__action jalrevan-media__action--retry");
                            builder.AddAttribute(54, "aria-label", "Tentar enviar " + item.Name + " de novo");
                            // The foreach variable is a fresh variable on each iteration, so each
                            // button's lambda reports its own item.
                            builder.AddAttribute(55, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => {
                                return OnRetry.InvokeAsync(item);
                            }));
                            builder.OpenComponent<JalrevanIcon>(56);
                            builder.AddComponentParameter(57, "Name", JalrevanIconName.Refresh);
                            builder.AddComponentParameter(58, "Size", 20);
                            builder.CloseComponent();
                            builder.CloseElement();
                        }
                        break;
                }

                // Remove is offered for every status whenever the parent handles OnRemove.
                if (OnRemove.HasDelegate)
                {
                    builder.OpenElement(59, "button");
                    builder.AddAttribute(60, "type", "button");
                    builder.AddAttribute(61, "class", "jalrevan-media__remove");
                    builder.AddAttribute(62, "aria-label", "Remover " + item.Name);
                    builder.AddAttribute(63, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => {
                        return OnRemove.InvokeAsync(item);
                    }));
                    builder.OpenComponent<JalrevanIcon>(64);
                    builder.AddComponentParameter(65, "Name", JalrevanIconName.Close);
                    builder.AddComponentParameter(66, "Size", 16);
                    builder.CloseComponent();
                    builder.CloseElement();
                }

                builder.CloseElement();
            }
            builder.CloseElement();
        }

        builder.OpenElement(67, "div");
        // These handlers only toggle _arrastando; files reach the component only through the
        // InputFile OnChange event handled by Escolher.
        builder.AddAttribute(68, "class", Css.Join("jalrevan-upload__drop", _arrastando ? "jalrevan-upload--dragging" : null));
        builder.AddAttribute(69, "ondragenter", EventCallback.Factory.Create<DragEventArgs>(this, () => {
            _arrastando = true;
        }));
        builder.AddAttribute(70, "ondragleave", EventCallback.Factory.Create<DragEventArgs>(this, () => {
            _arrastando = false;
        }));
        builder.AddAttribute(71, "ondrop", EventCallback.Factory.Create<DragEventArgs>(this, () => {
            _arrastando = false;
        }));

        if (Items.Count == 0)
        {
            builder.OpenComponent<JalrevanIconBadge>(72);
            builder.AddComponentParameter(73, "Icon", JalrevanIconName.Gallery);
            builder.AddComponentParameter(74, "Size", JalrevanIconBadgeSize.Large);
            builder.CloseComponent();
        }

        builder.OpenElement(75, "p");
        builder.AddAttribute(76, "class", "jalrevan-upload__hint");
        builder.AddAttribute(77, "id", InputId + "-dica");
        builder.AddContent(78, Hint);
        builder.CloseElement();
        builder.AddMarkupContent(79, "\n            ");
        builder.OpenComponent<JalrevanButton>(80);
        // The button is removed from the tab order and hidden from assistive tech and has no click
        // handler, since the InputFile is the real control; Disabled is passed to both so they
        // stay in step.
        builder.AddComponentParameter(81, "tabindex", "-1");
        builder.AddComponentParameter(82, "aria-hidden", "true");
        builder.AddComponentParameter(83, "Disabled", Disabled);
        builder.AddComponentParameter(84, "Class", "jalrevan-upload__button");
        builder.AddAttribute(85, "ChildContent", (RenderFragment)(conteudo => {
            conteudo.AddContent(86, ButtonText);
        }
        ));
        builder.CloseComponent();
        builder.AddMarkupContent(87, "\n            ");
        builder.OpenComponent<InputFile>(88);
        builder.AddComponentParameter(89, "id", InputId);
        builder.AddComponentParameter(90, "name", Name);
        builder.AddComponentParameter(91, "class", "jalrevan-upload__input");
        builder.AddComponentParameter(92, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, Escolher));
        builder.AddComponentParameter(93, "multiple", Multiple);
        builder.AddComponentParameter(94, "accept", Accept);
        builder.AddComponentParameter(95, "disabled", Disabled);
        // With the default button text and Label "Fotos" this reads "Adicionar imagem: Fotos".
        builder.AddComponentParameter(96, "aria-label", string.IsNullOrWhiteSpace(Label) ? ButtonText : ButtonText + ": " + Label);
        builder.AddComponentParameter(97, "aria-describedby", DescritoPor);
        // A null value leaves aria-invalid off the input instead of writing "false".
        builder.AddComponentParameter(98, "aria-invalid", Erro is not null ? "true" : null);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        // The error paragraph is placed after the container closes but inside the outer div, and
        // its id is the one DescritoPor adds to the input.
        string? msg = Erro;

        if (msg is not null)
        {
            builder.OpenElement(99, "p");
            builder.AddAttribute(100, "class", "jalrevan-field__error");
            builder.AddAttribute(101, "id", InputId + "-erro");
            builder.AddContent(102, msg);
            builder.CloseElement();
        }

        builder.CloseElement();
    }
}
