/*
 * Abstracts the clock's local, UTC and date-only readings as DateTime values.
 */
namespace Pro.Common.Time;

public interface ICurrentTime
{
    DateTime Now { get; }

    DateTime UtcNow { get; }

    DateTime Today { get; }
}
