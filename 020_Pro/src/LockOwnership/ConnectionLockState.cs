/*
 * Bundles a fresh ReaderWriterLockSlim with an owner name and the managed id of the thread that
 * constructed it, each exposed through get/set pairs. The owner id reflects construction, not
 * whichever thread later enters the lock, unless SetOwnerThreadId changes it.
 */
using System.Diagnostics;
using System.Threading;

namespace LockOwnership //DBSqlite
{
    internal class ConnectionLockState
    {
        /// <param name="name">lock owner name</param>
        public ConnectionLockState( string name = "")
        {
            SetLock(new ReaderWriterLockSlim());
            SetOwnerThreadId(Thread.CurrentThread.ManagedThreadId);
            SetName(name);
        }

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private ReaderWriterLockSlim rwLock;
        public void SetLock( ReaderWriterLockSlim o ) { rwLock = o; }
        public ReaderWriterLockSlim GetLock() { return rwLock; }

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private int ownerThreadId;
        public void SetOwnerThreadId( int o ) { ownerThreadId = o; }
        public int GetOwnerThreadId() { return ownerThreadId; }

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private string name;
        public void SetName( string o ) { name = o; }
        public string GetName() { return name; }
    }
}
