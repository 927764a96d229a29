using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace JALREVAN.UI
{
    /// <summary>
    /// Campo de texto: a moldura do campo com o campo de entrada <c>&lt;input&gt;</c>, em modo padrão ou imediato.
    /// </summary>
    public partial class JalrevanTextField : JalrevanStringInputBase
    {
        /// <summary>
        /// O tipo do campo: texto, e-mail, palavra-passe, pesquisa, telefone ou endereço WEB.
        /// </summary>
        [Parameter]
        public JalrevanTextFieldType Type { get; set; }

        /// <summary>
        /// O símbolo à esquerda do campo.
        /// </summary>
        [Parameter]
        public JalrevanIconName? StartIcon { get; set; }

        /// <summary>
        /// O símbolo à direita do campo.
        /// </summary>
        [Parameter]
        public JalrevanIconName? EndIcon { get; set; }

        /// <summary>
        /// Um texto que segue o valor do campo, como a unidade. Ocupa um <c>&lt;span&gt;</c> colado ao campo de entrada
        /// e só aparece quando não está em branco.
        /// </summary>
        [Parameter]
        public string Suffix { get; set; }

        /// <summary>
        /// Verdadeiro para o modo imediato (<c>oninput</c>); falso, modo padrão (<c>onchange</c>).
        /// </summary>
        [Parameter]
        public bool Immediate { get; set; }

        /// <summary>
        /// Classes extra.
        /// </summary>
        [Parameter]
        public string Class { get; set; }

        /// <summary>
        /// O atributo <c>type</c> que o campo leva, conforme <see cref="Type"/>.
        /// </summary>
        private string Tipo => Type switch
        {
            JalrevanTextFieldType.Email => "email",
            JalrevanTextFieldType.Password => "password",
            JalrevanTextFieldType.Search => "search",
            JalrevanTextFieldType.Tel => "tel",
            JalrevanTextFieldType.Url => "url",
            _ => "text",
        };
    }
}
