/*
 * Holds the data for one scheduled report download, the column indexes of three report layouts,
 * and three keyword-tab operations that run as commands with a progress dialog. Each tab operation
 * has a public Start method and a private worker. The Start method creates a TaskCommand, binds an
 * EditorProgressBar to it, passes its arguments to Excute and shows the dialog. The worker is the
 * command's handler and receives those arguments as an object array. It checks for cancellation,
 * writes the change, refreshes the keyword grid binding data, then reports through Complate.
 * Worker exceptions are logged and shown in a message box on the UI thread.
 */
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
    /// One report download to run: the account, time slot, device, report type and which report
    /// (AudienceKind) to fetch, held with explicit get and set accessor methods. Nothing here
    /// validates the values.
    /// </summary>
    class ReportDownloadSchedule
    {
		/// <summary>
		/// DebuggerBrowsable Never hides each backing field from debugger variable windows, so the
		/// values are seen only through the accessors below.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long accountId;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private TimeSlot timeSlot;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int deviceValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int reportType;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private AudienceKind reportKind;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public long GetAccountId()
		{
			return accountId;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetAccountId(long value)
		{
			accountId = value;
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

		/// <summary>
		/// Unlike the other values, the device is exposed as a property rather than a Get/Set
		/// method pair, so callers must use the property syntax.
		/// </summary>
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
		public int GetReportType()
		{
			return reportType;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetReportType(int value)
		{
			reportType = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public AudienceKind GetReportKind()
		{
			return reportKind;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetReportKind(AudienceKind value)
		{
			reportKind = value;
		}
    }
}

namespace ShenmaConvReportHeaders
{
    /// <summary>
    /// Nine column indexes of the conversion report, found by header text. Every index starts at -1
    /// rather than 0. Fields are volatile so reads and writes from other threads see the latest value,
    /// but compound updates are not atomic.
    /// </summary>
    class ConvReportColumns
    {
    	[MethodImpl(MethodImplOptions.NoInlining)]
		public ConvReportColumns()
		{
			// -1 is used because 0 is a real first-column index, so a reader has to treat a
			// negative value as "no matching header" before indexing into a row.
			ReportDate = -1;
			Column02 = -1;
			PlanId = -1;
			GroupId = -1;
			KeywordId = -1;
			Conv = -1;
			Column07 = -1;
			Column08 = -1;
			Device = -1;
		}

		internal volatile int ReportDate;

		internal volatile int Column02;

		internal volatile int PlanId;

		internal volatile int GroupId;

		internal volatile int KeywordId;

		internal volatile int Conv;

		internal volatile int Column07;

		internal volatile int Column08;

		internal volatile int Device;
    }
}

namespace ShenmaCustomReportHeaders
{
    /// <summary>
    /// Fourteen column indexes of the customer-contact report, same pattern as ConvReportColumns:
    /// each field starts at -1.
    /// </summary>
    class CustomReportColumns
    {
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CustomReportColumns()
		{
			// Same -1 convention as ConvReportColumns: any column whose header is never matched
			// keeps -1 and must be skipped by readers.
			ReportDate = -1;
			Column02 = -1;
			PlanId = -1;
			GroupId = -1;
			KeywordId = -1;
			UsefulConversation = -1;
			SumConversation = -1;
			UsefulCustomer = -1;
			SumCustomer = -1;
			Message = -1;
			SumMessage = -1;
			Column12 = -1;
			Column13 = -1;
			Device = -1;
		}

		internal volatile int ReportDate;

		internal volatile int Column02;

		internal volatile int PlanId;

		internal volatile int GroupId;

		internal volatile int KeywordId;

		internal volatile int UsefulConversation;

		internal volatile int SumConversation;

		internal volatile int UsefulCustomer;

		internal volatile int SumCustomer;

		internal volatile int Message;

		internal volatile int SumMessage;

		internal volatile int Column12;

		internal volatile int Column13;

		internal volatile int Device;
    }
}

namespace ShenmaLandingPageReportHeaders
{
    /// <summary>
    /// Twenty-seven column indexes of the landing-page report, same pattern as ConvReportColumns:
    /// each field starts at -1.
    /// </summary>
    class LandingPageReportColumns
    {
    	[MethodImpl(MethodImplOptions.NoInlining)]
		public LandingPageReportColumns()
		{
			// Same -1 convention: any column whose header is never matched keeps -1 and must be
			// skipped by readers.
			AccountId = -1;
			PlanId = -1;
			GroupId = -1;
			KeywordId = -1;
			IdeaId = -1;
			Searchword = -1;
			Device = -1;
			ReportDate = -1;
			ClickWx = -1;
			ClickBtnWx = -1;
			CopyWx = -1;
			OpenWx = -1;
			ScanWx = -1;
			Submit = -1;
			Phone = -1;
			Download = -1;
			Register = -1;
			Login = -1;
			Dialogue = -1;
			Cart = -1;
			Order = -1;
			Payment = -1;
			Signup = -1;
			Activity = -1;
			TConv1 = -1;
			TConv2 = -1;
			TConv3 = -1;
		}

		internal volatile int AccountId;

		internal volatile int PlanId;

		internal volatile int GroupId;

		internal volatile int KeywordId;

		internal volatile int IdeaId;

		internal volatile int Searchword;

		internal volatile int Device;

		internal volatile int ReportDate;

		internal volatile int ClickWx;

		internal volatile int ClickBtnWx;

		internal volatile int CopyWx;

		internal volatile int OpenWx;

		internal volatile int ScanWx;

		internal volatile int Submit;

		internal volatile int Phone;

		internal volatile int Download;

		internal volatile int Register;

		internal volatile int Login;

		internal volatile int Dialogue;

		internal volatile int Cart;

		internal volatile int Order;

		internal volatile int Payment;

		internal volatile int Signup;

		internal volatile int Activity;

		internal volatile int TConv1;

		internal volatile int TConv2;

		internal volatile int TConv3;
    }
}

namespace AccountSyncService
{
    /// <summary>
    /// Starts the tab edit, keyword-to-tab move and tab restore operations, each through a
    /// cancellable command shown with a modal progress bar.
    /// </summary>
    class KeywordTabsTasks
    {
		/// <summary>
		/// Holds a single shared instance plus one cached Action per failure message, so the catch
		/// blocks create each delegate once and reuse it on later failures.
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
				// Runs on the UI thread because the workers post it through
				// Application.Current.Dispatcher.Invoke, which waits until the dialog is
				// dismissed.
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

		/// <summary>
		/// Returns true once the dialog closes, whatever the edit's outcome; false only when no
		/// command could be created or an exception escaped here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool StartEditTabs(DBKey _key, List<MTabs> _tabs, Action _act)
		{
			try
			{
				TaskCommand taskCommand = CmdManager.CreateTaskCommand(Pro.Common.MyTools.NewGuid(), StringTable.GetString(73538), StringTable.GetString(73552), new TaskCommand.CommandFunEventHandler(EditTabsTask), true, false);
				if (taskCommand != null)
				{
					// The progress bar is bound to the command before Excute is called, and
					// ShowDialog then keeps the caller waiting until the dialog is closed.
					EditorProgressBar progressBar = new EditorProgressBar(taskCommand, 200, null);
					// The argument order here must match the Params indexes that EditTabsTask
					// reads: key, tab list, callback.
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
				if (cmd.IsCancel)
				{
					// A cancelled command completes with a null result and skips the edit
					// entirely, so the callback never runs.
					cmd.Complate(null, null, StringTable.GetString(44284));
					return;
				}
				DBKey dBKey = Params[0] as DBKey;
				List<MTabs> list = Params[1] as List<MTabs>;
				Action action = Params[2] as Action;
				bool flag = false;
				flag = BTabs.Edit(cmd, dBKey, list);
				// The grid binding data is refreshed whether the edit succeeded or not, so the
				// grid reflects whatever BTabs.Edit managed to write.
				BBidKeyword.BindingDataUpdate(dBKey);
				if (flag)
				{
					cmd.Complate(true, null, StringTable.GetString(37330));
					if (action != null)
					{
						// The callback runs only after a successful Complate; a failed edit leaves
						// it uncalled.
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
				// The ?? assignment creates the delegate on the first failure and stores it in the
				// static field for every later one.
				Application.Current.Dispatcher.Invoke(MessageActions.ShowEditFailed ?? (MessageActions.ShowEditFailed = MessageActions.Instance.ShowEditFailedMessage));
				BidShenmaClientLog.BidKeyword.Print.Error(e);
			}
		}

		/// <summary>
		/// Moves the keywords in ids to tab tabId; frontIds and tabId are handed back to act on
		/// success, and the return value means the same as in StartEditTabs.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool StartUpdateKeywordRules(DBKey dbKey, List<long> ids, long tabId, int rowid_newindex, List<long> frontIds, Action<List<long>, long> act)
		{
			try
			{
				TaskCommand taskCommand = CmdManager.CreateTaskCommand(Pro.Common.MyTools.NewGuid(), StringTable.GetString(73578), StringTable.GetString(73596), new TaskCommand.CommandFunEventHandler(UpdateKeywordRulesTask), true, false);
				if (taskCommand != null)
				{
					EditorProgressBar progressBar = new EditorProgressBar(taskCommand, 200, null);
					// Argument order must match UpdateKeywordRulesTask: key, ids, tabId, new
					// index, frontIds, callback.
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
				// These are unboxing casts, so Params[2] must be a boxed long and Params[3] a
				// boxed int; a boxed value of another numeric type throws InvalidCastException and
				// ends in the catch below.
				long tabId = (long)Params[2];
				int rowid_newindex = (int)Params[3];
				List<long> list2 = Params[4] as List<long>;
				Action<List<long>, long> action = Params[5] as Action<List<long>, long>;
				bool flag = false;
				flag = BBidKeywordRules.UpdateKeywordsTabs(cmd, dBKey, list, tabId, rowid_newindex);
				BBidKeyword.BindingDataUpdate(dBKey);
				if (flag)
				{
					cmd.Complate(true, null, StringTable.GetString(37330));
					// After the database update, each moved keyword's in-memory grid entry gets
					// the new tab, e.g. ids [5, 9] with tabId 3 set both entries' TabsIndex to 3
					// so the grid shows the change without reloading.
					foreach (long id in list)
					{
						BidKeywordDataGridDicData dicData = BBidKeyword.BindingDataIndex.GetDicData(id);
						dicData.TabsIndex = tabId;
					}
					if (action != null)
					{
						// The callback receives frontIds and tabId, not the moved ids.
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
				Application.Current.Dispatcher.Invoke(MessageActions.ShowUpdateFailed ?? (MessageActions.ShowUpdateFailed = MessageActions.Instance.ShowUpdateFailedMessage));
				BidShenmaClientLog.BidKeyword.Print.Error(e);
			}
		}

		/// <summary>
		/// Restores tabs, tab relations and rule details from one backup item, with the same return
		/// meaning as StartEditTabs.
		/// </summary>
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
				TabsBackupItem tabsBackupItem = Params[1] as TabsBackupItem;
				bool flag = false;
				// This UpdateKeywordsTabs overload takes the backup's three collections instead of
				// an id list and target tab; a null backup item throws here and is handled by the
				// catch.
				flag = BBidKeywordRules.UpdateKeywordsTabs(cmd, dBKey, tabsBackupItem.Tabs, tabsBackupItem.TabRelations, tabsBackupItem.RulesBackupDetails);
				BBidKeyword.BindingDataUpdate(dBKey);
				if (flag)
				{
					// The operator log records the number of restored rule details, e.g. a backup
					// with 12 RulesBackupDetails formats 12 into the message.
					OperatorLog.SetDisplayLog(string.Format(StringTable.GetString(73648), tabsBackupItem.RulesBackupDetails.Count));
					cmd.Complate(true, null, StringTable.GetString(37330));
				}
				else
				{
					// A failed restore is also written to the operator log before the command
					// completes with false.
					OperatorLog.SetDisplayLog(StringTable.GetString(73676));
					cmd.Complate(false, null, StringTable.GetString(59956));
				}
			}
			catch (Exception e)
			{
				Application.Current.Dispatcher.Invoke(MessageActions.ShowRestoreFailed ?? (MessageActions.ShowRestoreFailed = MessageActions.Instance.ShowRestoreFailedMessage));
				BidShenmaClientLog.BidKeyword.Print.Error(e);
			}
		}
    }
}
