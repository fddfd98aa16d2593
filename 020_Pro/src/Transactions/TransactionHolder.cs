/*
 * Pairs a DbTransaction with a name. The constructor starts with no transaction and the given
 * name, an empty string by default. The getters and setters read and write the two fields without
 * checks, so callers decide when a transaction is attached or cleared.
 */
using System.Data.Common;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Transactions
{
	internal class TransactionHolder
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TransactionHolder(string name = "")
		{
			this.SetTransaction(null);
			this.SetName(name);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DbTransaction GetTransaction()
		{
			return this.transaction;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetTransaction(DbTransaction transaction)
		{
			this.transaction = transaction;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetName()
		{
			return this.name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetName(string name)
		{
			this.name = name;
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DbTransaction transaction;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string name;
	}
}
