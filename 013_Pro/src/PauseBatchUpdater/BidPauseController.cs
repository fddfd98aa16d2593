/*
 * Pauses or enables campaigns, ad groups or keywords in bulk through the remote advertising API,
 * then writes the resulting status into the local bid database. A Run method stores the requested
 * status and its display text, creates a TaskCommand whose callback is one of the Execute methods,
 * and shows a progress dialog. The callback unpacks its arguments by position and hands them to an
 * Update method. That method splits the ids into batches and sends each batch through a
 * BatchUpdate method, which retries the API call, throws on failure and then saves the result
 * locally. Progress from every batch is reported through the shared static taskCommand, so the Run
 * method must create it before the callback runs.
 */
using Jwsem.qh360api.Api;
using Jwsem.qh360api.Common;
using Jwsem.qh360api.Model.MCampaignInfo;
using Jwsem.qh360api.Model.MGroupInfo;
using Jwsem.qh360api.Model.MKeywordInfo;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Client.Controls.ProgressBar;
using Pro.BidQH360.Client.ExControls.Windows;
using Pro.BidQH360.Common;
using Pro.BidQH360.Enum;
using Pro.BidQH360.Model.BidData;
using Pro.Bidding.Common;
using Pro.Bidding.ExceptionEx;
using Pro.Bidding.SQLite;
using Pro.Common;
using ResourceStrings;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;

namespace PauseBatchUpdater
{
	/// <summary>
	/// One instance keeps the requested status and its text between a Run call and the worker
	/// callback that it starts.
	/// </summary>
	internal class BidPauseController
	{
		/// <summary>
		/// Static, so every instance shares it; the Update methods report progress through it, and
		/// a later Run call on any instance replaces it.
		/// </summary>
		private static TaskCommand taskCommand;
		/// <summary>
		/// Requested status for the current run; set again at the start of each Run method.
		/// </summary>
		private QH360Enum.PauseStatus Pause;
		/// <summary>
		/// Display text of Pause from GetAttachBinderData, built into task titles, progress text
		/// and error messages, including those raised inside the worker callback.
		/// </summary>
		private string pauseText;

		public BidPauseController()
		{
			Pause = QH360Enum.PauseStatus.PauseStatus;
			pauseText = string.Empty;
		}

		/// <summary>
		/// Campaign ids take precedence: group ids are used only when campaignIds is null or empty.
		/// Returns false if no task can be created or if setup throws, for example when campaignIds
		/// is empty and groupIds is null, so that list.Count fails.
		/// </summary>
		internal bool RunPauseUpdate(DBKey dbKey, List<long> campaignIds, List<long> groupIds, QH360Enum.PauseStatus pauseStatus)
		{
			string modifyType = string.Empty;
			List<long> list = new List<long>();
			try
			{
				Pause = pauseStatus;
				pauseText = Pause.GetAttachBinderData();
				// modifyType is both display text and selector; ExecutePauseUpdate compares it
				// with the same entry 69798 to choose the group path.
				if (campaignIds == null || campaignIds.Count == 0)
				{
					modifyType = StringTable.cGtGgej2Uo(69798);
					list = groupIds;
				}
				else
				{
					modifyType = StringTable.cGtGgej2Uo(69804);
					list = campaignIds;
				}
				taskCommand = CmdManager.CreateTaskCommand(MyTools.NewGuid(), StringTable.cGtGgej2Uo(69812) + pauseText + modifyType, StringTable.cGtGgej2Uo(69820) + modifyType + StringTable.cGtGgej2Uo(69832) + pauseText + StringTable.cGtGgej2Uo(69846), ExecutePauseUpdate, true, false);
				if (taskCommand == null)
				{
					MessageDialog.Show(StringTable.cGtGgej2Uo(60802), StringTable.cGtGgej2Uo(4378), MessageBoxButton.OK);
					return false;
				}
				EditorProgressBar progressBar = new EditorProgressBar(taskCommand, 500);
				// Sets progress to zero out of the number of selected ids before any work starts.
				taskCommand.Report(0.0, list.Count, StringTable.cGtGgej2Uo(69820) + modifyType + StringTable.cGtGgej2Uo(69832) + pauseText + StringTable.cGtGgej2Uo(69846));
				// Argument order dbKey, list, Pause, modifyType must match args[0] to args[3] as
				// ExecutePauseUpdate reads them.
				taskCommand.Excute(dbKey, list, Pause, modifyType);
				// The method reaches return true only after ShowDialog returns.
				progressBar.ShowDialog();
				return true;
			}
			catch (Exception arg)
			{
				// Invoke runs the message box on the UI thread's dispatcher, whatever thread
				// raised the error.
				Application.Current.Dispatcher.Invoke((Action)delegate
				{
					MessageBox.Show(StringTable.cGtGgej2Uo(78630) + modifyType + pauseText + StringTable.cGtGgej2Uo(70516), StringTable.cGtGgej2Uo(4378), MessageBoxButton.OK);
				});
				BidQH360ClientLog.BidKeyword.Print.Error(arg);
				return false;
			}
		}

