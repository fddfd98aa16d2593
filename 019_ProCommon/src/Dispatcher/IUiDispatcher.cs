using System.Windows.Threading;

namespace Pro.Common.Dispatcher;

/// <summary>
/// Abstraction over a WPF Dispatcher, so that code can marshal work to the UI thread through an
/// interface.
/// </summary>
public interface IUiDispatcher
{
    /// <summary>
    ///     Gets the <see cref="Dispatcher" /> that this object is associated with.
    /// </summary>
    System.Windows.Threading.Dispatcher Dispatcher { get; }

    /// <summary>
    ///     Determines whether the calling thread has access to this <see cref="Dispatcher" />.
    /// </summary>
    /// <returns>
    ///     <see langword="true" /> if the calling thread has access to this
    ///     <see cref="Dispatcher" />; otherwise, <see langword="false" />.
    /// </returns>
    bool CheckAccess();

    /// <summary>
    ///     Executes on the <see cref="Dispatcher" /> thread represented by this <see cref="IUiDispatcher" />
    /// </summary>
    /// <param name="action"></param>
    void Invoke(Action action);

    /// <summary>
    ///     Executes on the <see cref="Dispatcher" /> thread represented by this <see cref="IUiDispatcher" />
    /// </summary>
    /// <param name="action"></param>
    /// <param name="priority"></param>
    void Invoke(Action action, DispatcherPriority priority);

    /// <summary>
    /// Runs the callback on the dispatcher thread and returns its result to the caller.
    /// </summary>
    T Invoke<T>(Func<T> callback);

    /// <summary>
    /// Same as the overload above, but queued at the given DispatcherPriority.
    /// </summary>
    T Invoke<T>(Func<T> callback, DispatcherPriority priority);

    /// <summary>
    /// Returns a Task that completes once the callback has run on the dispatcher thread.
    /// </summary>
    Task InvokeAsync(Action callback, CancellationToken cancellationToken = default);

    Task InvokeAsync(Action callback, DispatcherPriority priority, CancellationToken cancellationToken = default);

    Task<TResult> InvokeAsync<TResult>(Func<TResult> callback, CancellationToken cancellationToken = default);

    /// <summary>
    /// Returns a Task carrying the callback's result, queued at the given priority.
    /// </summary>
    Task<TResult> InvokeAsync<TResult>(
        Func<TResult> callback, DispatcherPriority priority, CancellationToken cancellationToken = default);
}
