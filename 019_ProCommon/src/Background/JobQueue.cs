/*
 * Holds pending jobs in one concurrent FIFO queue per priority, and workers poll it through
 * TryFindJob. Jobs can be added from any thread, either as IJob instances or as plain delegates
 * wrapped into CallbackJob. TryFindJob scans the priority tiers in a fixed order and returns the
 * first job it can dequeue.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using Pro.Common.Logging;

namespace Pro.Common.Background;

using Log = Pro.Common.Logging.Log;

public class JobQueue : IJobQueue
{
    /// <summary>
    /// Queues are created lazily the first time a priority is used. Within a tier, jobs come out in
    /// the order they were added.
    /// </summary>
    private readonly ConcurrentDictionary<JobPriority, ConcurrentQueue<IJob>> _jobs = new();
    /// <summary>
    /// Highest numeric priority first. TryFindJob skips the LongRunning tier when asked to.
    /// </summary>
    private readonly JobPriority[] _priorities = Enum.GetValues<JobPriority>()
        .OrderByDescending(p => (int)p)
        .ToArray();

    /// <summary>
    /// Only code inside this assembly, such as WorkerPool, can create a queue.
    /// </summary>
    internal JobQueue()
    { }
    
    /// <summary>
    /// Runs the action synchronously and returns an already completed ValueTask, so the job
    /// finishes within its first call.
    /// </summary>
    public void AddJob(Action executeCallback, string name = "", JobPriority priority = JobPriority.Normal) =>
        AddJob(new CallbackJob(
            () =>
            {
                executeCallback();
                return default;
            },
            name,
            priority));

    public void AddJob(Func<ValueTask> executeCallback, string name = "", JobPriority priority = JobPriority.Normal) =>
        AddJob(new CallbackJob(executeCallback, name, priority));

    public void AddJob(IJob job)
    {
        Log.Debug("JobQueue | AddJob ({0})", job.Name);
        _jobs
            .GetOrAdd(job.Priority, _ => new ConcurrentQueue<IJob>())
            .Enqueue(job);
    }

    public void AddJobs(IEnumerable<IJob> jobs)
    {
        foreach (var job in jobs)
        {
            AddJob(job);
        }
    }
    
    /// <summary>
    /// Returns false with job set to null when every scanned tier is empty. A job in a higher tier
    /// is always taken before any job in a lower one.
    /// </summary>
    internal bool TryFindJob([NotNullWhen(true)] out IJob? job, bool includeLongRunning)
    {
        // Leaving out long-running jobs drops the LongRunning priority, so a stalled long
        // job only picks up shorter work.
        var priorities = includeLongRunning
            ? _priorities
            : _priorities.Where(p => p != JobPriority.LongRunning);
        foreach (var priority in priorities)
        {
            if (_jobs.TryGetValue(priority, out var jobs) &&
                jobs.TryDequeue(out job))
            {
                return true;
            }
        }

        job = null;
        return false;
    }
}