		/// <summary>
		/// Worker callback for campaign and group runs. The finally block runs on every path,
		/// including the cancel branch and both catch blocks, and calls Complate with succeeded,
		/// which stays false unless the chosen Update method returned true.
		/// </summary>
		private void ExecutePauseUpdate(TaskCommand command, params object[] args)
		{
			bool succeeded = false;
			string type = string.Empty;
			List<long> ids;
			try
			{
				if (command.IsCancel)
				{
					command.Complate(null, null, StringTable.cGtGgej2Uo(39198));
				}
				else
				{
					DBKey dbKey = args[0] as DBKey;
					ids = (args[1] as List<long>);
					QH360Enum.PauseStatus pauseStatus = (QH360Enum.PauseStatus)args[2];
					type = (args[3] as string);
					// Example: when RunPauseUpdate received no campaign ids, type equals entry
					// 69798 and the group path runs; any other value takes the campaign path.
					succeeded = ((!type.Equals(StringTable.cGtGgej2Uo(69798))) ? UpdateCampaignPause(dbKey, ids, pauseStatus) : UpdateGroupPause(dbKey, ids, pauseStatus));
				}
			}
			catch (BidException bidEx)
			{
				// A BidException is logged under a message chosen by type, and its own Message is
				// shown to the user.
				command.Complate(false, null, StringTable.cGtGgej2Uo(14182));
				if (type.Equals(StringTable.cGtGgej2Uo(69798)))
				{
					BidQH360ClientLog.BidKeyword.Print.Error(StringTable.cGtGgej2Uo(69856), bidEx);
				}
				else
				{
					BidQH360ClientLog.BidKeyword.Print.Error(StringTable.cGtGgej2Uo(69914), bidEx);
				}
				Application.Current.Dispatcher.Invoke((Action)delegate
				{
					MessageDialog.Show(((Exception)bidEx).Message, StringTable.cGtGgej2Uo(4378), MessageBoxButton.OK);
				});
			}
			catch (Exception exception)
			{
				// Any other exception is logged and shown as a generic message built from type and
				// pauseText.
				BidQH360ClientLog.BidKeyword.Print.Error(StringTable.cGtGgej2Uo(69978), exception);
				command.Complate(false, null, StringTable.cGtGgej2Uo(14182));
				Application.Current.Dispatcher.Invoke((Action)delegate
				{
					MessageDialog.Show(StringTable.cGtGgej2Uo(78630) + type + pauseText + StringTable.cGtGgej2Uo(70516), StringTable.cGtGgej2Uo(4378), MessageBoxButton.OK);
				});
			}
			finally
			{
				if (succeeded)
				{
					command.Complate(true, null, StringTable.cGtGgej2Uo(14060));
				}
				else
				{
					command.Complate(false, null, StringTable.cGtGgej2Uo(14182));
				}
			}
		}

