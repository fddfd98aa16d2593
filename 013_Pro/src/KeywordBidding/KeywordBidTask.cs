/*
 * Runs two kinds of bulk edits as background task commands, each with progress reports: budget
 * changes for an account or a set of plans, and bid-price changes for a list of keywords. Each
 * Start method creates a TaskCommand whose worker method is one of the Execute methods, reports
 * progress 0, passes its arguments as an object array, and may show a modal progress window. The
 * worker sends changes to the remote services in batches, pausing 200 ms after each batch whose
 * call returned true, and writes accepted values to the local bid database keyed by account ID.
 * The keyword operations read from a static cache of keyword rows, which the constructor clears
 * and the first operation fills from the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using App.Timing;
using Pro.Common;
using Pro.Bidding.Common;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.QH360API.Model.Request.KeywordRequest;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Bll.BidData;
using Pro.QH360API.Common;
using Pro.QH360API.Services;
using Pro.BidQH360.Common;
using Pro.Bidding.ExceptionEx;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Enum;
using Pro.BidQH360.Client.ExControls.Windows;
using Pro.BidQH360.Client.Controls.ProgressBar;
using Pro.QH360API.Model.Response.AccountResponse;
using Common = Pro.BidQH360.Client.Common;
namespace KeywordBidding { internal class KeywordBidTask { 
        /// <summary>
        /// Largest number of keyword price items sent in one KeywordService.update call;
        /// UpdateKeywordPrices cuts its list into slices of this size.
        /// </summary>
        private static int _batchSize = 500;
        /// <summary>
        /// Floor applied to every lowered price in CalcRatioPrice and CalcAmountPrice, whatever the
        /// caller's limit.
        /// </summary>
        private double _minPrice = 0.3;
        private DBKey _dbKey = null;
        private List<long> _keywordIds = new List<long>();
        /// <summary>
        /// Keyword rows indexed by KeywordID. The field is static, so all instances share it, and
        /// constructing any instance empties it for the others.
        /// </summary>
        private static Dictionary<long, MBidKeyword> _keywordCache = new Dictionary<long, MBidKeyword>();
        /// <summary>
        /// Static, so whichever Start method ran last owns it; the Update and Call helpers report
        /// progress through this field, not through the command passed to the worker.
        /// </summary>
        private static TaskCommand _taskCommand = null;
        #region 公开方法
        /// <summary>
        /// Returns false only when no task command could be created or an exception was thrown
        /// while starting; the budget change itself runs in ExecuteBudgetTask.
        /// </summary>
        internal bool StartBudgetTask(long accountId, List<long> planIds, double budget, string taskName = "")
        {
            TimedValue budgetInfo = new TimedValue();
            budgetInfo.Elapsed = budget;

            // Progress total is 1 for an account budget and the plan count for plan budgets; for
            // example, 3 plans report 0 of 3 first.
            int total = 1;
            try
            {
                // A null or empty plan list turns the task into an account-level budget change.
                if (planIds == null || planIds.Count == 0)
                {
                    budgetInfo.Source = BidScope.Account;
                }
                else
                {
                    budgetInfo.Source = BidScope.Plan;
                    total = planIds.Count;
                }
                // Worker parameters are positional: Params[0] is the plan list and Params[1] the
                // TimedValue carrying scope and budget, matching the array passed to Excute below.
                _taskCommand = CmdManager.CreateTaskCommand(_dbKey, taskName, new TaskCommand.CommandFunEventHandler(ExecuteBudgetTask));
                if (_taskCommand == null)
                {
                    // Dialogs are shown through Application.Current.Dispatcher.Invoke so they run
                    // on the WPF UI thread; Invoke blocks this thread until the dialog is closed.
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() => { MessageDialog.Show(Common.Global.HandleMsgInfo.Err_Task_Cmd_Messag,Common.Global.HandlePromptInfo.
                    Info_Prompt_MsgTitle_Prompt,MessageBoxButton.OK); }));
                    return false;
                }

                _taskCommand.Report(0, total, Common.Global.HandleMsgInfo.Msg_Task_Report0 + taskName + Common.
                Global.HandleMsgInfo.Msg_Task_Report0_1, null);
                _taskCommand.Excute(new object[] { planIds, budgetInfo });

                // The modal progress window appears only for more than one plan; for an account or
                // a single plan the method returns without one.
                if (planIds != null && planIds.Count > 1)
                {
                    EditorProgressBar progressBar = new EditorProgressBar(_taskCommand, 500, false);
                    progressBar.ShowDialog();
                }
                return true;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex); return false;
            }
        }
        /// <summary>
        /// Worker for StartBudgetTask. It chooses account or plan scope from the TimedValue Source
        /// and turns the result or any exception into a Complate call, a log entry and, on error, a
        /// dialog.
        /// </summary>
        private void ExecuteBudgetTask(TaskCommand command, params object[] Params)
        {
            bool succeeded = false;
            // Starts as a fresh object so the catch blocks can read Source even when the failure
            // happens before Params are unpacked.
            TimedValue mbudget = new TimedValue();
            try
            {
                // A command that was already cancelled completes with a null result and does no
                // work.
                if (command.IsCancel)
                {
                    command.Complate(null, null, Common.Global.HandleMsgInfo.Msg_Task_State_Cancel);
                    return;
                }
                List<long> planIds = Params[0] as List<long>;
                mbudget = Params[1] as TimedValue;
                // Elapsed carries the budget amount here, as set in StartBudgetTask.
                succeeded = mbudget.Source == BidScope.Account ? UpdateAccountBudget(_dbKey, mbudget.Elapsed) : UpdatePlanBudgets(_dbKey, planIds, mbudget.Elapsed);
            }
            catch (BidException bidEx1)
            {
                // A BidException carries a message meant for the user, so that message is shown as
                // is; the log text depends on whether the account or the plans were being updated.
                command.Complate(false, null, Common.Global.HandleMsgInfo.Msg_Task_State_Fail);
                if (mbudget.Source == BidScope.Account)
                    BidQH360ClientLog.BidKeyword.Print.Error(Common.Global.HandleMsgInfo.Msg_Task_State_UpdateBudgetFail, bidEx1);
                else
                    BidQH360ClientLog.BidKeyword.Print.Error(Common.Global.HandleMsgInfo.Msg_Task_State_UpdateBudgetPlanFail, bidEx1);

                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    MessageDialog.Show(bidEx1.Message, Common.Global.HandlePromptInfo.Info_Prompt_MsgTitle_Prompt, MessageBoxButton.OK);
                }));
            }
            catch (Exception ex)
            {
                command.Complate(false, null, Common.Global.HandleMsgInfo.Msg_Task_State_Fail);
                BidQH360ClientLog.BidKeyword.Print.Error(Common.Global.HandleMsgInfo.Msg_Task_State_UpdateBudgetAllFail, ex);
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    MessageDialog.Show(mbudget.Source.ToString() + Common.Global.HandlePromptInfo.Err_Operator_Prompt, Common.Global.HandlePromptInfo.Info_Prompt_MsgTitle_Prompt, MessageBoxButton.OK);
                }));
            }
            finally
            {
                // Runs after every path, including the catch blocks, so the final completion state
                // always follows the succeeded flag.
                if (succeeded)
                    command.Complate(true,null, Common.Global.HandleMsgInfo.Msg_Task_State_Complate);
               else 
                    command.Complate(false, null, Common.Global.HandleMsgInfo.Msg_Task_State_Fail);
            }
        }
        /// <summary>
        /// 更新账户预算
        /// </summary>
        bool UpdateAccountBudget(DBKey dbKey, double budget)
        {
            // A null key is treated as nothing to do and counts as success.
            if (dbKey == null)
                return true;
            int current = 0;
            int total = 1;
            // The account update is a single step, so progress goes straight to 1 of 1.
            current++;
            // The 200 ms pause follows only a call that returned true. This method returns the
            // result of that call; other failures arrive as exceptions.
            bool updated = CallUpdateAccountBudget(dbKey.Key.ToLong(), budget);
            if (updated)
                System.Threading.Thread.Sleep(200);
            _taskCommand.Report(current, total, Common.Global.HandleMsgInfo.Msg_Task_Report0_2);
            return updated;
        }
        /// <summary>
        /// 更新计划预算
        /// </summary>
        bool UpdatePlanBudgets(DBKey dbKey, List<long> planIDList, double budget)
        {
            // Consumes planIDList: ids are removed from its front as they are batched, so the
            // caller's list is empty afterwards.
            if (planIDList == null || planIDList.Count <= 0)
                return true;
            int current = 0;
            int total = planIDList.Count;
            // Batches of up to 450 plans; for example, 1000 plans are sent as 450, 450 and 100,
            // with progress reported as 450, 900 and 1000 of 1000.
            do
            {
                List<Pro.QH360API.Model.Request.CampaignRequest.UpdateType> listUpdateType = new List<Pro.QH360API.Model.Request.CampaignRequest.UpdateType>();
                // Stops early once the list runs out, so the last batch may be smaller than 450.
                for (int i = 0; i < 450; i++)
                {
                    if (!(planIDList.Count > 0))
                    {
                        break;
                    }
                    Pro.QH360API.Model.Request.CampaignRequest.UpdateType updateItemType = new Pro.QH360API.Model.Request.CampaignRequest.UpdateType();

                    updateItemType.id = planIDList[0];
                    updateItemType.budget = budget;
                    listUpdateType.Add(updateItemType);
                    // Removing the id after copying it keeps the do-while condition correct, since
                    // the loop ends when the list is empty.
                    planIDList.RemoveAt(0);

                }
                // Progress counts the plans handed to the service in this batch, including any
                // that CallUpdatePlanBudget later skips.
                current += listUpdateType.Count;
                if (CallUpdatePlanBudget(dbKey.Key.ToLong(), listUpdateType))
                    System.Threading.Thread.Sleep(200);

                _taskCommand.Report(current, total, Common.Global.HandleMsgInfo.Msg_Task_Report0_3);

            } while (planIDList.Count > 0);
            // Always true: a false result from a batch only skips the pause, and real failures
            // arrive as exceptions.
            return true;
        }
        /// <summary>
        /// 调用接口，更新账户预算
        /// </summary>
        bool CallUpdateAccountBudget(long accountID, double budget)
        {
            // Account IDs of zero or below are rejected before any remote call.
            if (!(accountID > 0))
                throw new Exception(Common.Global.HandleMsgInfo.Msg_Task_ErrAccountID + accountID);

            UpdateBudgetType budgetResult = null;
            APIAuthHeader authHeader = AppGlobal.GetAuthHeader(accountID);
            AccountService servics = new AccountService(authHeader);

            APIResult resultStatus = new APIResult();
            resultStatus = servics.updateBudget(budget, ref budgetResult);
            // A non-OK status and a missing result are both treated as failure; a failure list
            // selects between the 20206 case, a thrown code plus message, and a generic error.
            if (resultStatus.Status != Pro.QH360API.Common.ResultStatus.OK || budgetResult == null)
            {
                if (resultStatus.Failures != null && resultStatus.Failures.Count > 0)
                {
                    // For code 20206 only a dialog is shown and nothing is thrown; false is
                    // returned without the local budget update below.
                    if (resultStatus.Failures[0].code == 20206)
                    {
                        System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            MessageDialog.Show(Common.Global.ErrInfo.Err_Modify_TodyBudget, Common.Global.HandlePromptInfo.
                            Info_Prompt_MsgTitle_Prompt, MessageBoxButton.OK);
                        }));
                        return false;
                    }
                    else
                        throw new Exception(resultStatus.Failures[0].code + resultStatus.Failures[0].message);
                    
                }
                else
                    throw new Exception(Common.Global.HandleMsgInfo.Msg_Task_ErrUpdateBudget);
            }

            // After the remote change succeeds, the new budget is written to the local bid
            // database under a key built from the account ID, and that write's result is returned.
            MAccount account = new MAccount();
            account.SetAccountID(accountID);
            account.SetBudget(budget);
            account.IsBudget = true;
            return BAccountBase.Update(new DBKey() { Type = DBType.BidDB, Key = accountID.ToString() }, account);
        }
        /// <summary>
        /// 调用接口，更新计划预算
        /// </summary>
        bool CallUpdatePlanBudget(long accountID, List<Pro.QH360API.Model.Request.CampaignRequest.UpdateType> updateList)
        {
            // Account IDs of zero or below are rejected; an empty list succeeds without calling
            // the service.
            if (!(accountID > 0))
                throw new Exception(Common.Global.HandleMsgInfo.Msg_Task_ErrAccountID + accountID);
            if (updateList == null || updateList.Count <= 0)
                return true;
            List<MPlan> planList = new List<MPlan>();
            Pro.QH360API.Model.Response.CampaignResponse.UpdateType updateResult = null;
            APIAuthHeader authHeader = AppGlobal.GetAuthHeader(accountID);
            CampaignService servics = new CampaignService(authHeader);
            // Plans are sent one request at a time, not as one batch, so each plan can fail or be
            // skipped on its own.
            foreach (var first in updateList)
            {
                APIResult resultStatus = new APIResult();

                // updateResult is declared outside the loop, so a plan's check can see the result
                // left by an earlier plan when the service leaves it unchanged.
                resultStatus = servics.update(first, ref updateResult);
                if (resultStatus.Status != Pro.QH360API.Common.ResultStatus.OK || updateResult == null)
                {
                    if (resultStatus.Failures != null && resultStatus.Failures.Count > 0)
                    {
                        // Codes 30911 and 30505 only show a dialog; the loop then skips this
                        // plan without recording it.
                        if (resultStatus.Failures[0].code == 30911)
                        {
                            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                MessageDialog.Show(Common.Global.ErrInfo.Err_Modify_TodyBudget, Common.Global.HandlePromptInfo.
                                Info_Prompt_MsgTitle_Prompt, MessageBoxButton.OK);
                            }));
                            continue;
                        }
                        else if (resultStatus.Failures[0].code == 30505)
                        {
                            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                MessageDialog.Show(Common.Global.ErrInfo.Err_Modify_TodyPlanBudget, Common.Global.HandlePromptInfo.
                                Info_Prompt_MsgTitle_Prompt, MessageBoxButton.OK);
                            }));
                            continue;
                        }
                        else
                            throw new Exception(resultStatus.Failures[0].code + resultStatus.Failures[0].message);                        
                    }
                    else
                        throw new Exception(Common.Global.HandleMsgInfo.Msg_Task_ErrUpdateBudget);
                }                
                // The stored budget comes from the request item, while the plan ID comes from the
                // service result.
                MPlan plan = new MPlan();
                plan.SetPlanId(updateResult.id);
                plan.SetBudget(first.budget.ToDouble());
                plan.IsBudget = true;
                planList.Add(plan);
            }
            // The local write happens once, after every plan has been sent; an exception thrown
            // partway through the loop skips it.
            return BPlanBase.Update(new DBKey() { Type = DBType.BidDB, Key = accountID.ToString() }, planList);
        }
        #endregion
        #region 通用方法
        /// <summary>
        /// 初始化
        /// </summary>
        internal KeywordBidTask(DBKey dbKey, List<long> keywordIds)
        {
            //初始化
            _dbKey = dbKey;
            // The keyword list is kept by reference; clearing the shared cache makes the next
            // operation reload it from the database for these keyword IDs.
            _keywordIds = keywordIds;
            _keywordCache.Clear();
        }
        #endregion
        #region 批量调价
        /// <summary>
        /// Unlike the budget task, this always shows the modal progress window and returns true
        /// once it has been shown; price failures are reported by the worker, not by this return
        /// value.
        /// </summary>
        internal bool StartKeywordTask(IKeywordBidArgs args, string taskName = "")
        {
            try
            {
                if (string.IsNullOrEmpty(taskName))
                {
                    taskName = Common.Global.HandleMsgInfo.Msg_Task_UpdatePriceTitle;
                }
                _taskCommand = CmdManager.CreateTaskCommand(_dbKey, taskName, new TaskCommand.CommandFunEventHandler(ExecuteKeywordTask));
                if (_taskCommand == null)
                {
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        MessageDialog.Show(Common.Global.HandleMsgInfo.Err_Task_Cmd_Messag, Common.Global.HandlePromptInfo.
                        Info_Prompt_MsgTitle_Prompt, MessageBoxButton.OK);
                    }));
                    return false;
                }
                // The progress window is created before the task is reported and started, and
                // ShowDialog is called last, after Excute.
                EditorProgressBar progressBar = new EditorProgressBar(_taskCommand, 500, false);
                _taskCommand.Report(0, _keywordIds.Count, Common.Global.HandleMsgInfo.Msg_Task_UpdatePrice_Report0_1);
                _taskCommand.Excute(new object[] { args });

                progressBar.ShowDialog();
                return true;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Worker for StartKeywordTask. It reads the update kind from the args, runs the matching
        /// price method and, on success, writes an operator log line and refreshes bound keyword
        /// data.
        /// </summary>
        private void ExecuteKeywordTask(TaskCommand command, params object[] Params)
        {
            bool succeeded = false;
            try
            {
                if (command.IsCancel)
                {
                    command.Complate(null, null, Common.Global.HandleMsgInfo.Msg_Task_State_Cancel);
                    return;
                }
                IKeywordBidArgs args = Params[0] as IKeywordBidArgs;
                // CustomPrice sets one fixed price on every keyword; IncreasePercent scales each
                // keyword's current price by a ratio, with GetMode choosing to raise or lower.
                if (args.GetUpdateKind() == BidUpdateKind.CustomPrice)
                {
                    succeeded = SetCustomPrice(args.GetValue());
                    if (succeeded)
                        OperatorLog.SetDisplayLog(Common.Global.HandleMsgInfo.Msg_Task_UpdatePriceKeyword_Logs
                            + _keywordIds.Count + Common.Global.HandleMsgInfo.Msg_Task_UpdatePriceKeyword_Logs_1);
                }
                else if (args.GetUpdateKind() == BidUpdateKind.IncreasePercent)
                {
                    succeeded = AdjustPriceByRatio(args.GetValue(), args.GetLimit(), args.GetMode());
                    if (succeeded)
                        OperatorLog.SetDisplayLog(Common.Global.HandleMsgInfo.Msg_Task_UpdatePriceKeyword_Logs
                            + _keywordIds.Count + Common.Global.HandleMsgInfo.Msg_Task_UpdatePriceKeyword_Logs_1);
                }
                else if (args.GetUpdateKind() == BidUpdateKind.DecreasePercent)
                {
                    // The DecreasePercent kind goes to AdjustPriceByAmount, which adds or
                    // subtracts a fixed amount; GetMode again chooses the direction.
                    succeeded = AdjustPriceByAmount(args.GetValue(), args.GetLimit(), args.GetMode());
                    if (succeeded)
                        OperatorLog.SetDisplayLog(Common.Global.HandleMsgInfo.Msg_Task_UpdatePriceKeyword_Logs 
                            + _keywordIds.Count + Common.Global.HandleMsgInfo.Msg_Task_UpdatePriceKeyword_Logs_1);
                }
                else if (args.GetUpdateKind() == BidUpdateKind.Init)
                {
                    // Init and Historical restore prices from stored values, either the initial
                    // prices or a named backup; any other kind leaves succeeded false.
                    succeeded = RestoreInitPrice();
                    if (succeeded)
                        OperatorLog.SetDisplayLog(Common.Global.HandleMsgInfo.Msg_Task_UpdatePriceKeyword_Logs_2
                            + _keywordIds.Count + Common.Global.HandleMsgInfo.Msg_Task_UpdatePriceKeyword_Logs_1);
                }
                else if (args.GetUpdateKind() == BidUpdateKind.Historical)
                {
                    succeeded = RestoreBackupPrice(args.GetBackupName());
                    if (succeeded)
                        OperatorLog.SetDisplayLog(Common.Global.HandleMsgInfo.Msg_Task_UpdatePriceKeyword_Logs_2
                            + _keywordIds.Count + Common.Global.HandleMsgInfo.Msg_Task_UpdatePriceKeyword_Logs_1);
                }
                // The log lines count all requested keyword IDs, not the number actually changed;
                // the binding refresh runs only after a successful update.
                if (succeeded)
                    BBidKeyword.BindingDataUpdate(_dbKey);

            }
            catch (BidException bidEx1)
            {
                command.Complate(false, null, Common.Global.HandleMsgInfo.Msg_Task_State_Fail);
                BidQH360ClientLog.BidKeyword.Print.Error(Common.Global.HandleMsgInfo.Msg_Task_State_BatchUpdateFail, bidEx1);
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    MessageDialog.Show(bidEx1.Message, Common.Global.HandlePromptInfo.Info_Prompt_MsgTitle_Prompt, MessageBoxButton.OK);
                }));
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(Common.Global.HandleMsgInfo.Msg_Task_State_BatchUpdateAllFail, ex);
                command.Complate(false, null, Common.Global.HandleMsgInfo.Msg_Task_State_Fail);
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    MessageDialog.Show(Common.Global.HandlePromptInfo.Err_Operator_Prompt, Common.Global.HandlePromptInfo.Info_Prompt_MsgTitle_Prompt, MessageBoxButton.OK);
                }));
            }
            finally
            {
                if (succeeded)
                {
                    command.Complate(true, null, Common.Global.HandleMsgInfo.Msg_Task_State_Complate);
                }
                else
                {
                    command.Complate(false, null, Common.Global.HandleMsgInfo.Msg_Task_State_Fail);
                }
            }
        }
        /// <summary>
        /// Consumes updateList the same way UpdatePlanBudgets does and sends it in slices of
        /// _batchSize; for example, 1200 items go as 500, 500 and 200.
        /// </summary>
        private bool UpdateKeywordPrices(DBKey dbKey, List<Pro.QH360API.Model.Request.KeywordRequest.UpdateItemType> updateList, Dictionary<long, MBidKeyword> keywords)
        {
            if (updateList == null || updateList.Count <= 0)
                return true;
            int current = 0;
            int total = updateList.Count;
            do
            {
                List<Pro.QH360API.Model.Request.KeywordRequest.UpdateItemType> listUpdateItemType = new List<Pro.QH360API.Model.Request.KeywordRequest.UpdateItemType>();
                // Stops when the list is empty, so the last slice may be short.
                for (int i = 0; i < _batchSize; i++)
                {
                    if (!(updateList.Count > 0))
                    {
                        break;
                    }
                    listUpdateItemType.Add(updateList[0]);

                    // Removing each taken item is what lets the do-while end once the list is
                    // empty.
                    updateList.RemoveAt(0);
                }
                current += listUpdateItemType.Count;
                // The 200 ms pause follows only a slice whose local write returned true; any
                // remote failure is thrown, which ends the whole loop.
                if (CallUpdateKeywordPrice(dbKey.Key.ToLong(), listUpdateItemType, keywords))
                    System.Threading.Thread.Sleep(200);

                _taskCommand.Report(current, total, Common.Global.HandleMsgInfo.Msg_Task_UpdatePrice_Report0_2);

            } while (updateList.Count > 0);
            // Always true when it returns; failures reach the caller as exceptions.
            return true;
        }
        /// <summary>
        /// Sends one slice of price changes to the keyword service, retrying on failure, then
        /// writes the accepted prices to the local bid database.
        /// </summary>
        private bool CallUpdateKeywordPrice(long accountID, List<Pro.QH360API.Model.Request.KeywordRequest.UpdateItemType> updateList, Dictionary<long, MBidKeyword> keywords)
        {
            if (!(accountID > 0))
                throw new Exception(Common.Global.HandleMsgInfo.Msg_Task_UpdatePrice_ErrAccountID + accountID);
            if (updateList == null || updateList.Count <= 0)
                return true;
            Pro.QH360API.Model.Response.KeywordResponse.UpdateType updateResult = null;
            
            APIResult resultStatus = new APIResult();
            APIAuthHeader authHeader = AppGlobal.GetAuthHeader(accountID);
            KeywordService servics = new KeywordService(authHeader);
            int retryCount = 0;
            // Makes up to three calls and stops at the first OK status with a result; the first
            // call always runs because updateResult starts null.
            while (resultStatus == null || (resultStatus.Status != Pro.QH360API.Common.ResultStatus.OK || updateResult == null) && retryCount < 3)
            {
                resultStatus = servics.update(updateList, ref updateResult, 0);
                if (resultStatus.Failures != null && resultStatus.Failures.Count > 0)
                {
                    // Failure code 60911 throws a BidException at once with no retry, so the
                    // worker shows its own message to the user.
                    if (resultStatus.Failures[0].code == 60911)
                    {                        
                        throw new BidException(Common.Global.ErrInfo.Err_UpdateKeyWordPrice);
                    }
                }
                retryCount++;
            }
            // After the retries are used up, the first failure code, if there is one, goes into
            // the BidException message.
            if (resultStatus.Status != Pro.QH360API.Common.ResultStatus.OK || updateResult == null)
            {
                if (resultStatus.Failures != null && resultStatus.Failures.Count > 0)
                {
                        throw new BidException(Common.Global.HandleMsgInfo.Msg_Task_UpdatePrice_ErrUpdateKeyword
                        + resultStatus.Failures[0].code + Common.Global.HandleMsgInfo.Msg_Task_UpdatePrice_ErrUpdateKeywordInfo);
                }

                throw new BidException(Common.Global.HandleMsgInfo.Msg_Task_UpdatePrice_ErrUpdateKeywordInfo);
            }
            List<MBidKeyword> bidKeywordList = new List<MBidKeyword>();
            
            // Each local row takes its PC price from the price sent; the mobile price is derived
            // from that price, not sent separately.
            foreach (Pro.QH360API.Model.Request.KeywordRequest.UpdateItemType first in updateList)
            {
                MBidKeyword bidKeyword = new MBidKeyword();
                bidKeyword.SetKeywordID(first.id);
                if (first.price.HasValue)
                {
                    bidKeyword.PCPrice = first.price.Value;
                }

                if (keywords.ContainsKey(first.id))
                {
                    bidKeyword.MobilePrice = bidKeyword.PCPrice * keywords[first.id].PriceRatio;
                    bidKeyword.MobilePrice = bidKeyword.MobilePrice.ToDoubleF2();
                }
                else
                {
                    bidKeyword.MobilePrice = bidKeyword.PCPrice;
                }
                // Only rows with IsOnlineStatus or IsPCPrice set are written to the local
                // database.
                if (bidKeyword.IsOnlineStatus || bidKeyword.IsPCPrice)
                    bidKeywordList.Add(bidKeyword);
             }

            return BBidKeywordBase.Update(new DBKey() { Type = DBType.BidDB, Key = accountID.ToString() }, bidKeywordList);
        }

        /// <summary>
        /// Fills the shared cache with the listed columns for _keywordIds, only when it is empty; a
        /// later row with the same KeywordID overwrites an earlier one.
        /// </summary>
        private void LoadKeywordCache()
        {
            // Once filled, the cache is reused until the constructor clears it, so price changes
            // written by earlier operations are not reread from the database.
            if (_keywordCache.Count <= 0)
            {
                List<MBidKeyword> keywordList = BBidKeyword.GetList(_dbKey, _keywordIds, new EBidKeyword[]{ EBidKeyword.KeywordID,
                EBidKeyword.InitMobilePrice,EBidKeyword.InitPCPrice,EBidKeyword.PriceRatioType,EBidKeyword.PriceRatio,
                EBidKeyword.MobilePrice,EBidKeyword.PCPrice});
                // The same KeywordID appearing twice keeps the last row read.
                foreach (MBidKeyword first in keywordList)
                    _keywordCache[first.KeywordID] = first;
            }
        }

        /// <summary>
        /// Sets one price on every requested keyword ID, including IDs that are not in the cache;
        /// an empty cache after loading shows a dialog and returns false.
        /// </summary>
        private bool SetCustomPrice(double price)
        {
            List<UpdateItemType> updateList = new List<UpdateItemType>();
            if (_keywordCache.Count <= 0)            
                LoadKeywordCache();
            
            if (_keywordCache == null || !(_keywordCache.Count > 0))
            {
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    MessageDialog.Show(Common.Global.HandleMsgInfo.Msg_Task_UpdatePrice_ErrAccountAbsenceKeyword, Common.Global.HandlePromptInfo.
                    Info_Prompt_MsgTitle_Prompt, MessageBoxButton.OK);
                }));
                return false;
            }


            // Iterates _keywordIds, not the cache, so every requested keyword is sent even if its
            // row could not be loaded.
            foreach (var item in _keywordIds)
            {
                UpdateItemType updateItemType = new UpdateItemType();
                updateItemType.id = item;
                updateItemType.price = price;
                updateList.Add(updateItemType);
            }
            return UpdateKeywordPrices(_dbKey, updateList, _keywordCache);
        }

        /// <summary>
        /// Applies a proportional change: mode 0 raises, mode 1 lowers, and any other mode returns
        /// the price unchanged. The ratio is a fraction of the price, so 0.1 means ten percent.
        /// </summary>
        private double CalcRatioPrice(double price, double ratio, double limit, int mode)
        {
            switch (mode)
            {
                // Raise: for example, price 2.0 with ratio 0.1 gives 2.2; a positive limit of 2.1
                // caps it at 2.1, and no result exceeds 999. A limit of 0 or less means no limit.
                case 0:// 加价
                    double raisedPrice = price + price * ratio;
                    if (raisedPrice > limit && limit > 0)
                        raisedPrice = limit;
                    if (raisedPrice > 999)  //大于最大值取999
                        raisedPrice = 999;
                    return raisedPrice;
                // Lower: for example, price 1.0 with ratio 0.5 gives 0.5; a positive limit of 0.8
                // lifts it to 0.8, and no result falls below _minPrice, so ratio 0.9 gives 0.1,
                // which becomes 0.3.
                case 1://减价
                    double loweredPrice = price - price * ratio;
                    if (loweredPrice < limit && limit > 0)
                        loweredPrice = limit;
                    if (loweredPrice < _minPrice)//小于最小值取最小值
                        loweredPrice = _minPrice;
                    return loweredPrice;
                // Unknown modes fall through to return the input price.
                default:
                    break;
            }
            return price;
        }

        /// <summary>
        /// Builds one item for each cached keyword, not for each requested ID, using CalcRatioPrice
        /// on the price that matches the keyword's ratio type.
        /// </summary>
        private bool AdjustPriceByRatio(double ratio, double limit, int mode)
        {
            if (_keywordCache.Count <= 0)
                LoadKeywordCache();
            
            if (_keywordCache == null || !(_keywordCache.Count > 0))
            {
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    MessageDialog.Show(Common.Global.HandleMsgInfo.Msg_Task_UpdatePrice_ErrAccountAbsenceKeyword, Common.Global.HandlePromptInfo.
                    Info_Prompt_MsgTitle_Prompt, MessageBoxButton.OK);
                }));
                return false;
            }

            List<UpdateItemType> updateList = new List<UpdateItemType>();
            // Items come from the cache in dictionary order; keywords missing from the cache are
            // not sent.
            foreach (KeyValuePair<long, MBidKeyword> keyValuePair in _keywordCache)
            {
                UpdateItemType updateItemType = new UpdateItemType();
                MBidKeyword keyword = keyValuePair.Value;
                updateItemType.id = keyword.KeywordID;

                // Keywords whose PriceRatioType is Mobile are adjusted from their mobile price;
                // all others from their PC price. The result is still sent as the single price
                // field.
                if (keyword.PriceRatioType == QH360Enum.PriceRatioType.Mobile)
                {
                    updateItemType.price = CalcRatioPrice(keyword.MobilePrice, ratio, limit, mode);
                }
                else
                {
                    updateItemType.price = CalcRatioPrice(keyword.PCPrice, ratio, limit, mode);
                }

                updateList.Add(updateItemType);
            }
            return UpdateKeywordPrices(_dbKey, updateList, _keywordCache);
        }

        /// <summary>
        /// Same as AdjustPriceByRatio, but it adds or subtracts a fixed amount through
        /// CalcAmountPrice.
        /// </summary>
        private bool AdjustPriceByAmount(double amount, double limit, int mode)
        {
            if (_keywordCache.Count <= 0)
                LoadKeywordCache();
           
            if (_keywordCache == null || !(_keywordCache.Count > 0))
            {
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    MessageDialog.Show(Common.Global.HandleMsgInfo.Msg_Task_UpdatePrice_ErrAccountAbsenceKeyword, Common.Global.HandlePromptInfo.
                    Info_Prompt_MsgTitle_Prompt, MessageBoxButton.OK);
                }));
                return false;
            }
            List<UpdateItemType> updateList = new List<UpdateItemType>();
            foreach (KeyValuePair<long, MBidKeyword> keyValuePair in _keywordCache)
            {
                UpdateItemType updateItemType = new UpdateItemType();
                MBidKeyword keyword = keyValuePair.Value;
                updateItemType.id = keyword.KeywordID;
                if (keyword.PriceRatioType == QH360Enum.PriceRatioType.Mobile)
                {
                    updateItemType.price = CalcAmountPrice(keyword.MobilePrice, amount, limit, mode);
                }
                else
                {
                    updateItemType.price = CalcAmountPrice(keyword.PCPrice, amount, limit, mode);
                }

                updateList.Add(updateItemType);
            }
            return UpdateKeywordPrices(_dbKey, updateList, _keywordCache);
        }

        /// <summary>
        /// Same caps and floors as CalcRatioPrice, but the change is an absolute amount rather than
        /// a fraction of the price.
        /// </summary>
        private double CalcAmountPrice(double price, double amount, double limit, int mode)
        {
            switch (mode)
            {
                case 0:// 加价
                    // For example, price 1.0 plus amount 0.5 gives 1.5; a positive limit of 1.2
                    // caps it at 1.2, and nothing exceeds 999.
                    double raisedPrice = price + amount;
                    if (raisedPrice > limit && limit > 0)
                        raisedPrice = limit;
                    if (raisedPrice > 999)  //大于最大值取999
                        raisedPrice = 999;

                    return raisedPrice;
                case 1://减价
                    // For example, price 1.0 minus 0.5 gives 0.5; minus 0.9 gives 0.1, which is
                    // lifted to the 0.3 floor.
                    double loweredPrice = price - amount;
                    if (loweredPrice < limit && limit > 0)
                        loweredPrice = limit;
                    if (loweredPrice < _minPrice)//小于最小值取最小值
                        loweredPrice = _minPrice;
                    return loweredPrice;
                default:
                    break;
            }
            return price;
        }

        /// <summary>
        /// Sends each requested keyword's stored initial price, choosing the mobile or PC initial
        /// value by PriceRatioType.
        /// </summary>
        private bool RestoreInitPrice()
        {
            List<UpdateItemType> updateList = new List<UpdateItemType>();
            if (_keywordCache.Count <= 0)           
                LoadKeywordCache();
            if (_keywordCache == null || !(_keywordCache.Count > 0))
            {
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    MessageDialog.Show(Common.Global.HandleMsgInfo.Msg_Task_UpdatePrice_ErrAccountAbsenceKeyword, Common.Global.HandlePromptInfo.
                    Info_Prompt_MsgTitle_Prompt, MessageBoxButton.OK);
                }));
                return false;
            }

            // Requested IDs with no cached row are skipped, since their initial prices are not
            // known.
            foreach (var item in _keywordIds)
            {
                UpdateItemType updateItemType = new UpdateItemType();
                updateItemType.id = item;
                // An item is added only when the ID is in the cache, so updateList can be shorter
                // than _keywordIds.
                if (_keywordCache.ContainsKey(item))
                {
                    if (_keywordCache[item].PriceRatioType == QH360Enum.PriceRatioType.Mobile)
                    {
                        updateItemType.price = _keywordCache[item].InitMobilePrice;
                    }
                    else
                    {
                        updateItemType.price = _keywordCache[item].InitPCPrice;
                    }
                    updateList.Add(updateItemType);
                }
            }
            return UpdateKeywordPrices(_dbKey, updateList, _keywordCache);
        }

        /// <summary>
        /// Restores prices from a named backup, picking the backup's mobile or PC price by each
        /// keyword's PriceRatioType.
        /// </summary>
        private bool RestoreBackupPrice(string backupName)
        {
            List<UpdateItemType> updateList =new List<UpdateItemType>();
            if (_keywordCache.Count <= 0)            
                LoadKeywordCache();
            
            if (_keywordCache == null || !(_keywordCache.Count > 0))
            {
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    MessageDialog.Show(Common.Global.HandleMsgInfo.Msg_Task_UpdatePrice_ErrAccountAbsenceKeyword, Common.Global.HandlePromptInfo.
                    Info_Prompt_MsgTitle_Prompt, MessageBoxButton.OK);
                }));
                return false;
            }


            // Backup rows are fetched for the requested IDs and indexed by keyword ID.
            Dictionary<long, MKPriceBackupDetail> dictionary = BKPriceBackupDetail.GetDetaillDic(_dbKey, backupName, _keywordIds);
            foreach (var item in _keywordIds)
            {
                // A keyword is sent only when it has both a cached row, which gives its ratio
                // type, and a backup row, which gives its price.
                if(!(_keywordCache.ContainsKey(item))||!(dictionary.ContainsKey(item)))                
                    continue;
                UpdateItemType updateItemType=new UpdateItemType();
                updateItemType.id=item;
                // Mobile-type keywords take the backup's MBPrice, all others its PCPrice; either
                // one is sent as the single price field.
                if (_keywordCache[item].PriceRatioType == QH360Enum.PriceRatioType.Mobile)
                {
                    updateItemType.price = dictionary[item].MBPrice;
                }
                else
                {
                    updateItemType.price = dictionary[item].PCPrice;
                }
                updateList.Add(updateItemType);
            }
            return UpdateKeywordPrices(_dbKey, updateList, _keywordCache);
         }
        #endregion
    } 
}
