/*
 * Exposes a Reactive Extensions scheduler backed by the thread pool.
 */
using System.Reactive.Concurrency;

namespace Pro.Common.Concurrency;

public interface IThreadPoolScheduler
{
    IScheduler Scheduler { get; }
}
