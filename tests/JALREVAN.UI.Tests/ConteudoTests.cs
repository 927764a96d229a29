/*
 * Renders each display and conversation component with chosen parameters through Render<T>, then
 * inspects the produced markup, classes, ARIA attributes and callbacks. Tests are independent:
 * every one builds fresh components, and click counters are locals captured by the handlers.
 * Rejected parameter combinations are checked by expecting an exception from Render itself, so
 * validation must happen while rendering, not later.
 */
namespace JALREVAN.UI.Tests;

/// <summary>Exibição e conteúdo: texto, ícones, botões, distintivos, avatares, cartões e conversa.</summary>
public class ConteudoTests : Contexto
{
    [Fact]
    public void Text_usa_a_tag_e_as_classes_do_pedido()
    {
        // Asking for Element H2 must produce a real h2 tag, and that tag must carry the
        // jalrevan-text--text-m class.
        var cut = Render<JalrevanText>(p => p.Add(x => x.Element, JalrevanTextElement.H2).AddChildContent("Olá"));
        var h2 = cut.Find("h2");
        Assert.Equal("Olá", h2.TextContent);
        Assert.Contains("jalrevan-text--text-m", h2.ClassName);
    }

    [Fact]
    public void Divider_horizontal_e_hr_e_vertical_e_separador()
    {
        // With no parameters the divider must contain an hr, or Find throws and the test fails.
        Render<JalrevanDivider>().Find("hr");
        // The vertical variant is found by role=separator rather than by tag, and must state its
        // orientation through aria-orientation.
        var vertical = Render<JalrevanDivider>(p => p.Add(x => x.Orientation, JalrevanOrientation.Vertical)).Find("[role=separator]");
        Assert.Equal("vertical", vertical.GetAttribute("aria-orientation"));
    }

    [Fact]
    public void Icon_cai_no_linear_quando_o_estilo_falta_e_recusa_tamanho_zero()
    {
        // Add is requested in BoldDuotone, yet the expected URL is the linear one, while Star in
        // Bold keeps its bold path.
        var estilo = Render<JalrevanIcon>(p => p.Add(x => x.Name, JalrevanIconName.Add).Add(x => x.Style, JalrevanIconStyle.BoldDuotone))
            .Find("span").GetAttribute("style");
        Assert.Contains("icons/solar/linear/add.svg", estilo);
        var bold = Render<JalrevanIcon>(p => p.Add(x => x.Name, JalrevanIconName.Star).Add(x => x.Style, JalrevanIconStyle.Bold)).Markup;
        Assert.Contains("icons/solar/bold/star.svg", bold);
        // A Size of 0 must fail with ArgumentOutOfRangeException during render.
        Assert.Throws<ArgumentOutOfRangeException>(() => Render<JalrevanIcon>(p => p.Add(x => x.Name, JalrevanIconName.Add).Add(x => x.Size, 0)));
    }

    [Fact]
    public void Botoes_disparam_OnClick_e_recusam_cor_fora_da_lista_e_icone_sem_rotulo()
    {
        var cliques = 0;
        // Danger is an accepted colour and must appear as the jalrevan-c-danger class; one click
        // must raise the count to exactly 1.
        var cut = Render<JalrevanButton>(p => p.Add(x => x.Color, JalrevanColor.Danger).Add(x => x.OnClick, () => cliques++).AddChildContent("Apagar"));
        Assert.Contains("jalrevan-c-danger", cut.Find("button").ClassName);
        cut.Find("button").Click();
        Assert.Equal(1, cliques);

        // Info is rejected for a plain button, Warning for an icon button even when it has a
        // label, and a label of only whitespace is rejected too.
        Assert.Throws<ArgumentException>(() => Render<JalrevanButton>(p => p.Add(x => x.Color, JalrevanColor.Info)));
        Assert.Throws<ArgumentException>(() => Render<JalrevanIconButton>(p => p.Add(x => x.Label, "Avisar").Add(x => x.Color, JalrevanColor.Warning)));
        Assert.Throws<ArgumentException>(() => Render<JalrevanIconButton>(p => p.Add(x => x.Label, " ")));
    }

