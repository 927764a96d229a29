using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace JALREVAN.UI;

/// <summary>
/// Stateless about the list itself: Items is owned by the parent, which must add, remove and update
/// entries in response to OnFilesSelected, OnRemove and OnRetry. The only internal state is the
/// drag flag and the local over-limit error.
/// </summary>
public class JalrevanMediaUpload : ComponentBase
{
    [Parameter] public IReadOnlyList<JalrevanUploadItem> Items { get; set; } = Array.Empty<JalrevanUploadItem>();
    [Parameter] public string? Label { get; set; }
    [Parameter] public string? LinkText { get; set; }
    [Parameter] public string? LinkHref { get; set; }
    [Parameter] public EventCallback<IReadOnlyList<IBrowserFile>> OnFilesSelected { get; set; }
    [Parameter] public EventCallback<JalrevanUploadItem> OnRemove { get; set; }
    [Parameter] public EventCallback<JalrevanUploadItem> OnRetry { get; set; }
    [Parameter] public bool Multiple { get; set; } = true;
    [Parameter] public int MaxFiles { get; set; } = 10;
    [Parameter] public string Accept { get; set; } = "image/*";
    [Parameter] public string ButtonText { get; set; } = "Adicionar imagem";
    [Parameter] public string Hint { get; set; } = "Arraste e solte a imagem aqui ou clique em adicionar";
    [Parameter] public string? Name { get; set; }
    [Parameter] public string? Id { get; set; }
    [Parameter] public bool Disabled { get; set; }
    [Parameter] public string? ErrorText { get; set; }
    [Parameter] public string? Class { get; set; }
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    /// <summary>
    /// Generated once per instance so that label "for", aria-describedby and the hint and error ids
    /// stay stable across renders when no Id is given.
    /// </summary>
    private readonly string _idGerado = $"jalrevan-upload-{Guid.NewGuid():N}";
    private bool _arrastando;
    private string? _erro;

    /// <summary>
    /// A local over-limit error takes precedence over the parent's ErrorText until the next
    /// accepted selection clears it.
    /// </summary>
    private string? Erro => _erro ?? ErrorText;
    private string InputId => !string.IsNullOrWhiteSpace(Id) ? Id : _idGerado;
    /// <summary>
    /// Points to the hint always and to the error paragraph only while an error is shown, so screen
    /// readers never reference an id that is not rendered.
    /// </summary>
    private string DescritoPor => Css.Join(InputId + "-dica", Erro is not null ? InputId + "-erro" : null);

    private async Task Escolher(InputFileChangeEventArgs e)
    {
        // Cleared here as well as on drop, since the drag highlight must not stay on after files
        // arrive.
        _arrastando = false;
        // A selection over the limit is rejected whole rather than truncated: with MaxFiles 10,
        // picking 12 files adds none and shows the message.
        if (e.FileCount > MaxFiles)
        {
            _erro = $"Escolha no máximo {MaxFiles} {(MaxFiles == 1 ? "imagem" : "imagens")} por vez. Nenhuma imagem foi adicionada.";
            return;
        }
        _erro = null;
        // Passing MaxFiles keeps GetMultipleFiles from throwing, because the count has already
        // been checked to be within it.
        await OnFilesSelected.InvokeAsync(e.GetMultipleFiles(MaxFiles));
    }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddMultipleAttributes(1, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(AdditionalAttributes));
        __builder.AddAttribute(2, "class", Css.Join("jalrevan-field", "jalrevan-upload", "jalrevan-upload--media", Disabled ? "jalrevan-field--disabled" : null, Class));

