/*
 * Sends pause or resume requests for plans, ad groups or keywords to the remote API and writes the
 * returned states into the local database, running each job as a background task behind a modal
 * progress bar. A Start method stores the chosen status and its display text in instance fields,
 * creates the shared static task command, reports the starting total, starts execution with
 * positional arguments and then blocks on the progress dialog. The matching handler unpacks those
 * arguments by index, picks an Update method and closes the task as done or failed. Each Update
 * method builds request items, hands them to a Submit method, reports progress and waits 200 ms
 * after a successful batch. Each Submit method tries the API call up to three times, then maps the
 * response into model objects for the local update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Pro.Model.Enum.ShenmaEnum;
using Pro.Common;
using Pro.Bidding.Common;
using Pro.Bidding.SQLite;
using System.Threading;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Client.ExControls.Windows;
using Jwsem.shenmaapi.Api;
using Jwsem.shenmaapi.Model;
using Pro.BidShenma.Common;
using Jwsem.shenmaapi;
using System.Windows;
using Pro.BidShenma.Model.BidData;
using Pro.BidSqlite;
namespace PauseStatusUpdates
{
    class PauseStatusUpdater
    {
        /// <summary>
        /// Static, so it is shared by every instance: the Start methods assign it and the Update
        /// methods report progress through it, which means an Update method relies on a Start
        /// method having set it first.
        /// </summary>
        static TaskCommand taskCommand;
        /// <summary>
        /// Set by each Start method and passed on to Excute; the handlers read the status from
        /// their own arguments rather than from this field.
        /// </summary>
        PauseStatus pauseStatus = PauseStatus.SUCCESS;
        /// <summary>
        /// Display text for the chosen status, taken from GetAttachBinderData and reused in task
        /// titles, progress lines, error dialogs and the exception texts thrown by the Submit
        /// methods.
        /// </summary>
        string statusText = string.Empty;
        /// <summary>
        /// 推广计划暂停/未暂停
        /// </summary>
        internal bool StartPauseTask(DBKey dbKey,List<long> selectedIds, List<long> allIds, PauseStatus status)
        {
            string modifyType = string.Empty;
            List<long> ids = new List<long>();
            try
            {
                pauseStatus = status;
                statusText = status.GetAttachBinderData();
                // A null or empty selection means the whole allIds list is used and the mode is
                // 修改全部; otherwise only the selected ids are used with 修改部分. OnPauseTaskExecute
                // compares against the same literal, so the two strings must stay identical.
                if (selectedIds == null || selectedIds.Count == 0)
                {
                    modifyType = "修改全部";
                    ids = allIds;
                }
                else
                {
                    modifyType="修改部分";
                    ids = selectedIds;
                }
                // A null result from CreateTaskCommand is treated as another task still running,
                // which the check below reports to the user.
                taskCommand = CmdManager.CreateTaskCommand(MyTools.NewGuid(),
                "修改计划"+statusText + modifyType,
                "正在修改" + modifyType + "计划状态为" + statusText + "中……",
                new TaskCommand.CommandFunEventHandler(OnPauseTaskExecute),
                true,
                false);
                if (taskCommand == null)
                {
                    MessageDialog.Show("正在处理任务中，请稍等完成后再试", "提示", MessageBoxButton.OK);
                    return false;
                }
                EditorProgressBar progressBar = new EditorProgressBar(taskCommand, 500, null);
                // Progress starts at 0 of the id count. The four arguments given to Excute are
                // read back by OnPauseTaskExecute by position: key, ids, status, then mode.
                taskCommand.Report(0, ids.Count, "正在修改" + modifyType + "计划状态为" + statusText + "中……");
                taskCommand.Excute(dbKey, ids, pauseStatus,modifyType);
                // ShowDialog blocks until the progress window closes, so true is returned only
                // after that.
                progressBar.ShowDialog();
                return true;
            }
            catch (Exception ex)
            {
                // The failure box is shown through the UI dispatcher, and the exception is then
                // logged.
                Application.Current.Dispatcher.Invoke(() => { MessageBox.Show("修改计划" + modifyType + statusText + "失败！", "提示", MessageBoxButton.OK); });
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Task handler for StartPauseTask. In mode 修改全部 the ids go to UpdateGroupPause and are
        /// treated as ad group ids. In any other mode they go to UpdatePlanPause as plan ids.
        /// </summary>
        private void OnPauseTaskExecute(TaskCommand command, params object[] Params)
        {
            bool success = false;
            string type = string.Empty;
            try
            {

                // Cancellation is checked once, before any request is sent; a request already
                // under way is not interrupted by it.
                if (command.IsCancel)
                {
                    command.Complate(null, null, "操作被取消");
                    return;
                }
                DBKey dbKey = Params[0] as DBKey;
                List<long> Planlist = Params[1] as List<long>;
                PauseStatus status = (PauseStatus)Params[2];
                type = Params[3] as string;
                if (type.Equals("修改全部"))
                    success = UpdateGroupPause(dbKey, Planlist, status);
                else
                    success = UpdatePlanPause(dbKey, Planlist, status);
            }
            catch (BidException bidException)
            {
                // A BidException shows its own message to the user, while any other exception
                // shows a generic failure text built from the mode and the status text.
                BidException bidEx = bidException;
                command.Complate(false, null, "操作出错！");
                // The log label is chosen by the same mode test that picked the Update method.
                if (type.Equals("修改全部"))
                    BidShenmaClientLog.BidKeyword.Print.Error("【计划暂停/未暂停】时操作出错！", bidEx);
                else
                    BidShenmaClientLog.BidKeyword.Print.Error("【单元暂停/未暂停】时操作出错！", bidEx);
                Application.Current.Dispatcher.Invoke(() => { MessageDialog.Show(bidEx.Message, "提示", MessageBoxButton.OK); });
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("修改出子程序发生异常！", ex);
                command.Complate(false, null, "操作出错！");
                Application.Current.Dispatcher.Invoke(() => { MessageDialog.Show("修改计划" + type + statusText + "失败！", "提示", MessageBoxButton.OK); });
            }
            finally
            {
                // success is true only once an Update method has returned true without throwing.
                if (success)
                    command.Complate(true, null, "操作完成");
                else
                    command.Complate(false, null, "操作出错！");
            }
          
        }
        /// <summary>
        /// 关键词暂停/未暂停
        /// </summary>
        internal bool StartKeywordPause(DBKey dbKey, List<long> keywordIds, PauseStatus status)
        {
            try
            {
                pauseStatus = status;
                statusText = status.GetAttachBinderData();
                // Unlike StartPauseTask there is no selection step: the given keyword ids are used
                // as they are.
                taskCommand = CmdManager.CreateTaskCommand(MyTools.NewGuid(),
                "修改单元" + statusText + "修改关键词", "正在修改单元状态为" + statusText + "中……",
                new TaskCommand.CommandFunEventHandler(OnKeywordPauseExecute),
                true,
                false);
                if (taskCommand == null)
                {
                    MessageDialog.Show("正在处理任务中，请稍等完成后再试", "提示", MessageBoxButton.OK);
                    return false;
                }
                EditorProgressBar progressBar = new EditorProgressBar(taskCommand, 500, null);
                taskCommand.Report(0, keywordIds.Count, "正在修改单元状态为" + statusText + "中……");
                // Only three arguments are passed here, and OnKeywordPauseExecute reads them by
                // position: key, ids, status.
                taskCommand.Excute(dbKey, keywordIds, pauseStatus);
                progressBar.ShowDialog();
                return true;
            }
            catch (Exception ex)
            {
                Application.Current.Dispatcher.Invoke(() => { MessageDialog.Show("修改单元" + statusText + "失败！", "提示", MessageBoxButton.OK); });
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }
        /// <summary>
        /// Task handler for StartKeywordPause; it follows the same cancel, dispatch and completion
        /// pattern as OnPauseTaskExecute.
        /// </summary>
        private void OnKeywordPauseExecute(TaskCommand command, params object[] Params)
        {
            bool success = false;
            try
            {

                if (command.IsCancel)
                {
                    command.Complate(null, null, "操作被取消");
                    return;
                }
                DBKey dbKey = Params[0] as DBKey;
                List<long> keywordIds = Params[1] as List<long>;
                PauseStatus status = (PauseStatus)Params[2];
                success = UpdateKeywordPause(dbKey, keywordIds, status);
                // The local keyword binding data is refreshed only after every batch has been
                // submitted without an exception.
                BBidKeyword.BindingDataUpdate(dbKey);
            }
            catch (BidException bidException)
            {
                BidException bidEx = bidException;
                command.Complate(false, null, "操作出错！");
                BidShenmaClientLog.BidKeyword.Print.Error("【单元暂停/未暂停】时操作出错！", bidEx);
                Application.Current.Dispatcher.Invoke(() => { MessageDialog.Show(bidEx.Message, "提示", MessageBoxButton.OK); });
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("修改出子程序发生异常！", ex);
                command.Complate(false, null, "操作出错！");
                Application.Current.Dispatcher.Invoke(() => { MessageDialog.Show("修改单元" + statusText + "失败！", "提示", MessageBoxButton.OK); });
            }
            finally
            {
                if (success)
                    command.Complate(true, null, "操作完成");
                else
                    command.Complate(false, null, "操作出错！");
            }
        }

        /// <summary>
        /// Sends all plan ids in one request. The inner loop runs over the full count, so done
        /// equals total after the first pass and the do-while ends. For example, 5 ids give one
        /// request of 5 items and a report of 5 of 5. A null or empty list returns true without a
        /// request; otherwise the result is true unless an exception escapes.
        /// </summary>
        private bool UpdatePlanPause(DBKey dbKey, List<long> planIds, PauseStatus status)
        {
            if (planIds == null || !(planIds.Count > 0))
                return true;
            int done = 0;
            int total = planIds.Count;
            do
            {
                List<CampaignType> items = new List<CampaignType>();
                for (int index = 0; index < total; index++)
                {
                    CampaignType CampaignType = new CampaignType();
                    CampaignType.campaignId = planIds[index];
                    // pause is true only for COMPLATE, and every other status sends false.
                    if (status == PauseStatus.COMPLATE)
                        CampaignType.pause = true;
                    else
                        CampaignType.pause = false;
                    items.Add(CampaignType);
                }
                done += items.Count;
                // The 200 ms wait follows only a true result; a false result from the local update
                // does not stop the progress report.
                if (SubmitPlanPause(dbKey.Key.ToLong(), items))
                    Thread.Sleep(200);
                taskCommand.Report(done, total, "修改计划" + statusText + "计划中……");
            } while (planIds.Count > done);
            return true;
        }
        /// <summary>
        /// Same single-request pattern as UpdatePlanPause, but each item also carries the plan id
        /// of its group.
        /// </summary>
        private bool UpdateGroupPause(DBKey dbKey, List<long> groupIds, PauseStatus status)
        {
            if (groupIds == null || !(groupIds.Count > 0))
                return true;
            int done = 0;
            int total = groupIds.Count;
            do
            {
                List<AdgroupType> items = new List<AdgroupType>();
                for (int index = 0; index < total; index++)
                {
                    AdgroupType AdgroupType = new AdgroupType();
                    AdgroupType.adgroupId = groupIds[index];
                    // The plan id comes from the locally stored group. If no group is found,
                    // campaignId keeps the AdgroupType default.
                    MGroup mGroup = BGroup.GetMGroupByID(dbKey, groupIds[index]);
                    if(mGroup != null)
                        AdgroupType.campaignId = mGroup.PlanID;
                    if (status == PauseStatus.COMPLATE)
                        AdgroupType.pause = true;
                    else
                        AdgroupType.pause = false;
                    items.Add(AdgroupType);
                }
                done += items.Count;
                if (SubmitGroupPause(dbKey.Key.ToLong(), items))
                    Thread.Sleep(200);
                taskCommand.Report(done, total, "修改计划" + statusText + "单元中……");
            } while (groupIds.Count > done);
            return true;
        }
        /// <summary>
        /// Unlike the other two Update methods, this one splits the ids into batches of at most 450
        /// and consumes the list. Each id is taken from the front and removed, so the passed list
        /// is empty when this returns normally. For 1000 ids the batches are 450, 450 and 100, and
        /// progress reads 450, 900 and 1000 of 1000.
        /// </summary>
        private bool UpdateKeywordPause(DBKey dbKey, List<long> keywordIds, PauseStatus status)
        {
            if (keywordIds == null || !(keywordIds.Count > 0))
                return true;
            int done = 0;
            int total = keywordIds.Count;
            do
            {
                List<KeywordType> items = new List<KeywordType>();
                for (int index = 0; index < 450; index++)
                {
                    // Ends the batch early once the list runs out, which gives the shorter last
                    // batch.
                    if (!(keywordIds.Count > 0))
                    {
                        break;
                    }
                    KeywordType KeywordType = new KeywordType();
                    KeywordType.keywordId = keywordIds[0];
                    if (status == PauseStatus.COMPLATE)
                        KeywordType.pause = true;
                    else
                        KeywordType.pause = false;
                    items.Add(KeywordType);
                    keywordIds.RemoveAt(0);
                }
                done += items.Count;
                if (SubmitKeywordPause(dbKey.Key.ToLong(), items))
                    Thread.Sleep(200);
                taskCommand.Report(done, total, "修改计划" + statusText + "关键词中……");
            } while (keywordIds.Count > 0);
            return true;
        }
        /// <summary>
        /// 修改推广计划暂停状态
        /// </summary>
        private bool SubmitPlanPause(long accountId, List<CampaignType> items)
        {
            // An account id of zero or below throws before any request, while an empty item list
            // returns true without calling the API.
            if (accountId <= 0)
                throw new Exception("账户ID不正确，ID:"+ accountId);
            if (items == null || !(items.Count > 0))
                return true;
            // campaignTypes starts as null, so the loop below always makes at least one call.
            List<CampaignType> campaignTypes = null;
            ApiResult<campaignInfo> ApiResult = new ApiResult<campaignInfo>();
            ApiHeader header = AppGlobal.GetAuthHeader(accountId);
            CampaignService campaignService = new CampaignService(header);
            int i = 0;
            // Makes at most three calls in total and stops as soon as the status is SUCCESS and
            // the body holds a campaign list; the last response is the one kept.
            while ((ApiResult == null || ApiResult.status != ResultStatus.SUCCESS || campaignTypes == null) && i < 3)
            {
                ApiResult = campaignService.updateCampaign(items);
                campaignTypes = ApiResult.body.campaignTypes;
                i++;
            }
            // After the tries are used up, this exception reaches the task handler, which logs it
            // and marks the task failed.
            if (ApiResult.status != ResultStatus.SUCCESS || campaignTypes == null)
            {
                throw new Exception("修改计划"+ statusText + "失败，ID为：");
            }
            List<MPlan> mPlans = new List<MPlan>();
            // Rows are built from the values the API returned, not from the request, so the
            // database mirrors the server. Pause is stored as 1 or 0, and both IsPause and
            // IsOnlineStatus are set on each row.
            foreach (CampaignType item in ApiResult.body.campaignTypes)
            {
                MPlan MPlan = new MPlan();
                MPlan.SetPlanId(item.campaignId.Value);
                MPlan.Pause = item.pause.Value ? 1 : 0;
                MPlan.OnlineStatus = item.status.Value;
                MPlan.IsPause = true;
                MPlan.IsOnlineStatus = true;
                mPlans.Add(MPlan);
            }
            // The local store is addressed with a new DB_SMALLINT key built from the account id,
            // and its Update result becomes this method's result.
            return BPlanBase.Update(new DBKey() { Type = DBType.DB_SMALLINT, Key =accountId.ToString() }, mPlans);
        }
        /// <summary>
        /// 修改推广单元暂停状态
        /// </summary>
        private bool SubmitGroupPause(long accountId, List<AdgroupType> items)
        {
            // Same check, retry and map flow as SubmitPlanPause, applied to ad groups through
            // AdgroupService.
            if (accountId <= 0)
                throw new Exception("账户ID不正确，ID:" + accountId);
            if (items == null || !(items.Count > 0))
                return true;
            
            List<AdgroupType> adgroupTypes = null;
            ApiResult<getAdgroupInfo> ApiResult = new ApiResult<getAdgroupInfo>();
            ApiHeader header = AppGlobal.GetAuthHeader(accountId);
            AdgroupService adgroupService = new AdgroupService(header);
            int i = 0;
            while ((ApiResult == null || ApiResult.status != ResultStatus.SUCCESS || adgroupTypes == null) && i < 3)
            {
                ApiResult = adgroupService.updateAdGroup(items);
                adgroupTypes = ApiResult.body.adgroupTypes;
                i++;
            }
            if (ApiResult.status != ResultStatus.SUCCESS || adgroupTypes == null)
            {
                throw new Exception("修改单元"+ statusText + "失败，ID为：");
            }
            List<MGroup> groups = new List<MGroup>();
            foreach (AdgroupType item in ApiResult.body.adgroupTypes)
            {
                MGroup mGroup = new MGroup();
                mGroup.SetGroupID(item.adgroupId.Value);
                mGroup.Pause = item.pause.Value ? 1 : 0;
                // The group online status is stored as the API value plus 10, so an API status of
                // 1 is saved as 11.
                mGroup.OnlineStatus = item.status.Value + 10;
                mGroup.IsPause = true;
                mGroup.IsOnlineStatus = true;
                groups.Add(mGroup);
            }
            return BGroupBase.Update(new DBKey() { Type = DBType.DB_SMALLINT, Key = accountId.ToString() }, groups);
        }
        /// <summary>
        /// 修改关键词暂停状态
        /// </summary>
        private bool SubmitKeywordPause(long accountId, List<KeywordType> items)
        {
            // Same check, retry and map flow, applied to keywords through KeywordService.
            if (accountId <= 0)
                throw new Exception("账户ID不正确，ID:" + accountId);
            if (items == null || !(items.Count > 0))
                return true;
            List<KeywordType> keywordTypes = null;
            ApiResult<keywordInfo> ApiResult = new ApiResult<keywordInfo>();
            ApiHeader header = AppGlobal.GetAuthHeader(accountId);
            KeywordService adgroupService = new KeywordService(header);
            int i = 0;
            while ((ApiResult == null || ApiResult.status != ResultStatus.SUCCESS || keywordTypes == null) && i < 3)
            {
                ApiResult = adgroupService.updateKeyword(items);
                keywordTypes = ApiResult.body.keywordTypes;
                i++;
            }
            if (ApiResult.status != ResultStatus.SUCCESS || keywordTypes == null)
            {
                throw new Exception("修改关键词" + statusText + "失败，ID为：");
            }
            List<MBidKeyword> bidKeywords = new List<MBidKeyword>();
            foreach (KeywordType item in ApiResult.body.keywordTypes)
            {
                MBidKeyword mBidKeyword = new MBidKeyword();
                mBidKeyword.SetKeywordID(item.keywordId.Value);
                mBidKeyword.IsPause = true;
                mBidKeyword.IsOnlineStatus = true;
                // A missing pause value counts as not paused: null or false maps to
                // PauseStatus.SUCCESS, and true maps to COMPLATE.
                mBidKeyword.Pause = (item.pause == null? false:item.pause.Value) == true ? PauseStatus.COMPLATE : PauseStatus.SUCCESS;
                // The keyword online status is the API value plus 20 cast to OnlineStatus, so a
                // status of 3 becomes 23.
                mBidKeyword.OnlineStatus = (OnlineStatus)(item.status.ToInt() + 20);
                bidKeywords.Add(mBidKeyword);
            }
            // Returns the result of the local keyword update, keyed by the account id like the
            // other two Submit methods.
            return BBidKeywordBase.Update(new DBKey() { Type = DBType.DB_SMALLINT, Key = accountId.ToString() }, bidKeywords);
        }
    }
}