		/// <summary>
		/// Keyword counterpart of RunPauseUpdate; it needs no type selector because there is only
		/// one kind of target.
		/// </summary>
		internal bool RunKeywordPauseUpdate(DBKey dbKey, List<long> keywordIds, QH360Enum.PauseStatus pauseStatus)
		{
			try
			{
				Pause = pauseStatus;
				pauseText = Pause.GetAttachBinderData();
				taskCommand = CmdManager.CreateTaskCommand(MyTools.NewGuid(), StringTable.cGtGgej2Uo(69812) + pauseText + StringTable.cGtGgej2Uo(9078), StringTable.cGtGgej2Uo(70020) + pauseText + StringTable.cGtGgej2Uo(69846), ExecuteKeywordPauseUpdate, true, false);
				if (taskCommand == null)
				{
					MessageDialog.Show(StringTable.cGtGgej2Uo(60802), StringTable.cGtGgej2Uo(4378), MessageBoxButton.OK);
					return false;
				}
				EditorProgressBar progressBar = new EditorProgressBar(taskCommand, 500);
				taskCommand.Report(0.0, keywordIds.Count, StringTable.cGtGgej2Uo(70020) + pauseText + StringTable.cGtGgej2Uo(69846));
				// Three arguments, matching args[0] to args[2] in ExecuteKeywordPauseUpdate.
				taskCommand.Excute(dbKey, keywordIds, Pause);
				progressBar.ShowDialog();
				return true;
			}
			catch (Exception arg)
			{
				Application.Current.Dispatcher.Invoke((Action)delegate
				{
					MessageDialog.Show(StringTable.cGtGgej2Uo(70502) + pauseText + StringTable.cGtGgej2Uo(70516), StringTable.cGtGgej2Uo(4378), MessageBoxButton.OK);
				});
				BidQH360ClientLog.BidKeyword.Print.Error(arg);
				return false;
			}
		}

		/// <summary>
		/// Worker callback for keyword runs; the early return on cancel still passes through the
		/// finally block.
		/// </summary>
		private void ExecuteKeywordPauseUpdate(TaskCommand command, params object[] args)
		{
			bool flag = false;
			try
			{
				if (command.IsCancel)
				{
					command.Complate(null, null, StringTable.cGtGgej2Uo(39198));
					return;
				}
				DBKey dBKey = args[0] as DBKey;
				List<long> keywordIds = args[1] as List<long>;
				QH360Enum.PauseStatus pauseStatus = (QH360Enum.PauseStatus)args[2];
				flag = UpdateKeywordPause(dBKey, keywordIds, pauseStatus);
				// Runs only when UpdateKeywordPause returns without throwing, after every batch
				// has been saved.
				BBidKeyword.BindingDataUpdate(dBKey);
			}
			catch (BidException bidEx)
			{
				command.Complate(false, null, StringTable.cGtGgej2Uo(14182));
				BidQH360ClientLog.BidKeyword.Print.Error(StringTable.cGtGgej2Uo(70048), bidEx);
				Application.Current.Dispatcher.Invoke((Action)delegate
				{
					MessageDialog.Show(((Exception)bidEx).Message, StringTable.cGtGgej2Uo(4378), MessageBoxButton.OK);
				});
			}
			catch (Exception exception)
			{
				BidQH360ClientLog.BidKeyword.Print.Error(StringTable.cGtGgej2Uo(70108), exception);
				command.Complate(false, null, StringTable.cGtGgej2Uo(14182));
				Application.Current.Dispatcher.Invoke((Action)delegate
				{
					MessageDialog.Show(StringTable.cGtGgej2Uo(70502) + pauseText + StringTable.cGtGgej2Uo(70516), StringTable.cGtGgej2Uo(4378), MessageBoxButton.OK);
				});
			}
			finally
			{
				if (flag)
				{
					command.Complate(true, null, StringTable.cGtGgej2Uo(14060));
				}
				else
				{
					command.Complate(false, null, StringTable.cGtGgej2Uo(14182));
				}
			}
		}

