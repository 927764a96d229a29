using Microsoft.AspNetCore.Components;

namespace JALREVAN.UI
{
    /// <summary>
    /// Descritor de uma pose de mascote: arquivo, texto alternativo,
    /// proporção nativa da imagem e larguras disponíveis.
    /// </summary>
    public sealed record JalrevanMascotInfo(
        string   Arquivo,     // slug da pose
        string   Alt,         // aria-label padrão
        double   Proporcao,   // largura ÷ altura nativa da imagem
        int[]    Larguras);   // larguras disponíveis
}
