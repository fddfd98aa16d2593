/*
 * Queues actions to run later, with calls to add, complete or cancel startup.
 */
namespace Pro.Common.Startup;

public interface IAfterStartupCompleteQueue
{
    void Enqueue(Action action);

    void AddStartup();

    void CompleteStartup();

    void Cancel();
}
