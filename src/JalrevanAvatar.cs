using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JALREVAN.UI;

/// <summary>
/// Avatar do JALREVAN UI: foto quando existe, silhueta vetorial quando falta.
/// </summary>
/// <remarks>
/// <para>
/// Use <c>JalrevanAvatar</c> quando uma pessoa precisa aparecer em formato circular, por exemplo em perfil, comentario, responsavel por tarefa ou selecao de usuario.
/// </para>
/// <para>
/// O componente trabalha com a propria pessoa. <c>Name</c> e usado como nome acessivel e tambem pode entrar no tooltip. Quando nao ha imagem nem nome, a silhueta vetorial evita layout quebrado.
/// </para>
/// </remarks>
/// <example>
/// <code>
/// &lt;JalrevanAvatar Src="@Usuario.FotoUrl" Name="@Usuario.Nome" Size="JalrevanSize.Medium" Ring /&gt;
/// &lt;JalrevanAvatar /&gt;
/// </code>
/// </example>
/// <seealso cref="JalrevanAvatarGroup"/>
public class JalrevanAvatar : ComponentBase
{
    /// <summary>
    /// Static and stateless, so every avatar shares one fragment. The paths are drawn in a 64 by 64
    /// box, which matches the viewBox set on both SVG branches below.
    /// </summary>
    private static readonly RenderFragment Silhueta = builder =>
    {
        builder.AddMarkupContent(35, "\n        <path class=\"jalrevan-avatar__fundo\" d=\"M64 32C64 49.67 49.67 64 32 64C14.33 64 0 49.67 0 32C0 14.33 14.33 0 32 0C49.67 0 64 14.33 64 32Z\" b-v92wcs8yjd></path>\n        <path class=\"jalrevan-avatar__figura\" fill-rule=\"evenodd\" d=\"M7.43 52.5C13.3 45.47 22.13 41 32 41C41.87 41 50.7 45.47 56.57 52.5C50.7 59.53 41.87 64 32 64C22.13 64 13.3 59.53 7.43 52.5Z\" b-v92wcs8yjd></path>\n        <path class=\"jalrevan-avatar__figura\" d=\"M44 25C44 31.63 38.63 37 32 37C25.37 37 20 31.63 20 25C20 18.37 25.37 13 32 13C38.63 13 44 18.37 44 25Z\" b-v92wcs8yjd></path>\n    ");
    };

    /// <summary>
    /// Caminho da imagem da pessoa.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Quando <c>Src</c> e valido, o JALREVAN UI usa imagem com <c>loading="lazy"</c>. Se o caminho for null ou branco, a silhueta vetorial aparece.
    /// </para>
    /// </remarks>
    [Parameter] public string? Src { get; set; }

    /// <summary>
    /// Nome da pessoa.
    /// </summary>
    /// <remarks>
    /// <para>
    /// O nome vira o <c>title</c> visual e, quando a imagem existe, vira o texto alternativo. Quando a imagem falta, vira o nome acessivel do SVG.
    /// </para>
    /// </remarks>
    [Parameter] public string? Name { get; set; }

    /// <summary>
    /// Tamanho visual do avatar.
    /// </summary>
    /// <remarks>
    /// <para>
    /// <see cref="JalrevanSize.Medium"/> funciona para listas de contato. <see cref="JalrevanSize.Large"/> fica bom em cartao de perfil e <see cref="JalrevanSize.Small"/> em comentario compacto.
    /// </para>
    /// </remarks>
    [Parameter] public JalrevanSize Size { get; set; } = JalrevanSize.Large;

    /// <summary>
    /// Liga o anel do avatar.
    /// </summary>
    /// <remarks>
    /// <para>
    /// O anel entra depois do tamanho na ordem das classes. Use como destaque pessoal, perfil atual ou selecao, nao como enfeite em toda avatar de lista.
    /// </para>
    /// </remarks>
    [Parameter] public bool Ring { get; set; }

    /// <summary>
    /// Classe CSS extra adicionada ao componente.
    /// </summary>
    /// <remarks>
    /// <para>
    /// A classe extra entra por ultimo em imagem e SVG. Em grupo, ela descreve o avatar individual do grupo.
    /// </para>
    /// </remarks>
    [Parameter] public string? Class { get; set; }

