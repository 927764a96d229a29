using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

/// <summary>
/// Agrupa avatares e mostra o restante como "+N".
/// </summary>
/// <remarks>
/// <para>
/// Use <c>JalrevanAvatarGroup</c> em areas colaborativas, responsaveis por tarefa, participantes de mesa, membros de sala e grupos de pessoas.
/// </para>
/// <para>
/// O grupo exibe no maximo <c>Max</c> avatares. Quando sobram pessoas, mostra mais um item visual com o total restante.
/// </para>
/// </remarks>
/// <example>
/// <code>
/// &lt;JalrevanAvatarGroup Items="@Participantes" Max="3" Label="Participantes da mesa" /&gt;
/// </code>
/// </example>
/// <seealso cref="JalrevanAvatarItem"/>
/// <seealso cref="JalrevanAvatar"/>
public class JalrevanAvatarGroup : ComponentBase
{
    /// <summary>
    /// Pessoas que entram no grupo.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Cada item vira um <see cref="JalrevanAvatar"/> pequeno com anel de grupo. A ordem da lista e preservada antes de aplicar <c>Max</c>.
    /// </para>
    /// </remarks>
    [Parameter, EditorRequired] public IReadOnlyList<JalrevanAvatarItem> Items { get; set; } = Array.Empty<JalrevanAvatarItem>();

    /// <summary>
    /// Quantas pessoas aparecem antes do indicador "+N".
    /// </summary>
    /// <remarks>
    /// <para>
    /// O valor minimo e 1. Se a lista tiver 8 pessoas e <c>Max</c> for 4, o grupo mostra quatro pessoas e "+4". Se tiver quatro ou menos, mostra todas sem indicador.
    /// </para>
    /// </remarks>
    [Parameter] public int Max { get; set; } = 4;

    /// <summary>
    /// Texto do grupo para leitores de tela.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Quando nao vier, o JALREVAN UI monta uma frase simples com a quantidade de pessoas. Use um nome especifico quando o contexto for importante, como "Participantes da mesa" ou "Equipe responsavel".
    /// </para>
    /// </remarks>
    [Parameter] public string? Label { get; set; }

    /// <summary>
    /// Classe CSS extra adicionada ao wrapper do grupo.
    /// </summary>
    /// <remarks>
    /// <para>
    /// A classe vai no wrapper do grupo. Os avatares internos continuam com as classes proprias do JALREVAN UI.
    /// </para>
    /// </remarks>
    [Parameter] public string? Class { get; set; }

    /// <summary>
    /// Parametros extras capturados pelo Blazor.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Os parametros extras entram no wrapper da lista. Evite <c>class</c>, <c>role</c> ou <c>aria-label</c> para nao brigar com o contrato do grupo.
    /// </para>
    /// </remarks>
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object?>? AdditionalAttributes { get; set; }

    /// <summary>
    /// With 8 items and Max 3, the group shows 3 avatars and "+5". With 2 items and Max 3, it shows
    /// both and no indicator. An empty list renders an empty group.
    /// </summary>
    private int Visiveis => Math.Min(Max, Items.Count);
    private int Restantes => Items.Count - Visiveis;
    /// <summary>
    /// The default label counts every item, hidden ones included, giving "8 pessoas" for the case
    /// above. A given Label replaces it entirely, even when it is blank.
    /// </summary>
    private string RotuloGrupo => Label ?? (Items.Count == 1 ? "1 pessoa" : $"{Items.Count} pessoas");

    /// <summary>
    /// This runs on every parameter update, before rendering. A Max of 0 fails here instead of
    /// rendering no avatars and a full "+N".
    /// </summary>
    protected override void OnParametersSet()
    {
        if (Max < 1)
            throw new ArgumentOutOfRangeException(nameof(Max), Max, "O grupo precisa mostrar pelo menos 1 avatar.");
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        // Extra attributes come first, so the class, role and aria-label set after them win.
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", Css.Join("jalrevan-avatar-group", Class));
        builder.AddAttribute(3, "role", "group");
        builder.AddAttribute(4, "aria-label", RotuloGrupo);
        builder.AddAttribute(5, "b-yv86pxszkq");

        // No key is set, so avatars are matched by position. Inserting at the front updates the
        // parameters of every avatar after it.
        foreach (var pessoa in Items.Take(Visiveis))
        {
            // Size, ring and item class are fixed here. Each item controls only Src and Name.
            builder.OpenComponent<JalrevanAvatar>(6);
            builder.AddComponentParameter(7, "Src", pessoa.Src);
            builder.AddComponentParameter(8, "Name", pessoa.Name);
            builder.AddComponentParameter(9, "Size", JalrevanSize.Small);
            builder.AddComponentParameter(10, "Ring", true);
            builder.AddComponentParameter(11, "Class", "jalrevan-avatar-group__item");
            builder.CloseComponent();
        }

        if (Restantes > 0)
        {
            builder.OpenElement(12, "span");
            builder.AddAttribute(13, "class", "jalrevan-avatar-group__more");
            // Hidden from screen readers because the default group label already states the total.
            builder.AddAttribute(14, "aria-hidden", "true");
            builder.AddAttribute(15, "b-yv86pxszkq");
            builder.AddContent(16, "+");
            builder.AddContent(17, Restantes);
            builder.CloseElement();
        }

        builder.CloseElement();
    }
}
