/*
 * Changes the paused state of promotion items on the Huichuan feed platform, then copies the state
 * the server sends back into the local account database, while a modal progress window is shown.
 * Each of the two internal entry methods stores the pause status and a tip text in fields. It then
 * creates a TaskCommand whose callback gets its arguments back as a positional object array, and
 * shows an EditorProgressBar bound to that task. The callbacks send the ids in chunks to one of
 * three per-chunk methods. Each of these calls an SDK edit endpoint with auto-retry, re-reads the
 * edited items and writes them to the local 日志账号 database. Progress goes through the static
 * taskList, so the chunk loops need an entry method to have set it first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Jw.Common;
using Jw.SDK;
using Jw.SDK.Feed.Huichuan.Model;
using Pro.Bidding.Common;
using Pro.Bidding.ExceptionEx;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Client.Controls.ProgressBar;
using Pro.BidShenma.Client.ExControls.Windows;
using Pro.BidShenma.BidManager.Enum;
using Pro.BidShenma.Model.BidData;
using Pro.Common;
using ShenmaEnum = Pro.Model.Enum.ShenmaEnum;
namespace BidKeywordPause
{
    internal class KeywordPauseService
    {
        /// <summary>
        /// Static, so every instance shares it. The chunk loops call Report on it, so an entry
        /// method must assign it before any chunk work runs, and each new run replaces it.
        /// </summary>
        static TaskCommand taskList = null;
        /// <summary>
        /// Pause status of the current run, set by the entry methods. The callbacks read the status
        /// from their Params instead.
        /// </summary>
        ShenmaEnum.PauseStatus keywordPause;
        /// <summary>
        /// Text taken from the pause status by GetAttachBinderData. It is appended to task titles,
        /// progress labels, error dialogs and the exception texts thrown by the chunk methods.
        /// </summary>
        string ModifyTips = string.Empty;
        /// <summary>
        /// 修改机器推广计划关键词暂停状态
        /// </summary>
        internal bool RunPauseWithProgress(DBKey dbKey, List<long> keywordIds, List<long> groupIds, ShenmaEnum.PauseStatus pauseStatus)
        {
            string modifyType = string.Empty;
            List<long> keywords = new List<long>();
            try
            {
                #region 状态赋值
                keywordPause = pauseStatus;
                ModifyTips = keywordPause.GetAttachBinderData();

                // A null or empty keywordIds selects whole-plan mode, in which groupIds supplies
                // the ids. groupIds must then be non-null, because its Count is read below for the
                // progress total.
                if (keywordIds == null || keywordIds.Count ==0)
                {
                    // modifyTask compares Params[3] with this exact string to choose its branch.
                    // If the text changes here but not there, whole-plan runs go down the
                    // specified-keyword branch.
                    modifyType = "推广计划下所有关键词";
                    keywords = groupIds;
                }
                else {
                    modifyType = "指定关键词";
                    keywords = keywordIds;
                }

                #endregion
                #region 初始化下载进度条
                // modifyTask is bound as the work callback. A null task means creation failed, so
                // the method shows a dialog and returns false without any progress window.
                taskList = CmdManager.CreateTaskCommand(MyTools.NewGuid(), "机器人关键词"+ ModifyTips + modifyType, "正在获取" + modifyType + ModifyTips + "数据", modifyTask, true, false);
                if (taskList == null)
                {
                    MessageDialog.Show("任务添加失败", "提示", MessageBoxButton.OK);
                    return false;
                }
                EditorProgressBar frmProgressBar = new EditorProgressBar(taskList, 500, null);
                // Seeds the bar at zero of the id count, e.g. 0 of 250, before any chunk reports.
                taskList.Report(0, keywords.Count, "正在获取" + modifyType + ModifyTips + "数据");
                // Arguments are packed by position and unpacked by index in modifyTask as DBKey,
                // id list, pause status and mode text, so both orders must match.
                taskList.Excute(dbKey, keywords, keywordPause, modifyType);
                // ShowDialog blocks until the progress window closes, and true is returned then
                // whether or not the task succeeded. False only reflects a setup failure or an
                // exception caught here.
                frmProgressBar.ShowDialog();
                #endregion
                return true;
            }
            catch (Exception ex)
            {
                // Dispatcher.Invoke runs the message box on the application's UI thread.
                Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    MessageBox.Show("获取" + modifyType + ModifyTips + "失败", "提示", MessageBoxButton.OK);
                }));
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }
        /// <summary>
        /// Work callback for RunPauseWithProgress. The finally block reports completion from
        /// result, which stays false on cancel or when a chunk method throws.
        /// </summary>
        private void modifyTask(TaskCommand command, params object[] Params)
        {
            bool result = false;
            string type = string.Empty;
            try
            {
                if (command.IsCancel)
                {
                    command.Complate(null, null, "任务取消");
                    return;
                }
                // The indices follow the argument order of the Excute call in
                // RunPauseWithProgress.
                DBKey dbKey = Params[0] as DBKey;
				List<long> keywordIds = Params[1] as List<long>;
                ShenmaEnum.PauseStatus keywordPaue = (ShenmaEnum.PauseStatus)Params[2];
                type = Params[3] as string;
                // Whole-plan mode passes the plan's ids to DoModifyGroupOnlineTaskList. Any other
                // mode text goes to DoModifyKeywordOnlieTaskList.
                if (type.Equals("推广计划下所有关键词")) result = DoModifyGroupOnlineTaskList(dbKey, keywordIds, keywordPaue);
                else result = DoModifyKeywordOnlieTaskList(dbKey, keywordIds, keywordPaue);
            }
            catch (BidException bidEx)
            {
                // BidException is caught first so that its own message reaches the user. Other
                // exceptions get a generic message built from the mode text and ModifyTips.
                command.Complate(false, null, "任务失败");
                if(type.Equals("推广计划下所有关键词")) BidShenmaClientLog.BidKeyword.Print.Error("修改推广计划下所有关键词数据异常", bidEx);
                else BidShenmaClientLog.BidKeyword.Print.Error("修改关键词数据异常", bidEx);
                Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    MessageDialog.Show(bidEx.Message, "提示", MessageBoxButton.OK);
                }));				
			}
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("修改机器人关键词数据异常", ex);
                command.Complate(false,null, "任务失败");
                Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    MessageDialog.Show("获取" + type + ModifyTips + "失败", "提示", MessageBoxButton.OK);
                }));
            }
            finally
            {
                // result is true only when the chosen loop returned, which happens whenever no
                // chunk threw.
                if (result) command.Complate(true,null, "任务完成");
                else command.Complate(false, null,"任务失败");
            }
        }
        /// <summary>
        /// Pauses or resumes given keywords through the keyword edit endpoint. The task and
        /// progress setup matches RunPauseWithProgress, but batchModifyPramating is the callback
        /// and the task gets three arguments.
        /// </summary>
        internal bool RunKeywordPauseWithProgress(DBKey dbKey, List<long> keywordIds, ShenmaEnum.PauseStatus pauseStatus)
        {
            try
            {
                #region 状态赋值
                keywordPause = pauseStatus;
                ModifyTips = keywordPause.GetAttachBinderData();
                #endregion
                #region 初始化下载进度条
                taskList = CmdManager.CreateTaskCommand(MyTools.NewGuid(), "机器人关键词" + ModifyTips, "正在获取关键词"+ ModifyTips + "数据", batchModifyPramating, true, false);
                if (taskList == null)
                {
                    MessageDialog.Show("任务添加失败", "提示", MessageBoxButton.OK);
                    return false;
                }
                EditorProgressBar frmProgressBar = new EditorProgressBar(taskList, 500, null);
                taskList.Report(0, keywordIds.Count, "正在获取关键词" + ModifyTips + "数据");
                // Unpacked by index in batchModifyPramating as DBKey, id list and pause status.
                taskList.Excute(dbKey, keywordIds, keywordPause);
                frmProgressBar.ShowDialog();
                #endregion
                return true;
            }
            catch (Exception ex)
            {
                Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    MessageDialog.Show("指定机器人关键词" + ModifyTips + "失败", "提示", MessageBoxButton.OK);
                }));
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }
        private void batchModifyPramating(TaskCommand command, params object[] Params)
        {
            bool result = false;
            try
            {
                if (command.IsCancel)
                {
                    command.Complate(null, null, "任务取消");
                    return;
                }
                DBKey dbKey = Params[0] as DBKey;
                List<long> keywordIds = Params[1] as List<long>;
                ShenmaEnum.PauseStatus keywordPause = (ShenmaEnum.PauseStatus)Params[2];
                result = Keyword_Pramating(dbKey, keywordIds, keywordPause);
                // Reached only when every chunk ran without throwing. It refreshes bound data for
                // the caller's DBKey, while the chunk writes went to the account database keyed by
                // the parsed id.
                Pro.BidShenma.Bll.BidData.BBidKeyword.BindingDataUpdate(dbKey);
            }
            catch (BidException bidEx)
            {
                command.Complate(false, null, "任务失败");
                BidShenmaClientLog.BidKeyword.Print.Error("修改机器人关键词参数异常", bidEx);
                Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    MessageDialog.Show(bidEx.Message, "提示", MessageBoxButton.OK);
                }));
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("修改机器人关键词参数异常", ex);
                command.Complate(false, null, "任务失败");
                Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    MessageDialog.Show("指定机器人关键词" + ModifyTips + "失败", "提示", MessageBoxButton.OK);
                }));
            }
            finally
            {
                if (result) command.Complate(true,null, "任务完成");
                else
                {
                    command.Complate(false,null, "任务失败");
                }
            }
        }
        #region 修改关键词

        /// <summary>
        /// 修改推广组暂停状态
        /// </summary>
        bool DoModifyGroupOnlineTaskList(DBKey dbKey, List<long> groupIds, ShenmaEnum.PauseStatus pauseStatus)
        {
            // A null or empty id list counts as done, with no progress reports.
            if (groupIds == null || groupIds.Count == 0) return true;
            int dataIndex = 0;
            int dataCount = groupIds.Count;
            #region 切片
            // Chunk size is the platform's update limit for the plan material type, which fits the
            // Plan endpoint that UpdateGroupTaskSplit calls.
            int quantityLimit = OperManager.GetQuantityLimit(EPlatform.shuichuan, EMaterialType.plan, EOperationType.update);
            // Chunks are sent in order. With chunks of 100, 100 and 50 ids, for example, the bar
            // moves to 100, 200 and 250 of 250.
            List<List<long>> splitList = ListSplitHelper<long>.SplitByCount(groupIds, quantityLimit);

            #endregion
            foreach (var item in splitList)
            {

                // dbKey.Key is parsed as the account id. The ids go to the Huichuan Plan pause
                // endpoint, and the returned plans are stored locally as groups.
                bool isSuccess = UpdateGroupTaskSplit(dbKey.Key.ToLong(), new HcPauseEdit 
                {
                    Ids = item.ToArray(),
                    Pause = pauseStatus == ShenmaEnum.PauseStatus.Yes

                });
                // A 200 ms pause follows only a successful local write. A false write is not
                // treated as a failure, and the loop goes on.
                if (isSuccess)
                {
                    System.Threading.Thread.Sleep(200);
                }
                dataIndex += item.Count;
                taskList.Report(dataIndex, dataCount, "机器人关键词" + ModifyTips + "数据");
            }
            // Always true once the loop ends, because failures surface only as exceptions from the
            // chunk method.
            return true;

        }

        /// <summary>
        /// 修改指定计划暂停状态
        /// </summary>
        bool DoModifyKeywordOnlieTaskList(DBKey dbKey, List<long> keywordIds, ShenmaEnum.PauseStatus keywordPause)
        {
            if (keywordIds == null || keywordIds.Count == 0) return true;
            int dataIndex = 0;
            int DataCount = keywordIds.Count;
            // This path uses the group material limit and UpdateGroupsTaskSplit, which edits the
            // ids through the Huichuan Group pause endpoint and stores them locally as plans.
            int quantityLimit = OperManager.GetQuantityLimit(EPlatform.shuichuan, EMaterialType.group, EOperationType.update);
            List<List<long>> splitList = ListSplitHelper<long>.SplitByCount(keywordIds, quantityLimit);
            foreach (var item in splitList)
            {
                // Same sleep rule as the whole-plan loop: 200 ms, but only after a successful
                // write.
                if (UpdateGroupsTaskSplit(dbKey.Key.ToLong(), new HcPauseEdit
                {
                    Ids = item.ToArray(),
                    Pause = keywordPause == ShenmaEnum.PauseStatus.Yes
                })) System.Threading.Thread.Sleep(200);
                dataIndex += item.Count;
                taskList.Report(dataIndex, DataCount, "机器人关键词" + ModifyTips + "数据");
            }
            return true;
        }
        /// <summary>
        /// 修改关键词暂停状态（机器人）
        /// </summary>
        bool Keyword_Pramating(DBKey dbKey, List<long> keywordIds, ShenmaEnum.PauseStatus pauseStatus)
        {
            if (keywordIds == null || keywordIds.Count == 0) return true;
            int dataIndex = 0;
            int DataCount = keywordIds.Count;
            // Keyword chunks also use the update limit of the plan material type.
            int quantityLimit = OperManager.GetQuantityLimit(EPlatform.shuichuan, EMaterialType.plan, EOperationType.update);
            // Each id becomes a KeywordEdit carrying only the id and the pause flag. Yes maps to
            // true, and any other status to false.
            List<List<KeywordEdit>> splitList = ListSplitHelper<KeywordEdit>.SplitByCount(keywordIds.Select(keywordId => new KeywordEdit
            {
                KeywordId = keywordId,
                Pause = pauseStatus == ShenmaEnum.PauseStatus.Yes
            }).ToList(), quantityLimit);
            foreach (var item in splitList)
            {
                // A false write skips the sleep, but the chunk still counts as done for progress.
                if (UpdateKeywordTaskList(dbKey.Key.ToLong(), item)) System.Threading.Thread.Sleep(200);
                dataIndex += item.Count;
                taskList.Report(dataIndex, DataCount, "机器人关键词" + ModifyTips + "数据");
            }
            return true;
        }
        #endregion
        #region 切片任务
        /// <summary>
        /// 切片：更新计划暂停状态
        /// </summary>
        bool UpdateGroupsTaskSplit(long accountId, HcPauseEdit updatePauseEdit)
        {
            // A non-positive id, such as a DBKey.Key that parses to 0, throws. That aborts the
            // remaining chunks through the callback's catch.
            if (accountId <= 0) throw new Exception("修改推广组暂停失败,账户ID异常:" + accountId);
            if (updatePauseEdit == null) return true;
            // The lambda returns a flag together with the result. The flag is false only when the
            // first failure code is -3; success or any other failure leaves it true.
            // ExecuteAutoRetry is allowed at most 3 attempts.
            ReturnArray<GroupInfo> resultGroupInfoApi = OperManager.ExecuteAutoRetry(() =>
            {
                ReturnArray<GroupInfo> resultGroupInfo = Jw.SDK.Feed.Huichuan.Group.EditPaused(accountId, updatePauseEdit);
                bool result = true;
                if (resultGroupInfo.Status != Jw.SDK.EStatus.Success)
                {
                    if(resultGroupInfo.Fails.FirstOrDefault() is Fail _fail)
                    {
                        if (_fail.Code == -3) result = false;
                    }                   
                }
                else 
                {
                    // After a successful edit the groups are read back, so the local copy holds
                    // the server's state. A failed read replaces the edit result, and its status
                    // decides the outcome below.
                    resultGroupInfo = Jw.SDK.Feed.Huichuan.Group.List(accountId, updatePauseEdit.Ids.ToArray());
                    if (resultGroupInfo.Status != Jw.SDK.EStatus.Success)
                    {
                        if (resultGroupInfo.Fails.FirstOrDefault() is Fail _fail)
                        {
                            if (_fail.Code == -3) result = false;
                        }
                    }   
                }
                return (result,resultGroupInfo);
            }, tryMaxCount: 3);
            // Throws when the final result after retries is not a success or has no data, so the
            // run stops at this chunk.
            if (resultGroupInfoApi.Status != Jw.SDK.EStatus.Success || resultGroupInfoApi.Datas == null) throw new Exception("更新计划暂停=失败" + ModifyTips + "");
            List<MPlan> plans = new List<MPlan>();
            foreach (GroupInfo item in resultGroupInfoApi.Datas)
            {
                MPlan plan = new MPlan();
                // The Huichuan group id becomes the local plan id, and a null id becomes 0.
                plan.SetPlanId(item.GroupId.GetValueOrDefault());
                // Pause is stored as 1 when paused and 0 otherwise, with null counting as not
                // paused.
                plan.Pause = item.Pause.GetValueOrDefault() ? 1 : 0;
                plan.IsPause = true;
                plans.Add(plan);
            }
            // The local write targets the account's database (the page's 日志账号 key) derived from
            // the id used for the API call, not the caller's DBKey.
            return Pro.BidShenma.Bll.BidData.BPlanBase.Update(new DBKey() { Type = DBType.日志账号, Key = accountId.ToString() }, plans);

        }

        /// <summary>
        /// 切片：更新推广组暂停状态
        /// </summary>
        bool UpdateGroupTaskSplit(long accountId, HcPauseEdit updateGroupPause)
        {
            if (accountId <= 0) throw new Exception("修改机器人推广组暂停失败,账户ID异常:" + accountId);
            // Null or empty Ids count as done, and no API call is made.
            if (updateGroupPause == null || updateGroupPause.Ids == null || updateGroupPause.Ids.Length == 0) return true;
            // Same retry pattern as UpdateGroupsTaskSplit: the flag turns false only on a first
            // failure code of -3, with up to 3 attempts.
            ReturnArray<PlanInfo> resultGroupInfoApi = OperManager.ExecuteAutoRetry(() =>
            {
                ReturnArray<PlanInfo> resultGroupInfo = Jw.SDK.Feed.Huichuan.Plan.EditPaused(accountId, updateGroupPause);
                bool result = true;
                if (resultGroupInfo.Status != Jw.SDK.EStatus.Success)
                {
                    if (resultGroupInfo.Fails.FirstOrDefault() is Fail _fail)
                    {
                        if (_fail.Code == -3) result = false;
                    }
                }
                else
                {
                    // Items are re-read by their own (plan) id, the ids that were edited.
                    resultGroupInfo = Jw.SDK.Feed.Huichuan.Plan.List(accountId, updateGroupPause.Ids.ToArray(), Jw.SDK.Feed.Huichuan.EIdType.planId);
                    if (resultGroupInfo.Status != Jw.SDK.EStatus.Success)
                    {
                        if (resultGroupInfo.Fails.FirstOrDefault() is Fail _fail)
                        {
                            if (_fail.Code == -3) result = false;
                        }
                    }
                }
                return (result, resultGroupInfo);
            }, tryMaxCount: 3);
            // A result that is not a success after retries, or has no data, throws and ends the
            // run.
            if (resultGroupInfoApi.Status != Jw.SDK.EStatus.Success || resultGroupInfoApi.Datas == null) throw new Exception("更新推广组暂停=失败" + ModifyTips + "");
            List<MGroup> groups = new List<MGroup>();
            foreach (PlanInfo item in resultGroupInfoApi.Datas)
            {
                MGroup group = new MGroup();
                // The Huichuan plan id becomes the local group id.
                group.SetGroupID(item.PlanId.GetValueOrDefault());
                group.Pause = item.Paused.GetValueOrDefault() ? 1 : 0;
                // Online status is the server State plus 10. A State of 2, for example, is stored
                // as 12, and a missing State as 10.
                group.OnlineStatus = ((int?)item.State).GetValueOrDefault() + 10;
                group.IsPause = true;
                group.IsOnlineStatus = true;
                groups.Add(group);
            }
            return Pro.BidShenma.Bll.BidData.BGroupBase.Update(new DBKey() { Type = DBType.日志账号, Key = accountId.ToString() }, groups);
        }
        /// <summary>
        /// 切片：更新关键词暂停状态（机器人）
        /// </summary>
        bool UpdateKeywordTaskList(long accountId, List<KeywordEdit> updateKeywords)
        {
            if (accountId <= 0) throw new Exception("修改关键词暂停失败,账户ID异常:" + accountId);
            // A null or empty chunk counts as done.
            if (updateKeywords == null || updateKeywords.Count <= 0) return true;
            ReturnArray<KeywordInfo> resultKeywordsApi = OperManager.ExecuteAutoRetry(() =>
            {
                // The whole chunk of KeywordEdit items goes in one call. On success the keywords
                // are re-read by keyword id, so the stored values come from the server.
                ReturnArray<KeywordInfo> resultKeywords = Jw.SDK.Feed.Huichuan.Keyword.Edit(accountId, updateKeywords.ToArray());
                bool result = true;
                if (resultKeywords.Status != Jw.SDK.EStatus.Success)
                {
                    if (resultKeywords.Fails.FirstOrDefault() is Fail _fail)
                    {
                        if (_fail.Code == -3) result = false;
                    }
                }
                else
                {
                    resultKeywords = Jw.SDK.Feed.Huichuan.Keyword.List(accountId, updateKeywords.Select(x => x.KeywordId.GetValueOrDefault()).ToArray(),Jw.SDK.Feed.Huichuan.EIdType.keywordId);
                    if (resultKeywords.Status != Jw.SDK.EStatus.Success)
                    {
                        if (resultKeywords.Fails.FirstOrDefault() is Fail _fail)
                        {
                            if (_fail.Code == -3) result = false;
                        }
                    }
                }
                return (result, resultKeywords);
            }, tryMaxCount: 3);
            // Throws when the final result is not a success or has no data.
            if (resultKeywordsApi.Status != Jw.SDK.EStatus.Success || resultKeywordsApi.Datas == null) throw new Exception("更新关键词暂停状态失败" + ModifyTips + "");
            List<MBidKeyword> bidKeywordS = new List<MBidKeyword>();
            foreach (KeywordInfo item in resultKeywordsApi.Datas)
            {
                // Only the Pending, Rejected and Limited server statuses are mapped; any other
                // status is stored as Unknown.
                ShenmaEnum.OnlineStatus onlineStatus = ShenmaEnum.OnlineStatus.Unknown;
                if (item.Status == (int)Jw.SDK.Feed.Huichuan.EKeywordStatus.Pending) onlineStatus = ShenmaEnum.OnlineStatus.KeywordPending;
				else if(item.Status == (int)Jw.SDK.Feed.Huichuan.EKeywordStatus.Rejected) onlineStatus = ShenmaEnum.OnlineStatus.KeywordRejected;
				else if(item.Status == (int)Jw.SDK.Feed.Huichuan.EKeywordStatus.Limited) onlineStatus = ShenmaEnum.OnlineStatus.KeywordLimited;
                MBidKeyword bidKeyword = new MBidKeyword();
                bidKeyword.SetKeywordID(item.KeywordId.GetValueOrDefault());
                bidKeyword.IsPause = true;
                bidKeyword.IsOnlineStatus = true;
                // A null Pause from the server is stored as No.
                bidKeyword.Pause = item.Pause.GetValueOrDefault() ? ShenmaEnum.PauseStatus.Yes : ShenmaEnum.PauseStatus.No;
                bidKeyword.OnlineStatus = onlineStatus;
                bidKeywordS.Add(bidKeyword);
            }
            // Written to the account's 日志账号 database, the same target the plan and group chunks
            // write to.
            return Pro.BidShenma.Bll.BidData.BBidKeywordBase.Update(new DBKey() { Type = DBType.日志账号, Key = accountId.ToString() }, bidKeywordS);

        }



        #endregion
    }

}
