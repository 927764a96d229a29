namespace JALREVAN.UI;

/// <summary>
/// O que o <see cref="JalrevanDataTable{TItem}"/> passa em cascata às suas colunas: no cabeçalho, a ordenação atual e
/// quem a muda; em cada linha, o item.
/// </summary>
public class JalrevanColumnContext<TItem>
{
    /// <summary>Verdadeiro no cabeçalho; falso nas linhas.</summary>
    public bool Header { get; set; }

    /// <summary>O título da coluna pela qual a tabela está ordenada.</summary>
    public string? SortedBy { get; set; }

    /// <summary>A direção da ordenação atual.</summary>
    public JalrevanSortDirection Direction { get; set; }

    /// <summary>Pede a ordenação pela coluna (título) na direção dada.</summary>
    public Func<string, JalrevanSortDirection, Task>? OnSort { get; set; }

    /// <summary>O item da linha.</summary>
    public TItem Item { get; set; } = default!;
}
