/*
 * Creates stopwatch instances, for example to substitute timing in tests.
 */
namespace Pro.Common.Concurrency;

public interface IStopwatchFactory
{
    IStopwatch Create();
}
