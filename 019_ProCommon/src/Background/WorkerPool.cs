/*
 * Owns a named set of Workers that all poll one JobQueue, and starts, stops or aborts them as a
 * group.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Pro.Common.Logging;

namespace Pro.Common.Background;

using Log = Pro.Common.Logging.Log;

public class WorkerPool
{
    private readonly string _name;

    public JobQueue JobQueue => _jobQueue;
    private readonly JobQueue _jobQueue = new();

    public int WorkerCount => _workers.Count;
    private readonly List<Worker> _workers = new List<Worker>();

    /// <summary>
    /// A count of zero creates an idle pool, and workers can be added later with StartWorkers.
    /// </summary>
    public WorkerPool(string name, int workerCount = 0)
    {
        _name = name;
        StartWorkers(workerCount);
    }
    
    public void StartWorkers(int workerCount)
    {
        Log.Debug("{0} | StartWorkers ({1})", _name, workerCount);
        for (var i = 0; i < workerCount; ++i)
        {
            StartWorker();
        }
    }

    public void StartWorker()
    {
        Log.Debug("{0} | StartWorker", _name);
        // Workers are named by their index at creation, so pool "X" gets "X Worker 0", then "X
        // Worker 1".
        var worker = new Worker($"{_name} Worker {_workers.Count}");
        worker.Start(_jobQueue);
        _workers.Add(worker);
    }

    public void StopAll()
    {
        Log.Debug("{0} | StopWorker", _name);
        // Stops run in parallel, so the total wait is about one stop timeout rather than one per
        // worker.
        Task.WaitAll(_workers
            .Select(worker => Task.Run(worker.Stop))
            .ToArray());
        _workers.Clear();
    }

    internal void AbortAll()
    {
        Log.Debug("{0} | AbortAll", _name);
        // Abort does not join threads, so this returns quickly even while jobs are still running.
        Task.WaitAll(_workers
            .Select(worker => Task.Run(worker.Abort))
            .ToArray());
        _workers.Clear();
    }
}
