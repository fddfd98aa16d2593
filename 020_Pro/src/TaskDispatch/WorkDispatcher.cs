/*
 * Runs WorkItem handlers on a background thread, holding back any item whose SQLite session is
 * inside a transaction; the session is found in DBSqliteManager.SessionsByFile by the item's key.
 * Dispatch sends each item to the work queue or the deferred queue. A second thread drains the
 * deferred queue, waits for the transaction to end, then routes the item again. Shutdown puts a
 * null into each queue, which ends both loops. Errors are logged and not rethrown.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Threading;
using Data.Sessions;
using Tasks;

namespace TaskDispatch
{
	internal class WorkDispatcher
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public WorkDispatcher()
		{
			this.workQueue = new BlockingCollection<WorkItem>();
			this.deferredQueue = new BlockingCollection<WorkItem>();
			this.workThread = null;
			this.deferredThread = null;
			try
			{
				// Both fields were just set to null, so each instance starts each thread once.
				if (this.workThread == null)
				{
					this.workThread = new Thread(new ParameterizedThreadStart(this.ProcessWork));
					this.workThread.IsBackground = true;
					this.workThread.Start();
				}
				if (this.deferredThread == null)
				{
					this.deferredThread = new Thread(new ParameterizedThreadStart(this.ProcessDeferred));
					this.deferredThread.IsBackground = true;
					this.deferredThread.Start();
				}
			}
			catch (Exception ex)
			{
				Pro.BidSqlite.DBLog.DBSqliteLog.DBSqlite.Print.Error(ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Enqueue(WorkItem item)
		{
			try
			{
				// Unlike Dispatch, this skips the transaction check and queues the item for
				// immediate processing.
				this.workQueue.Add(item);
			}
			catch (Exception ex)
			{
				Pro.BidSqlite.DBLog.DBSqliteLog.DBSqlite.Print.Error(ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Dispatch(WorkItem item)
		{
			try
			{
				SqliteSession session = null;
				if (Pro.BidSqlite.DBSqliteManager.SessionsByFile.TryGetValue(item.Key(), out session))
				{
					// A missing key or a null session falls through to the work queue.
					if (session != null && session.InTransaction())
					{
						this.deferredQueue.Add(item);
						return;
					}
				}
				this.workQueue.Add(item);
			}
			catch (Exception ex)
			{
				Pro.BidSqlite.DBLog.DBSqliteLog.DBSqlite.Print.Error(ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ProcessWork(object state)
		{
			for (;;)
			{
				try
				{
					WorkItem item = this.workQueue.Take();
					if (item == null)
					{
						// Null is the sentinel that Shutdown adds; items queued after it stay in
						// the queue and are not taken.
						break;
					}
					if (item.Handler != null)
					{
						item.Handler(item.Commands);
					}
				}
				catch (Exception ex)
				{
					Pro.BidSqlite.DBLog.DBSqliteLog.DBSqlite.Print.Error(IMHbNLJ4QR1sjNQZfe.Messages.ygfESYh38R(5786), ex);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ProcessDeferred(object state)
		{
			for (;;)
			{
				try
				{
					WorkItem item = this.deferredQueue.Take();
					if (item == null)
					{
						break;
					}
					SqliteSession session = null;
					if (Pro.BidSqlite.DBSqliteManager.SessionsByFile.TryGetValue(item.Key(), out session))
					{
						// Polls every 100 ms, and this thread handles no other deferred item until
						// the session leaves its transaction.
						while (session != null && session.InTransaction())
						{
							Thread.Sleep(100);
						}
					}
					// Dispatch checks again, so an item whose session started a new transaction in
					// the meantime is deferred once more.
					this.Dispatch(item);
				}
				catch (Exception ex)
				{
					Pro.BidSqlite.DBLog.DBSqliteLog.DBSqlite.Print.Error(IMHbNLJ4QR1sjNQZfe.Messages.ygfESYh38R(5838), ex);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Shutdown()
		{
			try
			{
				this.workQueue.Add(null);
				this.deferredQueue.Add(null);
			}
			catch (Exception ex)
			{
				Pro.BidSqlite.DBLog.DBSqliteLog.DBSqlite.Print.Error(IMHbNLJ4QR1sjNQZfe.Messages.ygfESYh38R(5884), ex);
			}
		}

		private BlockingCollection<WorkItem> workQueue;

		private BlockingCollection<WorkItem> deferredQueue;

		private Thread workThread;

		private Thread deferredThread;
	}
}
