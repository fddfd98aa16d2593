/*
 * Holds one ReaderWriterLockSlim that callers fetch with GetLock or swap with SetLock.
 */
using System.Threading;

namespace App.Locking
{
    internal class LockHolder
    {
        ReaderWriterLockSlim _lock;

        public LockHolder()
        {
            // Starts with a fresh lock, so GetLock returns a usable instance before any SetLock
            // call.
            SetLock(new ReaderWriterLockSlim());
        }

        public ReaderWriterLockSlim GetLock()
        {
            return _lock;
        }

        public void SetLock(ReaderWriterLockSlim value)
        {
            _lock = value;
        }
    }
}
