/*
 * Pauses or resumes plans, groups or keywords in batches on the remote ad service and writes the
 * returned state into the local store while a progress dialog is shown. RunPauseTask and
 * RunPauseTaskForIds record the requested status and its display text in fields, create a task
 * command whose callback is ExecutePauseTask or ExecuteKeywordPauseTask, seed its progress, start
 * it with the key, ids and status, then show the dialog. The callback picks a Pause* helper, which
 * builds request batches and hands each one to an Update* method. That method calls the service
 * with retries, maps the response to local models and saves them. Progress flows through the
 * static taskCommand, so the helpers report to whichever command a Run method created last.
 */
using Pro.Bidding.SQLite;
using Pro.BidSogou.Client.Common;
using Pro.BidSogou.Bll.BidData;
using Pro.BidSogou.Common;
using Pro.BidSogou.Enum;
using Pro.BidSogou.Model.BidData;
using Pro.Bidding.Common;
using Pro.BidSogou.Client.Controls.ProgressBar;
using Pro.Bidding.ExceptionEx;
using Pro.BidSqlite;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using Jwsem.sogouapi;
using Jwsem.sogouapi.Api;
using Jwsem.sogouapi.Common;
using Jwsem.sogouapi.Model;
using Jwsem.sogouapi.MyEnum;
using Pro.Common;
using MessageBox = Pro.BidSogou.Client.ExControls.Windows.MessageDialog;

namespace BiddingSync
{
    class PauseStatusSync
    {
        /*
         	此文件用于推广计划,推广组以及关键词界面的批量操作
         */
        private static TaskCommand taskCommand;
        /// <summary>
        /// Holds the status from the latest Run call; that value is what the task command receives
        /// as its status argument.
        /// </summary>
        private SogouEnum.PauseStatus currentPause;
        /// <summary>
        /// Display text derived from currentPause and reused in progress messages, service error
        /// text and error dialogs, so a Run method must set it before any of those run.
        /// </summary>
        private string pauseText = string.Empty;

