namespace JALREVAN.UI;

/// <summary>
/// Uma imagem na lista do <see cref="JalrevanMediaUpload"/>. É a página que cria e atualiza cada item (o estado e o
/// progresso do envio); o componente reconhece-o pela própria instância, por isso o mesmo objeto é alterado no lugar.
/// </summary>
public class JalrevanUploadItem
{
    /// <summary>O nome do ficheiro.</summary>
    public string Name { get; set; } = string.Empty;

    /// <summary>O endereço da miniatura; sem ele aparece um ícone.</summary>
    public string? PreviewUrl { get; set; }

    /// <summary>Em que ponto está o envio.</summary>
    public JalrevanUploadStatus Status { get; set; }

    /// <summary>O progresso do envio, de 0 a 100.</summary>
    public int Progress { get; set; }
}
