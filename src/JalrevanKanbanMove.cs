namespace JALREVAN.UI;

// Um movimento num `JalrevanKanban<TItem>`: o item arrastado, a coluna de origem, a de destino e a posição nela.
public sealed record JalrevanKanbanMove<TItem>(TItem Item, string FromColumnId, string ToColumnId, int ToIndex);