    [Fact]
    public void Badge_mostra_99_mais_acima_do_maximo_e_Label_e_um_chip_colorido()
    {
        // A Count of 150 is shown as "99+", while 7 is shown as is.
        Assert.Equal("99+", Render<JalrevanBadge>(p => p.Add(x => x.Count, 150)).Find("span").TextContent);
        Assert.Equal("7", Render<JalrevanBadge>(p => p.Add(x => x.Count, 7)).Find("span").TextContent);
        var rotulo = Render<JalrevanLabel>(p => p.Add(x => x.Color, JalrevanColor.Success).AddChildContent("Novo")).Find("span");
        Assert.Contains("jalrevan-c-success", rotulo.ClassName);
    }

    [Fact]
    public void AvatarGroup_mostra_ate_Max_pessoas_e_o_resto_em_mais_N()
    {
        // Only the last person has an image; the three others are built from a name alone.
        var pessoas = new[] { new JalrevanAvatarItem("Ana"), new JalrevanAvatarItem("Bia"), new JalrevanAvatarItem("Caio"), new JalrevanAvatarItem("Duda", "duda.png") };
        // Four people with Max 2 leave two rendered avatars and a "+2" counter for the 4 − 2 not
        // shown.
        var cut = Render<JalrevanAvatarGroup>(p => p.Add(x => x.Items, pessoas).Add(x => x.Max, 2));
        Assert.Equal(2, cut.FindAll(".jalrevan-avatar").Count);
        Assert.Equal("+2", cut.Find(".jalrevan-avatar-group__more").TextContent);
        Assert.Equal("duda.png", Render<JalrevanAvatar>(p => p.Add(x => x.Name, "Duda").Add(x => x.Src, "duda.png")).Find("img").GetAttribute("src"));
    }

    [Fact]
    public void Emblemas_de_icone_sao_decorativos()
    {
        // The whole emblem is hidden from assistive technology, but its markup still includes the
        // star icon file.
        var cut = Render<JalrevanArtisticIconBadge>(p => p.Add(x => x.Icon, JalrevanIconName.Star));
        Assert.Equal("true", cut.Find(".jalrevan-artistic").GetAttribute("aria-hidden"));
        Assert.Contains("star.svg", cut.Markup);
    }

    [Fact]
    public void Mascot_monta_src_srcset_e_alt_do_catalogo()
    {
        var img = Render<JalrevanMascot>(p => p.Add(x => x.Width, 320)).Find("img");
        // The image path sits under the _content/JALREVAN.UI static asset prefix, and with Width
        // 320 the srcset must offer a 320w candidate and a non-blank alt.
        Assert.StartsWith("_content/JALREVAN.UI/mascotes/", img.GetAttribute("src"));
        Assert.Contains("320w", img.GetAttribute("srcset"));
        Assert.False(string.IsNullOrWhiteSpace(img.GetAttribute("alt")));
        // The default, AlienDocumentation, is a centred picture: square, offered at 320 and 640.
        Assert.Equal("320", img.GetAttribute("height"));
        Assert.DoesNotContain("960w", img.GetAttribute("srcset"));
    }

    [Fact]
    public void EmptyState_mostra_titulo_e_acao_e_recusa_icone_com_mascote()
    {
        var cut = Render<JalrevanEmptyState>(p => p.Add(x => x.Title, "Nada aqui").Add(x => x.Icon, JalrevanIconName.Star).AddChildContent("<button>Criar</button>"));
        Assert.Equal("Nada aqui", cut.Find(".jalrevan-empty__titulo").TextContent);
        cut.Find("button");
        // Passing Mascot, even as the enum's default value, together with Icon must throw.
        Assert.Throws<ArgumentException>(() => Render<JalrevanEmptyState>(p => p.Add(x => x.Icon, JalrevanIconName.Star).Add(x => x.Mascot, default(JalrevanMascotName))));
    }

