/*
 * Assembly-level attribute carrying an integer build number given at declaration.
 */
using System;

namespace Pro.Common.Versioning;

[AttributeUsage(AttributeTargets.Assembly)]
public class BuildNumberAttribute(int value) : Attribute
{
	public int Value { get; } = value;
}