		/// <summary>
		/// Sends campaign status in batches of 100. Example: 250 ids give batches of 100, 100 and
		/// 50, with progress 100/250, 200/250 and 250/250. A null or empty list returns true
		/// without any report. An exception from a batch propagates to the callback, and batches
		/// already sent stay applied.
		/// </summary>
		private bool UpdateCampaignPause(DBKey dbKey, List<long> campaignIds, QH360Enum.PauseStatus pauseStatus)
		{
			if (campaignIds == null || campaignIds.Count <= 0)
			{
				return true;
			}
			int updateNum = 0;
			int totalNum = campaignIds.Count;
			List<campaignUpdateReq> list = new List<campaignUpdateReq>();
			for (int i = 0; i < totalNum; i++)
			{
				// The API status is "pause" only for PauseStatus.Pause; every other value sends
				// "enable".
				list.Add(new campaignUpdateReq
				{
					id = campaignIds[i],
					status = pauseStatus == QH360Enum.PauseStatus.Pause ? "pause" : "enable"
				});
				if (list.Count >= 100)
				{
					// The 200 ms pause between calls follows only a batch that returned true.
					if (BatchUpdateCampaigns(dbKey.Key.ToLong(), list))
					{
						Thread.Sleep(200);
					}
					updateNum += list.Count;
					taskCommand.Report(updateNum, totalNum, StringTable.cGtGgej2Uo(69812) + pauseText + StringTable.cGtGgej2Uo(70148));
					list.Clear();
				}
			}
			// Sends the remainder left when the count is not a multiple of 100.
			if (list.Count > 0)
			{
				if (BatchUpdateCampaigns(dbKey.Key.ToLong(), list))
				{
					Thread.Sleep(200);
				}
				updateNum += list.Count;
				taskCommand.Report(updateNum, totalNum, StringTable.cGtGgej2Uo(69812) + pauseText + StringTable.cGtGgej2Uo(70148));
				list.Clear();
			}
			return true;
		}

		/// <summary>
		/// Same batching as UpdateCampaignPause, for groups; its progress text is a fixed entry
		/// without pauseText.
		/// </summary>
		private bool UpdateGroupPause(DBKey dbKey, List<long> groupIds, QH360Enum.PauseStatus pauseStatus)
		{
			if (groupIds == null || groupIds.Count <= 0)
			{
				return true;
			}
			int updateNum = 0;
			int totalNum = groupIds.Count;
			List<groupUpdateReq> list = new List<groupUpdateReq>();
			for (int i = 0; i < totalNum; i++)
			{
				list.Add(new groupUpdateReq
				{
					id = groupIds[i],
					status = pauseStatus == QH360Enum.PauseStatus.Pause ? "pause" : "enable"
				});
				if (list.Count >= 100)
				{
					if (BatchUpdateGroups(dbKey.Key.ToLong(), list))
					{
						Thread.Sleep(200);
					}
					updateNum += list.Count;
					taskCommand.Report(updateNum, totalNum, StringTable.cGtGgej2Uo(70162));
					list.Clear();
				}
			}
			if (list.Count > 0)
			{
				if (BatchUpdateGroups(dbKey.Key.ToLong(), list))
				{
					Thread.Sleep(200);
				}
				updateNum += list.Count;
				taskCommand.Report(updateNum, totalNum, StringTable.cGtGgej2Uo(70162));
				list.Clear();
			}
			return true;
		}

		/// <summary>
		/// Sends keyword status in batches of up to 450 and consumes keywordIds from the front, so
		/// the caller's list is empty afterwards. Example: 1000 ids give batches of 450, 450 and
		/// 100, with progress 450/1000, 900/1000 and 1000/1000.
		/// </summary>
		private bool UpdateKeywordPause(DBKey dbKey, List<long> keywordIds, QH360Enum.PauseStatus pauseStatus)
		{
			if (keywordIds == null || keywordIds.Count <= 0)
			{
				return true;
			}
			int updateNum = 0;
			// The total is captured before the loop empties the list, so it stays usable as the
			// progress denominator.
			int count = keywordIds.Count;
			do
			{
				List<keywordUpdateStatusReq> list = new List<keywordUpdateStatusReq>();
				for (int i = 0; i < 450; i++)
				{
					if (keywordIds.Count <= 0)
					{
						break;
					}
					// StartStatus maps to entry 43522; every other status maps to entry 14890.
					list.Add(new keywordUpdateStatusReq
					{
						id = keywordIds[0],
						status = ((pauseStatus == QH360Enum.PauseStatus.StartStatus) ? StringTable.cGtGgej2Uo(43522) : StringTable.cGtGgej2Uo(14890))
					});
					keywordIds.RemoveAt(0);
				}
				// The count is added before the API call, but it is reported only after that call
				// returns; if the call throws, nothing is reported.
				updateNum += list.Count;
				if (BatchUpdateKeywordStatus(dbKey.Key.ToLong(), list))
				{
					Thread.Sleep(200);
				}
				taskCommand.Report(updateNum, count, StringTable.cGtGgej2Uo(69812) + pauseText + StringTable.cGtGgej2Uo(70182));
			}
			while (keywordIds.Count > 0);
			return true;
		}

