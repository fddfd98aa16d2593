using System;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace Pro.Common.Versioning;

/// <summary>
/// Versioning information provider
/// </summary>
public class VersionInfoProvider : IVersionInfoProvider
{
	/// <summary>
	/// Constructor
	/// </summary>
	public VersionInfoProvider(IAssemblyInfoProvider assembly, Version osVersion)
	{
		// Must run first, because the full and short display versions are derived from AppVersion.
		AppVersion = GetAppVersion(assembly);
		FullDisplayAppVersion = GetFullDisplayAppVersion(AppVersion, assembly);
		BuildDate = GetBuildDate(assembly);
		ShortDisplayAppVersion = AppVersion.ToShortDisplayAppString();
		CommitHash = assembly.GetCustomAttribute<GitCommitAttribute>()?.Hash ?? "4b825dc642cb6eb9a060e54bf8d69288fbee4904";
		OSVersion = osVersion;

		ReportingAttribute? reporting = assembly.GetCustomAttribute<ReportingAttribute>();
		EnableAnalytics = reporting?.EnableAnalytics ?? false;
		EnableCrashReporting = reporting?.EnableCrashReporting ?? false;

		// InstallDate keeps default(DateTime) when the location is empty, the file is missing, or
		// reading it fails.
		try
		{
			if (File.Exists(assembly.Location))
			{
				InstallDate = File.GetLastWriteTime(assembly.Location);
			}
		}
		catch
		{
			// ignored
		}
	}

	/// <summary> Application version </summary>
	public Version AppVersion { get; }

	/// <summary> Application version formatted for title bars and such </summary>
	public string ShortDisplayAppVersion { get; }

	/// <summary> Application version formatted for title bars and such </summary>
	public string FullDisplayAppVersion { get; }

	/// <summary> Repository commit hash </summary>
	public string CommitHash { get; }

	/// <summary> OS Version </summary>
	public Version OSVersion { get; }

	/// <summary>
	/// Date the app was built
	/// </summary>
	public DateTime BuildDate { get; }

	/// <summary>
	/// Whether to report analytics
	/// </summary>
	public bool EnableAnalytics { get; }

	/// <summary>
	/// Whether to report crashes and errors
	/// </summary>
	public bool EnableCrashReporting { get; }

	/// <summary>
	/// Install time of the app
	/// </summary>
	public DateTime InstallDate { get; }

	private static string GetFullDisplayAppVersion(Version appVersion, IAssemblyInfoProvider? assembly)
	{
		// Precedence: display attribute, then informational version, then a formatted string.
		// Version 2.5.1234.3 gives "2.5.3 (1234)".
		return
			assembly?.GetCustomAttribute<DisplayVersionAttribute>()?.Text ??
			assembly?.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion ??
			$"{appVersion.Major}.{appVersion.Minor}{(appVersion.Revision <= 0 ? "" : $".{appVersion.Revision}")} ({appVersion.Build})";
	}

	private static Version GetAppVersion(IAssemblyInfoProvider assembly)
	{
		// Unset Version components are -1, and the Version constructor throws on negatives, hence
		// the Math.Max clamps.
		Version? asmVersion = assembly.Version ?? new();

		// The third slot takes BuildNumberAttribute or else the assembly revision; the fourth
		// takes the assembly build.
		return
			new
			(
				asmVersion.Major,
				asmVersion.Minor,
				assembly.GetCustomAttribute<BuildNumberAttribute>()?.Value ?? Math.Max(asmVersion.Revision, 0),
				Math.Max(asmVersion.Build, 0)
			);
	}

	private static DateTime GetBuildDate(IAssemblyInfoProvider assembly)
	{
		// A missing attribute passes null, and TryParse then fails, so unparsable or absent dates
		// give DateTime.MaxValue.
		if (!DateTime.TryParse(assembly.GetCustomAttribute<BuildDateAttribute>()?.Date, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date))
			return DateTime.MaxValue;

		return date;
	}
}
