/*
 * Wraps an enumerable's enumerator so that a read lock on a shared ReaderWriterLockSlim is held
 * for the whole enumeration, from construction until disposal. Every enumeration member forwards
 * straight to the inner enumerator.
 */
using System.Collections;
using Pro.Common.Components;

namespace Pro.Common.Collections.Concurrency.Locking;

public class LockingEnumerator<T> : DisposableBase, IEnumerator<T>
{
    private readonly IEnumerator<T> _unsafeEnumerator;

    private readonly ReaderWriterLockSlim _lock;

    public LockingEnumerator(IEnumerable<T> unsafeEnumerable, ReaderWriterLockSlim @lock)
    {
        _lock = @lock;
        // The read lock is taken before GetEnumerator is called, so enumeration starts under the
        // lock. Dispose must run on the same thread, because ReaderWriterLockSlim ties read locks
        // to the thread that entered them.
        _lock.EnterReadLock();
        _unsafeEnumerator = unsafeEnumerable.GetEnumerator();
    }
    
    public T Current => _unsafeEnumerator.Current;

    object IEnumerator.Current => ((IEnumerator)_unsafeEnumerator).Current;

    public bool MoveNext() => _unsafeEnumerator.MoveNext();

    public void Reset() => _unsafeEnumerator.Reset();

    protected override void OnDispose(bool disposeObjects)
    {
        _unsafeEnumerator.Dispose();
        _lock.ExitReadLock();
    }
}
