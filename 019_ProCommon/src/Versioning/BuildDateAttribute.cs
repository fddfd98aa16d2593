/*
 * Assembly attribute holding a build date string; blank input falls back to today's date, flagged
 * by WasEmpty.
 */
using System;

namespace Pro.Common.Versioning;

[AttributeUsage(AttributeTargets.Assembly)]
public class BuildDateAttribute(string value) : Attribute
{
	public string Date { get; } =
		string.IsNullOrWhiteSpace(value)
			? DateTime.Now.ToString("MMM dd yyyy")
			: value;

	public bool WasEmpty { get; } = string.IsNullOrWhiteSpace(value);
}
