using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace JALREVAN.UI
{
    /// <summary>
    /// Área de texto: a moldura do campo com o campo de entrada <c>&lt;textarea&gt;</c>. O valor muda ao sair do
    /// campo (<c>onchange</c>) e a altura fixa-se em linhas (<see cref="Rows"/>).
    /// </summary>
    public partial class JalrevanTextArea : JalrevanStringInputBase
    {
        /// <summary>
        /// Classes extra.
        /// </summary>
        [Parameter]
        public string Class { get; set; }

        /// <summary>
        /// O tamanho da área, em linhas de texto.
        /// </summary>
        [Parameter]
        public int Rows { get; set; } = 7;
    }
}
