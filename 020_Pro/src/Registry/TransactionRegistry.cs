/*
 * Keeps a process-wide Dictionary of TransactionHolder objects keyed by string; the Dictionary
 * does no locking of its own.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Transactions;

namespace Transactions
{
	internal class TransactionRegistry
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TransactionRegistry()
		{
		}

		public static Dictionary<string, TransactionHolder> Transactions = new Dictionary<string, TransactionHolder>();
	}
}
