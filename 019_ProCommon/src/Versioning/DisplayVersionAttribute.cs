/*
 * Assembly-level attribute carrying a version text, stored exactly as given.
 */
using System;

namespace Pro.Common.Versioning;

[AttributeUsage(AttributeTargets.Assembly)]
public class DisplayVersionAttribute(string text) : Attribute
{
	public string Text { get; } = text;
}
