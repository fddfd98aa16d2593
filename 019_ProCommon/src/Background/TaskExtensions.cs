/*
 * Runs tasks fire-and-forget: nothing waits on them, and any exception is logged and handed to an
 * optional handler instead of going unobserved.
 */
using System;
using System.Threading.Tasks;
using Pro.Common.Logging;

namespace Pro.Common.Background;

using Log = Pro.Common.Logging.Log;

public static class TaskExtensions
{
    public static void ExecuteAsync(this Task? task, Action<Exception>? errorHandler = null)
    {
        if (task is not null)
        {
            // A null task is ignored. The discarded wrapper task never faults, because it catches
            // everything.
            _ = ForgetAwaited(task, errorHandler);
        }
    }

    /// <summary>
    /// The ValueTask is converted to a Task so that both overloads share the same catch-and-log
    /// path.
    /// </summary>
    public static void ExecuteAsync(this ValueTask task, Action<Exception>? errorHandler = null) =>
        _ = ForgetAwaited(task.AsTask(), errorHandler);

    private static async Task ForgetAwaited(Task task, Action<Exception>? errorHandler)
    {
        try
        {
            await task;
        }
        catch (Exception exception)
        {
            Log.Error("Error occured when executing task with error - {0}", exception);
            errorHandler?.Invoke(exception);
        }
    }
}
