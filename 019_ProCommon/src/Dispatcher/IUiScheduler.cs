/*
 * Hands out one Reactive Extensions IScheduler for callers to schedule observable work on.
 */
using System.Reactive.Concurrency;

namespace Pro.Common.Dispatcher;

public interface IUiScheduler
{
    IScheduler Scheduler { get; }
}
