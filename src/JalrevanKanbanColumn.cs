namespace JALREVAN.UI;

// Uma coluna de um JalrevanKanban: o identificador, o rótulo e a lista dos itens que a ocupam.
public sealed record JalrevanKanbanColumn<TItem>(string Id, string Title, IReadOnlyList<TItem> Items);