        /// <summary>
        /// Starts a plan or group pause task. It returns true after ShowDialog returns, or false if
        /// the command could not be created or any step threw. A non-empty activeAndPauseIds wins
        /// and onlineStatusIds is then ignored; for example, {1,2} and {7} send only 1 and 2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool RunPauseTask(DBKey key, List<long> activeAndPauseIds, List<long> onlineStatusIds, SogouEnum.PauseStatus pause)
        {
            string modifyType = string.Empty;
            var idsList = new List<long>();
            try
            {
                currentPause = pause;
                pauseText = currentPause.GetAttachBinderData();
                // modifyType is both display text and the routing key that ExecutePauseTask
                // compares against the same lookup entry, so the two lookups must stay identical.
                if (activeAndPauseIds == null || activeAndPauseIds.Count == 0)
                {
                    modifyType = StringLookup.StringTable.XYTDaPH3YJ(67944);
                    // If both lists are null or empty, idsList takes onlineStatusIds, which may be
                    // null; then idsList.Count throws and the catch returns false.
                    idsList = onlineStatusIds;
                }
                else
                {
                    modifyType = StringLookup.StringTable.XYTDaPH3YJ(67950);
                    idsList = activeAndPauseIds;
                }
                // The command goes into the static field because the Pause* helpers report
                // progress through that field, not through their Command argument.
                taskCommand = CmdManager.CreateTaskCommand(MyTools.NewGuid(), StringLookup.StringTable.XYTDaPH3YJ(67958) + pauseText + modifyType, StringLookup.StringTable.XYTDaPH3YJ(67966) + modifyType + StringLookup.StringTable.XYTDaPH3YJ(67978) + pauseText + StringLookup.StringTable.XYTDaPH3YJ(67992), ExecutePauseTask, true);
                // A null command means no task was created; the user sees a dialog and nothing is
                // sent.
                if (taskCommand == null)
                {
                    MessageBox.Show(StringLookup.StringTable.XYTDaPH3YJ(60900), StringLookup.StringTable.XYTDaPH3YJ(4188), MessageBoxButton.OK);
                    return false;
                }

                var bar = new EditorProgressBar(taskCommand, 500, null);

                // Seeds progress at 0 of the full id count before any batch is sent.
                taskCommand.Report(0, idsList.Count, StringLookup.StringTable.XYTDaPH3YJ(67966) + modifyType + StringLookup.StringTable.XYTDaPH3YJ(67978) + pauseText + StringLookup.StringTable.XYTDaPH3YJ(67992));
                // These four arguments reach ExecutePauseTask as Params[0] to Params[3] in this
                // order, so the order must match the unpacking there.
                taskCommand.Excute(key, idsList, currentPause, modifyType);

                bar.ShowDialog();

                return true;
            }
            catch (Exception ex)
            {
                // The dialog is raised through the application dispatcher, and the text combines
                // the type and status that were known when the failure happened.
                Application.Current.Dispatcher.Invoke(() => { System.Windows.MessageBox.Show(StringLookup.StringTable.XYTDaPH3YJ(76082) + modifyType + pauseText + StringLookup.StringTable.XYTDaPH3YJ(68414), StringLookup.StringTable.XYTDaPH3YJ(4188), MessageBoxButton.OK); });
                BidSogouClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Task callback for plans and groups. It checks cancellation first, unpacks the arguments,
        /// and routes to PauseGroups when the type equals the group entry set in RunPauseTask,
        /// otherwise to PausePlans. The finally block completes the command from suc, which is true
        /// only when the chosen helper returned true without throwing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExecutePauseTask(TaskCommand Command, params object[] Params)
        {
            var suc = false;
            string type = string.Empty;
            try
            {
                if (Command.IsCancel)
                {
                    Command.Complate(null, null, StringLookup.StringTable.XYTDaPH3YJ(39084));
                    return;
                }
                var dBKey = Params[0] as DBKey;
                var listItemAdditionalInfos = Params[1] as List<long>;
                var pauseStatus = (SogouEnum.PauseStatus)Params[2];
                // If an earlier step throws, type is still empty, so the catch blocks take their
                // else branch and show a message with no type text.
                type = Params[3] as string;
                if (type.Equals(StringLookup.StringTable.XYTDaPH3YJ(67944)))
                    suc = PauseGroups(dBKey, listItemAdditionalInfos, pauseStatus);
                else
                    suc = PausePlans(dBKey, listItemAdditionalInfos, pauseStatus);
            }
            catch (BidException e)
            {
                Command.Complate(false, null, StringLookup.StringTable.XYTDaPH3YJ(13638));
                if (type.Equals(StringLookup.StringTable.XYTDaPH3YJ(67944)))
                    BidSogouClientLog.BidKeyword.Print.Error(StringLookup.StringTable.XYTDaPH3YJ(68002), e);
                else
                    BidSogouClientLog.BidKeyword.Print.Error(StringLookup.StringTable.XYTDaPH3YJ(68060), e);
                // A BidException shows its own message to the user; other exceptions get the
                // generic failure text below.
                Application.Current.Dispatcher.Invoke(() => { MessageBox.Show(e.Message, StringLookup.StringTable.XYTDaPH3YJ(4188), MessageBoxButton.OK); });
            }
            catch (Exception e)
            {
                BidSogouClientLog.BidKeyword.Print.Error(StringLookup.StringTable.XYTDaPH3YJ(68124), e);
                Command.Complate(false, null, StringLookup.StringTable.XYTDaPH3YJ(13638));
                Application.Current.Dispatcher.Invoke(() => { MessageBox.Show(StringLookup.StringTable.XYTDaPH3YJ(76082) + type + pauseText + StringLookup.StringTable.XYTDaPH3YJ(68414), StringLookup.StringTable.XYTDaPH3YJ(4188), MessageBoxButton.OK); });
            }
            finally
            {
                // suc is still false after a cancel or any exception, so those paths also reach
                // the false completion here.
                if (suc)
                    Command.Complate(true, null, StringLookup.StringTable.XYTDaPH3YJ(13504));
                else
                    Command.Complate(false, null, StringLookup.StringTable.XYTDaPH3YJ(13638));
            }
        }

        /// <summary>
        /// Keyword counterpart of RunPauseTask with the same steps, a single id list, three task
        /// arguments and ExecuteKeywordPauseTask as the callback. ids must not be null because its
        /// Count is read before the task starts, and PauseKeywords removes entries from this same
        /// list as it sends them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool RunPauseTaskForIds(DBKey key, List<long> ids, SogouEnum.PauseStatus pause)
        {
            try
            {
                currentPause = pause;
                pauseText = currentPause.GetAttachBinderData();
                taskCommand = CmdManager.CreateTaskCommand(MyTools.NewGuid(), StringLookup.StringTable.XYTDaPH3YJ(67958) + pauseText + StringLookup.StringTable.XYTDaPH3YJ(8890), StringLookup.StringTable.XYTDaPH3YJ(68166) + pauseText + StringLookup.StringTable.XYTDaPH3YJ(67992), ExecuteKeywordPauseTask, true);
                if (taskCommand == null)
                {
                    MessageBox.Show(StringLookup.StringTable.XYTDaPH3YJ(60900), StringLookup.StringTable.XYTDaPH3YJ(4188), MessageBoxButton.OK);
                    return false;
                }
                var bar = new EditorProgressBar(taskCommand, 500, null);

                taskCommand.Report(0, ids.Count, StringLookup.StringTable.XYTDaPH3YJ(68166) + pauseText + StringLookup.StringTable.XYTDaPH3YJ(67992));
                taskCommand.Excute(key, ids, currentPause);

                bar.ShowDialog();

                return true;
            }
            catch (Exception e)
            {
                // The failure dialog is ShowPauseError, run on the dispatcher, and it reads the
                // pauseText set above.
                Application.Current.Dispatcher.Invoke(() => ShowPauseError());
                BidSogouClientLog.BidKeyword.Print.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Task callback for keywords: after the cancel check, it unpacks the key, ids and status,
        /// sends them through PauseKeywords, and completes the command from suc in the finally
        /// block.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExecuteKeywordPauseTask(TaskCommand Command, params object[] Params)
        {
            bool suc = false;
            try
            {
                if (Command.IsCancel)
                {
                    Command.Complate(null, null, StringLookup.StringTable.XYTDaPH3YJ(39084));
                    return;
                }

                var dBKey = Params[0] as DBKey;
                var ids = Params[1] as List<long>;
                var pauseStatus = (SogouEnum.PauseStatus)Params[2];
                suc = PauseKeywords(dBKey, ids, pauseStatus);

                // Runs only when PauseKeywords returned without throwing, after every batch has
                // been saved locally.
                BBidKeyword.BindingDataUpdate(dBKey);
            }
            catch (BidException e)
            {
                Command.Complate(false, null, StringLookup.StringTable.XYTDaPH3YJ(13638));
                BidSogouClientLog.BidKeyword.Print.Error(StringLookup.StringTable.XYTDaPH3YJ(68194), e);
                Application.Current.Dispatcher.Invoke(() => { MessageBox.Show(e.Message, StringLookup.StringTable.XYTDaPH3YJ(4188), MessageBoxButton.OK); });
            }
            catch (Exception e)
            {
                BidSogouClientLog.BidKeyword.Print.Error(StringLookup.StringTable.XYTDaPH3YJ(68254), e);
                Command.Complate(false, null, StringLookup.StringTable.XYTDaPH3YJ(13638));
                Application.Current.Dispatcher.Invoke(() => ShowKeywordPauseError());
            }
            finally
            {
                if (suc)
                {
                    Command.Complate(true, null, StringLookup.StringTable.XYTDaPH3YJ(13504));
                }
                else
                {
                    Command.Complate(false, null, StringLookup.StringTable.XYTDaPH3YJ(13638));
                }
            }
        }

        /// <summary>
        /// Sends every plan id in one request, because the inner loop runs to count; i then equals
        /// count after the first pass and the do-while exits. For 5 ids with Pause, one request
        /// carrying five models with pause true goes out, then progress reports 5 of 5. Null or
        /// empty ids return true without a call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool PausePlans(DBKey key, List<long> ids, SogouEnum.PauseStatus pause)
        {
            if (ids == null || !(ids.Count > 0))
                return true;

            int i = 0, count = ids.Count;

            do
            {
                var list = new List<cpcPlanType>();
                for (int j = 0; j < count; j++)
                {
                    var model = new cpcPlanType();
                    model.cpcPlanId = ids[j];
                    // Only PauseStatus.Pause sets the flag; every other status sends pause false.
                    if (pause == SogouEnum.PauseStatus.Pause)
                        model.pause = true;
                    else
                        model.pause = false;
                    list.Add(model);
                }
                i += list.Count;

                // The 200 ms wait follows only a successful local save; a false result skips it,
                // and progress is reported either way.
                if (UpdateMPlan(key.Key.ToLong(), list, pause))
                    Thread.Sleep(200);

                taskCommand.Report(i, count, StringLookup.StringTable.XYTDaPH3YJ(67958) + pauseText + StringLookup.StringTable.XYTDaPH3YJ(68294));
            } while (ids.Count > i);

            return true;
        }

        /// <summary>
        /// Same single-request shape as PausePlans, but UpdateBGroup stores the pause value
        /// returned by the service rather than the requested status.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool PauseGroups(DBKey key, List<long> ids, SogouEnum.PauseStatus pause)
        {
            if (ids == null || !(ids.Count > 0))
                return true;

            int i = 0, count = ids.Count;

            do
            {
                var list = new List<cpcGrpType>();
                for (int j = 0; j < count; j++)
                {
                    if (!(ids.Count > 0))
                    {
                        break;
                    }

                    var model = new cpcGrpType();
                    model.cpcGrpId = ids[j];
                    if (pause == SogouEnum.PauseStatus.Pause)
                        model.pause = true;
                    else
                        model.pause = false;
                    list.Add(model);
                }
                i += list.Count;

                if (UpdateBGroup(key.Key.ToLong(), list))
                    Thread.Sleep(200);

                taskCommand.Report(i, count, StringLookup.StringTable.XYTDaPH3YJ(67958) + pauseText + StringLookup.StringTable.XYTDaPH3YJ(68308));

            } while (ids.Count > i);

            return true;
        }

        /// <summary>
        /// Sends keywords in batches of up to 450, each taken from the front of ids and removed,
        /// and the loop ends once ids is empty. For 1000 ids the batches hold 450, 450 and 100, and
        /// progress reads 450, 900 and then 1000 of 1000.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool PauseKeywords(DBKey key, List<long> ids, SogouEnum.PauseStatus pause)
        {
            if (ids == null || !(ids.Count > 0))
                return true;

            int i = 0, count = ids.Count;

            do
            {
                var list = new List<cpcType>();
                for (int j = 0; j < 450; j++)
                {
                    if (!(ids.Count > 0))
                    {
                        break;
                    }

                    var model = new cpcType();
                    // Index 0 is always the next unsent id because the one before it was removed
                    // right after being added.
                    model.cpcId = ids[0];
                    if (pause == SogouEnum.PauseStatus.Pause)
                        model.pause = true;
                    else
                        model.pause = false;
                    list.Add(model);
                    ids.RemoveAt(0);
                }
                i += list.Count;

                if (UpdateBBidKeyword(key.Key.ToLong(), list))
                    Thread.Sleep(200);

                // count was captured before any removal, so the total stays fixed while i climbs.
                taskCommand.Report(i, count, StringLookup.StringTable.XYTDaPH3YJ(67958) + pauseText + StringLookup.StringTable.XYTDaPH3YJ(68320));

            } while (ids.Count > 0);

            return true;
        }

        /// <summary>
        /// Sends one plan batch and mirrors the result locally. A userId at or below 0 throws, and
        /// an empty list returns true without a call. The request is sent once and retried up to
        /// three more times while the status is not Success, so at most four calls are made. A
        /// final failure or a missing body throws with the service description; otherwise the
        /// method returns BPlanBase.Update's result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool UpdateMPlan(long userId, List<cpcPlanType> list, SogouEnum.PauseStatus pause)
        {
            if (!(userId > 0))
                throw new Exception(StringLookup.StringTable.XYTDaPH3YJ(68336) + userId);
            if (list == null || !(list.Count > 0))
                return true;
            var header = AppGlobal.GetAuthHeader(userId, ETokenType.SessionToken);
            var cpcPlanService = new CpcPlanService(header);
            var request = new cpcPlanUpdateCpcPlanReq();
            request.cpcPlanTypes = list;
            var response = cpcPlanService.updateCpcPlan(request);
            var iCount = 0;
            while (response.status != ResultStatus.Success && iCount < 3)
            {
                response = cpcPlanService.updateCpcPlan(request);
                iCount++;
            }
            if (response.status != ResultStatus.Success || response.body == null)
                throw new Exception(StringLookup.StringTable.XYTDaPH3YJ(67950) + pauseText + StringLookup.StringTable.XYTDaPH3YJ(68388) + response.desc);

            var bplans = new List<MPlan>();
            foreach (var cpcPlan in response.body.cpcPlanTypes)
            {
                var plan = new MPlan();
                plan.SetPlanId(cpcPlan.cpcPlanId.Value);
                // Pause comes from the requested status, while OnlineStatus comes from the service
                // response.
                plan.Pause = pause == SogouEnum.PauseStatus.Pause ? 1 : 0;
                plan.OnlineStatus = cpcPlan.status.Value;
                bplans.Add(plan);
                plan.IsPause = true;
                plan.IsOnlineStatus = true;
            }
            // Local rows are keyed by the user id as a string under DBType.User, which is the same
            // id that authorised the request.
            var dbKey = new DBKey() { Type = DBType.User, Key = userId.ToString() };
            return BPlanBase.Update(dbKey, bplans);
        }

        /// <summary>
        /// Same id check, empty-list shortcut, retry limit and throw rules as UpdateMPlan. Here
        /// each group's Pause is read from the response's pause flag, so the stored value matches
        /// what the service returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool UpdateBGroup(long userId, List<cpcGrpType> list)
        {
            if (!(userId > 0))
                throw new Exception(StringLookup.StringTable.XYTDaPH3YJ(68336) + userId);
            if (list == null || !(list.Count > 0))
                return true;
            var header = AppGlobal.GetAuthHeader(userId, ETokenType.SessionToken);
            var cpcGrpService = new CpcGrpService(header);
            var request = new cpcGrpUpdateCpcGrpReq();
            request.cpcGrpTypes = list;
            var response = cpcGrpService.updateCpcGrp(request);
            var iCount = 0;
            while (response.status != ResultStatus.Success && iCount < 3)
            {
                response = cpcGrpService.updateCpcGrp(request);
                iCount++;
            }
            if (response.status != ResultStatus.Success || response.body == null)
            {
                throw new Exception(StringLookup.StringTable.XYTDaPH3YJ(67944) + pauseText + StringLookup.StringTable.XYTDaPH3YJ(68388) + response.desc);
            }
            var bgroups = new List<MGroup>();
            foreach (cpcGrpType cpcGrp in response.body.cpcGrpTypes)
            {
                var group = new MGroup();

                group.SetGroupID(cpcGrp.cpcGrpId);
                group.Pause = cpcGrp.pause.Value ? 1 : 0;
                // The stored online status is the service status plus 10; for example, 2 is stored
                // as 12.
                group.OnlineStatus = cpcGrp.status + 10;
                bgroups.Add(group);
                group.IsPause = true;
                group.IsOnlineStatus = true;
            }
            var dbKey = new DBKey() { Type = DBType.User, Key = userId.ToString() };
            return BGroupBase.Update(dbKey, bgroups);
        }

        /// <summary>
        /// Same id check, retry limit and throw rules as UpdateMPlan. The pause flag maps to Pause
        /// or Active and the status is cast to OnlineStatus. Unlike plans and groups, no IsPause or
        /// IsOnlineStatus flag is set before saving.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool UpdateBBidKeyword(long userId, List<cpcType> list)
        {
            if (!(userId > 0))
                throw new Exception(StringLookup.StringTable.XYTDaPH3YJ(68336) + userId);
            if (list == null || !(list.Count > 0))
                return true;
            var header = AppGlobal.GetAuthHeader(userId, ETokenType.SessionToken);
            var cpcService = new CpcService(header);
            var request = new cpcUpdateCpcReq();
            request.cpcTypes = list;
            var response = cpcService.updateCpc(request);
            var iCount = 0;
            while (response.status != ResultStatus.Success && iCount < 3)
            {
                response = cpcService.updateCpc(request);
                iCount++;
            }
            if (response.status != ResultStatus.Success || response.body == null)
            {
                throw new Exception(StringLookup.StringTable.XYTDaPH3YJ(8890) + pauseText + StringLookup.StringTable.XYTDaPH3YJ(68388) + response.desc);
            }
            var bbidKeywords = new List<MBidKeyword>();
            foreach (cpcType cpc in response.body.cpcTypes)
            {
                var keyword = new MBidKeyword();

                keyword.SetKeywordID(cpc.cpcId);
                // A false flag always maps to Active, never to any other status.
                keyword.Pause = cpc.pause.Value ? SogouEnum.PauseStatus.Pause : SogouEnum.PauseStatus.Active;
                keyword.OnlineStatus = (SogouEnum.OnlineStatus)cpc.status.Value;
                bbidKeywords.Add(keyword);
            }
            var dbKey = new DBKey() { Type = DBType.User, Key = userId.ToString() };
            return BBidKeywordBase.Update(dbKey, bbidKeywords);
        }

        /// <summary>
        /// Reads pauseText at call time, so the message names the status from the latest Run call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowPauseError()
        {
            MessageBox.Show(StringLookup.StringTable.XYTDaPH3YJ(68400) + pauseText + StringLookup.StringTable.XYTDaPH3YJ(68414), StringLookup.StringTable.XYTDaPH3YJ(4188), MessageBoxButton.OK);
        }

        /// <summary>
        /// Same text as ShowPauseError; it is used on the keyword callback's general-exception
        /// path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowKeywordPauseError()
        {
            MessageBox.Show(StringLookup.StringTable.XYTDaPH3YJ(68400) + pauseText + StringLookup.StringTable.XYTDaPH3YJ(68414), StringLookup.StringTable.XYTDaPH3YJ(4188), MessageBoxButton.OK);
        }
    }
}
