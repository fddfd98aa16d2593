using System;

namespace Pro.Common.Time;

/// <summary>
/// The real-time clock.
/// </summary>
public class CurrentTime : ICurrentTime
{
	/// <summary> Current DateTime, treated as specified</summary>
	public DateTime Now => System.DateTime.Now;

	/// <summary> Current DateTime, treated as UTC</summary>
	public DateTime UtcNow => System.DateTime.UtcNow;

	/// <summary> Today's date with local timezone</summary>
	public DateTime Today => System.DateTime.Today;
}
