/*
 * Declares read-only app and environment facts: the app version with short and full display
 * strings, the commit hash, the OS version, the build and install dates, and the analytics and
 * crash-reporting switches.
 */
using System;

namespace Pro.Common.Versioning;

public interface IVersionInfoProvider {
    public Version AppVersion { get; }

    public string ShortDisplayAppVersion { get; }

    public string FullDisplayAppVersion { get; }

    public string CommitHash { get; }

    // Environment info
    public Version OSVersion { get; }

    public DateTime BuildDate { get; }

    public bool EnableAnalytics { get; }
    public bool EnableCrashReporting { get; }

    public DateTime InstallDate { get; }
}
