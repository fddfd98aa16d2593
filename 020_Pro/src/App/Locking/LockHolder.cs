/*
 * Holds one ReaderWriterLockSlim, created on construction, that callers fetch or swap through
 * accessors.
 */
using System.Runtime.CompilerServices;
using System.Threading;

namespace App.Locking
{
    internal class LockHolder
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ReaderWriterLockSlim _lock;

        /// <summary>
        /// NoInlining keeps each accessor a separate call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LockHolder()
        {
            // GetLock returns non-null until SetLock receives null.
            SetLock(new ReaderWriterLockSlim());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReaderWriterLockSlim GetLock()
        {
            return _lock;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetLock(ReaderWriterLockSlim o)
        {
            // The previous lock is dropped without being disposed.
            _lock = o;
        }
    }

}
