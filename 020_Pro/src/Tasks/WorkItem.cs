/*
 * Bundles a handler delegate with the command batches it will receive and the key used to look up
 * its SQLite session.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Query;

namespace Tasks
{
	internal class WorkItem
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal WorkItem(WorkItem.CommandHandler handler, List<SqliteCommandBatch> commands, string key)
		{
			this.key = string.Empty;
			this.IsPending = false;
			this.Handler = null;
			this.Commands = null;
			this.IsPending = false;
			this.Handler = handler;
			this.Commands = commands;
			this.key = key;
			// The fields are assigned before this check, but a null or empty key throws, so no
			// instance is returned.
			if (string.IsNullOrEmpty(key))
			{
				throw new Exception(IMHbNLJ4QR1sjNQZfe.Messages.ygfESYh38R(5706));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal string Key()
		{
			return this.key;
		}

		private string key;

		internal bool IsPending;

		internal WorkItem.CommandHandler Handler;

		internal List<SqliteCommandBatch> Commands;

		internal delegate void CommandHandler(List<SqliteCommandBatch> TaskCommands);
	}
}
