/*
 * Wraps a SemaphoreSlim so that acquiring a slot returns a disposable handle that gives the slot
 * back.
 */
namespace Pro.Common.Concurrency;

public class Semaphore : ISemaphore
{
    private readonly SemaphoreSlim _semaphore;

    public Semaphore(SemaphoreSlim semaphore)
    {
        _semaphore = semaphore;
    }

    public async Task<IDisposable> AquireAsync(CancellationToken token = default)
    {
        // If the token is cancelled, WaitAsync throws and no handle is returned, so there is
        // nothing to release.
        await _semaphore.WaitAsync(token);
        return new SemaphoreRelease(_semaphore);
    }

    private sealed class SemaphoreRelease : IDisposable
    {
        private readonly SemaphoreSlim _semaphore;

        public SemaphoreRelease(SemaphoreSlim semaphore)
        {
            _semaphore = semaphore;
        }

        public void Dispose()
        {
            // Each call releases one slot.
            _semaphore.Release();
        }
    }
}