    [Fact]
    public void Eventos_sao_botoes_so_com_OnClick()
    {
        // Without OnClick the card renders no button at all.
        Assert.Empty(Render<JalrevanEventCard>(p => p.Add(x => x.Title, "Reunião")).FindAll("button"));
        var cliques = 0;
        var pill = Render<JalrevanEventPill>(p => p.Add(x => x.Title, "Reunião").Add(x => x.OnClick, () => cliques++));
        pill.Find("button").Click();
        var card = Render<JalrevanEventCard>(p => p.Add(x => x.Title, "Reunião").Add(x => x.OnClick, () => cliques++));
        card.Find("button").Click();
        // The pill and the card share one counter, so 2 means each invoked its handler once.
        Assert.Equal(2, cliques);
    }

    [Fact]
    public void Review_e_Rating_mostram_as_estrelas_da_nota()
    {
        var review = Render<JalrevanReview>(p => p.Add(x => x.AuthorName, "Ana").Add(x => x.Timestamp, "ontem").Add(x => x.Text, "Bom").Add(x => x.Rating, 4.0));
        // A Rating of 4.0 must draw exactly four full stars.
        Assert.Equal(4, review.FindAll(".jalrevan-rating__estrela--cheia").Count);
        Assert.Contains("Bom", review.Find(".jalrevan-review__text").TextContent);

        var compacta = Render<JalrevanRating>(p => p.Add(x => x.Value, 3.5).Add(x => x.Display, JalrevanRatingDisplay.Compact));
        // The compact display shows the value as the text "3.5".
        Assert.Equal("3.5", compacta.Find(".jalrevan-rating__valor").TextContent);
    }

    [Fact]
    public void MarkerButton_alterna_a_marca()
    {
        bool? novo = null;
        // The callback fills novo, which starts null; Assert.False fails on null, so the check
        // also proves MarkedChanged ran.
        var cut = Render<JalrevanMarkerButton>(p => p.Add(x => x.Marked, true).Add(x => x.MarkedChanged, v => novo = v));
        // With Marked true the button reports aria-pressed "true", and a click must report the
        // opposite value, false.
        Assert.Equal("true", cut.Find("button").GetAttribute("aria-pressed"));
        cut.Find("button").Click();
        Assert.False(novo);
    }

    [Fact]
    public void Conversa_contato_com_nao_lidas_e_voz_que_alterna()
    {
        var abertos = 0;
        var contato = Render<JalrevanChatContact>(p => p.Add(x => x.Name, "Ana").Add(x => x.Unread, 3).Add(x => x.OnClick, () => abertos++));
        // An Unread count of 3 must be spelled out as "3 mensagens não lidas" in the markup.
        Assert.Contains("3 mensagens não lidas", contato.Markup);
        contato.Find("button").Click();
        Assert.Equal(1, abertos);

        var chat = Render<JalrevanChat>(p => p.Add(x => x.Title, "Ana").AddChildContent<JalrevanChatMessage>(m => m.AddChildContent("oi")));
        // The selector requires the message bubble to render inside the role=log container.
        Assert.Equal("oi", chat.Find("[role=log] .jalrevan-chat-bubble--texto").TextContent);
        // A group rendered with no parameters must carry the left-side modifier class.
        Assert.Contains("jalrevan-chat-group--esquerda", Render<JalrevanChatGroup>().Markup);

        var alternou = 0;
        var voz = Render<JalrevanChatVoice>(p => p.Add(x => x.Playing, true).Add(x => x.Progress, 0.5).Add(x => x.OnToggle, () => alternou++));
        Assert.Equal("Pausar o áudio", voz.Find("button").GetAttribute("aria-label"));
        // While playing at Progress 0.5, exactly 11 bars must be marked as played, and the button
        // offers to pause.
        Assert.Equal(11, voz.FindAll(".jalrevan-chat-voz__barra--tocada").Count);
        voz.Find("button").Click();
        Assert.Equal(1, alternou);
    }
}
