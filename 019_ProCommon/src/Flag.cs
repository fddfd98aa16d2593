using System;
using System.ComponentModel;

namespace Pro.Common;

/// <summary>
/// The Description text, not the member name, names each switch. The texts mix hyphens, underscores
/// and camel case, so renaming a member keeps its switch name, while editing a text changes it.
/// </summary>
public enum Flag
{
    /// <summary>
    /// Use Staging Server for API URL.
    /// </summary>
    [Description("useStagingApis")]
    UseStagingApis,
    /// <summary>
    /// Use Dev Test API URL
    /// </summary>
    [Description("resiTestAPI")]
    ResiTestAPI,
    /// <summary>
    /// Analytics Console
    /// </summary>
    [Description("analytics-console")]
    AnalyticsConsole,
    /// <summary>
    /// Simulate crash
    /// </summary>
    [Description("simulate-crash")]
    SimulateCrash,
    /// <summary>
    /// Show the UI window after a crash
    /// </summary>
    [Description("showCrashUiOnStartup")]
    ShowCrashUiOnStartup,
    /// <summary>
    /// Scale and Blur on launch
    /// </summary>
    [Description("scale_and_blur")]
    ScaleAndBlur,
    /// <summary>
    /// Option to use macro groups
    /// </summary>
    [Description("macro-groups")]
    MacroGroups,
}
