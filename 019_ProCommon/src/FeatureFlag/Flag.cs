/*
 * Names every feature flag that callers can query. Members take implicit values from zero in
 * declaration order, so inserting one renumbers every later member.
 */
namespace Pro.Common.FeatureFlag;

public enum Flag
{
    StagingApiEndpoints,
    ResiTestApis,
    SimulateCrashOnStartup,
    ShowCrashUiOnStartup,
    LogExternalBrowserUrls,
    ShowLocalizationKeys,
    CoreNetworkapiPlaylist,
    CoreNetworkapiPresentation,
    RegistrationInteractionLogging,
    FontSync,
    Cloud,
    CloudComingSoon,
    CloudDiagnostics,
    RemoveLogo,
    TestDefaultEnabled,
    DisabledScreenSupport,
    TextAnimations,
    Stickers,
    SkipWorkspaceUpgradeAlert,
    ExportToProdisplay,
    HlsMediaActions,
    APlay,
    UnifiedOnboarding,
    CloudTerminator,
}
