/*
 * Assigns a set of keywords, identified by cpc id, to a keyword tab, both through the remote
 * CpcService and in the local keyword store. StartCpcUpdate wraps RunCpcUpdate in a cancellable,
 * non-synchronous task command and shows its progress dialog. RunCpcUpdate unpacks the arguments
 * and hands them to UpdateCpcInBatches, which sends up to 500 ids per call through UpdateCpcBatch.
 * Afterwards the keyword binding data is refreshed and, on success, each affected row's tab index
 * is set to the tab's UUID.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using Pro.Bidding.Common;
using Pro.Bidding.SQLite;
using System.Windows;
using Pro.BidSogou.Client.Common;
using Pro.BidSogou.Client.Controls.ProgressBar;
using Pro.BidSogou.Client.ExControls.Windows;
using Pro.BidSogou.Client.BidKeyword;
using Pro.BidSogou.Bll.BidData;
using Pro.BidSogou.Common;
using Pro.BidSogou.Common.DataGrid;
using Pro.BidSogou.Model.BidData;
using Pro.Common;
using Jwsem.sogouapi.Model;
using Pro.BidSogou.Enum;
using Jwsem.sogouapi;
using Jwsem.sogouapi.Api;
using Jwsem.sogouapi.Common;
using StringLookup;

namespace KeywordCpcUpdating
{
	internal class KeywordCpcUpdater
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool StartCpcUpdate(DBKey dbKey, List<long> cpcIds, long tabId)
		{
			try
			{
				TaskCommand command = CmdManager.CreateTaskCommand(MyTools.NewGuid(), StringTable.XYTDaPH3YJ(73374), StringTable.XYTDaPH3YJ(73392), new TaskCommand.CommandFunEventHandler(RunCpcUpdate), _isCancelWhenClose: true, _isSyncronExcute: false);
				if (command != null)
				{
					// Excute is called before ShowDialog, so the work has started by the time the
					// modal dialog blocks this thread. Returning true means only that the command
					// was started, not that the update succeeded.
					EditorProgressBar progressBar = new EditorProgressBar(command, 200, null);
					command.Excute(dbKey, cpcIds, tabId);
					progressBar.ShowDialog();
					return true;
				}
				return false;
			}
			catch (Exception e)
			{
				BidSogouClientLog.BidKeyword.Print.Error(e);
				return false;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void RunCpcUpdate(TaskCommand command, params object[] Params)
		{
			try
			{
				// A command cancelled before it runs completes at once without touching the ids.
				if (command.IsCancel)
				{
					command.Complate(null, null, StringTable.XYTDaPH3YJ(39084));
					return;
				}
				DBKey tb = Params[0] as DBKey;
				List<long> list = Params[1] as List<long>;
				long num = (long)Params[2];
				// The ids are copied first because UpdateCpcInBatches removes each id from the
				// list it receives. That list is empty afterwards and could not drive the
				// tab-index loop below.
				List<long> List_AllCpcID = SetMainManager.CopyLongList(list);
				bool flag = false;
				flag = UpdateCpcInBatches(command, tb, list, num);
				// Binding data is refreshed whether or not the batches succeeded.
				BBidKeyword.BindingDataUpdate(tb);
				if (flag)
				{
					command.Complate(true, null, StringTable.XYTDaPH3YJ(13504));
					MTabs byTabIDAndType = BTabs.GetTabsByTabIDAndType(tb, num, SogouEnum.TabType.KeywordTab);
					if (byTabIDAndType != null)
					{
						foreach (long item in List_AllCpcID)
						{
							BidKeywordDataGridDicData dicData = BBidKeyword.BindingDataIndex.GetDicData(item);
							dicData.TabsIndex = byTabIDAndType.UUID;
						}
					}
				}
				else
				{
					command.Complate(false, null, StringTable.XYTDaPH3YJ(13638));
				}
			}
			catch (Exception e)
			{
				command.Complate(false, null, StringTable.XYTDaPH3YJ(13638));
				Application.Current.Dispatcher.Invoke(() =>
				{
					MessageDialog.Show(StringTable.XYTDaPH3YJ(76354), StringTable.XYTDaPH3YJ(4188), MessageBoxButton.OK);
				});
				BidSogouClientLog.BidKeyword.Print.Error(e);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool UpdateCpcInBatches(TaskCommand command, DBKey dbKey, List<long> cpcIds, long tabId)
		{
			try
			{
				// A null or empty list counts as success, with no progress reported.
				if (cpcIds == null || cpcIds.Count <= 0)
				{
					return true;
				}
				int num = 0;
				int total = cpcIds.Count;
				command.Report(num, total, StringTable.XYTDaPH3YJ(73422));
				// Each pass takes up to 500 ids from the front of the list, consuming it. For
				// example, 1200 ids go out as batches of 500, 500 and 200, with progress reported
				// as 0, 500, 1000 and 1200 of 1200.
				do
				{
					List<cpcType> list = new List<cpcType>();
					for (int i = 0; i < 500; i++)
					{
						if (cpcIds.Count <= 0)
						{
							break;
						}
						cpcType cpcType = new cpcType();
						cpcType.cpcId = cpcIds[0];
						IntMapItem intMapItem = new IntMapItem();
						intMapItem.key = StringTable.XYTDaPH3YJ(73446);
						intMapItem.value = MyConvert.ToInt(tabId);
						cpcType.opt = new OptType
						{
							optInt = new List<IntMapItem>
							{
								intMapItem
							}
						};
						list.Add(cpcType);
						cpcIds.RemoveAt(0);
					}
					num += list.Count;
					// The account id is parsed from the DBKey's Key. The 200 ms pause follows only
					// batches whose local update reported success.
					if (UpdateCpcBatch(dbKey.Key.ToLong(), list, tabId, dbKey))
					{
						Thread.Sleep(200);
					}
					command.Report(num, total, StringTable.XYTDaPH3YJ(73422));
				}
				while (cpcIds.Count > 0);
				return true;
			}
			catch (Exception e)
			{
				// Any failure stops the remaining batches, and the caller gets false. Batches
				// already sent are not undone.
				BidSogouClientLog.BidKeyword.Print.Error(StringTable.XYTDaPH3YJ(73476), e);
				Application.Current.Dispatcher.Invoke(() =>
				{
					MessageDialog.Show(StringTable.XYTDaPH3YJ(76354), StringTable.XYTDaPH3YJ(4188), MessageBoxButton.OK);
				});
				return false;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool UpdateCpcBatch(long accountId, List<cpcType> cpcTypes, long tabId, DBKey dbKey)
		{
			ApiResult<cpcUpdateCpcRsp> result;
			// A non-positive account id throws rather than returning false, so the whole batch run
			// stops.
			if (!(accountId > 0))
			{
				throw new Exception(StringTable.XYTDaPH3YJ(73542) + accountId.ToString());
			}
			if (cpcTypes == null || cpcTypes.Count <= 0)
			{
				return true;
			}
			ApiHeader authHeader = AppGlobal.GetAuthHeader(accountId);
			CpcService cpcService = new CpcService(authHeader);
			result = cpcService.updateCpc(new cpcUpdateCpcReq
			{
				cpcTypes = cpcTypes
			});
			int num = 0;
			// Up to three retries follow the first call, so at most four requests are sent for one
			// batch.
			while (result.status != Jwsem.sogouapi.MyEnum.ResultStatus.SUCCESS && num < 3)
			{
				result = cpcService.updateCpc(new cpcUpdateCpcReq
				{
					cpcTypes = cpcTypes
				});
				num++;
			}
			if (result.status != Jwsem.sogouapi.MyEnum.ResultStatus.SUCCESS || result.body == null)
			{
				throw new Exception(StringTable.XYTDaPH3YJ(73580) + result.desc);
			}
			List<MBidKeyword> list = new List<MBidKeyword>();
			foreach (cpcType cpcType in result.body.cpcTypes)
			{
				MBidKeyword model = new MBidKeyword();
				model.SetKeywordID(cpcType.cpcId);
				// Only ids whose tab lookup finds a keyword tab are added to the local update
				// list, so that list can end up empty.
				MTabs byTabIDAndType = BTabs.GetTabsByTabIDAndType(dbKey, tabId, SogouEnum.TabType.KeywordTab);
				if (byTabIDAndType != null)
				{
					model.Tabs = byTabIDAndType.UUID;
					list.Add(model);
				}
			}
			// The local write is keyed by account id, and its result becomes this method's return
			// value.
			return BBidKeyword.Update(new DBKey
			{
				Type = DBType.AccountId,
				Key = accountId.ToString()
			}, list);
		}
	}
}