		/// <summary>
		/// A non-positive accountId throws at once. An empty request list returns true without
		/// calling the API or the database.
		/// </summary>
		private bool BatchUpdateCampaigns(long accountId, List<campaignUpdateReq> requests)
		{
			if (accountId <= 0)
			{
				throw new Exception(StringTable.cGtGgej2Uo(70198) + accountId);
			}
			if (requests == null || requests.Count <= 0)
			{
				return true;
			}
			List<MPlan> list = new List<MPlan>();
			capaignBatchUpdateRsp capaignBatchUpdateRsp = null;
			APIAuthHeader authHeader = AppGlobal.GetAuthHeader(accountId);
			CampaignService campaignService = new CampaignService(authHeader);
			APIResult<capaignBatchUpdateRsp> val = new APIResult<capaignBatchUpdateRsp>();
			int num = 0;
			// val starts non-null with a null body, so the loop always calls the API at least once
			// and at most three times, stopping early on status 0 with a body.
			while ((val == null || val.status != 0 || capaignBatchUpdateRsp == null) && num < 3)
			{
				val = campaignService.batchUpdate(requests);
				capaignBatchUpdateRsp = val.body;
				num++;
			}
			List<long> list2 = new List<long>();
			// Any non-zero status, missing body or listed failure throws. When failures are
			// listed, the message joins all failed ids and adds the code and message of the first
			// failure.
			if (!(val.status == 0 && capaignBatchUpdateRsp != null) || (capaignBatchUpdateRsp.failures != null && capaignBatchUpdateRsp.failures.Count > 0))
			{
				if (capaignBatchUpdateRsp != null && capaignBatchUpdateRsp.failures != null && capaignBatchUpdateRsp.failures.Count > 0)
				{
					foreach (FailureItem failure in capaignBatchUpdateRsp.failures)
					{
						list2.Add(failure.id);
					}
					throw new Exception(StringTable.cGtGgej2Uo(69732) + string.Join(StringTable.cGtGgej2Uo(15262), list2) + StringTable.cGtGgej2Uo(69748) + capaignBatchUpdateRsp.failures[0].code.ToString() + StringTable.cGtGgej2Uo(69764) + capaignBatchUpdateRsp.failures[0].message);
				}
				throw new Exception(StringTable.cGtGgej2Uo(69804) + pauseText + StringTable.cGtGgej2Uo(70252));
			}
			// Each request becomes an MPlan whose Pause is 1 when its status string equals entry
			// 43522 and 0 otherwise.
			foreach (campaignUpdateReq item in requests)
			{
				if (!list2.Contains(item.id))
				{
					list.Add(new MPlan
					{
						PlanId = item.id,
						Pause = ((item.status == StringTable.cGtGgej2Uo(43522)) ? 1 : 0)
					});
				}
			}
			// The local database key is the account id as a string; its result becomes this
			// method's result.
			return BPlanBase.Update(new DBKey
			{
				Type = DBType.BidQH360,
				Key = accountId.ToString()
			}, list, null);
		}

