/*
 * Adapts a delegate into a queueable job carrying a priority and a display name.
 */
using System;
using System.Threading.Tasks;

namespace Pro.Common.Background;

public class CallbackJob : IJob
{
    private readonly Func<Worker, ValueTask> _executeCallback;

    public JobPriority Priority { get; }
    public string Name { get; }

    public CallbackJob(
        Func<ValueTask> executeCallback,
        string name = "",
        JobPriority priority = JobPriority.Normal)
        : this(_ => executeCallback(), name, priority)
    { }

    public CallbackJob(
        Func<Worker, ValueTask> executeCallback,
        string name = "",
        JobPriority priority = JobPriority.Normal)
    {
        _executeCallback = executeCallback;
        Priority = priority;
        // A null, empty or whitespace name becomes "CallbackJob", so log lines never show a blank
        // job name.
        Name = !string.IsNullOrWhiteSpace(name) ? name : "CallbackJob";
    }

    public ValueTask ExecuteJobAsync(Worker worker) => _executeCallback(worker);
}
