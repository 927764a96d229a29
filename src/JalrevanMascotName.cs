/*
 * Lists the mascots as enum members without explicit values, so each takes its zero-based
 * declaration position: AlienDocumentation is 0 and TeamSecurity is 22.
 */
namespace JALREVAN.UI;

/// <summary>
/// Predefined mascots served as assets by JALREVAN.UI.
/// </summary>
public enum JalrevanMascotName
{
    /// <summary>
    /// Inserting or reordering members changes the numeric value of every member after the change.
    /// </summary>
    AlienDocumentation,
    AlienIntegrations,
    AlienNotifications,
    AlienOnboardingSteps,
    AlienSecureLogin,
    AlienSessionExpired,
    DogEmptyState,
    DogFeedback,
    DogNoConnection,
    DogSearch,
    JalneliaCodeReview,
    RobotAccessDenied,
    RobotDogSmallSuccess,
    RobotError,
    RobotLoading,
    RobotMaintenance,
    RobotPermissionRequested,
    RobotSettings,
    RobotUpdateAvailable,
    RobotUploadingFile,
    TeamAnalytics,
    TeamIdeaToProduct,
    TeamSecurity
}
