/*
 * Holds a fixed lookup from each mascot enum value to the data for its picture: a base name, a
 * Portuguese description of the scene, a numeric value and the widths offered for it. Every entry
 * is literal data and nothing is computed at runtime. The dictionary is filled once by a
 * collection initializer when the class is first used. It is exposed only through its read-only
 * interface, so callers read entries by key but cannot add or remove them. A separate array lists,
 * in ascending order, every width that appears in any entry, so code can work with widths without
 * walking the dictionary.
 */
using System.Collections.Generic;

namespace JALREVAN.UI
{
    /// <summary>
    /// The class holds no state beyond its two readonly fields, which are set during type
    /// initialization in the order written. The dictionary is built with indexer assignments rather
    /// than Add, so an enum member written twice would silently replace its earlier entry instead
    /// of throwing. The 23 keys here are all distinct. Every base name begins with renvomex-mascot-
    /// and ends in either -side or -centered.
    /// </summary>
    public static class JalrevanMascotCatalog
    {
        /// <summary>
        /// Keyed by JalrevanMascotName; a name missing here makes the indexer throw
        /// KeyNotFoundException, so every enum member that can be requested needs an entry. Entries
        /// whose base name ends in "-side" carry 0.563 and three widths; most "-centered" ones
        /// carry 1.0 and only 320 and 640, with TeamSecurity at 0.75, and DogEmptyState being the
        /// one centred entry that has 960 as well. The width arrays are plain arrays behind a
        /// read-only dictionary, so a caller holding one could still change its elements.
        /// </summary>
        public static readonly IReadOnlyDictionary<JalrevanMascotName, JalrevanMascotInfo> Por =
            new Dictionary<JalrevanMascotName, JalrevanMascotInfo>
            {
                [JalrevanMascotName.AlienDocumentation] = new("renvomex-mascot-alien-documentation-centered",
                    "Alien da RENVOMEX consulta um painel holográfico de documentação técnica.",
                    1.0, new[] { 320, 640 }),
                [JalrevanMascotName.AlienIntegrations] = new("renvomex-mascot-alien-integrations-centered",
                    "Alien da RENVOMEX conecta módulos holográficos, representando integrações e APIs.",
                    1.0, new[] { 320, 640 }),
                [JalrevanMascotName.AlienNotifications] = new("renvomex-mascot-alien-notifications-side",
                    "Alien da RENVOMEX aponta para um sino holográfico com aviso, representando notificações.",
                    0.563, new[] { 320, 640, 960 }),
                [JalrevanMascotName.AlienOnboardingSteps] = new("renvomex-mascot-alien-onboarding-steps-side",
                    "Alien da RENVOMEX aponta para três marcadores numerados, representando um onboarding passo a passo.",
                    0.563, new[] { 320, 640, 960 }),
                [JalrevanMascotName.AlienSecureLogin] = new("renvomex-mascot-alien-secure-login-centered",
                    "Alien da RENVOMEX interage com um painel holográfico de autenticação para representar login seguro.",
                    1.0, new[] { 320, 640 }),
                [JalrevanMascotName.AlienSessionExpired] = new("renvomex-mascot-alien-session-expired-side",
                    "Alien da RENVOMEX segura uma ampulheta holográfica e convida o usuário a tentar novamente após a sessão expirar.",
                    0.563, new[] { 320, 640, 960 }),
                [JalrevanMascotName.DogEmptyState] = new("renvomex-mascot-dog-empty-state-centered",
                    "Cachorro mascote da RENVOMEX observa uma caixa vazia, representando um estado sem resultados.",
                    1.0, new[] { 320, 640, 960 }),
                [JalrevanMascotName.DogFeedback] = new("renvomex-mascot-dog-feedback-side",
                    "Cachorro da RENVOMEX oferece a pata sob cinco estrelas de avaliação, com três estrelas acesas.",
                    0.563, new[] { 320, 640, 960 }),
                [JalrevanMascotName.DogNoConnection] = new("renvomex-mascot-dog-no-connection-side",
                    "Cachorro da RENVOMEX observa um cabo de rede desconectado e um ícone de nuvem offline.",
                    0.563, new[] { 320, 640, 960 }),
                [JalrevanMascotName.DogSearch] = new("renvomex-mascot-dog-search-centered",
                    "Cachorro mascote da RENVOMEX fareja uma trilha digital para representar busca e descoberta.",
                    1.0, new[] { 320, 640 }),
                [JalrevanMascotName.JalneliaCodeReview] = new("renvomex-mascot-jalnelia-code-review-side",
                    "Jalnelia, mascote humano da RENVOMEX, revisa e aprova um trecho de código em um tablet holográfico.",
                    0.563, new[] { 320, 640, 960 }),
                [JalrevanMascotName.RobotAccessDenied] = new("renvomex-mascot-robot-access-denied-centered",
                    "Robô mascote da RENVOMEX com escudo holográfico, representando acesso negado ou área protegida.",
                    1.0, new[] { 320, 640 }),
                [JalrevanMascotName.RobotDogSmallSuccess] = new("renvomex-mascot-robot-dog-small-success-side",
                    "Robô da RENVOMEX com checklist concluído cumprimenta o cachorro, representando uma pequena confirmação de sucesso.",
                    0.563, new[] { 320, 640, 960 }),
                [JalrevanMascotName.RobotError] = new("renvomex-mascot-robot-error-side",
                    "Robô da RENVOMEX ajusta um painel holográfico com alerta âmbar, representando um erro recuperável.",
                    0.563, new[] { 320, 640, 960 }),
                [JalrevanMascotName.RobotLoading] = new("renvomex-mascot-robot-loading-centered",
                    "Robô da RENVOMEX flutua cercado por elementos digitais, representando carregamento ou processamento.",
                    1.0, new[] { 320, 640 }),
                [JalrevanMascotName.RobotMaintenance] = new("renvomex-mascot-robot-maintenance-side",
                    "Robô da RENVOMEX ajusta controles holográficos e uma engrenagem, representando manutenção técnica.",
                    0.563, new[] { 320, 640, 960 }),
                [JalrevanMascotName.RobotPermissionRequested] = new("renvomex-mascot-robot-permission-requested-side",
                    "Robô da RENVOMEX oferece um cartão-chave holográfico para representar uma solicitação de permissão.",
                    0.563, new[] { 320, 640, 960 }),
                [JalrevanMascotName.RobotSettings] = new("renvomex-mascot-robot-settings-centered",
                    "Robô da RENVOMEX ajusta um painel holográfico de configurações.",
                    1.0, new[] { 320, 640 }),
                [JalrevanMascotName.RobotUpdateAvailable] = new("renvomex-mascot-robot-update-available-side",
                    "Robô da RENVOMEX com símbolo holográfico de envio e seta para cima, usado provisoriamente para representar atualização disponível.",
                    0.563, new[] { 320, 640, 960 }),
                [JalrevanMascotName.RobotUploadingFile] = new("renvomex-mascot-robot-uploading-file-side",
                    "Robô da RENVOMEX envia um arquivo holográfico para uma nuvem, representando upload em andamento.",
                    0.563, new[] { 320, 640, 960 }),
                [JalrevanMascotName.TeamAnalytics] = new("renvomex-mascot-team-analytics-side",
                    "Jalnelia e o Robô da RENVOMEX analisam dashboards e métricas.",
                    0.563, new[] { 320, 640, 960 }),
                [JalrevanMascotName.TeamIdeaToProduct] = new("renvomex-mascot-team-idea-to-product-side",
                    "Jalnelia e o Robô da RENVOMEX representam a transformação de uma ideia em um produto de software.",
                    0.563, new[] { 320, 640, 960 }),
                [JalrevanMascotName.TeamSecurity] = new("renvomex-mascot-team-security-centered",
                    "Equipe de mascotes da RENVOMEX protegida por um escudo holográfico.",
                    0.75, new[] { 320, 640 }),
            };

        /// <summary>
        /// This is the ascending union of the widths used by the entries. Each width array in the
        /// dictionary holds either 320 and 640 or all three values here, so each one is a prefix of
        /// this array. Declaring the field readonly fixes only the array reference: any caller can
        /// still overwrite its elements, and a changed element would then no longer match the
        /// widths stored in the entries.
        /// </summary>
        public static readonly int[] LargurasPossiveis = { 320, 640, 960 };
    }
}
