/*
 * An async semaphore whose acquisition returns an IDisposable handle.
 */
namespace Pro.Common.Concurrency;

public interface ISemaphore
{
    Task<IDisposable> AquireAsync(CancellationToken token = default);
}
