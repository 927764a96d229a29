namespace JALREVAN.UI;

// Utilitário interno: a classe de alinhamento das células, com os mesmos nomes da do JalrevanHeaderCell.
internal static class JalrevanCellCss
{
    public static string Align(JalrevanAlign align) => align switch
    {
        JalrevanAlign.Center => "jalrevan-cell--centro",
        JalrevanAlign.End => "jalrevan-cell--fim",
        _ => "jalrevan-cell--inicio"
    };
}
