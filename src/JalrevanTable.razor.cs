/*
 * Renders a captioned, scrollable table shell whose body shows either the caller's rows or a
 * single status cell for loading, error or empty states. Estado reduces the three flags to one
 * state. Optional header/toolbar and footer bands sit outside the scroll container, and Head is
 * wrapped in its own header row. Each status falls back to a built-in JalrevanEmptyState or
 * paragraph when the caller supplies no custom fragment.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

public class JalrevanTable : ComponentBase
{
    /// <summary>
    /// Defaults to empty, and EditorRequired only warns in tooling, so an omitted caption leaves
    /// the hidden caption blank.
    /// </summary>
    [Parameter, EditorRequired] public string Caption { get; set; } = string.Empty;
    [Parameter] public string LoadingText { get; set; } = "Carregando...";
    [Parameter] public string EmptyText { get; set; } = "Nada para mostrar aqui ainda.";
    [Parameter] public string ErrorTitle { get; set; } = "Não deu para carregar";
    [Parameter] public string ErrorText { get; set; } = "Tivemos um problema técnico, por favor tente de novo em alguns minutos.";
    [Parameter] public RenderFragment? Head { get; set; }
    [Parameter] public RenderFragment? Body { get; set; }
    [Parameter] public RenderFragment? Header { get; set; }
    [Parameter] public RenderFragment? Toolbar { get; set; }
    [Parameter] public RenderFragment? Footer { get; set; }
    [Parameter] public bool Loading { get; set; }
    [Parameter] public bool IsEmpty { get; set; }
    [Parameter] public bool Error { get; set; }
    [Parameter] public RenderFragment? Empty { get; set; }
    [Parameter] public RenderFragment? ErrorContent { get; set; }
    [Parameter] public JalrevanMascotName? ErrorMascot { get; set; }
    [Parameter] public JalrevanMascotName? LoadingMascot { get; set; }
    [Parameter] public string? Class { get; set; }
    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    /// <summary>
    /// Order sets priority: with Error and Loading both true the error shows. IsEmpty is consulted
    /// only when neither is set, and all three false means the Body rows render.
    /// </summary>
    private EstadoDaTabela Estado
    {
        get
        {
            if (Error) return EstadoDaTabela.Erro;
            if (Loading) return EstadoDaTabela.Carregando;
            if (IsEmpty) return EstadoDaTabela.Vazio;
            return EstadoDaTabela.Linhas;
        }
    }

    private enum EstadoDaTabela { Linhas, Carregando, Vazio, Erro }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        // Splatted before class, so the class written next replaces any passed class; use Class to
        // add more.
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", Css.Join("jalrevan-table", Class));

        // The band appears if either slot is set; the title div is emitted even when only Toolbar
        // is given, and is then empty.
        if (Header is not null || Toolbar is not null)
        {
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "jalrevan-table__cabecalho");

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "jalrevan-table__titulo");
            builder.AddContent(7, Header);
            builder.CloseElement();

            if (Toolbar is not null)
            {
                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "jalrevan-table__acoes");
                builder.AddContent(10, Toolbar);
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "jalrevan-table__rolagem");
        // tabindex 0 makes the scroll container keyboard-focusable, so a wide table can be
        // scrolled without a mouse.
        builder.AddAttribute(13, "tabindex", "0");

        builder.OpenElement(14, "table");
        builder.AddAttribute(15, "class", "jalrevan-table__grade");

        // The caption is always rendered, only visually hidden, giving the table its accessible
        // name from Caption.
        builder.OpenElement(16, "caption");
        builder.AddAttribute(17, "class", "jalrevan-visually-hidden");
        builder.AddContent(18, Caption);
        builder.CloseElement();

        if (Head is not null)
        {
            // Head is placed inside a single tr, so it should supply header cells rather than a
            // whole row.
            builder.OpenElement(19, "thead");
            builder.AddAttribute(20, "class", "jalrevan-table__thead");
            builder.OpenElement(21, "tr");
            builder.AddContent(22, Head);
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.OpenElement(23, "tbody");
        // Body is rendered only in the Linhas state; in every other state it is left out entirely
        // and one status row takes its place.
        if (Estado == EstadoDaTabela.Linhas)
        {
            builder.AddContent(24, Body);
        }
        else
        {
            builder.OpenElement(25, "tr");
            builder.OpenElement(26, "td");
            builder.AddAttribute(27, "class", "jalrevan-table__estado");
            builder.AddAttribute(28, "colspan", "99");

            // Loading with a mascot adds a decorative 96-wide mascot before the same status
            // paragraph that the plain branch renders. The two branches keep separate sequence
            // numbers for the diff.
            if (Estado == EstadoDaTabela.Carregando && LoadingMascot is { } loadingMascot)
            {
                builder.OpenElement(29, "div");
                builder.AddAttribute(30, "class", "jalrevan-table__carregando-com-mascote");
                builder.OpenComponent<JalrevanMascot>(31);
                builder.AddComponentParameter(32, "Name", loadingMascot);
                builder.AddComponentParameter(33, "Decorative", true);
                builder.AddComponentParameter(34, "Width", 96);
                builder.CloseComponent();
                builder.AddMarkupContent(35, "\n                                        ");
                builder.OpenElement(36, "p");
                builder.AddAttribute(37, "class", "jalrevan-table__carregando");
                // role status marks the loading text as a live status region, so screen readers
                // announce it.
                builder.AddAttribute(38, "role", "status");
                builder.AddContent(39, LoadingText);
                builder.CloseElement();
                builder.CloseElement();
            }
            else if (Estado == EstadoDaTabela.Carregando)
            {
                builder.OpenElement(40, "p");
                builder.AddAttribute(41, "class", "jalrevan-table__carregando");
                builder.AddAttribute(42, "role", "status");
                builder.AddContent(43, LoadingText);
                builder.CloseElement();
            }
            else if (Estado == EstadoDaTabela.Erro)
            {
                // A custom ErrorContent replaces everything. Otherwise a danger-colored empty
                // state shows ErrorTitle and ErrorText, with the mascot when ErrorMascot has a
                // value and the danger-triangle icon when it does not.
                if (ErrorContent is not null)
                {
                    builder.AddContent(44, ErrorContent);
                }
                else if (ErrorMascot is { } errorMascot)
                {
                    builder.OpenComponent<JalrevanEmptyState>(45);
                    builder.AddComponentParameter(46, "Color", JalrevanColor.Danger);
                    builder.AddComponentParameter(47, "Mascot", errorMascot);
                    builder.AddComponentParameter(48, "Status", true);
                    builder.AddComponentParameter(49, "Title", ErrorTitle);
                    builder.AddComponentParameter(50, "Description", ErrorText);
                    builder.CloseComponent();
                }
                else
                {
                    builder.OpenComponent<JalrevanEmptyState>(51);
                    builder.AddComponentParameter(52, "Color", JalrevanColor.Danger);
                    builder.AddComponentParameter(53, "Icon", JalrevanIconName.DangerTriangle);
                    builder.AddComponentParameter(54, "Status", true);
                    builder.AddComponentParameter(55, "Title", ErrorTitle);
                    builder.AddComponentParameter(56, "Description", ErrorText);
                    builder.CloseComponent();
                }
            }
            else
            {
                // Reached only in the Vazio state: a custom Empty fragment, or else a default
                // empty state whose only title is EmptyText.
                if (Empty is not null)
                {
                    builder.AddContent(57, Empty);
                }
                else
                {
                    builder.OpenComponent<JalrevanEmptyState>(58);
                    builder.AddComponentParameter(59, "Title", EmptyText);
                    builder.AddComponentParameter(60, "Status", true);
                    builder.CloseComponent();
                }
            }

            // Closes the td, then the tr, of the status row.
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.CloseElement(); // </tbody>

        builder.CloseElement(); // </table>
        builder.CloseElement(); // .jalrevan-table__rolagem

        // The footer follows the scroll container, so it stays outside the scrolling area.
        if (Footer is not null)
        {
            builder.OpenElement(61, "div");
            builder.AddAttribute(62, "class", "jalrevan-table__rodape");
            builder.AddContent(63, Footer);
            builder.CloseElement();
        }

        builder.CloseElement(); // root
    }
}
