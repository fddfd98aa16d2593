/*
 * Changes the region setting of a batch of plans and shows a modal progress dialog while the work
 * runs. StartKeywordUpdate creates a task command around DoUpdateWork and keeps it in a static
 * field, and UpdatePlanRegions reports batch progress through that field. DoUpdateWork unpacks the
 * account key, regions and plan ids, then UpdatePlanRegions splits the ids into batches of at most
 * 100. SubmitRegionBatch sends each batch to the platform's batch update call with retries and
 * saves the accepted plans locally. The command is always completed with a success or failure
 * status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Pro.Common;
using Pro.Bidding.Common;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Client.Common;
using Pro.Bidding.ExceptionEx;
using System.Windows;
using System.Runtime.CompilerServices;

namespace KeywordBidSync
{
    /// <summary>
    /// 区域报价
    /// </summary>
    class KeywordBidUpdater
    {
        #region 后台线程任务
        /// <summary>
        /// 批量报价方法任务
        /// </summary>
        private static TaskCommand taskCommand=null;
        /// <summary>
        /// 工作方法
        /// </summary>
        /// <param name="key">DBKey 账户主键</param>
        /// <param name="regions">List 计划区域</param>
        /// <param name="planIds">List 计划IDs</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool StartKeywordUpdate(DBKey key, List<int> regions, List<long> planIds)
        {
            try
            {
                // DoUpdateWork is registered as the work handler. The arguments passed to Excute
                // below reach it as Params in the same order: key, regions, then planIds.
                taskCommand = CmdManager.CreateTaskCommand(MyTools.NewGuid(),ResourceStrings.StringTable.GetString(74674),ResourceStrings.StringTable.GetString(74698), new TaskCommand.CommandFunEventHandler(DoUpdateWork), true, false);
                // A null command means no task could be created. The user is told, and nothing
                // runs.
                if (taskCommand == null)
                {
                    Pro.BidQH360.Client.ExControls.Windows.MessageDialog.Show(ResourceStrings.StringTable.GetString(60802), ResourceStrings.StringTable.GetString(4378), MessageBoxButton.OK);
                    return false;
                }
                // The progress dialog is bound to the command before Excute so that it is already
                // attached to the reports the work sends. ShowDialog blocks the caller until the
                // dialog closes.
                Pro.BidQH360.Client.Controls.ProgressBar.EditorProgressBar progress = new Pro.BidQH360.Client.Controls.ProgressBar.EditorProgressBar(taskCommand, 500);
                taskCommand.Report(0, 0,ResourceStrings.StringTable.GetString(74698));
                taskCommand.Excute(key, regions, planIds);
                progress.ShowDialog();
                return true;
            }
            catch (Exception ex)
            {
                // The error dialog goes through the application dispatcher, so it can be raised
                // from any thread.
                Application.Current.Dispatcher.Invoke(() =>
                                                      {
                                                          var value = Pro.BidQH360.Client.ExControls.Windows.MessageDialog.Show(ResourceStrings.StringTable.GetString(78858), ResourceStrings.StringTable.GetString(4378), MessageBoxButton.OK);
                                                      });
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// 工作方法
        /// </summary>
        /// <param name="command">任务</param>
        /// <param name="Params">
        /// 0：DBKey 账户主键
        /// 1：List 计划区域
        /// 2：List 计划IDs
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DoUpdateWork(TaskCommand command, params object[] Params)
        {
            bool value = false;
            try
            {
                // A command cancelled before it starts skips the update and the data refresh.
                if (command.IsCancel) //如果终止线程，以下不执行
                {
                    command.Complate(null, null, ResourceStrings.StringTable.GetString(39198));
                    return;
                }
                DBKey key = Params[0] as DBKey;
                List<int> regions = Params[1] as List<int>;
                List<long> pids = Params[2] as List<long>;
                // With no plan ids, value stays false, so the finally block completes the command
                // with the failure status.
                if (pids != null && pids.Count > 0)
                {
                    value = UpdatePlanRegions(key, regions, pids);
                }

                // The keyword binding data is refreshed after the region update, whether or not
                // every batch saved. It is skipped only if an exception was thrown earlier.
                Pro.BidQH360.Bll.BidData.BBidKeyword.BindingDataUpdate(key);
            }
            catch(Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ResourceStrings.StringTable.GetString(74728),ex);
                Application.Current.Dispatcher.Invoke(() =>
                                                      {
                                                          var v = Pro.BidQH360.Client.ExControls.Windows.MessageDialog.Show(ResourceStrings.StringTable.GetString(78890), ResourceStrings.StringTable.GetString(4378), MessageBoxButton.OK);
                                                      });
            }
            finally//一定执行
            {
                // The finally block completes the command even when UpdatePlanRegions or the
                // refresh throws. The progress dialog relies on this to finish.
                if (value)
                {
                    command.Complate(true, null, ResourceStrings.StringTable.GetString(14060));//完成，总是要执行！
                }
                else
                {
                    command.Complate(false, null, ResourceStrings.StringTable.GetString(14182));
                }
            }
        }

        /// <summary>
        /// 执行任务方法
        /// </summary>
        /// <param name="key">账户主键</param>
        /// <param name="regions">计划区域</param>
        /// <param name="planIds">计划IDs</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool UpdatePlanRegions(DBKey key, List<int> regions, List<long> planIds)
        {
            // No ids counts as success here, although DoUpdateWork never calls this method with an
            // empty list.
            if (planIds == null || !(planIds.Count > 0))
            {
                return true;
            }

            int done = 0;
            int num = planIds.Count;
            bool ok = true;

            // All plans get the same region list, serialized once as a JSON array.
            string text = MyJson.SerializeObject(regions.ToArray());
            List<Jwsem.qh360api.Model.MCampaignInfo.campaignUpdateReq> list = new List<Jwsem.qh360api.Model.MCampaignInfo.campaignUpdateReq>();
            for (int i = 0; i < num; i++)
            {
                list.Add(new Jwsem.qh360api.Model.MCampaignInfo.campaignUpdateReq
                {
                    id = planIds[i],
                    region = text
                });
                // The batch is flushed at 100 entries. For example, 250 ids are sent as 100, 100
                // and 50, and progress is reported as 100/250, 200/250 and 250/250.
                if (list.Count >= 100)
                {
                    if (this.SubmitRegionBatch(key.Key.ToLong(), list))
                    {
                        // The 200 ms pause after each successful batch spaces out calls to the
                        // platform.
                        Thread.Sleep(200);
                    }
                    else
                    {
                        // A failed local save marks the whole run as failed, but the remaining
                        // batches are still sent.
                        ok = false;
                    }
                    done += list.Count;
                    taskCommand.Report(done, num, ResourceStrings.StringTable.GetString(74758));
                    list.Clear();
                }
            }
            // Sends the last partial batch, which holds fewer than 100 ids.
            if (list.Count > 0)
            {
                if (this.SubmitRegionBatch(key.Key.ToLong(), list))
                {
                    Thread.Sleep(200);
                }
                else
                {
                    ok = false;
                }
                done += list.Count;
                taskCommand.Report(done, num, ResourceStrings.StringTable.GetString(74758));
                list.Clear();
            }
            // Platform failures come back as exceptions. A batch whose local save failed makes
            // this return false.
            return ok;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool SubmitRegionBatch(long accountId, List<Jwsem.qh360api.Model.MCampaignInfo.campaignUpdateReq> requests)
        {
            // A key that does not parse to a positive account id aborts the whole run with an
            // exception.
            if (accountId <= 0)
            {
                throw new Exception(ResourceStrings.StringTable.GetString(70198) + accountId.ToString());
            }

            if (requests == null || !(requests.Count > 0))
            {
                return true;
            }

            List<Pro.BidQH360.Model.BidData.MPlan> plans = new List<Pro.BidQH360.Model.BidData.MPlan>();
            Jwsem.qh360api.Model.MCampaignInfo.capaignBatchUpdateRsp rsp = null;
            Jwsem.qh360api.Common.APIAuthHeader header = Pro.BidQH360.Common.AppGlobal.GetAuthHeader(accountId);
            Jwsem.qh360api.Api.CampaignService service = new Jwsem.qh360api.Api.CampaignService(header);
            Jwsem.qh360api.Common.APIResult<Jwsem.qh360api.Model.MCampaignInfo.capaignBatchUpdateRsp> result = new Jwsem.qh360api.Common.APIResult<Jwsem.qh360api.Model.MCampaignInfo.capaignBatchUpdateRsp>();
            int retry = 0;
            // Because of operator precedence, this reads as result == null || ((not success or no
            // body) && retry < 3). It tries at most three times to get a successful response with
            // a body. Since rsp starts as null, at least one call is always made.
            while (result == null || (result.status != Jwsem.qh360api.Common.ResultStatus.Success || rsp == null) && retry < 3)
            {
                result = service.batchUpdate(requests);
                rsp = result.body;
                retry++;
            }

            List<long> failedIds = new List<long>();
            // After the retries, the batch is rejected if the call never succeeded with a body or
            // if the body lists any per-plan failures.
            if (!(result.status == Jwsem.qh360api.Common.ResultStatus.Success && rsp != null) || rsp.failures != null && rsp.failures.Count > 0)
            {
                if (rsp != null && rsp.failures != null && rsp.failures.Count > 0)
                {
                    foreach (Jwsem.qh360api.Common.FailureItem item in rsp.failures)
                    {
                        failedIds.Add(item.id);
                    }
                    // The exception message carries only the first failure's code, even when
                    // several plans failed.
                    throw new BidException(ResourceStrings.StringTable.GetString(74792) + rsp.failures[0].code.ToString() + ResourceStrings.StringTable.GetString(69764));
                }
                throw new BidException(ResourceStrings.StringTable.GetString(74818));
            }

            // Each request is turned into a local plan record with its id and its region JSON.
            foreach (Jwsem.qh360api.Model.MCampaignInfo.campaignUpdateReq request in requests)
            {
                if (!failedIds.Contains(request.id))
                {
                    plans.Add(new Pro.BidQH360.Model.BidData.MPlan
                    {
                        PlanId = request.id,
                        Regions = request.region
                    });
                }
            }
            // The result of saving the plans to the local database under a BidQH360 key for this
            // account is what the caller counts as batch success.
            return Pro.BidQH360.Bll.BidData.BPlanBase.Update(new DBKey { Type = DBType.BidQH360, Key = accountId.ToString() }, plans, null, null);
        }
        #endregion
    }
}
