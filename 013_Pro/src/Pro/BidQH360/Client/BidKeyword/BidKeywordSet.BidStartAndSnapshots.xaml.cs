/*
 * Starts rank-update and show-rank work for the keyword grid on background threads, opens snapshot
 * and step-analysis dialogs, records the grid's column layout and reacts to account add and delete
 * events. Button handlers build their arguments and start a background thread. That thread reads
 * DbKey.Key as the current account id and sends UI work back through Dispatcher.Invoke or
 * InvokeHelper. The shared state is DbKey, the isRankTaskActive and isCancelPending flags, and
 * BidShowRankManager.IsCancel. Account changes set or clear DbKey.Key and then queue
 * LoadKeywordData on the FIFO taskQueueManager.
 */
using CsvReader;
using Pro.Bidding.Common;
using Pro.Bidding.Enum;
using static Pro.Bidding.Enum.BidEnum;
using Pro.Bidding.Model.Common;
using Pro.Bidding.SQLite;
using Pro.BidQH360.AccountManager;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.BidManager;
using Pro.BidQH360.Client.BidKeyword.Editor;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Client.Controls.DataGridView;
using Pro.BidQH360.Client.ExControls.Windows;
using Pro.BidQH360.Common;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.Common;
using Pro.Common.ExAttachedProperty;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Pro.BidQH360.Client.BidKeyword
{
	public partial class BidKeywordSet : UserControl
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void UserAccountChanger()
		{
			// Clearing the key before the reload leaves no account selected. Rank methods that
			// parse DbKey.Key as a long therefore skip their work until a new id is set.
			DbKey.Key = string.Empty;
			FIFOTaskItem item = new FIFOTaskItem(LoadKeywordData, null);
			taskQueueManager.AddTask(item);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnStartBidClick2(object sender, RoutedEventArgs e)
		{
			TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.Keyword, 1003000L, "BidKeywordSet.SnapshotInfo(MobileSnapShot按钮)");
			// Starts a PC rank update without per-region bidding.
			StartKeywordTask(EDeviceType.Pc, isBidRegion: false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void StartKeywordTask(EDeviceType type, bool isBidRegion)
		{
			// Resets the shared cancel flag so that an earlier cancel does not stop this new run.
			BidShowRankManager.IsCancel = false;
			// Thread's parameterized start takes a single object, so both arguments are packed
			// here. PrepareKeywordBidding unpacks Key as the bool and Value as the EDeviceType.
			KeyValue keyValue = new KeyValue();
			keyValue.Key = isBidRegion;
			keyValue.Value = type;
			Thread thread = new Thread(PrepareKeywordBidding);
			// Background threads do not keep the process alive when the app exits.
			thread.IsBackground = true;
			thread.Start(keyValue);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ShowRank(EDeviceType type)
		{
			BidShowRankManager.IsCancel = false;
			// The device type is boxed as the thread argument and unboxed in RunShowRank.
			Thread thread = new Thread(RunShowRank);
			thread.IsBackground = true;
			thread.Start(type);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PrepareKeywordBidding(object obj)
		{
			try
			{
				// Work only proceeds when CheckAndNotifyTrial returns false.
				if (!CheckAndNotifyTrial())
				{
					KeyValue keyValue = (KeyValue)obj;
					bool isBidRegion = (bool)keyValue.Key;
					EDeviceType type = (EDeviceType)keyValue.Value;
					Dictionary<long, List<long>> mDictionary = new Dictionary<long, List<long>>();
					long result = 0L;
					// DbKey.Key must parse as a long account id; otherwise the method does
					// nothing.
					if (long.TryParse(DbKey.Key, out result))
					{
						mDictionary[result] = new List<long>();
						// Only the keys of SelectIndexDic are used, as keyword ids. For example,
						// account 42 with SelectIndexDic {101:0, 205:3} gives {42: [101, 205]}.
						foreach (KeyValuePair<long, int> selectIndexDic in BBidKeyword.SelectIndexDic)
						{
							mDictionary[result].Add(selectIndexDic.Key);
						}
						// With no keyword selected, the user is told to validate the plan before
						// updating rank.
						if (mDictionary[result].Count == 0)
						{
							base.Dispatcher.Invoke(delegate
							{
								MessageDialog.Warning("请先【验证方案】，再更新排名");
							});
						}
						else
						{
							// UpdateRank runs on the UI thread, and this worker blocks until it
							// returns.
							base.Dispatcher.Invoke((Action)delegate
							{
								UpdateRank(isBidRegion, mDictionary, type);
							});
						}
					}
				}
			}
			catch (Exception ex)
			{
				// The exception is logged and not rethrown. An unhandled exception on this thread
				// would end the process.
				BidQH360ClientLog.Client.Print.Error(ex.ToString(), ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RunShowRank(object obj)
		{
			EDeviceType type = (EDeviceType)obj;
			// A second call while a run is active returns at once, so at most one show-rank pass
			// is started through this flag.
			if (isRankTaskActive)
			{
				return;
			}
			isRankTaskActive = true;
			InvokeHelper.Invoke(SetMainManager.MainForm, delegate
			{
				SetMainManager.MainForm.RankMessage = "排名更新开始";
			});
			if (CheckAndNotifyTrial())
			{
				return;
			}
			try
			{
				long result = 0L;
				if (long.TryParse(DbKey.Key, out result))
				{
					// Every bound keyword index is a candidate, but only keywords with a rule are
					// sent.
					List<long> all = BBidKeyword.BindingDataIndex.GetAll();
					DBKey dBKey = new DBKey
					{
						Type = DBType.BidQH360,
						Key = result.ToString()
					};
					Dictionary<long, string> dictionary = new Dictionary<long, string>();
					List<long> list = new List<long>();
					foreach (long item in all)
					{
						MBidKeywordRules mRule = BBidKeywordRules.GetMRule(dBKey, item);
						if (mRule == null)
						{
							// Keywords without a rule are neither batched nor given a region.
							continue;
						}
						MBidTimeIntervalRules timeRanges = null;
						// Region choice: for EveryWayRank rules with a time-interval rule covering
						// the current time, the interval's region settings win; otherwise the
						// rule's own settings apply. In both cases RegionSetting uses the explicit
						// Region. Any other type falls back to the DefaultRegion of the first plan
						// returned for the keyword.
						if (mRule.Ways == EBiddingWays.EveryWayRank && BBidTimeIntervalRules.HaveIRByKwAndContainCTime(dBKey, mRule.KeyWordID, mRule.StartDate, mRule.EndDate, out timeRanges))
						{
							if (timeRanges.RegionType == ERegionType.RegionSetting)
							{
								// Add throws if this keyword id is already in the current batch,
								// and the outer catch then ends the whole run. The plan branches
								// use the indexer and overwrite instead.
								dictionary.Add(mRule.KeyWordID, timeRanges.Region.ToString());
							}
							else
							{
								List<MPlan> listByKeywordIds = BPlan.GetListByKeywordIds(dBKey, new List<string>
								{
									mRule.KeyWordID.ToString()
								}, new EPlan[0]);
								// listByKeywordIds[0] needs at least one plan for the keyword. An
								// empty list throws and ends the run through the catch.
								dictionary[mRule.KeyWordID] = listByKeywordIds[0].DefaultRegion.ToString();
							}
						}
						else if (mRule.RegionType == ERegionType.RegionSetting)
						{
							dictionary.Add(mRule.KeyWordID, mRule.Region.ToString());
						}
						else
						{
							List<MPlan> listByKeywordIds2 = BPlan.GetListByKeywordIds(dBKey, new List<string>
							{
								mRule.KeyWordID.ToString()
							}, new EPlan[0]);
							dictionary[mRule.KeyWordID] = listByKeywordIds2[0].DefaultRegion.ToString();
						}
						list.Add(item);
						// Keywords are sent in batches of 1000. For example, 2500 keywords with
						// rules give a task at the 1000th and the 2000th, and the remaining 500 go
						// out in the block after the loop.
						if (list.Count >= 1000)
						{
							// A pending cancel is consumed here: the flag is reset and no further
							// batch is sent.
							if (isCancelPending)
							{
								isCancelPending = false;
								return;
							}
							List<long> keywordsIds = list;
							Dictionary<long, string> regionDic = dictionary;
							BidShowRankManager.SetKeywordTask(dBKey, type, null, keywordsIds, isMainTask: true, regionDic);
							// New collections are created rather than cleared, so the objects
							// already passed to SetKeywordTask are not changed by later batches.
							list = new List<long>();
							dictionary = new Dictionary<long, string>();
						}
					}
					if (list.Count > 0)
					{
						// The tail batch checks the same cancel flag and drops the batch if it is
						// set.
						if (isCancelPending)
						{
							isCancelPending = false;
						}
						else
						{
							Dictionary<long, string> regionDic2 = dictionary;
							BidShowRankManager.SetKeywordTask(dBKey, type, null, list, isMainTask: true, regionDic2);
							list = new List<long>();
							dictionary = new Dictionary<long, string>();
						}
					}
				}
			}
			catch (Exception ex)
			{
				BidQH360Log.BidQH360.Print.Error(ex.ToString(), ex);
			}
			finally
			{
				// Runs on normal completion, on a caught exception and on the cancel return,
				// clearing the guard flag and the status text.
				isRankTaskActive = false;
				InvokeHelper.Invoke(SetMainManager.MainForm, delegate
				{
					SetMainManager.MainForm.RankMessage = string.Empty;
				});
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnMobileSnapShotClick(object sender, RoutedEventArgs e)
		{
			try
			{
				TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.Keyword, 7004000L, "BidKeywordSet.ViewsSnapShot(MobileQuerySnapShot按钮)");
				Button button = sender as Button;
				if (button == null)
				{
					return;
				}
				// Tag holds the row's view model. An empty MBSnapShotPath means no snapshot and is
				// ignored. A path whose file is gone prompts the user to refresh the rank.
				MBidKeywordView mBidKeywordView = button.Tag as MBidKeywordView;
				if (mBidKeywordView == null || string.IsNullOrEmpty(mBidKeywordView.MBSnapShotPath))
				{
					return;
				}
				if (!File.Exists(mBidKeywordView.MBSnapShotPath))
				{
					MessageDialog.Show("快照文件不存在，请刷新排名重试", "提示");
				}
				else
				{
					ShowSnapShotWindow(mBidKeywordView.MBSnapShotPath, mBidKeywordView.Keyword, mBidKeywordView.Region, EDeviceType.Mobile);
				}
			}
			catch (Exception ex)
			{
				BidQH360ClientLog.BidKeyword.Print.Error(ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnPcSnapShotClick(object sender, RoutedEventArgs e)
		{
			try
			{
				TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.Keyword, 7003000L, "BidKeywordSet.ViewsSnapShot(PcQuerySnapShot按钮)");
				Button button = sender as Button;
				if (button == null)
				{
					return;
				}
				// Same flow as the mobile handler, using PCSnapShotPath and the PC dialog.
				MBidKeywordView mBidKeywordView = button.Tag as MBidKeywordView;
				if (mBidKeywordView == null || string.IsNullOrEmpty(mBidKeywordView.PCSnapShotPath))
				{
					return;
				}
				if (!File.Exists(mBidKeywordView.PCSnapShotPath))
				{
					MessageDialog.Show("快照文件不存在，请刷新排名重试", "提示");
				}
				else
				{
					ShowSnapShotWindow(mBidKeywordView.PCSnapShotPath, mBidKeywordView.Keyword, mBidKeywordView.Region, EDeviceType.Pc);
				}
			}
			catch (Exception ex)
			{
				BidQH360ClientLog.BidKeyword.Print.Error(ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ShowSnapShotWindow(string filePath, string keyword, int region, EDeviceType type)
		{
			try
			{
				string empty = string.Empty;
				string text = filePath;
				// The dialog title is built from a device label, then a region part, then the
				// file's time.
				empty = ((type != EDeviceType.Mobile) ? "PC端" : "移动端");
				// A file name with "_BR_" carries the region code between "_BR_" and "_BC_". For
				// example, "kw_BR_2001_BC_a.html" becomes "_BR_2001_BC_a.html", then
				// "2001_BC_a.html", and finally "2001".
				if (text.IndexOf("_BR_") >= 0)
				{
					empty += "分地域";
					string text3 = text.Substring(text.IndexOf("_BR_"));
					if (text3.IndexOf("_BC_") >= 0)
					{
						text3 = text3.Replace("_BR_", "");
						text3 = text3.Substring(0, text3.IndexOf("_BC_"));
						Jwsem.qh360api.Common.MRegionCodeItem regionItemByCode = Jwsem.qh360api.Common.RegionBiddingManager.GetRegionItemByCode(text3);
						// Codes that the lookup does not know leave the title without an area
						// name.
						if (regionItemByCode != null)
						{
							empty = empty + " - " + regionItemByCode.areaname;
						}
					}
				}
				else
				{
					empty += "分地域";
					// Without the marker, the row's Region is used, and 0 adds no area name.
					if (region != 0)
					{
						Jwsem.qh360api.Common.MRegionCodeItem regionItemByCode2 = Jwsem.qh360api.Common.RegionBiddingManager.GetRegionItemByCode(region.ToString());
						if (regionItemByCode2 != null)
						{
							empty = empty + " - " + regionItemByCode2.areaname;
						}
					}
				}
				// The snapshot time shown is the file's last write time.
				DateTime lastWriteTime = File.GetLastWriteTime(text);
				empty = empty + " - 快照时间" + lastWriteTime.ToString("yyyy-MM-dd HH:mm:ss");
				// The main window's background state is set while the modal dialog is open and
				// reset after ShowDialog returns.
				ExWindow.SetIsBackground(Application.Current.MainWindow, true);
				if (type == EDeviceType.Mobile)
				{
					BidSnapShotMobile bidSnapShotMobile = new BidSnapShotMobile();
					bidSnapShotMobile.Htmlpath = text;
					bidSnapShotMobile.Owner = Application.Current.MainWindow;
					bidSnapShotMobile.Title = empty;
					bidSnapShotMobile.ShowDialog();
				}
				else
				{
					BidSnapShotPC bidSnapShotPC = new BidSnapShotPC();
					bidSnapShotPC.Htmlpath = text;
					bidSnapShotPC.Owner = Application.Current.MainWindow;
					bidSnapShotPC.Title = empty;
					bidSnapShotPC.ShowDialog();
				}
				ExWindow.SetIsBackground(Application.Current.MainWindow, false);
			}
			catch (Exception ex)
			{
				BidQH360ClientLog.Client.Print.Error("点击查看过快照弹框报错 ViewsSnapShot方法", ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnStepAnalyseClick(object sender, RoutedEventArgs e)
		{
			try
			{
				TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.Keyword, 7001000L, "BidKeywordSet.StepAnalyse(竞价关键词编辑)");
				Button button = sender as Button;
				if (button == null || button.Tag == null)
				{
					return;
				}
				long result = 0L;
				// Tag holds the keyword id as text; tags that are not numeric open nothing.
				if (long.TryParse(button.Tag.ToString(), out result))
				{
					BidStepAnalyse bidStepAnalyse = new BidStepAnalyse(result, DbKey);
					bidStepAnalyse.Owner = SetMainManager.MainForm;
					bidStepAnalyse.ShowDialog();
				}
			}
			catch (Exception ex)
			{
				BidQH360ClientLog.BidKeyword.Print.Error(ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void button_updatestatus_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				EPasueType status = EPasueType.Refresh;
				// A sender that is not a Button makes this cast throw, and the catch below logs
				// it.
				Button button = (Button)sender;
				if (button == null || button.Tag == null)
				{
					return;
				}
				MBidKeywordView mBidKeywordView = button.Tag as MBidKeywordView;
				if (mBidKeywordView == null)
				{
					return;
				}
				// Acts only when both the start and cancel buttons are enabled.
				if (Button_CancleBidTask.IsEnabled && Button_StartBidTask.IsEnabled)
				{
					BidKeywordHelper.SetDataTaskModuleBidKeywordStatusOnly(mBidKeywordView.KeywordID);
					// Stopped rows restart bidding. Other rows disable cancel and pause and run
					// PauseBiddingWorker with Refresh on a background thread.
					if (mBidKeywordView.BiddingPause == EBiddingPause.Stop)
					{
						OnStartBidClick(sender, e);
					}
					else
					{
						Button_CancleBidTask.IsEnabled = false;
						Button_PauseBidTask.IsEnabled = false;
						Thread thread = new Thread(PauseBiddingWorker);
						thread.IsBackground = true;
						thread.Start(status);
					}
				}
			}
			catch (Exception ex)
			{
				BidQH360ClientLog.BidKeyword.Print.Error(ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void GridList_ColumnDisplayIndexChanged(object sender, DataGridColumnEventArgs e)
		{
			SaveColumnChanged();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnGridMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			SaveColumnChanged();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SuppressMouseEvent(object sender, MouseButtonEventArgs e)
		{
			e.Handled = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SaveColumnChanged()
		{
			// Nothing is recorded while SetMainManager.IsColumnBinding is set.
			if (SetMainManager.IsColumnBinding)
			{
				return;
			}
			List<int> list = new List<int>();
			foreach (DataGridColumn column in GridList.Columns)
			{
				list.Add(column.DisplayIndex);
			}
			// Duplicate DisplayIndex values, such as [0,1,1,3], abort the save so that no
			// conflicting order is stored.
			if (HasDuplicateIndexes(list))
			{
				return;
			}
			foreach (DataGridColumn column2 in GridList.Columns)
			{
				// Only columns whose header type is exactly DropDownCheckBoxsItem are recorded;
				// subclasses are skipped.
				if (column2.Header.GetType() != typeof(ControlPropertys.DropDownCheckBoxsItem))
				{
					continue;
				}
				string text = column2.Header.ToString();
				if (string.IsNullOrEmpty(text))
				{
					continue;
				}
				bool flag = column2.Visibility == Visibility.Visible;
				MColumnSetItem value;
				// Entries are keyed by SortMemberPath. Existing entries update only Width and
				// Index and keep their stored Visible and DisplayName. New entries also capture
				// the current visibility.
				if (AppSystemCofig.ColumnUserSelfDictionary.TryGetValue(column2.SortMemberPath, out value))
				{
					value.Width = column2.Width.Value;
					value.Index = column2.DisplayIndex;
					continue;
				}
				MColumnSetItem mColumnSetItem = new MColumnSetItem();
				mColumnSetItem.ColumnName = column2.SortMemberPath;
				mColumnSetItem.DisplayName = text;
				mColumnSetItem.Visible = flag;
				mColumnSetItem.Width = column2.Width.Value;
				mColumnSetItem.Index = column2.DisplayIndex;
				AppSystemCofig.ColumnUserSelfDictionary.Add(mColumnSetItem.ColumnName, mColumnSetItem);
			}
			LIFOTaskItem taskItem = null;
			// The dictionary is already updated in memory here; a null item is queued on
			// lifoTaskQueue.
			lifoTaskQueue.AddTask(taskItem);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void SaveUserColumnSet(LIFOTaskItem taskItem)
		{
			// Persists the column set held in AppSystemCofig.
			AppSystemCofig.SetUserSelfColumnSet();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool HasDuplicateIndexes(List<int> indexes)
		{
			ISet<int> set = new HashSet<int>();
			for (int i = 0; i < indexes.Count; i++)
			{
				set.Add(indexes[i]);
			}
			// The set drops repeats, so a smaller count means a duplicate. For example, [0,2,2]
			// gives {0,2}: 2 is not 3, so the result is true. An empty list gives false.
			return set.Count != indexes.Count;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AllowStartCommand(object sender, CanExecuteRoutedEventArgs e)
		{
			try
			{
				// The start command is always executable; the pause command below is too.
				e.CanExecute = true;
			}
			catch (Exception ex)
			{
				BidQH360ClientLog.BidKeyword.Print.Error(ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AllowPauseCommand(object sender, CanExecuteRoutedEventArgs e)
		{
			try
			{
				e.CanExecute = true;
			}
			catch (Exception ex)
			{
				BidQH360ClientLog.BidKeyword.Print.Error(ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ExecuteHelperCommandOne(object sender, ExecutedRoutedEventArgs e)
		{
			BidKeywordHelper.ToCfgPageSet();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnHelperActionClick(object sender, RoutedEventArgs e)
		{
			BidKeywordHelper.ToSettingView();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnHelperActionTwoClick(object sender, RoutedEventArgs e)
		{
			BidKeywordHelper.ToSearchSetting();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnBidFolderSelected(object sender, MouseButtonEventArgs e)
		{
			BidKeywordHelper.BidFolderSelected();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnDisplayCenterChanged(object sender, SelectionChangedEventArgs e)
		{
			// Passes the current account key so the display center shows this account.
			BidKeywordHelper.ToDisplayCenter(DbKey);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AccountList_Account_AddEvent(object sender, AccountEventArgs args)
		{
			try
			{
				// The first add selects the account. Later adds only check the added account's
				// data and refresh its status.
				if (args.IsFirstAdd)
				{
					MBidAccount account = args.Account;
					if (account == null)
					{
						// A null account on first add shows the display center without an account.
						BidKeywordHelper.ToDisplayCenter(null);
						return;
					}
					DbKey.Key = account.AccountId.ToString();
					// The shared DbKey is handed to both child views on the UI thread.
					base.Dispatcher.Invoke(delegate
					{
						marketCenter.bindingAccountDBKey = DbKey;
						markeLeft.bindingAccountDBKey = DbKey;
					});
					MAccount mAccount = BAccount.GetList(DbKey, new EAccount[]
					{
						default(EAccount),
						EAccount.AccountID
					});
					// A null result means no local data for the account. The download tip appears
					// only when the caller asked for it.
					if (mAccount == null && args.IsShowDownLoadTip)
					{
						base.Dispatcher.Invoke(delegate
						{
							MessageDialog.Warning("使用该账户前，建议先同步对应百度账户数据", "温馨提示");
						});
					}
					// The keyword data for the newly selected account is reloaded through the FIFO
					// queue.
					FIFOTaskItem item = new FIFOTaskItem(LoadKeywordData, null);
					taskQueueManager.AddTask(item);
					return;
				}
				MBidAccount account2 = args.Account;
				if (account2 != null)
				{
					// A separate DBKey is used so that the current DbKey stays on the selected
					// account.
					DBKey dBKey = new DBKey
					{
						Type = DbKey.Type,
						Key = account2.AccountId.ToString()
					};
					MAccount mAccount2 = BAccount.GetList(dBKey, new EAccount[]
					{
						default(EAccount),
						EAccount.AccountID
					});
					if (mAccount2 == null)
					{
						base.Dispatcher.Invoke(delegate
						{
							MessageDialog.Show("账户下不存在用户数据，请删除后重新添加试试！", "温馨提示");
						});
					}
					AppGlobal.AsyFreshAllAccountStatus(account2.AccountId);
				}
			}
			catch (Exception ex)
			{
				BidQH360ClientLog.Client.Print.Error(ex.ToString(), ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnAccountAdded(AccountEventArgs args)
		{
			// Reuses the add handler with a null sender.
			AccountList_Account_AddEvent(null, args);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnAccountDeleted(MBidAccount account)
		{
			try
			{
				if (account != null)
				{
					// Wraps the account in AccountEventArgs to reuse
					// AccountList_Account_DeleteEvent; null accounts are ignored.
					AccountEventArgs accountEventArgs = new AccountEventArgs();
					accountEventArgs.Account = account;
					AccountList_Account_DeleteEvent(null, accountEventArgs);
				}
			}
			catch (Exception ex)
			{
				BidQH360ClientLog.Client.Print.Error(ex.ToString(), ex);
			}
		}
	}
}
