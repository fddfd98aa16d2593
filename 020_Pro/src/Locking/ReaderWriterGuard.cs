/*
 * Holds one ReaderWriterLockSlim per instance, created by the constructor and replaceable through
 * SetLock; callers take and release read or write access themselves on the lock that GetLock
 * returns.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Locking
{
	internal class ReaderWriterGuard
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ReaderWriterGuard()
		{
			this.SetLock(new ReaderWriterLockSlim());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ReaderWriterLockSlim GetLock()
		{
			return this.rwLock;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetLock(ReaderWriterLockSlim rwLock)
		{
			this.rwLock = rwLock;
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ReaderWriterLockSlim rwLock;
	}
}
