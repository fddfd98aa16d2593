/*
 * Same clock abstraction, returning DateTimeOffset values that carry their UTC offset.
 */
namespace Pro.Common.Time;

public interface ICurrentTimeOffset
{
    DateTimeOffset Now { get; }

    DateTimeOffset UtcNow { get; }
}
