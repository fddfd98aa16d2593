using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Pro.BidShenma.AccountManager.Report.Model;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Client.ExControls.Windows;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Common;
using Pro.BidShenma.Common.DataGrid;
using Pro.Bidding;
using Pro.Common;
using Pro.Bidding.SQLite;
using Pro.Bidding.Common;
using Pro.BidShenma.AccountManager.Backup;
using Audience;
using StringResources;
using Pro.BidShenma.Client.Controls.ProgressBar;
using TabsBackupItem = Pro.BidShenma.AccountManager.Backup.TabsBackupItem;


namespace Scheduling
{
    /// <summary>
    /// Plain data holder with explicit get and set accessor methods. Nothing here validates the
    /// values.
    /// </summary>
    class DeviceSchedule
    {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long startTicks;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private TimeSlot timeSlot;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int deviceValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int sequence;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private AudienceKind slotKey;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public long GetStartTicks()
		{
			return startTicks;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetStartTicks(long value)
		{
			startTicks = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TimeSlot GetTimeSlot()
		{
			return timeSlot;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetTimeSlot(TimeSlot value)
		{
			timeSlot = value;
		}

		public int device
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return deviceValue;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				deviceValue = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetSequence()
		{
			return sequence;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetSequence(int value)
		{
			sequence = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public AudienceKind GetSlotKey()
		{
			return slotKey;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetSlotKey(AudienceKind value)
		{
			slotKey = value;
		}
    }
}

namespace SyncCounters
{
    /// <summary>
    /// Every counter starts at -1 rather than 0. Fields are volatile so reads and writes from other
    /// threads see the latest value, but compound updates are not atomic.
    /// </summary>
    class SyncCounterBlock
    {
    	[MethodImpl(MethodImplOptions.NoInlining)]
		public SyncCounterBlock()
		{
			Sync1 = -1;
			Sync2 = -1;
			Sync3 = -1;
			Sync4 = -1;
			Sync5 = -1;
			Sync6 = -1;
			Sync7 = -1;
			Sync8 = -1;
			Sync9 = -1;
		}

		internal volatile int Sync1;

		internal volatile int Sync2;

		internal volatile int Sync3;

		internal volatile int Sync4;

		internal volatile int Sync5;

		internal volatile int Sync6;

		internal volatile int Sync7;

		internal volatile int Sync8;

		internal volatile int Sync9;
    }
}

namespace StatusCounters
{
    /// <summary>
    /// Same pattern as SyncCounterBlock: each field starts at -1.
    /// </summary>
    class StatusCounterBlock
    {
		[MethodImpl(MethodImplOptions.NoInlining)]
		public StatusCounterBlock()
		{
			Status1 = -1;
			Status2 = -1;
			Status3 = -1;
			Status4 = -1;
			Status5 = -1;
			Status6 = -1;
			Status7 = -1;
			Status8 = -1;
			Status9 = -1;
			Status10 = -1;
			Status11 = -1;
			Status12 = -1;
			Status13 = -1;
			Status14 = -1;
		}

		internal volatile int Status1;

		internal volatile int Status2;

		internal volatile int Status3;

		internal volatile int Status4;

		internal volatile int Status5;

		internal volatile int Status6;

		internal volatile int Status7;

		internal volatile int Status8;

		internal volatile int Status9;

		internal volatile int Status10;

		internal volatile int Status11;

		internal volatile int Status12;

		internal volatile int Status13;

		internal volatile int Status14;
    }
}

namespace MetricCounters
{
    /// <summary>
    /// Same pattern as SyncCounterBlock: each field starts at -1.
    /// </summary>
    class MetricCounterBlock
    {
    	[MethodImpl(MethodImplOptions.NoInlining)]
		public MetricCounterBlock()
		{
			Metric1 = -1;
			Metric2 = -1;
			Metric3 = -1;
			Metric4 = -1;
			Metric5 = -1;
			Metric6 = -1;
			Metric7 = -1;
			Metric8 = -1;
			Metric9 = -1;
			Metric10 = -1;
			Metric11 = -1;
			Metric12 = -1;
			Metric13 = -1;
			Metric14 = -1;
			Metric15 = -1;
			Metric16 = -1;
			Metric17 = -1;
			Metric18 = -1;
			Metric19 = -1;
			Metric20 = -1;
			Metric21 = -1;
			Metric22 = -1;
			Metric23 = -1;
			Metric24 = -1;
			Metric25 = -1;
			Metric26 = -1;
			Metric27 = -1;
		}

		internal volatile int Metric1;

		internal volatile int Metric2;

		internal volatile int Metric3;

		internal volatile int Metric4;

		internal volatile int Metric5;

		internal volatile int Metric6;

		internal volatile int Metric7;

		internal volatile int Metric8;

		internal volatile int Metric9;

		internal volatile int Metric10;

		internal volatile int Metric11;

		internal volatile int Metric12;

		internal volatile int Metric13;

		internal volatile int Metric14;

		internal volatile int Metric15;

		internal volatile int Metric16;

		internal volatile int Metric17;

		internal volatile int Metric18;

		internal volatile int Metric19;

		internal volatile int Metric20;

		internal volatile int Metric21;

		internal volatile int Metric22;

		internal volatile int Metric23;

		internal volatile int Metric24;

		internal volatile int Metric25;

		internal volatile int Metric26;

		internal volatile int Metric27;
    }
}

namespace AccountSyncService
{
    class KeywordTabsTasks
    {
		/// <summary>
		/// Holds cached delegates for the three failure message boxes, built lazily from one shared
		/// instance.
		/// </summary>
		[Serializable]
		private sealed class MessageActions
		{
			public static readonly MessageActions Instance;

			public static Action ShowEditFailed;

			public static Action ShowUpdateFailed;

			public static Action ShowRestoreFailed;

			[MethodImpl(MethodImplOptions.NoInlining)]
			static MessageActions()
			{
				Instance = new MessageActions();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void ShowEditFailedMessage()
			{
				MessageDialog.Show(StringTable.GetString(76572), StringTable.GetString(4724), MessageBoxButton.OK);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void ShowUpdateFailedMessage()
			{
				MessageDialog.Show(StringTable.GetString(76592), StringTable.GetString(4724), MessageBoxButton.OK);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void ShowRestoreFailedMessage()
			{
				MessageDialog.Show(StringTable.GetString(76592), StringTable.GetString(4724), MessageBoxButton.OK);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool StartEditTabs(DBKey _key, List<MTabs> _tabs, Action _act)
		{
			try
			{
				// Returns false only when no command was created. Otherwise it returns true once
				// the modal dialog closes, whatever the task's outcome; success is reported
				// through the dialog and the callback.
				TaskCommand taskCommand = CmdManager.CreateTaskCommand(Pro.Common.MyTools.NewGuid(), StringTable.GetString(73538), StringTable.GetString(73552), new TaskCommand.CommandFunEventHandler(EditTabsTask), true, false);
				if (taskCommand != null)
				{
					EditorProgressBar progressBar = new EditorProgressBar(taskCommand, 200, null);
					// Excute is called before ShowDialog, which blocks until the dialog closes.
					// The task therefore has to run asynchronously, or finish before the dialog
					// opens.
					taskCommand.Excute(_key, _tabs, _act);
					progressBar.ShowDialog();
					return true;
				}
				return false;
			}
			catch (Exception e)
			{
				BidShenmaClientLog.BidKeyword.Print.Error(e);
				return false;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void EditTabsTask(TaskCommand cmd, params object[] Params)
		{
			try
			{
				// The cancel check happens only once, before any work starts. Cancelling after
				// this point depends on the BTabs and BBidKeywordRules calls checking cmd
				// themselves.
				if (cmd.IsCancel)
				{
					cmd.Complate(null, null, StringTable.GetString(44284));
					return;
				}
				// Params order must match the Excute call in StartEditTabs: key, tabs, then
				// callback. The as-casts give null on a mismatch instead of throwing.
				DBKey dBKey = Params[0] as DBKey;
				List<MTabs> list = Params[1] as List<MTabs>;
				Action action = Params[2] as Action;
				bool flag = false;
				flag = BTabs.Edit(cmd, dBKey, list);
				// Refreshes the grid data before reporting, so callbacks and the dialog see the
				// edited tabs. It runs even when Edit returns false.
				BBidKeyword.BindingDataUpdate(dBKey);
				if (flag)
				{
					// Complate comes before the caller's callback, so the progress dialog reports
					// success before any follow-up UI work runs.
					cmd.Complate(true, null, StringTable.GetString(37330));
					if (action != null)
					{
						action();
					}
				}
				else
				{
					cmd.Complate(false, null, StringTable.GetString(59956));
				}
			}
			catch (Exception e)
			{
				// Runs on the UI thread because the task body may run off it and the message box
				// needs the dispatcher. The delegate is cached on first failure, so later failures
				// reuse the same Action.
				Application.Current.Dispatcher.Invoke(MessageActions.ShowEditFailed ?? (MessageActions.ShowEditFailed = MessageActions.Instance.ShowEditFailedMessage));
				BidShenmaClientLog.BidKeyword.Print.Error(e);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool StartUpdateKeywordRules(DBKey dbKey, List<long> ids, long tabId, int rowid_newindex, List<long> frontIds, Action<List<long>, long> act)
		{
			try
			{
				TaskCommand taskCommand = CmdManager.CreateTaskCommand(Pro.Common.MyTools.NewGuid(), StringTable.GetString(73578), StringTable.GetString(73596), new TaskCommand.CommandFunEventHandler(UpdateKeywordRulesTask), true, false);
				if (taskCommand != null)
				{
					EditorProgressBar progressBar = new EditorProgressBar(taskCommand, 200, null);
					taskCommand.Excute(dbKey, ids, tabId, rowid_newindex, frontIds, act);
					progressBar.ShowDialog();
					return true;
				}
				return false;
			}
			catch (Exception e)
			{
				BidShenmaClientLog.BidKeyword.Print.Error(e);
				return false;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void UpdateKeywordRulesTask(TaskCommand cmd, params object[] Params)
		{
			try
			{
				if (cmd.IsCancel)
				{
					cmd.Complate(null, null, StringTable.GetString(44284));
					return;
				}
				DBKey dBKey = Params[0] as DBKey;
				List<long> list = Params[1] as List<long>;
				// Unboxing casts, so Params[2] must be a boxed long and Params[3] a boxed int. Any
				// other boxed type throws InvalidCastException and ends in the failure message
				// box.
				long tabId = (long)Params[2];
				int rowid_newindex = (int)Params[3];
				List<long> list2 = Params[4] as List<long>;
				Action<List<long>, long> action = Params[5] as Action<List<long>, long>;
				bool flag = false;
				flag = BBidKeywordRules.UpdateKeywordsTabs(cmd, dBKey, list, tabId, rowid_newindex);
				// Rebuilds the grid binding data whether or not the update succeeded. A partly
				// applied change then still shows up in the grid.
				BBidKeyword.BindingDataUpdate(dBKey);
				if (flag)
				{
					cmd.Complate(true, null, StringTable.GetString(37330));
					// Patches each moved keyword's cached grid row so the grid shows the new tab
					// without a reload. GetDicData is assumed to return a row for every id passed
					// in; a missing id would throw here after Complate(true) has already run.
					foreach (long id in list)
					{
						BidKeywordDataGridDicData dicData = BBidKeyword.BindingDataIndex.GetDicData(id);
						dicData.TabsIndex = tabId;
					}
					if (action != null)
					{
						// Receives frontIds and the target tab, not the moved ids. rowid_newindex
						// is used only by the database update above.
						action(list2, tabId);
					}
				}
				else
				{
					cmd.Complate(false, null, StringTable.GetString(59956));
				}
			}
			catch (Exception ex)
			{
				Exception e = ex;
				// Same dispatch as the edit failure. This path and the restore path show the same
				// string table message, so they read identically to the user.
				Application.Current.Dispatcher.Invoke(MessageActions.ShowUpdateFailed ?? (MessageActions.ShowUpdateFailed = MessageActions.Instance.ShowUpdateFailedMessage));
				BidShenmaClientLog.BidKeyword.Print.Error(e);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool StartRestoreTabs(DBKey key, TabsBackupItem restore_Tab)
		{
			try
			{
				TaskCommand taskCommand = CmdManager.CreateTaskCommand(Pro.Common.MyTools.NewGuid(), StringTable.GetString(73578), StringTable.GetString(73616), new TaskCommand.CommandFunEventHandler(RestoreTabsTask), true, false);
				if (taskCommand != null)
				{
					EditorProgressBar progressBar = new EditorProgressBar(taskCommand, 200, null);
					taskCommand.Excute(key, restore_Tab);
					progressBar.ShowDialog();
					return true;
				}
				return false;
			}
			catch (Exception e)
			{
				BidShenmaClientLog.BidKeyword.Print.Error(e);
				return false;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void RestoreTabsTask(TaskCommand cmd, params object[] Params)
		{
			try
			{
				if (cmd.IsCancel)
				{
					cmd.Complate(null, null, StringTable.GetString(44284));
					return;
				}
				DBKey dBKey = Params[0] as DBKey;
				// A null or mistyped backup item fails on the member access below and is reported
				// as a restore failure.
				TabsBackupItem tabsBackupItem = Params[1] as TabsBackupItem;
				bool flag = false;
				flag = BBidKeywordRules.UpdateKeywordsTabs(cmd, dBKey, tabsBackupItem.Tabs, tabsBackupItem.TabRelations, tabsBackupItem.RulesBackupDetails);
				BBidKeyword.BindingDataUpdate(dBKey);
				if (flag)
				{
					// The count comes from the backup's rule details, not from how many rows
					// actually changed.
					OperatorLog.SetDisplayLog(string.Format(StringTable.GetString(73648), tabsBackupItem.RulesBackupDetails.Count));
					cmd.Complate(true, null, StringTable.GetString(37330));
				}
				else
				{
					OperatorLog.SetDisplayLog(StringTable.GetString(73676));
					cmd.Complate(false, null, StringTable.GetString(59956));
				}
			}
			catch (Exception e)
			{
				// Like the other two handlers, this neither calls Complate nor rethrows, so the
				// log line and the message box are the only record of the failure.
				Application.Current.Dispatcher.Invoke(MessageActions.ShowRestoreFailed ?? (MessageActions.ShowRestoreFailed = MessageActions.Instance.ShowRestoreFailedMessage));
				BidShenmaClientLog.BidKeyword.Print.Error(e);
			}
		}
    }
}
