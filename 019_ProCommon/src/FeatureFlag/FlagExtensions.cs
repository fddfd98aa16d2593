using System.Collections.Generic;
using System.Linq;

namespace Pro.Common.FeatureFlag;

/// <summary>
/// Extension methods for <see cref="Flag"/>
/// </summary>
public static class FlagExtensions
{
    /// <summary>
    /// Returns the default value for the given <see cref="Flag"/>.
    /// </summary>
    /// <param name="flag">The <see cref="Flag"/> to check</param>
    /// <returns><c>true</c> if the default value was <c>true</c>, else <c>false</c></returns>
    public static bool GetDefaultValue(this Flag flag)
    {
        // Only the flags listed here start enabled; every other flag, including any added later,
        // defaults to false until it gets an arm here.
        return flag switch
        {
            Flag.Cloud => true,
            Flag.RemoveLogo => true,
            Flag.TestDefaultEnabled => true,
            Flag.DisabledScreenSupport => true,
            Flag.TextAnimations => true,
            Flag.Stickers => true,
            Flag.ExportToProdisplay => true,
            Flag.HlsMediaActions => true,
            Flag.APlay => true,
            Flag.UnifiedOnboarding => true,
            _ => false
        };
    }

    /// <summary>
    /// Converts a list of feature flags into it's representation used in serialization.
    /// </summary>
    /// <param name="flags">The list of flags</param>
    /// <returns>Array of serialized flags</returns>
    public static IReadOnlyList<string> Serialize(this IReadOnlyList<Flag> flags)
    {
        // Flags that have no key are filtered out here, so the result can be shorter than the
        // input; an empty input gives an empty array.
        return flags.Select(GetSerializationKey).Where(s => !string.IsNullOrWhiteSpace(s)).ToArray();
    }

    /// <summary>
    /// Returns the serialized representation of the <see cref="Flag"/> used in serialization.
    /// </summary>
    /// <param name="flag">The <see cref="Flag"/> instance</param>
    /// <returns>The serialized representation, or <see cref="string.Empty"/> if the flag should not be serialized</returns>
    public static string GetSerializationKey(this Flag flag)
    {
        // Each key here must match an arm in the private string Deserialize below, or the flag
        // will not survive a round trip. Flags without a key map to the empty string, which
        // Serialize drops.
        return flag switch
        {
            Flag.StagingApiEndpoints => "use-staging-api",
            Flag.ResiTestApis => "use-resi-test-api",
            Flag.SimulateCrashOnStartup => "crash-on-startup",
            Flag.ShowCrashUiOnStartup => "show-crash-ui-on-startup",
            Flag.LogExternalBrowserUrls => "log-urls-opened-in-external-browser",
            Flag.ShowLocalizationKeys => "show-localization-keys",
            Flag.CoreNetworkapiPlaylist => "core-networkapi-playlist",
            Flag.CoreNetworkapiPresentation => "core-networkapi-presentation",
            Flag.RegistrationInteractionLogging => "enable-core-registration-logging",
            Flag.FontSync => "font-sync",
            Flag.Cloud => "cloud-v2",
            Flag.CloudComingSoon => "cloud-coming-soon",
            Flag.CloudDiagnostics => "collaboration-debug-mode",
            Flag.RemoveLogo => "remove-logo",
            Flag.TestDefaultEnabled => "test-default-enabled",
            Flag.DisabledScreenSupport => "disabledScreenSupport",
            Flag.TextAnimations => "text-animations",
            Flag.Stickers => "stickers",
            Flag.SkipWorkspaceUpgradeAlert => "skip-workspace-upgrade-alert",
            Flag.ExportToProdisplay => "export-to-prodisplay",
            Flag.HlsMediaActions => "HLSMediaActionsEnabled",
            Flag.APlay => "aplay",
            Flag.UnifiedOnboarding => "unified-onboarding",
            Flag.CloudTerminator => "cloud-terminator",
            _ => string.Empty
        };
    }

