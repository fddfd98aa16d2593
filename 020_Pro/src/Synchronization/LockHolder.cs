/*
 * Wraps one ReaderWriterLockSlim that callers fetch and can replace; the constructor installs a
 * fresh lock, so GetLock returns one until SetLock changes it.
 */
using System.Threading;

namespace Synchronization;

internal class LockHolder
{
    private ReaderWriterLockSlim readerWriterLock;

    public LockHolder()
    {
        SetLock(new ReaderWriterLockSlim());
    }

    public ReaderWriterLockSlim GetLock()
    {
        return readerWriterLock;
    }

    public void SetLock(ReaderWriterLockSlim value)
    {
        readerWriterLock = value;
    }
}
