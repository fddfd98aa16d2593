/*
 * Reports elapsed time and can be restarted from zero.
 */
namespace Pro.Common.Concurrency;

public interface IStopwatch
{
    TimeSpan Elapsed { get; }

    void Restart();
}
