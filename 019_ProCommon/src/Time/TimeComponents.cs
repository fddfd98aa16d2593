/*
 * Bit flags for time parts, combined with OR: for example Hours | Minutes is 3, and All is 15.
 */
namespace Pro.Common.Time;

[Flags]
public enum TimeComponents
{
    None = 0,
    Hours = 1,
    Minutes = 2,
    Seconds = 4,
    Milliseconds = 8,

    All = Hours | Minutes | Seconds | Milliseconds,

    AllButMilliseconds = Hours | Minutes | Seconds,
}
