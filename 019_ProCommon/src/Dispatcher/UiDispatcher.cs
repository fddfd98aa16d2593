/*
 * Wraps a WPF Dispatcher so callers can run work on its thread synchronously or asynchronously,
 * with or without a priority or cancellation token. Every public invoke method goes through one of
 * four private Execute overloads, chosen by whether the wrapped call returns nothing, a value, a
 * DispatcherOperation or a DispatcherOperation<T>. Each Execute skips the work once the
 * dispatcher's shutdown has started or finished. It logs any caught exception instead of
 * rethrowing, and then returns default or a completed task. Callers therefore cannot tell a
 * skipped or failed call from a genuine default result.
 */
using System;
using System.Reactive.Concurrency;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using Pro.Common.Logging;

namespace Pro.Common.Dispatcher;

using Log = Pro.Common.Logging.Log;

public class UiDispatcher : IUiDispatcher, IUiScheduler
{
    public System.Windows.Threading.Dispatcher Dispatcher { get; }
    
    /// <summary>
    /// Each read builds a new scheduler that posts to the same dispatcher.
    /// </summary>
    public IScheduler Scheduler => new SynchronizationContextScheduler(new DispatcherSynchronizationContext(Dispatcher));
    
    public UiDispatcher(System.Windows.Threading.Dispatcher dispatcher)
    {
        Dispatcher = dispatcher;
    }
    
    public void Invoke(Action action)
    {
        // Dispatcher.Invoke blocks until the action has run on the dispatcher thread and rethrows
        // its exceptions here, where Execute logs them.
        Execute(() => Dispatcher.Invoke(action));
    }
    
    public void Invoke(Action action, DispatcherPriority priority)
    {
        Execute(() => Dispatcher.Invoke(action, priority));
    }
    
    public T Invoke<T>(Func<T> callback)
    {
        return Execute(() => Dispatcher.Invoke(callback));
    }

    public T Invoke<T>(Func<T> callback, DispatcherPriority priority)
    {
        return Execute(() => Dispatcher.Invoke(callback, priority));
    }

    public bool CheckAccess() => Dispatcher.CheckAccess();

    public Task InvokeAsync(Action callback, CancellationToken cancellationToken = default)
    {
        // The token overload of Dispatcher.InvokeAsync also takes a priority, so Normal is passed
        // explicitly.
        return Execute(() => Dispatcher.InvokeAsync(callback, DispatcherPriority.Normal, cancellationToken));
    }

    public Task InvokeAsync(Action callback, DispatcherPriority priority)
    {
        return Execute(() => Dispatcher.InvokeAsync(callback, priority));
    }

    public Task InvokeAsync(Action callback, DispatcherPriority priority, CancellationToken cancellationToken)
    {
        return Execute(() => Dispatcher.InvokeAsync(callback, priority, cancellationToken));
    }

    public Task<TResult> InvokeAsync<TResult>(Func<TResult> callback, CancellationToken cancellationToken = default)
    {
        return Execute(() => Dispatcher.InvokeAsync(callback, DispatcherPriority.Normal, cancellationToken));
    }

    public Task<TResult> InvokeAsync<TResult>(Func<TResult> callback, DispatcherPriority priority)
    {
        return Execute(() => Dispatcher.InvokeAsync(callback, priority));
    }

    public Task<TResult> InvokeAsync<TResult>(Func<TResult> callback, DispatcherPriority priority, CancellationToken cancellationToken)
    {
        return Execute(() => Dispatcher.InvokeAsync(callback, priority, cancellationToken));
    }
    
    private void Execute(Action action)
    {
        // After shutdown begins, the action is dropped without running or logging anything.
        if (Dispatcher.HasShutdownFinished || Dispatcher.HasShutdownStarted)
        {
            return;
        }

        try
        {
            action();
        }
        catch (Exception e)
        {
            Log.Error(e);
        }
    }

    private T Execute<T>(Func<T> action)
    {
        if (Dispatcher.HasShutdownFinished || Dispatcher.HasShutdownStarted)
        {
            // For example, Invoke<int> during shutdown returns 0, the same as a callback that
            // returned 0.
            return default;
        }

        try
        {
            return action();
        }
        catch (Exception e)
        {
            Log.Error(e);
            return default;
        }
    }
    
    private Task Execute(Func<DispatcherOperation> action)
    {
        if (Dispatcher.HasShutdownFinished || Dispatcher.HasShutdownStarted)
        {
            return Task.CompletedTask;
        }

        try
        {
            // The task is returned without being awaited, so this catch sees only failures while
            // queuing, not exceptions raised later by the callback.
            return action().Task;
        }
        catch (Exception e)
        {
            Log.Error(e);
            return Task.CompletedTask;
        }
    }

    private async Task<T> Execute<T>(Func<DispatcherOperation<T>> action)
    {
        if (Dispatcher.HasShutdownFinished || Dispatcher.HasShutdownStarted)
        {
            return default;
        }

        try
        {
            // Awaiting here, unlike in the non-generic overload, also turns a faulted operation
            // into a logged default result.
            return await action().Task;
        }
        catch (Exception e)
        {
            Log.Error(e);
            return default;
        }
    }
}
