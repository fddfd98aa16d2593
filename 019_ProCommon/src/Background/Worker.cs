/*
 * Runs jobs from a JobQueue on one dedicated background STA thread until cancellation is
 * requested. The loop installs its own synchronization context, so continuations of a job's awaits
 * run back on this same thread. Each job is driven to completion before the next one is dequeued.
 * While a LongRunning job runs, it can call Stall to let the worker run one shorter job inline,
 * then resume. Start must come before Stop or Abort, and each call throws if the thread is not in
 * the state it expects.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using Pro.Common.Logging;
using Pro.Common.SourceGenerator.Attributes;
using Pro.Common.Time;

namespace Pro.Common.Background;

using Log = Pro.Common.Logging.Log;

[Disposable(nameof(_cancellationTokenSource))]
public partial class Worker : IDisposable
{
    /// <summary>
    /// Idle back-off between queue polls when no job is found.
    /// </summary>
    private static readonly TimeSlice SleepTime = TimeSlice.FromMilliseconds(25);
    /// <summary>
    /// Upper bound Stop waits for the thread to finish its current job.
    /// </summary>
    private static readonly TimeSlice StopTimeout = TimeSlice.FromSeconds(5);

    private readonly string _name;
    private JobQueue? _jobQueue;
    private Thread? _workerThread;
    private IJob? _currentJob;
    private IJob? _suspendedJob;

    public bool ShouldRun => _workerThread is not null && !_cancellationTokenSource.IsCancellationRequested;
    
    private readonly CancellationTokenSource _cancellationTokenSource = new();

    internal Worker(string name)
    {
        _name = name;
    }

    internal void Start(JobQueue queue)
    {
        if (_workerThread is not null)
        {
            throw new InvalidOperationException("Worker is already running");
        }

        Log.Debug("{0} | Start", _name);
        _jobQueue = queue;
        _workerThread = new Thread(WorkerLoop);
        _workerThread.SetApartmentState(ApartmentState.STA);
        // A background thread does not keep the process alive at exit.
        _workerThread.IsBackground = true;
        _workerThread.Name = _name;
        _workerThread.Start();
    }

    internal void Stop()
    {
        if (_workerThread is null)
        {
            throw new InvalidOperationException("Worker is already stopped");
        }

        Log.Debug("{0} | Stop", _name);
        _cancellationTokenSource.Cancel();
        // If the job does not finish within the timeout, the thread is left running and only a
        // warning is logged.
        if (!_workerThread.Join((int)StopTimeout.TotalMilliseconds))
        {
            Log.Warning("{0} | Abandoned after {1} seconds, still running job '{2}'", _name, StopTimeout.TotalSeconds, _currentJob?.Name ?? "(none)");
        }
        _workerThread = null;
    }

    /// <summary>
    /// Requests cancellation without waiting, so the thread may still be finishing its current job
    /// after this returns.
    /// </summary>
    internal void Abort()
    {
        if (_workerThread is null)
        {
            throw new InvalidOperationException("Worker is already stopped");
        }

        Log.Debug("{0} | Abort", _name);
        _cancellationTokenSource.Cancel();
        _workerThread = null;
    }

    private void WorkerLoop()
    {
        Log.Debug("{0} | WorkerLoop Enter", _name);
        // The previous context is saved so the finally block can restore it when the loop exits.
        var previousSyncContext = SynchronizationContext.Current;
        using var localSynchronizationContext = new WorkerSynchronizationContext();
        SynchronizationContext.SetSynchronizationContext(localSynchronizationContext);
        try
        {
            while (!_cancellationTokenSource.IsCancellationRequested)
            {
                // Writes straight into _currentJob so that Stop's warning and Stall can see which
                // job is running.
                if (_jobQueue?.TryFindJob(out _currentJob, true) == true)
                {
                    Log.Debug("{0} | WorkerLoop ExecuteJob ({1})", _name, _currentJob.Name);
                    try
                    {
                        // Blocks this thread until the job's task completes, pumping its posted
                        // continuations in the meantime.
                        localSynchronizationContext.Run(_currentJob.ExecuteJobAsync(this));
                        Log.Debug("{0} | WorkerLoop JobComplete ({1})", _name, _currentJob.Name);
                    }
                    catch (Exception exception)
                    {
                        Log.Error(exception);
                    }
                    finally
                    {
                        _currentJob = null;
                    }
                    continue;
                }
                // Sleeps for SleepTime when the queue is empty, so an idle worker does not spin
                // the CPU.
                Suspend();
            }
        }
        finally
        {
            SynchronizationContext.SetSynchronizationContext(previousSyncContext);
            Log.Debug("{0} | WorkerLoop Leave", _name);
        }
    }

    /// <summary>
    /// Single-threaded context: Post only queues work, and Run executes the queued callbacks on the
    /// calling thread.
    /// </summary>
    private sealed class WorkerSynchronizationContext : SynchronizationContext, IDisposable
    {
        private readonly ConcurrentQueue<(SendOrPostCallback Callback, object? State)> _callbacks = new();
        private readonly AutoResetEvent _callbackAvailable = new(false);

        public override void Post(SendOrPostCallback callback, object? state)
        {
            _callbacks.Enqueue((callback, state));
            _callbackAvailable.Set();
        }

        public void Run(ValueTask valueTask)
        {
            // Fast path: a job that already finished needs no pumping.
            if (valueTask.IsCompletedSuccessfully)
            {
                valueTask.GetAwaiter().GetResult();
                return;
            }
            var task = valueTask.AsTask();
            // Signals the event when the task ends, so a WaitOne with no callbacks pending still
            // wakes up and the loop sees completion.
            var postTask = task.ContinueWith(
                _ => _callbackAvailable.Set(),
                CancellationToken.None,
                TaskContinuationOptions.ExecuteSynchronously,
                TaskScheduler.Default);
            while (!task.IsCompleted)
            {
                if (_callbacks.TryDequeue(out var postWork))
                {
                    postWork.Callback(postWork.State);
                }
                else
                {
                    _callbackAvailable.WaitOne();
                }
            }
            // Rethrows any fault from the job, which WorkerLoop then catches and logs.
            postTask.GetAwaiter().GetResult();
            task.GetAwaiter().GetResult();
        }

        public void Dispose()
        {
            _callbackAvailable.Dispose();
        }
    }
    
    /// <summary>
    /// Meant to be called by the running job. A LongRunning job gives up the thread for at most one
    /// non-LongRunning job, then continues. _suspendedJob blocks nested stalls. If nothing was run,
    /// the worker sleeps for SleepTime instead.
    /// </summary>
    public async Task Stall()
    {
        if (_currentJob is null)
        {
            Log.DebugWarning("{0} | Attempt to stall with no active job", _name);
            return;
        }
        if (_currentJob.Priority != JobPriority.LongRunning)
        {
            Log.DebugWarning("{0} | A non long running job is stalling", _name);
        }

        var stalled = false;
        if (_currentJob.Priority == JobPriority.LongRunning && _suspendedJob is null)
        {
            _suspendedJob = _currentJob;
            try
            {
                if (_jobQueue?.TryFindJob(out _currentJob, false) == true)
                {
                    Log.Debug("{0} | Stall ExecuteJob ({1})", _name, _currentJob.Name);
                    // ConfigureAwait(true) keeps the continuation on the worker's own context, so
                    // the outer job resumes on this thread.
                    await _currentJob.ExecuteJobAsync(this).ConfigureAwait(true);
                    Log.Debug("{0} | Stall JobComplete ({1})", _name, _currentJob.Name);
                    stalled = true;
                }
            }
            finally
            {
                // Restores the stalled job even if the inline job threw.
                _currentJob = _suspendedJob;
                _suspendedJob = null;
            }
        }
        if (!stalled)
        {
            Suspend();
        }
    }

    public static void Suspend() => Thread.Sleep(SleepTime);
}