    /// <summary>
    /// Converts a list of serialized flags into Flags
    /// </summary>
    /// <param name="flags">The list of serialized flags</param>
    /// <returns>Deserialized flags from the input</returns>
    public static IReadOnlyList<Flag> Deserialize(this IReadOnlyList<string> flags)
    {
        // Keys that do not map back to themselves are unknown and are skipped. Distinct is needed
        // because the input may list the same key more than once.
        return flags.Where(f => f.Deserialize().GetSerializationKey() == f)
            .Select(Deserialize)
            .Distinct()
            .ToArray();
    }

    private static Flag Deserialize(this string flag)
    {
        // Matching is exact and case-sensitive, so "Stickers" is not "stickers". Any key not
        // listed, including an empty string, falls back to StagingApiEndpoints here; the public
        // Deserialize skips such keys.
        return flag switch
        {
            "use-staging-api" => Flag.StagingApiEndpoints,
            "use-resi-test-api" => Flag.ResiTestApis,
            "crash-on-startup" => Flag.SimulateCrashOnStartup,
            "show-crash-ui-on-startup" => Flag.ShowCrashUiOnStartup,
            "log-urls-opened-in-external-browser" => Flag.LogExternalBrowserUrls,
            "show-localization-keys" => Flag.ShowLocalizationKeys,
            "core-networkapi-playlist" => Flag.CoreNetworkapiPlaylist,
            "core-networkapi-presentation" => Flag.CoreNetworkapiPresentation,
            "enable-core-registration-logging" => Flag.RegistrationInteractionLogging,
            "font-sync" => Flag.FontSync,
            "cloud-v2" => Flag.Cloud,
            "cloud-coming-soon" => Flag.CloudComingSoon,
            "collaboration-debug-mode" => Flag.CloudDiagnostics,
            "remove-logo" => Flag.RemoveLogo,
            "test-default-enabled" => Flag.TestDefaultEnabled,
            "disabledScreenSupport" => Flag.DisabledScreenSupport,
            "text-animations" => Flag.TextAnimations,
            "stickers" => Flag.Stickers,
            "skip-workspace-upgrade-alert" => Flag.SkipWorkspaceUpgradeAlert,
            "export-to-prodisplay" => Flag.ExportToProdisplay,
            "HLSMediaActionsEnabled" => Flag.HlsMediaActions,
            "aplay" => Flag.APlay,
            "unified-onboarding" => Flag.UnifiedOnboarding,
            "cloud-terminator" => Flag.CloudTerminator,
            _ => Flag.StagingApiEndpoints
        };
    }

    /// <summary>
    /// Returns a list of entries for the given flags that should can be set manually.
    /// </summary>
    /// <param name="flags">List of serialized flag keys</param>
    /// <returns>Array of flag keys</returns>
    public static IReadOnlyList<string> GetEnabledKeys(this IEnumerable<string> flags)
    {
        // Duplicate keys in the input appear only once in the result, and their first-seen order
        // is kept.
        return flags.SelectMany(GetEnabledKeysForKey).Distinct().ToArray();
    }

    private static string[] GetEnabledKeysForKey(this string flag)
    {
        // Each key currently expands only to itself, so the result equals the distinct input keys.
        return [flag];
    }

    /// <summary>
    /// Gets all flags that are expected to be overwritten, when a given flag is overwritten
    /// </summary>
    /// <param name="flags">The flags to check</param>
    /// <returns>Overwritten flags</returns>
    public static IEnumerable<Flag> GetOverwrittenFlags(this IEnumerable<string> flags)
    {
        // The per-key lookup yields nothing, so this always returns an empty sequence for now.
        return flags.SelectMany(GetOverwrittenFlagsFor).Distinct();
    }

    private static IEnumerable<Flag> GetOverwrittenFlagsFor(this string flag)
    {
        return [];
    }
}
