/*
 * Changes the pause status of plans, groups or keywords of one account through the service API,
 * then copies the result into the local store. A Begin method stores the requested status and its
 * display text in fields, creates a task command bound to a worker callback, opens a progress
 * window and passes the ids to the command. The callback unpacks those ids from its parameter
 * array and calls the matching Update*Pause method. That method batches the ids, reports progress
 * through the shared static command, and calls an Update*Status method, which sends the requests
 * with a few retries, builds local model objects from the answers and writes them through the Base
 * Update classes. Errors at any stage reach the callback, which logs them, marks the command
 * failed and shows a message through the application dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Pro.Bidding.Common;
using Pro.Bidding.ExceptionEx;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Client.Controls.ProgressBar;
using Pro.BidQH360.Client.ExControls.Windows;
using Pro.BidQH360.Common;
using Pro.BidQH360.Enum;
using Pro.BidQH360.Model.BidData;
using Pro.BidSqlite;
using Pro.Common;
using Pro.QH360API.Common;
using Pro.QH360API.Model.Request.CampaignRequest;
using Pro.QH360API.Model.Request.GroupRequest;
using Pro.QH360API.Model.Request.KeywordRequest;
using Pro.QH360API.Model.Response.CampaignResponse;
using Pro.QH360API.Model.Response.GroupResponse;
using Pro.QH360API.Model.Response.KeywordResponse;
using Pro.QH360API.Services;

namespace BidPauseSync
{
    /// <summary>
    /// Per-run state lives in instance fields. The command field is static, so it is shared by
    /// every instance.
    /// </summary>
    internal class BidPauseUpdater
    {
        /// <summary>
        /// Each Begin method sets this, and the Update*Pause loops read it to report progress.
        /// Because it is static, a later Begin call on any instance replaces the command that
        /// running loops report to.
        /// </summary>
        private static TaskCommand taskCommand;

        /// <summary>
        /// Status requested by the latest Begin call and passed to the task as a parameter. It
        /// stays Active until a Begin method overwrites it.
        /// </summary>
        private QH360Enum.PauseStatus Pause = QH360Enum.PauseStatus.Active;

        /// <summary>
        /// Display text attached to Pause. Each Begin method recomputes it, and the workers splice
        /// it into progress and error messages.
        /// </summary>
        private string pauseText = string.Empty;

        /// <summary>
        /// Starts a plan update when planIds has entries, and otherwise a group update on groupIds;
        /// if both lists are given, the plan ids win. Returns false if no command can be created or
        /// setup throws. Returns true once the progress window returns, whatever the worker's
        /// outcome.
        /// </summary>
        internal bool BeginPauseUpdate(DBKey dbKey, List<long> planIds, List<long> groupIds, QH360Enum.PauseStatus status)
        {
            // Declared outside the try so that the catch block can still put it into the error
            // message.
            string modifyType = string.Empty;

            List<long> ids = new List<long>();
            try
            {
                Pause = status;
                pauseText = EnumExtensions.GetAttachBinderData(Pause);
                // Null or empty planIds selects the group path. The string chosen here is the
                // marker that OnPlanOrGroupPauseTask compares against to route the work, so both
                // lookups must stay equal.
                if (planIds == null || planIds.Count == 0)
                {
                    modifyType = MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(51682);
                    ids = groupIds;
                }
                else
                {
                    modifyType = MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(51688);
                    ids = planIds;
                }

                // The command title joins a looked-up prefix, the pause text and the kind marker.
                // OnPlanOrGroupPauseTask is the callback the command runs.
                taskCommand = CmdManager.CreateTaskCommand(dbKey, MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(51696) + pauseText + modifyType, new TaskCommand.CommandFunEventHandler(OnPlanOrGroupPauseTask));
                // A null command means none could be created for this key: the user is told and
                // nothing runs.
                if (taskCommand == null)
                {
                    MessageDialog.Show(MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(46754), MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(3280), MessageBoxButton.OK);
                    return false;
                }
                EditorProgressBar progressBar = new EditorProgressBar(taskCommand, 500, false);
                // Sets progress to 0 of ids.Count, so three group ids show 0/3 before any work
                // starts. If both lists are null, ids is null and this line throws into the catch.
                taskCommand.Report(0, ids.Count, MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(51704) + modifyType + MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(51716) + pauseText + MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(51730));
                // The four arguments arrive in the callback as Params[0] to Params[3] in this
                // order, so the order here and the casts there must match.
                taskCommand.Excute(dbKey, ids, Pause, modifyType);
                // Returns only after the window closes. The true result means the work was
                // started, not that it succeeded.
                progressBar.ShowDialog();
                return true;
            }
            catch (Exception ex)
            {
                // The message goes through the application dispatcher; the exception is then
                // logged and false is returned.
                Application.Current.Dispatcher.Invoke(new Action(delegate
                {
                    MessageBox.Show(MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(58684) + modifyType + pauseText + MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(52386), MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(3280), MessageBoxButton.OK);
                }));
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Worker callback for plan and group updates. It returns early on cancellation and routes
        /// by the marker in Params[3]. Success is recorded only when the chosen Update*Pause
        /// returns true without throwing.
        /// </summary>
        private void OnPlanOrGroupPauseTask(TaskCommand command, params object[] Params)
        {
            // Declared before the try so the catch blocks can name the kind that failed. It stays
            // empty if the failure happens before Params[3] is read, and Equals on an empty string
            // still works.
            string type = string.Empty;

            bool success = false;
            try
            {
                // A cancelled command is completed with a null result before any ids are read. The
                // finally block still runs afterwards and, since success is false, completes it
                // again as failed.
                if (command.IsCancel)
                {
                    command.Complate(null, null, MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(31488));
                    return;
                }
                // Unpacks the arguments that Excute received in BeginPauseUpdate. A wrong order or
                // type there makes these casts yield null or throw.
                DBKey dbKey = Params[0] as DBKey;
                List<long> ids = Params[1] as List<long>;
                QH360Enum.PauseStatus status = (QH360Enum.PauseStatus)Params[2];
                type = Params[3] as string;
                // A value equal to the group marker set in BeginPauseUpdate means group ids. Any
                // other value, including the plan marker, takes the plan path.
                if (type.Equals(MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(51682)))
                {
                    success = UpdateGroupsPause(dbKey, ids, status);
                }
                else
                {
                    success = UpdatePlansPause(dbKey, ids, status);
                }
            }
            catch (BidException bidEx)
            {
                // The BidException's own message is shown to the user as is; the log text depends
                // on which path was running.
                command.Complate(false, null, MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(4138));
                if (type.Equals(MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(51682)))
                    BidQH360ClientLog.BidKeyword.Print.Error(MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(51740), bidEx);
                else
                    BidQH360ClientLog.BidKeyword.Print.Error(MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(51798), bidEx);
                Application.Current.Dispatcher.Invoke(new Action(delegate
                {
                    MessageDialog.Show(bidEx.Message, MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(3280), MessageBoxButton.OK);
                }));
            }
            catch (Exception ex)
            {
                // Other exceptions are logged and replaced by a general message built from the
                // kind and the pause text.
                BidQH360ClientLog.BidKeyword.Print.Error(MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(51862), ex);
                command.Complate(false, null, MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(4138));
                Application.Current.Dispatcher.Invoke(new Action(delegate
                {
                    MessageDialog.Show(MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(58684) + type + pauseText + MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(52386), MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(3280), MessageBoxButton.OK);
                }));
            }
            finally
            {
                // Runs on every exit, so the last completion reflects only the success flag.
                // Completions made earlier in the catch or cancel branches are followed by a
                // failed completion here.
                if (success)
                    command.Complate(true, null, MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(4016));
                else
                    command.Complate(false, null, MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(4138));
            }
        }

        /// <summary>
        /// Keyword version of BeginPauseUpdate with the same order of steps, but the command runs
        /// OnKeywordPauseTask and gets only three arguments. The worker empties keywordIds as it
        /// batches.
        /// </summary>
        internal bool BeginKeywordPauseUpdate(DBKey dbKey, List<long> keywordIds, QH360Enum.PauseStatus status)
        {
            try
            {
                Pause = status;
                pauseText = EnumExtensions.GetAttachBinderData(Pause);
                taskCommand = CmdManager.CreateTaskCommand(dbKey, MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(51696) + pauseText + MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(48592), new TaskCommand.CommandFunEventHandler(OnKeywordPauseTask));
                if (taskCommand == null)
                {
                    MessageDialog.Show(MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(46754), MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(3280), MessageBoxButton.OK);
                    return false;
                }
                EditorProgressBar progressBar = new EditorProgressBar(taskCommand, 500, false);
                // The initial report uses the full keyword count, read before the worker starts
                // removing ids.
                taskCommand.Report(0, keywordIds.Count, MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(51904) + pauseText + MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(51730));
                // These three arguments match Params[0] to Params[2] in OnKeywordPauseTask; no
                // kind marker is needed.
                taskCommand.Excute(dbKey, keywordIds, Pause);
                progressBar.ShowDialog();
                return true;
            }
            catch (Exception ex)
            {
                Application.Current.Dispatcher.Invoke(new Action(delegate
                {
                    MessageDialog.Show(MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(52372) + pauseText + MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(52386), MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(3280), MessageBoxButton.OK);
                }));
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Worker for keyword updates. After the remote and local update it calls BindingDataUpdate
        /// for the account, then completes the command the same way OnPlanOrGroupPauseTask does.
        /// </summary>
        private void OnKeywordPauseTask(TaskCommand command, params object[] Params)
        {
            bool success = false;
            try
            {
                if (command.IsCancel)
                {
                    command.Complate(null, null, MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(31488));
                    return;
                }
                DBKey dbKey = Params[0] as DBKey;
                List<long> keywordIds = Params[1] as List<long>;
                QH360Enum.PauseStatus status = (QH360Enum.PauseStatus)Params[2];
                success = UpdateKeywordsPause(dbKey, keywordIds, status);
                // Reached only if UpdateKeywordsPause did not throw, whatever it returned.
                BBidKeyword.BindingDataUpdate(dbKey);
            }
            catch (BidException bidEx)
            {
                command.Complate(false, null, MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(4138));
                BidQH360ClientLog.BidKeyword.Print.Error(MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(51932), bidEx);
                Application.Current.Dispatcher.Invoke(new Action(delegate
                {
                    MessageDialog.Show(bidEx.Message, MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(3280), MessageBoxButton.OK);
                }));
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(51992), ex);
                command.Complate(false, null, MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(4138));
                Application.Current.Dispatcher.Invoke(new Action(delegate
                {
                    MessageDialog.Show(MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(52372) + pauseText + MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(52386), MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(3280), MessageBoxButton.OK);
                }));
            }
            finally
            {
                // Same closing logic as the plan and group worker: the success flag alone decides
                // the last completion.
                if (success)
                {
                    command.Complate(true, null, MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(4016));
                }
                else
                {
                    command.Complate(false, null, MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(4138));
                }
            }
        }

        /// <summary>
        /// Builds one request per plan id carrying status.ToString(), sends them and reports
        /// progress. Null or empty input counts as success and makes no call.
        /// </summary>
        private bool UpdatePlansPause(DBKey dbKey, List<long> planIds, QH360Enum.PauseStatus status)
        {
            if (planIds == null || planIds.Count <= 0) return true;
            int done = 0;
            int total = planIds.Count;
            do
            {
                List<Pro.QH360API.Model.Request.CampaignRequest.UpdateType> requests = new List<Pro.QH360API.Model.Request.CampaignRequest.UpdateType>();
                // The inner loop covers all total ids in one pass, so done equals total after the
                // first round and the do-while ends. With 5 ids, one batch of 5 is sent and
                // progress reads 5/5.
                for (int i = 0; i < total; i++)
                {
                    var request = new Pro.QH360API.Model.Request.CampaignRequest.UpdateType();
                    request.id = planIds[i];
                    request.status = status.ToString();
                    requests.Add(request);
                }
                done += requests.Count;
                // The 200 ms pause follows only a batch whose local write returned true. An API
                // failure throws instead and skips the report.
                if (UpdatePlanStatus(dbKey.Key.ToLong(), requests)) System.Threading.Thread.Sleep(200);
                taskCommand.Report(done, total, MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(51696) + pauseText + MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(52032));
            } while (planIds.Count > done);
            return true;
        }

        /// <summary>
        /// Same shape as UpdatePlansPause, but with group requests and its own progress text; all
        /// ids go in one batch.
        /// </summary>
        private bool UpdateGroupsPause(DBKey dbKey, List<long> groupIds, QH360Enum.PauseStatus status)
        {
            if (groupIds == null || groupIds.Count <= 0) return true;
            int done = 0;
            int total = groupIds.Count;
            do
            {
                List<Pro.QH360API.Model.Request.GroupRequest.UpdateType> requests = new List<Pro.QH360API.Model.Request.GroupRequest.UpdateType>();
                for (int i = 0; i < total; i++)
                {
                    var request = new Pro.QH360API.Model.Request.GroupRequest.UpdateType();
                    request.id = groupIds[i];
                    request.status = status.ToString();
                    requests.Add(request);
                }
                done += requests.Count;
                if (UpdateGroupStatus(dbKey.Key.ToLong(), requests)) System.Threading.Thread.Sleep(200);
                taskCommand.Report(done, total, MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(51696) + pauseText + MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(52046));
            } while (groupIds.Count > done);
            return true;
        }

        /// <summary>
        /// Sends keyword status changes in batches of at most 450 ids. It consumes keywordIds from
        /// the front, so the caller's list is empty on return.
        /// </summary>
        private bool UpdateKeywordsPause(DBKey dbKey, List<long> keywordIds, QH360Enum.PauseStatus status)
        {
            if (keywordIds == null || keywordIds.Count <= 0) return true;
            int done = 0;
            int total = keywordIds.Count;
            do
            {
                List<UpdateStatusType> requests = new List<UpdateStatusType>();
                // Takes up to 450 ids per batch and stops early when the list runs out. For
                // example, 1000 ids become batches of 450, 450 and 100, reported as 450/1000,
                // 900/1000 and 1000/1000.
                for (int i = 0; i < 450; i++)
                {
                    if (!(keywordIds.Count > 0))
                    {
                        break;
                    }
                    var request = new UpdateStatusType();
                    request.id = keywordIds[0];
                    // Keywords get one of two fixed status strings, not the enum name used for
                    // plans and groups. Any status other than Pause gets the second string.
                    if (status == QH360Enum.PauseStatus.Pause)
                        request.status = MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(34108);
                    else
                        request.status = MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(4846);
                    requests.Add(request);
                    // Removing index 0 each time keeps keywordIds[0] as the next id. total was
                    // read beforehand, so progress still uses the original count.
                    keywordIds.RemoveAt(0);
                }
                done += requests.Count;
                if (UpdateKeywordStatus(dbKey.Key.ToLong(), requests)) System.Threading.Thread.Sleep(200);
                taskCommand.Report(done, total, MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(51696) + pauseText + MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(52058));
            } while (keywordIds.Count > 0);
            return true;
        }

        /// <summary>
        /// Sends each plan request on its own call, then writes the returned plan ids and their new
        /// pause state to the local store for this account. Returns the local write's result.
        /// </summary>
        private bool UpdatePlanStatus(long accountId, List<Pro.QH360API.Model.Request.CampaignRequest.UpdateType> requests)
        {
            // A non-positive account id throws before any call; the worker's catch turns this into
            // a failed command.
            if (!(accountId > 0)) throw new Exception(MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(52074) + accountId);
            if (requests == null || requests.Count <= 0) return true;
            List<MPlan> plans = new List<MPlan>();
            // Declared outside the loop, so after one request it keeps the last answer until the
            // next call overwrites it.
            Pro.QH360API.Model.Response.CampaignResponse.UpdateType response = null;
            // The auth header is built once and shared by every call in this batch.
            APIAuthHeader header = AppGlobal.GetAuthHeader(accountId);
            CampaignService service = new CampaignService(header);
            foreach (var request in requests)
            {
                APIResult result = new APIResult();
                int retry = 0;
                // Calls update until it succeeds with a response, for at most three tries while
                // results come back non-null.
                while (result == null || ((result.Status != ResultStatus.Success || response == null) && retry < 3))
                {
                    result = service.update(request, ref response);
                    retry++;
                }
                // After the retries, the exception carries the first failure's code and message
                // when the API gave any, and a general text otherwise. Either way, no plan from
                // this batch is written locally.
                if (result.Status != ResultStatus.Success || response == null)
                {
                    if (result.Failures != null && result.Failures.Count > 0)
                    {
                        throw new Exception(MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(48592) + pauseText + MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(52128) + result.Failures[0].code + MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(15514) + result.Failures[0].message);
                    }
                    throw new Exception(MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(48592) + pauseText + MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(52142));
                }
                // The local plan takes its id from response.id, not request.id.
                Pro.BidQH360.Model.BidData.MPlan plan = new Pro.BidQH360.Model.BidData.MPlan();
                plan.SetPlanId(response.id);
                // Pause is 1 when the request carried the Pause name and 0 otherwise. OnlineStatus
                // follows it: a paused plan gets 1 and an active one 0.
                plan.SetPause(request.status == QH360Enum.PauseStatus.Pause.ToString() ? 1 : 0);
                plan.IsPause = true;
                plan.OnlineStatus = plan.Pause == 0 ? 0 : 1;
                plans.Add(plan);
            }
            // Writes under a new QH360 key rebuilt from accountId, not under the DBKey the task
            // started with.
            return BPlanBase.Update(new DBKey() { Type = DBType.QH360, Key = accountId.ToString() }, plans);
        }

        /// <summary>
        /// Group version of UpdatePlanStatus: one update call per request with the same retries and
        /// exceptions, then a local group write.
        /// </summary>
        private bool UpdateGroupStatus(long accountId, List<Pro.QH360API.Model.Request.GroupRequest.UpdateType> requests)
        {
            if (!(accountId > 0)) throw new Exception(MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(52166) + accountId);
            if (requests == null || requests.Count <= 0) return true;
            List<MGroup> groups = new List<MGroup>();
            Pro.QH360API.Model.Response.GroupResponse.UpdateType response = null;
            APIAuthHeader header = AppGlobal.GetAuthHeader(accountId);
            GroupService service = new GroupService(header);
            foreach (var request in requests)
            {
                APIResult result = new APIResult();
                int retry = 0;
                while (result == null || ((result.Status != ResultStatus.Success || response == null) && retry < 3))
                {
                    result = service.update(request, ref response);
                    retry++;
                }
                if (result.Status != ResultStatus.Success || response == null)
                {
                    if (result.Failures != null && result.Failures.Count > 0)
                    {
                        throw new Exception(MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(48592) + pauseText + MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(52128) + result.Failures[0].code + MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(15514) + result.Failures[0].message);
                    }
                    throw new Exception(MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(48592) + pauseText + MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(52142));
                }
                Pro.BidQH360.Model.BidData.MGroup group = new Pro.BidQH360.Model.BidData.MGroup();
                group.SetGroupID(response.id);
                group.SetPause(request.status == QH360Enum.PauseStatus.Pause.ToString() ? 1 : 0);
                group.IsPause = true;
                group.OnlineStatus = group.Pause == 0 ? 0 : 1;
                groups.Add(group);
            }
            return BGroupBase.Update(new DBKey() { Type = DBType.QH360, Key = accountId.ToString() }, groups);
        }

        /// <summary>
        /// Sends the whole batch in one updateStatus call, then reads the keywords back by id. It
        /// stores the statuses the API reports, not the ones requested.
        /// </summary>
        private bool UpdateKeywordStatus(long accountId, List<UpdateStatusType> requests)
        {
            if (!(accountId > 0))
                throw new Exception(MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(52222) + accountId);
            if (requests == null || requests.Count <= 0) return true;
            Pro.QH360API.Model.Response.KeywordResponse.UpdateType response = null;
            APIResult result = new APIResult();
            APIAuthHeader header = AppGlobal.GetAuthHeader(accountId);
            KeywordService service = new KeywordService(header);
            int retry = 0;
            // Same retry rule as the plan and group calls, applied to the batch as a whole.
            while (result == null || ((result.Status != ResultStatus.Success || response == null) && retry < 3))
            {
                result = service.updateStatus(requests, ref response);
                retry++;
            }
            if (result.Status != ResultStatus.Success || response == null)
            {
                if (result.Failures != null && result.Failures.Count > 0)
                {
                    throw new Exception(MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(48592) + pauseText + MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(52128) + result.Failures[0].code + MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(15514) + result.Failures[0].message);
                }
                throw new Exception(MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(48592) + pauseText + MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(52142));
            }
            // The ids come from the requests, so the read-back covers exactly the ids just sent.
            List<long> keywordIds = new List<long>();
            foreach (var request in requests)
            {
                keywordIds.Add(request.id);
            }
            GetInfoByIdListType keywordInfo = null;
            // This read is tried once, with no retries.
            result = service.getInfoByIdList(keywordIds, ref keywordInfo);
            if (result.Status != ResultStatus.Success || response == null)
            {
                if (result.Failures != null && result.Failures.Count > 0)
                {
                    throw new Exception(MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(48592) + pauseText + MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(52128) + result.Failures[0].code + MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(15514) + result.Failures[0].message);
                }
                throw new Exception(MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(48592) + pauseText + MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(52142));
            }
            // Builds one local keyword per item the API returned; ids missing from keywordList are
            // not written.
            List<MBidKeyword> keywords = new List<MBidKeyword>();
            foreach (var item in keywordInfo.keywordList)
            {
                Pro.BidQH360.Model.BidData.MBidKeyword keyword = new Pro.BidQH360.Model.BidData.MBidKeyword();
                keyword.SetKeywordID(item.id);
                keyword.IsPause = true;
                keyword.IsOnlineStatus = true;
                // Pause is Active only for the string that also marks an active request. Every
                // other status, unknown ones included, counts as Pause.
                keyword.Pause = item.status == MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(4846) ? QH360Enum.PauseStatus.Active : QH360Enum.PauseStatus.Pause;
                // Desktop and mobile states are mapped by separate helpers because the two fields
                // are compared against different string sets.
                keyword.OnlineStatus = ToOnlineStatus(item.status);
                keyword.MobileOnlineStatus = ToMobileOnlineStatus(item.mobileStatus);
                keywords.Add(keyword);
            }
            // UpdateKeywordsPause uses this result only to decide whether to wait before the next
            // batch.
            return BBidKeywordBase.Update(new DBKey() { Type = DBType.QH360, Key = accountId.ToString() }, keywords);
        }

        /// <summary>
        /// Maps the API's keyword status string to an online status. The string sent for a paused
        /// request maps to CampaignPause here, and any unmatched or null string gives Max.
        /// </summary>
        private QH360Enum.OnlineStatus ToOnlineStatus(string status)
        {
            QH360Enum.OnlineStatus result;
            if (status == MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(34108))
                result = QH360Enum.OnlineStatus.CampaignPause;
            else if (status == MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(4846))
                result = QH360Enum.OnlineStatus.Valid;
            else if (status == MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(52274))
                result = QH360Enum.OnlineStatus.GroupLimit;
            else if (status == MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(52292))
                result = QH360Enum.OnlineStatus.UnderReview;
            else if (status == MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(52308))
                result = QH360Enum.OnlineStatus.KeywordPause;
            else
                result = QH360Enum.OnlineStatus.Max;
            return result;
        }

        /// <summary>
        /// Mobile version: two of the strings ToOnlineStatus compares are mapped here to
        /// mobile-specific values, and anything else gives Max.
        /// </summary>
        private QH360Enum.OnlineStatus ToMobileOnlineStatus(string status)
        {
            QH360Enum.OnlineStatus result;
            if (status == MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(52274))
                result = QH360Enum.OnlineStatus.MobileGroupLimit;
            else if (status == MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(52334))
                result = QH360Enum.OnlineStatus.NotSupportMobiChannel;
            else if (status == MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(52292))
                result = QH360Enum.OnlineStatus.MobileUnderReview;
            else if (status == MTkRI9yHP1fUndUcsP.MgROmNuAHUGoG31txG.ovwVDWfTon(52346))
                result = QH360Enum.OnlineStatus.LimitByMobileCampaign;
            else
                result = QH360Enum.OnlineStatus.Max;
            return result;
        }
    }
}
