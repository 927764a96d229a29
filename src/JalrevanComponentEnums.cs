namespace JALREVAN.UI;

public enum JalrevanAccent
{
    /// <summary>Roxo</summary>
    Purple,

    /// <summary>Azul</summary>
    Blue,

    /// <summary>Preto</summary>
    Black,
}

public enum JalrevanActivityTimestampPosition
{
    /// <summary>Abaixo do texto da linha</summary>
    Bottom,

    /// <summary>Canto superior direito</summary>
    TopRight,
}

public enum JalrevanActivityTracker
{
    /// <summary>Ponto colorido</summary>
    Dot,

    /// <summary>Icone</summary>
    Icon,

    /// <summary>Avatar (iniciais)</summary>
    Avatar,
}

public enum JalrevanAlign
{
    Start,
    Center,
    End,
}

public enum JalrevanArtisticVariant
{
    /// <summary>Gradiente colorido</summary>
    Gradient,

    /// <summary>Glow — verde</summary>
    Glow,
}

/// <summary>
/// Diverging bars extend both ways from zero, so data may be negative.
/// </summary>
public enum JalrevanBarLayout
{
    /// <summary>Barras na vertical</summary>
    Vertical,

    /// <summary>Barras na horizontal</summary>
    Horizontal,

    /// <summary>Barras para os dois lados do zero</summary>
    Diverging,
}

public enum JalrevanButtonType
{
    Button,
    Submit,
    Reset,
}

public enum JalrevanButtonVariant
{
    Filled,
    Soft,
    Outlined,
}

/// <summary>
/// Range mode selects a date range instead of a single date.
/// </summary>
public enum JalrevanCalendarMode
{
    /// <summary>Uma data e selecionada</summary>
    Single,

    /// <summary>Um <see cref="JalrevanDateRange" /> e selecionado</summary>
    Range,
}

public enum JalrevanCalendarView
{
    Month,
    Week,
    Day,
}

/// <summary>
/// Menu opens a three-dot menu in the footer.
/// </summary>
public enum JalrevanCardAction
{
    /// <summary>Data + titulo + descricao; sem rodape</summary>
    None,

    /// <summary>Barra de rodape com botao de acao primaria e opcionalmente um icone de secundaria</summary>
    Button,

    /// <summary>Barra de rodape com botao-icone de menu (tres pontos) abrindo <see cref="JalrevanMenu" /></summary>
    Menu,
}

/// <summary>
/// Two palettes for chart series colours.
/// </summary>
public enum JalrevanChartPalette
{
    /// <summary>Variacoes de roxo e glow de verde</summary>
    Monochromatic,

    /// <summary>Vinho, azul escuro, cinza escuro e verde</summary>
    FullColor,
}

public enum JalrevanChartSize
{
    Small,
    Medium,
    Large,
}

/// <summary>
/// Left is the sender and right the connected user.
/// </summary>
public enum JalrevanChatSide
{
    /// <summary>Remetente (balao branco, alinhado a esquerda)</summary>
    Left,

    /// <summary>Usuario conectado (balao preto, alinhado a direita)</summary>
    Right,
}

public enum JalrevanColor
{
    Accent,
    Neutral,
    Success,
    Danger,
    Warning,
    Info,
    Inverse,
}

/// <summary>
/// Accessible and original colour sets.
/// </summary>
public enum JalrevanColorScheme
{
    /// <summary>Paleta acessivel</summary>
    Accessible,

    /// <summary>Paleta original do JALREVAN</summary>
    Original,
}

public enum JalrevanDialogAlign
{
    /// <summary>Corpo centralizado</summary>
    Center,

    /// <summary>Corpo a esquerda</summary>
    Left,
}

/// <summary>
/// Half is a semicircle open upward.
/// </summary>
public enum JalrevanDonutShape
{
    /// <summary>Rosca completa (360 graus)</summary>
    Full,

    /// <summary>Meia-lua (180 graus abertos para cima)</summary>
    Half,
}

public enum JalrevanDonutThickness
{
    Thin,
    Thick,
}

public enum JalrevanFieldBackground
{
    /// <summary>Fundo branco</summary>
    White,

    /// <summary>Fundo cinza-azulado</summary>
    Grey,
}

public enum JalrevanFieldShape
{
    Rounded,
    Pill,
}

public enum JalrevanFileCardCategory
{
    /// <summary>Arquivo</summary>
    File,

    /// <summary>Pasta</summary>
    Folder,

    /// <summary>Imagem</summary>
    Image,
}

public enum JalrevanFileCardLayout
{
    /// <summary>Em linha</summary>
    Horizontal,

    /// <summary>Empilhado</summary>
    Vertical,
}

/// <summary>
/// Names correspond to file types and include one coloured folder entry.
/// </summary>
public enum JalrevanFileIconName
{
    Ai,
    Avi,
    Doc,
    Eps,
    Fig,
    FolderYellow,
    Gif,
    Jpg,
    Mkv,
    Mov,
    Mp3,
    Mp4,
    Pdf,
    Png,
    Ppt,
    Psd,
    Rar,
    Svg,
    Txt,
    Wav,
    Xls,
    Zip,
}

/// <summary>
/// Values are CSS font weights and feed class names directly, so renumbering changes the generated
/// classes.
/// </summary>
public enum JalrevanFontWeight
{
    Regular = 400,
    Medium = 500,
    SemiBold = 600,
    Bold = 700,
}

public enum JalrevanIconBadgeSize
{
    Small,
    Medium,
    Large,
    XLarge,
}

public enum JalrevanIconBadgeVariant
{
    /// <summary>Tom do badge + icone no tom</summary>
    Soft,

    /// <summary>Badge preenchido + icone branco</summary>
    Solid,

    /// <summary>Badge branco + icone cinza escuro</summary>
    Neutral,
}
