/*
 * A queue of jobs. Work can be given as a synchronous callback, an async callback, one IJob or
 * many jobs, with an optional name and priority.
 */
namespace Pro.Common.Background;

public interface IJobQueue
{
    void AddJob(Action executeCallback, string name = "", JobPriority priority = JobPriority.Normal);

    void AddJob(Func<ValueTask> executeCallback, string name = "", JobPriority priority = JobPriority.Normal);

    void AddJob(IJob job);

    void AddJobs(IEnumerable<IJob> jobs);
}
