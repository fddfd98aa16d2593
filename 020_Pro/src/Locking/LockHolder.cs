/*
 * Keeps one ReaderWriterLockSlim behind a get/set method pair. The constructor stores a fresh lock
 * through the setter, so each new holder starts with a usable lock that callers can later read or
 * replace.
 */
namespace Locking
{
    class LockHolder
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        System.Threading.ReaderWriterLockSlim _lock;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public LockHolder() : base()
        {
            this.SetLock(new System.Threading.ReaderWriterLockSlim());
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public System.Threading.ReaderWriterLockSlim GetLock()
        {
            return this._lock;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public void SetLock(System.Threading.ReaderWriterLockSlim lockObject)
        {
            // Overwrites the held lock with no check, so a null argument is stored and GetLock
            // then returns null.
            this._lock = lockObject;
        }
    }
}
