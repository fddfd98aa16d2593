/*
 * Assembly-level attribute carrying a commit hash string, stored unchanged.
 */
using System;

namespace Pro.Common.Versioning;

[AttributeUsage(AttributeTargets.Assembly)]
public class GitCommitAttribute(string hash) : Attribute
{
	public string Hash { get; } = hash;
}
