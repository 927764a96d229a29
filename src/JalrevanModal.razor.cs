using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace JALREVAN.UI;

/// <summary>
/// Modal: caixote de conteudo que aparece no meio da tela e toma o foco ate fechar. Deixa <see cref="CloseOnBackdrop"/> falso quando fechar por clique fora vai perder dado.
/// </summary>
/// <remarks>
/// Conteudo descartavel mora aqui; quando a decisao e continuar ou cancelar, use <see cref="JalrevanConfirmDialog"/>; quando a navegacao empurra o conteudo para o lado, use <see cref="JalrevanDrawer"/>. So renderiza enquanto <c>Open</c> for true; deixe <c>Open</c> controlar se esta visivel ou nao.
/// </remarks>
public partial class JalrevanModal : ComponentBase
{
    private readonly string _id = $"jalrevan-modal-{Guid.NewGuid():N}";
    private ElementReference _caixa;
    private bool _estavaAberto;
    private bool _focarCaixa;
    private bool _devolverFoco;

    private string TituloId => _id + "-titulo";

    /// <summary>True abre o modal e tira o foco do resto da tela.</summary>
    [Parameter] public bool Open { get; set; }

    /// <summary>Permite o bind de Open pelo componente pai.</summary>
    [Parameter] public EventCallback<bool> OpenChanged { get; set; }

    /// <summary>Titulo falado como nome da caixa.</summary>
    [Parameter] public string? Title { get; set; }

    /// <summary>Nome acessivel quando nao ha Title.</summary>
    [Parameter] public string? Label { get; set; }

    /// <summary>Miolo da caixa.</summary>
    [Parameter] public RenderFragment? ChildContent { get; set; }

    /// <summary>Elemento que recebe o foco de volta quando fechar.</summary>
    [Parameter] public ElementReference? ReturnFocusTo { get; set; }

    /// <summary>True permite Escape fechar o modal.</summary>
    [Parameter] public bool CloseOnEscape { get; set; } = true;

    /// <summary>True permite clique fora fechar o modal.</summary>
    [Parameter] public bool CloseOnBackdrop { get; set; } = true;

    /// <summary>Classe adicional opcional.</summary>
    [Parameter] public string? Class { get; set; }

    /// <summary>Atributos extras repassados ao elemento raiz.</summary>
    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Nothing is rendered while closed, so the box, its focus handlers and the _caixa
        // reference exist only while Open is true.
        if (!Open)
        {
            return;
        }

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", Css.Join(new string?[] { "jalrevan-modal", Class }));
        builder.AddMultipleAttributes(2, AdditionalAttributes);

        builder.OpenElement(3, "button");
        builder.AddAttribute(4, "type", "button");
        builder.AddAttribute(5, "class", "jalrevan-modal__cortina");
        builder.AddAttribute(6, "tabindex", "-1");
        builder.AddAttribute(7, "aria-hidden", "true");
        // The backdrop is a button hidden from assistive tech and kept out of the tab order; it
        // only catches clicks outside the box.
        builder.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AoClicarNaCortina));
        builder.CloseElement();

        // Sentinels with tabindex 0 sit before and after the box. Tabbing past either edge lands
        // on one, and DevolverFoco moves focus back into the box, which keeps keyboard focus
        // inside the modal.
        builder.OpenElement(10, "span");
        builder.AddAttribute(11, "class", "jalrevan-modal__sentinela");
        builder.AddAttribute(12, "tabindex", "0");
        builder.AddAttribute(13, "onfocus", EventCallback.Factory.Create<FocusEventArgs>(this, DevolverFoco));
        builder.CloseElement();

        builder.OpenElement(15, "div");
        builder.AddAttribute(16, "class", "jalrevan-modal__caixa");
        builder.AddAttribute(17, "role", "dialog");
        builder.AddAttribute(18, "aria-modal", "true");
        // Exactly one accessible name source is used: the h2 id when Title exists, otherwise
        // Label. If both Title and Label are null, the dialog has no name.
        builder.AddAttribute(19, "aria-labelledby", Title is null ? null : TituloId);
        builder.AddAttribute(20, "aria-label", Title is null ? Label : null);
        // With tabindex -1 the box can receive focus from code without becoming a tab stop.
        builder.AddAttribute(21, "tabindex", "-1");
        // The handler sits on the box, so Escape is seen only while focus is inside it, including
        // in child content.
        builder.AddAttribute(22, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, AoTeclar));
        // Captured on each render, because the element is recreated every time the modal opens
        // again.
        builder.AddElementReferenceCapture(23, valor => _caixa = valor);
        if (Title is { } titulo)
        {
            builder.OpenElement(24, "h2");
            builder.AddAttribute(25, "id", TituloId);
            builder.AddAttribute(26, "class", "jalrevan-modal__titulo");
            builder.AddContent(27, titulo);
            builder.CloseElement();
        }
        builder.AddContent(28, ChildContent);
        builder.CloseElement();

        builder.OpenElement(30, "span");
        builder.AddAttribute(31, "class", "jalrevan-modal__sentinela");
        builder.AddAttribute(32, "tabindex", "0");
        builder.AddAttribute(33, "onfocus", EventCallback.Factory.Create<FocusEventArgs>(this, DevolverFoco));
        builder.CloseElement();

        builder.CloseElement();
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // Focusing the box happens after render, because _caixa is valid only once the element
        // exists in the DOM.
        if (_focarCaixa)
        {
            _focarCaixa = false;
            await _caixa.FocusAsync();
        }
        else if (_devolverFoco)
        {
            _devolverFoco = false;
            // Without ReturnFocusTo, focus is left wherever the browser puts it after the modal is
            // removed.
            if (ReturnFocusTo is not { } destino)
            {
                return;
            }

            try
            {
                await destino.FocusAsync();
            }
            catch (JSException)
            {
                // O elemento sumiu com a tela; fechar nao pode quebrar por isso.
            }
        }
    }

    /// <summary>Fecha o modal por programacao.</summary>
    public Task CloseAsync() => Fechar();

    /// <summary>
    /// With CloseOnBackdrop false, a click outside is ignored, so content the user is still editing
    /// is not lost.
    /// </summary>
    private Task AoClicarNaCortina() => CloseOnBackdrop ? Fechar() : Task.CompletedTask;

    private Task AoTeclar(KeyboardEventArgs e) =>
        e.Key == "Escape" && CloseOnEscape ? Fechar() : Task.CompletedTask;

    /// <summary>
    /// Used by both sentinels: focus goes back to the box itself, not to its first or last control.
    /// </summary>
    private async Task DevolverFoco() => await _caixa.FocusAsync();
}