		/// <summary>
		/// Same retry, failure and save sequence as BatchUpdateCampaigns, applied to groups and
		/// MGroup rows.
		/// </summary>
		private bool BatchUpdateGroups(long accountId, List<groupUpdateReq> requests)
		{
			if (accountId <= 0)
			{
				throw new Exception(StringTable.cGtGgej2Uo(70276) + accountId);
			}
			if (requests == null || requests.Count <= 0)
			{
				return true;
			}
			List<MGroup> list = new List<MGroup>();
			groupBatchUpdateRsp groupBatchUpdateRsp = null;
			APIAuthHeader authHeader = AppGlobal.GetAuthHeader(accountId);
			GroupService groupService = new GroupService(authHeader);
			APIResult<groupBatchUpdateRsp> val = new APIResult<groupBatchUpdateRsp>();
			int num = 0;
			while ((val == null || val.status != 0 || groupBatchUpdateRsp == null) && num < 3)
			{
				val = groupService.batchUpdate(requests);
				groupBatchUpdateRsp = val.body;
				num++;
			}
			List<long> list2 = new List<long>();
			if (!(val.status == 0 && groupBatchUpdateRsp != null) || (groupBatchUpdateRsp.failures != null && groupBatchUpdateRsp.failures.Count > 0))
			{
				if (groupBatchUpdateRsp != null && groupBatchUpdateRsp.failures != null && groupBatchUpdateRsp.failures.Count > 0)
				{
					foreach (FailureItem failure in groupBatchUpdateRsp.failures)
					{
						list2.Add(failure.id);
					}
					throw new Exception(StringTable.cGtGgej2Uo(70332) + string.Join(StringTable.cGtGgej2Uo(15262), list2) + StringTable.cGtGgej2Uo(69748) + groupBatchUpdateRsp.failures[0].code.ToString() + StringTable.cGtGgej2Uo(69764) + groupBatchUpdateRsp.failures[0].message);
				}
				throw new Exception(StringTable.cGtGgej2Uo(69798) + pauseText + StringTable.cGtGgej2Uo(70252));
			}
			foreach (groupUpdateReq item in requests)
			{
				if (!list2.Contains(item.id))
				{
					list.Add(new MGroup
					{
						GroupID = item.id,
						Pause = ((item.status == StringTable.cGtGgej2Uo(43522)) ? 1 : 0)
					});
				}
			}
			return BGroupBase.Update(new DBKey
			{
				Type = DBType.BidQH360,
				Key = accountId.ToString()
			}, list, null);
		}