        if (!string.IsNullOrWhiteSpace(Label) || !string.IsNullOrWhiteSpace(LinkText))
        {
            __builder.OpenElement(3, "div");
            __builder.AddAttribute(4, "class", "jalrevan-field__label-row");

            if (!string.IsNullOrWhiteSpace(Label))
            {
                __builder.OpenElement(5, "label");
                __builder.AddAttribute(6, "class", "jalrevan-field__label");
                __builder.AddAttribute(7, "for", InputId);
                __builder.AddContent(8, Label);
                __builder.CloseElement();
            }

            if (!string.IsNullOrWhiteSpace(LinkText) && !string.IsNullOrWhiteSpace(LinkHref))
            {
                __builder.OpenComponent<JalrevanLink>(9);
                __builder.AddComponentParameter(10, "Href", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(LinkHref));
                __builder.AddAttribute(11, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    __builder2.AddContent(12, LinkText);
                }
                ));
                __builder.CloseComponent();
            }

            __builder.CloseElement();
        }

        __builder.OpenElement(13, "div");
        __builder.AddAttribute(14, "class", "jalrevan-upload__container jalrevan-upload__container--media");

        // The list is omitted entirely when empty so an unlabelled empty ul is never announced.
        if (Items.Count > 0)
        {
            __builder.OpenElement(15, "ul");
            __builder.AddAttribute(16, "class", "jalrevan-media-list");
            // Falls back to a generic noun when no Label is set, so the list always has an
            // accessible name.
            __builder.AddAttribute(17, "aria-label", "Imagens de " + (Label ?? "envio"));
            foreach (JalrevanUploadItem item in Items)
            {
                __builder.OpenElement(18, "li");
                // The status name becomes a modifier class, for example Uploading gives
                // "jalrevan-media--uploading", so renaming an enum member changes the CSS hook.
                __builder.AddAttribute(19, "class", Css.Join("jalrevan-media", "jalrevan-media--" + item.Status.ToString().ToLowerInvariant()));
                // Keying by the item instance keeps each li, and its img, bound to the same entry
                // when the parent removes or reorders items; the parent must therefore keep the
                // same instance when updating an item's progress or status.
                __builder.SetKey(item);

                if (!string.IsNullOrWhiteSpace(item.PreviewUrl))
                {
                    __builder.OpenElement(20, "img");
                    __builder.AddAttribute(21, "class", "jalrevan-media__img");
                    __builder.AddAttribute(22, "src", item.PreviewUrl);
                    __builder.AddAttribute(23, "alt", item.Name);
                    __builder.CloseElement();
                }
                else
                {
                    // Without a preview, a role="img" placeholder still carries the file name so
                    // each entry stays identifiable.
                    __builder.OpenElement(24, "span");
                    __builder.AddAttribute(25, "class", "jalrevan-media__img jalrevan-media__img--empty");
                    __builder.AddAttribute(26, "role", "img");
                    __builder.AddAttribute(27, "aria-label", item.Name);
                    __builder.OpenComponent<JalrevanIcon>(28);
                    __builder.AddComponentParameter(29, "Name", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(JalrevanIconName.Gallery));
                    __builder.AddComponentParameter(30, "Size", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(24));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                }

                switch (item.Status)
                {
                    case JalrevanUploadStatus.Uploaded:
                        __builder.OpenElement(31, "span");
                        __builder.AddAttribute(32, "class", "jalrevan-media__badge jalrevan-media__badge--success");
                        __builder.AddAttribute(33, "role", "img");
                        __builder.AddAttribute(34, "aria-label", "Enviado");
                        __builder.OpenComponent<JalrevanIcon>(35);
                        __builder.AddComponentParameter(36, "Name", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(JalrevanIconName.Check));
                        __builder.AddComponentParameter(37, "Size", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(16));
                        __builder.CloseComponent();
                        __builder.CloseElement();
                        break;
                    case JalrevanUploadStatus.Uploading:
                        __builder.OpenElement(38, "span");
                        __builder.AddAttribute(39, "class", "jalrevan-media__progress");
                        __builder.OpenComponent<JalrevanLabel>(40);
                        __builder.AddComponentParameter(41, "Size", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(JalrevanSize.Small));
                        // The visible percentage is hidden from assistive technology; the status
                        // span below announces the upload instead, avoiding a read-out on every
                        // progress change.
                        __builder.AddComponentParameter(42, "aria-hidden", "true");
                        __builder.AddAttribute(43, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                            // Clamped so out-of-range progress values from the parent never show,
                            // for example, 120% or -5%.
                            __builder2.AddContent(44, $"{Math.Clamp(item.Progress, 0, 100)}%");
                        }
                        ));
                        __builder.CloseComponent();
                        __builder.AddMarkupContent(45, "\n                                    ");
                        __builder.OpenElement(46, "span");
                        __builder.AddAttribute(47, "class", "jalrevan-visually-hidden");
                        __builder.AddAttribute(48, "role", "status");
                        __builder.AddContent(49, "Enviando ");
                        __builder.AddContent(50, item.Name);
                        __builder.CloseElement();
                        __builder.CloseElement();
                        break;
                    case JalrevanUploadStatus.Failed:
                        // The retry button exists only when a handler is bound, so there is no
                        // button that does nothing when clicked.
                        if (OnRetry.HasDelegate)
                        {
                            __builder.OpenElement(51, "button");
                            __builder.AddAttribute(52, "type", "button");
                            __builder.AddAttribute(53, "class", "jalrevan-media__action jalrevan-media__action--retry");
                            __builder.AddAttribute(54, "aria-label", "Tentar enviar " + item.Name + " de novo");
                            __builder.AddAttribute(55, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => {
                                // The captured loop variable is the item of this iteration, so
                                // each button reports its own entry.
                                return OnRetry.InvokeAsync(item);
                            }));
                            __builder.OpenComponent<JalrevanIcon>(56);
                            __builder.AddComponentParameter(57, "Name", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(JalrevanIconName.Refresh));
                            __builder.AddComponentParameter(58, "Size", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(20));
                            __builder.CloseComponent();
                            __builder.CloseElement();
                        }
                        break;
                }

                if (OnRemove.HasDelegate)
                {
                    __builder.OpenElement(59, "button");
                    __builder.AddAttribute(60, "type", "button");
                    __builder.AddAttribute(61, "class", "jalrevan-media__remove");
                    __builder.AddAttribute(62, "aria-label", "Remover " + item.Name);
                    __builder.AddAttribute(63, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => {
                        return OnRemove.InvokeAsync(item);
                    }));
                    __builder.OpenComponent<JalrevanIcon>(64);
                    __builder.AddComponentParameter(65, "Name", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(JalrevanIconName.Close));
                    __builder.AddComponentParameter(66, "Size", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(16));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                }

                __builder.CloseElement();
            }
            __builder.CloseElement();
        }

        __builder.OpenElement(67, "div");
        // The dragging class depends only on these three events; leaving a child element inside
        // the drop area also raises dragleave, which can clear the flag while the pointer is still
        // over the area.
        __builder.AddAttribute(68, "class", Css.Join("jalrevan-upload__drop", _arrastando ? "jalrevan-upload--dragging" : null));
        __builder.AddAttribute(69, "ondragenter", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.DragEventArgs>(this, () => {
            _arrastando = true;
        }));
        __builder.AddAttribute(70, "ondragleave", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.DragEventArgs>(this, () => {
            _arrastando = false;
        }));
        __builder.AddAttribute(71, "ondrop", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.DragEventArgs>(this, () => {
            _arrastando = false;
        }));

        // The large badge only appears on the empty state; once items exist the list supplies the
        // visuals.
        if (Items.Count == 0)
        {
            __builder.OpenComponent<JalrevanIconBadge>(72);
            __builder.AddComponentParameter(73, "Icon", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(JalrevanIconName.Gallery));
            __builder.AddComponentParameter(74, "Size", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(JalrevanIconBadgeSize.Large));
            __builder.CloseComponent();
        }

        __builder.OpenElement(75, "p");
        __builder.AddAttribute(76, "class", "jalrevan-upload__hint");
        __builder.AddAttribute(77, "id", InputId + "-dica");
        __builder.AddContent(78, Hint);
        __builder.CloseElement();
        __builder.AddMarkupContent(79, "\n            ");
        // Purely visual: removed from tab order and the accessibility tree because the InputFile
        // below is the real control, labelled with the same text.
        __builder.OpenComponent<JalrevanButton>(80);
        __builder.AddComponentParameter(81, "tabindex", "-1");
        __builder.AddComponentParameter(82, "aria-hidden", "true");
        __builder.AddComponentParameter(83, "Disabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Disabled));
        __builder.AddComponentParameter(84, "Class", "jalrevan-upload__button");
        __builder.AddAttribute(85, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
            __builder2.AddContent(86, ButtonText);
        }
        ));
        __builder.CloseComponent();
        __builder.AddMarkupContent(87, "\n            ");
        // The drop area and button work through this input, whose id matches the label's "for" and
        // whose aria attributes carry the hint and error.
        __builder.OpenComponent<InputFile>(88);
        __builder.AddComponentParameter(89, "id", InputId);
        __builder.AddComponentParameter(90, "name", Name);
        __builder.AddComponentParameter(91, "class", "jalrevan-upload__input");
        __builder.AddComponentParameter(92, "OnChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs>(this, Escolher)));
        __builder.AddComponentParameter(93, "multiple", Multiple);
        __builder.AddComponentParameter(94, "accept", Accept);
        __builder.AddComponentParameter(95, "disabled", Disabled);
        // Combines button text and label, for example "Adicionar imagem: Fotos", so the control's
        // purpose is clear out of context.
        __builder.AddComponentParameter(96, "aria-label", string.IsNullOrWhiteSpace(Label) ? ButtonText : ButtonText + ": " + Label);
        __builder.AddComponentParameter(97, "aria-describedby", DescritoPor);
        // A null value omits the attribute rather than rendering aria-invalid="false".
        __builder.AddComponentParameter(98, "aria-invalid", Erro is not null ? "true" : null);
        __builder.CloseComponent();
        __builder.CloseElement();
        __builder.CloseElement();
        // Read once so the rendered check and the content use the same value.
        string? msg = Erro;

        if (msg is not null)
        {
            __builder.OpenElement(99, "p");
            __builder.AddAttribute(100, "class", "jalrevan-field__error");
            // This id must match the one built in DescritoPor for the input's description to
            // resolve.
            __builder.AddAttribute(101, "id", InputId + "-erro");
            __builder.AddContent(102, msg);
            __builder.CloseElement();
        }

        __builder.CloseElement();
    }
}
