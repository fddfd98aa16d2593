using System;

namespace Pro.Common.Time;

/// <summary>
/// The real-time clock.
/// </summary>
public class CurrentTimeOffset : ICurrentTimeOffset
{
	/// <summary>Current DateTimeOffset.</summary>
	public DateTimeOffset Now => System.DateTimeOffset.Now;

	/// <summary>The UTC clock.</summary>
	public DateTimeOffset UtcNow => System.DateTimeOffset.UtcNow;
}
