/*
 * Renders a table cell holding a labelled checkbox for row selection, bound two-way through
 * Selected and SelectedChanged. The input shows Selected, and on change Alternar sends the new
 * checked state to the parent. The component keeps no state of its own, so the box stays in step
 * only if the parent feeds the value back into Selected. A decorative check icon sits beside the
 * input.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

public class JalrevanCellSelect : ComponentBase
{
    [Parameter] public bool Selected { get; set; }
    [Parameter] public EventCallback<bool> SelectedChanged { get; set; }
    [Parameter, EditorRequired] public string Label { get; set; } = string.Empty;
    [Parameter] public bool Disabled { get; set; }
    [Parameter] public string? Class { get; set; }

    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    /// <summary>
    /// The event value is tested with "is true", so any other value, null included, is reported as
    /// false.
    /// </summary>
    private Task Alternar(ChangeEventArgs e)
        => SelectedChanged.InvokeAsync(e.Value is true);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "td");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", Css.Join("jalrevan-cell", "jalrevan-cell--escolha", Class));

        builder.OpenElement(3, "label");
        builder.AddAttribute(4, "class", "jalrevan-choice");

        builder.OpenElement(5, "input");
        builder.AddAttribute(6, "type", "checkbox");
        builder.AddAttribute(7, "class", "jalrevan-choice__input");
        builder.AddAttribute(8, "checked", Selected);
        builder.AddAttribute(9, "disabled", Disabled);
        // Label has no visible text here and reaches the user only as the input's aria-label.
        builder.AddAttribute(10, "aria-label", Label);
        builder.AddAttribute(11, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, Alternar));
        builder.CloseElement();

        builder.AddMarkupContent(12, "\n        ");

        builder.OpenElement(13, "span");
        builder.AddAttribute(14, "class", "jalrevan-choice__mark jalrevan-choice__mark--checkbox");
        builder.AddAttribute(15, "aria-hidden", "true");

        builder.OpenComponent<JalrevanIcon>(16);
        builder.AddComponentParameter(17, "Name", JalrevanIconName.Check);
        builder.AddComponentParameter(18, "Size", 20);
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }
}
