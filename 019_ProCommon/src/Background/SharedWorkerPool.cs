/*
 * Keeps one process-wide pool of background workers with a shared queue that callers start, stop
 * or abort as a group.
 */
namespace Pro.Common.Background;

public static class SharedWorkerPool
{
    private const int WorkerCount = 12;

    private static readonly WorkerPool _workerPool = new(nameof(SharedWorkerPool));

    public static JobQueue Queue => _workerPool.JobQueue;

    /// <summary>
    /// Starts only as many workers as are missing to reach 12, so a repeat call adds none. With 5
    /// running, it starts 7.
    /// </summary>
    public static void StartupWorkers() =>
        _workerPool.StartWorkers(WorkerCount - _workerPool.WorkerCount);
    public static void ShutdownWorkers() =>
        _workerPool.StopAll();
    public static void AbortWorkers() =>
        _workerPool.AbortAll();
}
