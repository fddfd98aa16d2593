/*
 * Assembly-level attribute holding two flags, one for analytics and one for crash reporting.
 */
using System;

namespace Pro.Common.Versioning;

[AttributeUsage(AttributeTargets.Assembly)]
public class ReportingAttribute(bool enableAnalytics, bool enableCrashReporting) : Attribute
{
	public bool EnableAnalytics { get; } = enableAnalytics;
	public bool EnableCrashReporting { get; } = enableCrashReporting;
}
