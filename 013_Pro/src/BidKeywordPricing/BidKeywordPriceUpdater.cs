/*
 * Changes the mobile price ratio of one campaign or a list of campaigns, first on the ad platform
 * and then in the local store, as a background task shown in a modal progress dialog.
 * UpdateCampaignPriceRatios picks one of two command methods, starts it with the key, settings and
 * id list, and then blocks on the dialog. Each command method unpacks those arguments, calls its
 * worker, refreshes the bound data and completes the task. Both workers end in
 * SubmitCampaignUpdates, which calls the platform's batch update and, on success, writes the rate
 * locally. The batch worker reports progress through the static task field, so that field must be
 * set before the command runs.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Jwsem.qh360api.Api;
using Jwsem.qh360api.Common;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Client.Controls.ProgressBar;
using Pro.BidQH360.Client.ExControls.Windows;
using Pro.BidQH360.Common;
using Pro.Bidding.Common;
using Pro.Bidding.SQLite;
using Pro.Common;
using PriceRatioModels;
using campaignUpdateReq = Jwsem.qh360api.Model.MCampaignInfo.campaignUpdateReq;
using capaignBatchUpdateRsp = Jwsem.qh360api.Model.MCampaignInfo.capaignBatchUpdateRsp;

namespace BidKeywordPricing
{
	internal class BidKeywordPriceUpdater
	{
		/// <summary>
		/// Replaced on each call to UpdateCampaignPriceRatios and read by UpdateSelectedCampaigns,
		/// which reports through this field instead of the task passed to its command.
		/// </summary>
		private static TaskCommand _taskCommand;

		internal bool UpdateCampaignPriceRatios(DBKey dbKey, PriceRatioSettings settings, List<long> campaignIds)
		{
			try
			{
				// A non-empty id list selects the batch path. A null or empty list falls back to
				// the single campaign named in the settings.
				if (campaignIds != null && campaignIds.Count > 0)
				{
					_taskCommand = CmdManager.CreateTaskCommand(MyTools.NewGuid(), "修改中间价", "修改中间价中，请稍后……", UpdateSelectedCampaignsCommand, true, false);
				}
				else
				{
					_taskCommand = CmdManager.CreateTaskCommand(MyTools.NewGuid(), "修改中间价", "修改中间价中，请稍后……", UpdateSingleCampaignCommand, true, false);
				}
				if (_taskCommand == null)
				{
					MessageDialog.Show("操作异常！");
					return false;
				}
				EditorProgressBar editorProgressBar = new EditorProgressBar(_taskCommand, 500);
				_taskCommand.Report(0.0, 0.0, "修改中间价中，请稍后……");
				// The order of these arguments fixes the parameters[0], [1] and [2] order that
				// both command methods unpack.
				_taskCommand.Excute(dbKey, settings, campaignIds);
				editorProgressBar.ShowDialog();
				// True only means the dialog was shown and closed. The command's own outcome is
				// reported through Complate, not through this value.
				return true;
			}
			catch (Exception exception)
			{
				Application.Current.Dispatcher.Invoke(delegate
				{
					MessageDialog.Show("处理失败！所有已保存的更改可能会丢失！请关闭后重试！");
				});
				BidQH360ClientLog.BidKeyword.Print.Error(exception);
				return false;
			}
		}

		private void UpdateSelectedCampaignsCommand(TaskCommand taskCommand, params object[] parameters)
		{
			bool success = false;
			try
			{
				if (taskCommand.IsCancel)
				{
					taskCommand.Complate(null, null, "用户取消了请求。");
					return;
				}
				DBKey dBKey = parameters[0] as DBKey;
				PriceRatioSettings settings = (PriceRatioSettings)parameters[1];
				List<long> campaignIds = parameters[2] as List<long>;
				success = UpdateSelectedCampaigns(dBKey, settings, campaignIds);
				// Bound data is refreshed only when the worker returned without throwing.
				BBidKeyword.BindingDataUpdate(dBKey);
			}
			catch (Exception exception)
			{
				BidQH360ClientLog.BidKeyword.Print.Error("修改出价折扣，修改推广计划的移动价比异常！！！", exception);
				Application.Current.Dispatcher.Invoke(delegate
				{
					MessageDialog.Show("处理失败！所有已保存的更改可能会丢失！请关闭后重试！");
				});
			}
			finally
			{
				if (success)
				{
					taskCommand.Complate(true, null, "处理完成。");
				}
				else
				{
					taskCommand.Complate(false, null, "处理失败，请稍后重试!");
				}
			}
		}

		private void UpdateSingleCampaignCommand(TaskCommand taskCommand, params object[] parameters)
		{
			bool success = false;
			try
			{
				if (taskCommand.IsCancel)
				{
					taskCommand.Complate(null, null, "用户取消了请求。");
					return;
				}
				DBKey dBKey = parameters[0] as DBKey;
				PriceRatioSettings settings = (PriceRatioSettings)parameters[1];
				success = UpdateSingleCampaign(dBKey, settings);
				BBidKeyword.BindingDataUpdate(dBKey);
			}
			catch (Exception exception)
			{
				BidQH360ClientLog.BidKeyword.Print.Error("修改出价折扣，修改推广计划的移动价比异常！！！", exception);
				Application.Current.Dispatcher.Invoke(delegate
				{
					MessageDialog.Show("处理失败！所有已保存的更改可能会丢失！请关闭后重试！");
				});
			}
			finally
			{
				if (success)
				{
					taskCommand.Complate(true, null, "处理完成。");
				}
				else
				{
					taskCommand.Complate(false, null, "处理失败，请稍后重试!");
				}
			}
		}

		private bool UpdateSelectedCampaigns(DBKey dbKey, PriceRatioSettings settings, List<long> campaignIds)
		{
			if (campaignIds == null || campaignIds.Count <= 0)
			{
				return true;
			}
			int done = 0;
			int count = campaignIds.Count;
			List<campaignUpdateReq> list = new List<campaignUpdateReq>();
			// Requests go out in batches of 100. For example, 250 ids give calls of 100, 100 and
			// 50 requests, reporting 100/250, 200/250 and 250/250.
			for (int i = 0; i < count; i++)
			{
				list.Add(new campaignUpdateReq
				{
					id = campaignIds[i],
					mobilePriceRate = settings.GetMobilePriceRate() * 0.01
				});
				if (list.Count >= 100)
				{
					// A throw here leaves earlier batches applied and skips the rest. The 200 ms
					// pause follows only batches whose local write returned true.
					if (SubmitCampaignUpdates(dbKey.Key.ToLong(), list, settings))
					{
						System.Threading.Thread.Sleep(200);
					}
					done += list.Count;
					_taskCommand.Report(done, count, "修改心仪计划中间价中，请稍后……");
					list.Clear();
				}
			}
			// Sends the remainder left when the count is not a multiple of 100.
			if (list.Count > 0)
			{
				if (SubmitCampaignUpdates(dbKey.Key.ToLong(), list, settings))
				{
					System.Threading.Thread.Sleep(200);
				}
				done += list.Count;
				_taskCommand.Report(done, count, "修改心仪计划中间价中，请稍后……");
				list.Clear();
			}
			return true;
		}

		private bool UpdateSingleCampaign(DBKey dbKey, PriceRatioSettings settings)
		{
			// Returns false rather than throwing when there is nothing to address. Only the
			// campaign id is sent, and the account comes from the settings rather than from the
			// key.
			if (settings == null || (settings.GetCampaignId() == 0L && settings.GetGroupId() == 0L))
			{
				return false;
			}
			campaignUpdateReq campaignUpdateReq = new campaignUpdateReq();
			campaignUpdateReq.id = settings.GetCampaignId();
			campaignUpdateReq.mobilePriceRate = settings.GetMobilePriceRate() * 0.01;
			return SubmitCampaignUpdates(settings.GetAccountId(), new List<campaignUpdateReq> { campaignUpdateReq }, settings);
		}

		private bool SubmitCampaignUpdates(long accountId, List<campaignUpdateReq> requests, PriceRatioSettings settings)
		{
			// A non-positive account id is treated as no account chosen and surfaces as an
			// exception to the command's catch.
			if (accountId <= 0 || requests == null)
			{
				throw new Exception("请先选择账户设置中要操作的账户，请选择账户后再操作！" + accountId);
			}
			capaignBatchUpdateRsp capaignBatchUpdateRsp = null;
			APIResult<capaignBatchUpdateRsp> result = new APIResult<capaignBatchUpdateRsp>();
			APIAuthHeader authHeader = AppGlobal.GetAuthHeader(accountId);
			CampaignService campaignService = new CampaignService(authHeader);
			int attempts = 0;
			// The first call always runs because the response starts as null. Calls repeat until
			// the status is Success with a body, or until three attempts have been made.
			while (result == null || ((result.status != ResultStatus.Success || capaignBatchUpdateRsp == null) && attempts < 3))
			{
				result = campaignService.batchUpdate(requests);
				capaignBatchUpdateRsp = result.body;
				attempts++;
			}
			List<long> failedIds = new List<long>();
			// Per-item failures count as failure even when the status is Success. The exception
			// lists every failed id but carries only the first failure's code and message.
			if (result.status != ResultStatus.Success || capaignBatchUpdateRsp == null || (capaignBatchUpdateRsp.failures != null && capaignBatchUpdateRsp.failures.Count > 0))
			{
				if (capaignBatchUpdateRsp != null && capaignBatchUpdateRsp.failures != null && capaignBatchUpdateRsp.failures.Count > 0)
				{
					foreach (FailureItem failure in capaignBatchUpdateRsp.failures)
					{
						failedIds.Add(failure.id);
					}
					throw new Exception("本次修改操作失败的Id：" + string.Join(",", failedIds) + "，错误码" + capaignBatchUpdateRsp.failures[0].code + "错误描述：" + capaignBatchUpdateRsp.failures[0].message);
				}
				throw new Exception("本次请求未成功，请重试！");
			}
			// The rate is stored as the platform takes it (120 % as 1.2), and only for the records
			// the platform reports as affected.
			return BBidKeyword.UpdatePlanPriceRatio(new DBKey
			{
				Type = DBType.BidQH360,
				Key = accountId.ToString()
			}, result.body.affectedRecords, settings.GetMobilePriceRate() * 0.01, settings.GetRatioType());
		}
	}
}