		/// <summary>
		/// After updating status, it reads the keywords back and saves the state the API returns
		/// rather than the state requested.
		/// </summary>
		private bool BatchUpdateKeywordStatus(long accountId, List<keywordUpdateStatusReq> requests)
		{
			if (accountId <= 0)
			{
				throw new Exception(StringTable.cGtGgej2Uo(70346) + accountId);
			}
			if (requests == null || requests.Count <= 0)
			{
				return true;
			}
			keywordUpdateRsp keywordUpdateRsp = null;
			APIResult<keywordUpdateRsp> val = new APIResult<keywordUpdateRsp>();
			APIAuthHeader authHeader = AppGlobal.GetAuthHeader(accountId);
			KeywordService keywordService = new KeywordService(authHeader);
			int num = 0;
			while ((val == null || val.status != 0 || keywordUpdateRsp == null) && num < 3)
			{
				val = keywordService.updateStatus(requests);
				keywordUpdateRsp = val.body;
				num++;
			}
			// Here the failure details come from val.failures on the result itself, not from the
			// response body.
			if (val.status != 0 || keywordUpdateRsp == null)
			{
				if (val.failures != null && val.failures.Count > 0)
				{
					throw new Exception(StringTable.cGtGgej2Uo(9078) + pauseText + StringTable.cGtGgej2Uo(70398) + val.failures[0].code.ToString() + StringTable.cGtGgej2Uo(69764) + val.failures[0].message);
				}
				throw new Exception(StringTable.cGtGgej2Uo(9078) + pauseText + StringTable.cGtGgej2Uo(70252));
			}
			List<long> list = new List<long>();
			foreach (keywordUpdateStatusReq item in requests)
			{
				list.Add(item.id);
			}
			keywordInfoItemRsp keywordInfoItemRsp = null;
			// The read-back is made once, with no retry loop.
			APIResult<keywordInfoItemRsp> val2 = keywordService.getInfoByIdList(list);
			keywordInfoItemRsp = val2.body;
			if (val2.status != 0 || keywordUpdateRsp == null)
			{
				if (val2.failures != null && val2.failures.Count > 0)
				{
					throw new Exception(StringTable.cGtGgej2Uo(9078) + pauseText + StringTable.cGtGgej2Uo(70398) + val2.failures[0].code.ToString() + StringTable.cGtGgej2Uo(69764) + val2.failures[0].message);
				}
				throw new Exception(StringTable.cGtGgej2Uo(9078) + pauseText + StringTable.cGtGgej2Uo(70252));
			}
			List<MBidKeyword> list2 = new List<MBidKeyword>();
			// Only keywords present in the returned list are written; IsPause and IsOnlineStatus
			// are set true on every record built.
			foreach (keywordInfoItem keyword in keywordInfoItemRsp.keywordList)
			{
				MBidKeyword bidKeyword = new MBidKeyword();
				bidKeyword.SetKeywordID(keyword.id);
				bidKeyword.IsPause = true;
				bidKeyword.IsOnlineStatus = true;
				// An optStatus equal to entry 70412 means PauseStatus; any other value means
				// StartStatus.
				bidKeyword.Pause = ((!(keyword.optStatus == StringTable.cGtGgej2Uo(70412))) ? QH360Enum.PauseStatus.StartStatus : QH360Enum.PauseStatus.PauseStatus);
				bidKeyword.OnlineStatus = ParseOnlineStatus(keyword.status);
				bidKeyword.MobileOnlineStatus = ParseMobileOnlineStatus(keyword.mobileStatus);
				list2.Add(bidKeyword);
			}
			return BBidKeywordBase.Update(new DBKey
			{
				Type = DBType.BidQH360,
				Key = accountId.ToString()
			}, list2, null);
		}

		/// <summary>
		/// Maps the keyword's status string to an OnlineStatus by exact comparison; any unmatched
		/// string, including null, yields the numeric value 9999.
		/// </summary>
		private QH360Enum.OnlineStatus ParseOnlineStatus(string status)
		{
			if (status == StringTable.cGtGgej2Uo(43522))
			{
				return QH360Enum.OnlineStatus.Exclude_Other;
			}
			if (status == StringTable.cGtGgej2Uo(14890))
			{
				return QH360Enum.OnlineStatus.Offline;
			}
			if (status == StringTable.cGtGgej2Uo(70430))
			{
				return QH360Enum.OnlineStatus.Auditing_Online;
			}
			if (status == StringTable.cGtGgej2Uo(70448))
			{
				return QH360Enum.OnlineStatus.Resource_Insufficient;
			}
			if (status == StringTable.cGtGgej2Uo(70464))
			{
				return QH360Enum.OnlineStatus.Is_Paused;
			}
			return (QH360Enum.OnlineStatus)9999;
		}

		/// <summary>
		/// Entries 70430, 70448 and 70464 match here as in ParseOnlineStatus but map to the mobile
		/// members, entry 70490 is checked only here, and unmatched input yields 9999.
		/// </summary>
		private QH360Enum.OnlineStatus ParseMobileOnlineStatus(string status)
		{
			if (status == StringTable.cGtGgej2Uo(70430))
			{
				return QH360Enum.OnlineStatus.Auditing_MobileOnline;
			}
			if (status == StringTable.cGtGgej2Uo(70490))
			{
				return QH360Enum.OnlineStatus.Smart_recommend;
			}
			if (status == StringTable.cGtGgej2Uo(70448))
			{
				return QH360Enum.OnlineStatus.Resource_Insufficient_MobileOnline;
			}
			if (status == StringTable.cGtGgej2Uo(70464))
			{
				return QH360Enum.OnlineStatus.Is_Paused_MobileOnline;
			}
			return (QH360Enum.OnlineStatus)9999;
		}
	}
}
