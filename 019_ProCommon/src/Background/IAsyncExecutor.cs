/*
 * Starts a Task- or ValueTask-returning action without returning it to the caller.
 */
namespace Pro.Common.Background;

public interface IAsyncExecutor
{
    void ExecuteAsync(Func<Task> action);

    void ExecuteAsyncValueTask(Func<ValueTask> action);
}