    /// <summary>
    /// Parametros extras capturados pelo Blazor.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Os parametros extras sao copiados para imagem ou SVG sem passar por propriedade propria. Evite <c>class</c>, <c>src</c>, <c>alt</c>, <c>title</c> ou tamanho manual para nao brigar com o contrato do componente.
    /// </para>
    /// </remarks>
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object?>? AdditionalAttributes { get; set; }

    /// <summary>
    /// Pixel size written to width and height. Small is 32 and Medium is 40. Large and any value
    /// not listed here fall back to 64.
    /// </summary>
    private int Pixels => Size switch
    {
        JalrevanSize.Small => 32,
        JalrevanSize.Medium => 40,
        _ => 64
    };

    private string RootClass
    {
        get
        {
            // Any size not listed, Large included, gets the large modifier, so it stays in step
            // with Pixels.
            var tamanho = Size switch
            {
                JalrevanSize.Small => "jalrevan-avatar--small",
                JalrevanSize.Medium => "jalrevan-avatar--medium",
                _ => "jalrevan-avatar--large"
            };

            // The order is base, size, ring, then the caller's Class, so the caller's rules come
            // last.
            return Css.Join("jalrevan-avatar", tamanho, Ring ? "jalrevan-avatar--ring" : null, Class);
        }
    }

    /// <summary>
    /// There are three outcomes. A non-blank Src gives an img. Otherwise a blank Name gives a
    /// hidden silhouette, and any other Name gives a labelled silhouette. Each branch uses its own
    /// sequence range, so switching between them replaces the element instead of patching it.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!string.IsNullOrWhiteSpace(Src))
        {
            builder.OpenElement(0, "img");
            // Extra attributes go first, so the attributes added after them win when names
            // collide.
            builder.AddMultipleAttributes(1, AdditionalAttributes);
            builder.AddAttribute(2, "class", RootClass);
            builder.AddAttribute(3, "src", Src);
            // A null Name becomes an empty alt, which marks the picture as decorative instead of
            // leaving alt out. A null title is not written at all.
            builder.AddAttribute(4, "alt", Name ?? "");
            builder.AddAttribute(5, "title", Name);
            // A fixed width and height reserve the space before the lazy image arrives.
            builder.AddAttribute(6, "width", Pixels);
            builder.AddAttribute(7, "height", Pixels);
            builder.AddAttribute(8, "loading", "lazy");
            // This is the scope attribute for the component's isolated styles. Markup without it
            // does not match those rules, which is why the silhouette paths carry it too.
            builder.AddAttribute(9, "b-v92wcs8yjd");
            builder.CloseElement();
            return;
        }

        // A whitespace-only name counts as no name. With nothing to announce, the silhouette is
        // hidden from assistive technology.
        if (string.IsNullOrWhiteSpace(Name))
        {
            builder.OpenElement(10, "svg");
            builder.AddMultipleAttributes(11, AdditionalAttributes);
            builder.AddAttribute(12, "class", RootClass);
            builder.AddAttribute(13, "viewBox", "0 0 64 64");
            builder.AddAttribute(14, "width", Pixels);
            builder.AddAttribute(15, "height", Pixels);
            builder.AddAttribute(16, "aria-hidden", "true");
            builder.AddAttribute(17, "focusable", "false");
            builder.AddAttribute(18, "b-v92wcs8yjd");
            builder.AddContent(19, Silhueta);
            builder.CloseElement();
            return;
        }

        builder.OpenElement(20, "svg");
        builder.AddMultipleAttributes(21, AdditionalAttributes);
        builder.AddAttribute(22, "class", RootClass);
        builder.AddAttribute(23, "viewBox", "0 0 64 64");
        builder.AddAttribute(24, "width", Pixels);
        builder.AddAttribute(25, "height", Pixels);
        // With a name, the SVG is exposed as one image named by aria-label, and the inner title
        // gives the hover tooltip.
        builder.AddAttribute(26, "role", "img");
        builder.AddAttribute(27, "aria-label", Name);
        builder.AddAttribute(28, "focusable", "false");
        builder.AddAttribute(29, "b-v92wcs8yjd");
        builder.OpenElement(30, "title");
        builder.AddAttribute(31, "b-v92wcs8yjd");
        builder.AddContent(32, Name);
        builder.CloseElement();
        builder.AddMarkupContent(33, "\n        ");
        builder.AddContent(34, Silhueta);
        builder.CloseElement();
    }
}
