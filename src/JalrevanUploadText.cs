using System.Globalization;

namespace JALREVAN.UI;

/// <summary>
/// Textos e imagens dos ficheiros enviados: a imagem do tipo de ficheiro e o tamanho legível.
/// </summary>
public static class JalrevanUploadText
{
    /// <summary>
    /// A imagem do tipo do ficheiro, pela extensão do nome (<c>relatorio.PDF</c> é <see cref="JalrevanFileIconName.Pdf"/>);
    /// uma extensão que o kit não desenha fica com <see cref="JalrevanFileIconName.Txt"/>.
    /// </summary>
    public static JalrevanFileIconName IconFor(string fileName)
    {
        var extensao = Path.GetExtension(fileName ?? "").TrimStart('.').ToLowerInvariant();
        return extensao switch
        {
            "jpeg" => JalrevanFileIconName.Jpg,
            "docx" => JalrevanFileIconName.Doc,
            "xlsx" => JalrevanFileIconName.Xls,
            "pptx" => JalrevanFileIconName.Ppt,
            // FolderYellow is the folder picture, never a file extension.
            _ when extensao.All(char.IsAsciiLetterOrDigit) && extensao != "folderyellow"
                && Enum.TryParse<JalrevanFileIconName>(extensao, ignoreCase: true, out var nome) => nome,
            _ => JalrevanFileIconName.Txt
        };
    }

    /// <summary>O tamanho com uma casa decimal e a unidade, por exemplo "2,3 MB"; abaixo de 1 KB, em bytes ("512 B").</summary>
    public static string Size(long bytes)
    {
        string[] unidades = ["KB", "MB", "GB", "TB"];
        if (bytes < 1024) return $"{bytes} B";
        double valor = bytes;
        var indice = -1;
        while (valor >= 1024 && indice < unidades.Length - 1)
        {
            valor /= 1024;
            indice++;
        }
        return valor.ToString("0.0", CultureInfo.InvariantCulture).Replace('.', ',') + " " + unidades[indice];
    }
}
