/*
 * Pushes account budgets, plan budgets and keyword bids to a remote advertising API in batches,
 * then writes the values the service accepted into a local SQLite store keyed by account id.
 * UpdateBudget and UpdatePrice build a TaskCommand through CmdManager, keep it in the static
 * taskCommand field, report starting progress and call Excute; the registered handler
 * (UpdateBudgetTask or UpdatePriceTask) unpacks the arguments, picks a worker and ends the command
 * with Complate. Workers report cumulative progress through that same static field, so they must
 * run only after CreateTaskCommand has assigned it. Price modes read a static keyword cache that
 * each constructor clears and that is loaded lazily on first use. Message dialogs are raised
 * through Application.Current.Dispatcher.Invoke.
 */
using Au7sVJeSC1rUTDfr39;
using Jwsem.sogouapi.Api;
using Jwsem.sogouapi.Common;
using Jwsem.sogouapi.MyEnum;
using Jwsem.sogouapi.Sougou.AccountService;
using Jwsem.sogouapi.Sougou.CpcPlanService;
using Jwsem.sogouapi.Sogou.CpcService;
using EntityLevels;
using Pro.Bidding.Common;
using Pro.Bidding.ExceptionEx;
using Pro.Bidding.SQLite;
using Pro.BidSogou.Bll.BidData;
using Pro.BidSogou.Client.Common;
using Pro.BidSogou.Client.Controls.ProgressBar;
using Pro.BidSogou.Client.ExControls.Windows;
using Pro.BidSogou.Common;
using Pro.BidSogou.Enum;
using Pro.BidSogou.Model.BidData;
using Pro.BidSogou.Model.BidData.ColumnName;
using Pro.BidSqlite;
using Pro.Common;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using MBidKeyword = Pro.BidSogou.Model.BidData.MBidKeyword;

namespace KeywordBidSync
{
    /// <summary>
    /// Holds one account key and one set of keyword ids per instance, but shares the keyword cache,
    /// batch size and current task command across all instances through static fields.
    /// </summary>
    internal class BidKeywordUpdater
    {
        /// <summary>
        /// Largest number of CpcType entries sent in one updateCpc call; the static constructor
        /// sets it to 500.
        /// </summary>
        private static int keywordBatchSize;

        /// <summary>
        /// Floor applied to any lowered price in CalculatePercentPrice and CalculateAmountPrice, so
        /// a decrease never yields a bid under 0.3.
        /// </summary>
        private double minPrice;

        /// <summary>
        /// Key.ToLong() of this value is used as the account id for every API call and for the
        /// local SQLite key.
        /// </summary>
        private DBKey dbKey;

        /// <summary>
        /// Ids the price modes act on; SetFixedPrice, RestoreInitPrice and RestoreBackupPrice
        /// iterate this list, while the percent and amount modes iterate the cache built from it.
        /// </summary>
        private List<long> keywordIds;

        /// <summary>
        /// Static, so it is shared by all instances; it is emptied in each constructor and filled
        /// only by LoadKeywordCache when found empty.
        /// </summary>
        private static Dictionary<long, MBidKeyword> keywordCache;

        /// <summary>
        /// Static and overwritten by each UpdateBudget or UpdatePrice call; the batch loops call
        /// Report on whatever command was stored last.
        /// </summary>
        private static TaskCommand taskCommand;

        internal BidKeywordUpdater(DBKey dbKey, List<long> keywordIds)
        {
            // Defaults are set first and then replaced by the constructor arguments.
            this.minPrice = 0.3;
            this.dbKey = null;
            this.keywordIds = new List<long>();
            this.dbKey = dbKey;
            this.keywordIds = keywordIds;
            // Clearing here forces the next price operation to reload cache rows for this
            // instance's keyword ids; because the cache is static, it also empties the cache seen
            // by any other live instance.
            BidKeywordUpdater.keywordCache.Clear();
        }

        /// <summary>
        /// Returns true once the task has been handed to Excute (and, for more than one plan, after
        /// the progress dialog closes); false only when no command could be created or an exception
        /// was thrown here. The outcome of the remote update itself is reported through Complate
        /// and dialogs, not through this return value.
        /// </summary>
        internal bool UpdateBudget(long iPlanId, List<long> lstPlanIds, double budget, string taskName = "")
        {
            TaskBudget budgetType = new TaskBudget();
            budgetType.Mjoi5QEDxR(budget);
            // Progress total; stays 1 for an account-level budget, becomes the plan count for
            // plan-level budgets.
            int num = 1;
            bool result;
            try
            {
                // A null or empty plan list selects the account scope; for example, a list of 3
                // plan ids selects Plan scope and sets the progress total to 3.
                if (lstPlanIds == null || lstPlanIds.Count == 0)
                {
                    budgetType.VbeiANQC9m(QAGAAiMifiraHSRGS5.Account);
                }
                else
                {
                    budgetType.VbeiANQC9m(QAGAAiMifiraHSRGS5.Plan);
                    num = lstPlanIds.Count;
                }
                // The command is stored in the static field before Excute so the worker loops can
                // report progress through it.
                BidKeywordUpdater.taskCommand = CmdManager.CreateTaskCommand(this.dbKey, taskName, new TaskCommand.CommandFunEventHandler(this.UpdateBudgetTask));
                if (BidKeywordUpdater.taskCommand == null)
                {
                    // Dialogs are marshalled to the dispatcher so they can be raised from
                    // whichever thread reaches this branch.
                    Application.Current.Dispatcher.Invoke(new Action(delegate ()
                    {
                        MessageDialog.Show(rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(46086), rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(3010), MessageBoxButton.OK);
                    }), new object[0]);
                    result = false;
                }
                else
                {
                    BidKeywordUpdater.taskCommand.Report(0.0, (double)num, rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(51182) + taskName + rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(50748), null);
                    // Argument order must match UpdateBudgetTask, which reads aParams[0] as the
                    // plan id list and aParams[1] as the TaskBudget.
                    BidKeywordUpdater.taskCommand.Excute(new object[]
                    {
                    lstPlanIds,
                    budgetType
                    });
                    // The modal progress dialog appears only for two or more plans; account
                    // updates and single-plan updates run with no dialog.
                    if (lstPlanIds != null && lstPlanIds.Count > 1)
                    {
                        EditorProgressBar editorProgressBar = new EditorProgressBar(BidKeywordUpdater.taskCommand, 500, false);
                        editorProgressBar.ShowDialog();
                    }
                    result = true;
                }
            }
            catch (Exception ex)
            {
                BidSogouClientLog.BidKeyword.Print.Error(ex);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Handler run by the TaskCommand for budget updates; the flag holds the worker's result
        /// and the finally block turns it into the final Complate status.
        /// </summary>
        private void UpdateBudgetTask(TaskCommand command, params object[] aParams)
        {
            bool flag = false;
            // Created before the try so the catch blocks have an object to read the scope from.
            TaskBudget budgetType = new TaskBudget();
            try
            {
                // A cancelled command is completed with a null status and no work is sent.
                if (command.IsCancel)
                {
                    command.Complate(null, null, rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(30366));
                }
                else
                {
                    // This is the caller's own list; UpdatePlanBudgets removes ids from it while
                    // batching, so after the task runs the list passed to UpdateBudget is empty.
                    List<long> planIdList = aParams[0] as List<long>;
                    budgetType = (aParams[1] as TaskBudget);
                    // Account scope sends the value from lL6i7J7MMc() as the account budget; any
                    // other scope sends the same value to every plan in the list.
                    flag = ((budgetType.fG3iIwRpn8() == QAGAAiMifiraHSRGS5.Account) ? this.UpdateAccountBudget(this.dbKey, budgetType.lL6i7J7MMc()) : this.UpdatePlanBudgets(this.dbKey, planIdList, budgetType.lL6i7J7MMc()));
                }
            }
            catch (BidException ex)
            {
                // BidException comes from the Submit methods after retries fail; its message is
                // shown to the user as is.
                command.Complate(false, null, rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(3542));
                if (budgetType.fG3iIwRpn8() == QAGAAiMifiraHSRGS5.Account)
                {
                    BidSogouClientLog.BidKeyword.Print.Error(rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(51194), ex);
                }
                else
                {
                    BidSogouClientLog.BidKeyword.Print.Error(rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(51264), ex);
                }
                Application.Current.Dispatcher.Invoke(new Action(delegate ()
                {
                    MessageDialog.Show(ex.Message, rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(3010), MessageBoxButton.OK);
                }), new object[0]);
            }
            catch (Exception ex2)
            {
                command.Complate(false, null, rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(3542));
                BidSogouClientLog.BidKeyword.Print.Error(rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(51330), ex2);
                Application.Current.Dispatcher.Invoke(new Action(delegate ()
                {
                    MessageDialog.Show(budgetType.fG3iIwRpn8().ToString() + rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(58172), rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(3010), MessageBoxButton.OK);
                }), new object[0]);
            }
            finally
            {
                // Runs after success, cancellation and both catch paths, setting the final
                // completion status from the flag.
                if (flag)
                {
                    command.Complate(true, null, rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(3408));
                }
                else
                {
                    command.Complate(false, null, rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(3542));
                }
            }
        }

        /// <summary>
        /// Returns true once the task is started and the modal progress dialog has closed; failures
        /// of the price update are surfaced through Complate and dialogs rather than this value.
        /// </summary>
        internal bool UpdatePrice(XgODPrIERZ5qqIUe7D parameter, string taskName = "")
        {
            bool result;
            try
            {
                // An empty task name is replaced with a default name before the command is
                // created.
                if (string.IsNullOrEmpty(taskName))
                {
                    taskName = rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(51374);
                }
                BidKeywordUpdater.taskCommand = CmdManager.CreateTaskCommand(this.dbKey, taskName, new TaskCommand.CommandFunEventHandler(this.UpdatePriceTask));
                if (BidKeywordUpdater.taskCommand == null)
                {
                    Application.Current.Dispatcher.Invoke(new Action(delegate ()
                    {
                        MessageDialog.Show(rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(46086), rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(3010), MessageBoxButton.OK);
                    }), new object[0]);
                    result = false;
                }
                else
                {
                    // The dialog is created before Excute but shown after it; ShowDialog blocks
                    // until it closes.
                    EditorProgressBar editorProgressBar = new EditorProgressBar(BidKeywordUpdater.taskCommand, 500, false);
                    // Progress total is the number of requested keyword ids.
                    BidKeywordUpdater.taskCommand.Report(0.0, (double)this.keywordIds.Count, rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(51392), null);
                    BidKeywordUpdater.taskCommand.Excute(new object[]
                    {
                    parameter
                    });
                    editorProgressBar.ShowDialog();
                    result = true;
                }
            }
            catch (Exception ex)
            {
                BidSogouClientLog.BidKeyword.Print.Error(ex);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Handler run by the TaskCommand for bid changes; it picks a price mode from woEcyG1Oiy()
        /// and a mode not listed here leaves the flag false, so the task completes as failed.
        /// </summary>
        private void UpdatePriceTask(TaskCommand command, params object[] aParams)
        {
            bool flag = false;
            try
            {
                if (command.IsCancel)
                {
                    command.Complate(null, null, rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(30366));
                }
                else
                {
                    XgODPrIERZ5qqIUe7D bidKeywordDataUpdatePrice = aParams[0] as XgODPrIERZ5qqIUe7D;
                    // Relative mode sends the single value MIuck3L0IJ() as the new bid for every
                    // requested keyword.
                    if (bidKeywordDataUpdatePrice.woEcyG1Oiy() == zi1h0UrT9if46TSiDt.Relative)
                    {
                        flag = this.SetFixedPrice(bidKeywordDataUpdatePrice.MIuck3L0IJ());
                        if (flag)
                        {
                            // The logged count is the number of requested ids, not the number of
                            // keywords the service accepted.
                            OperatorLog.SetDisplayLog(rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(51418) + this.keywordIds.Count + rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(51428));
                        }
                    }
                    else if (bidKeywordDataUpdatePrice.woEcyG1Oiy() == zi1h0UrT9if46TSiDt.Ratio)
                    {
                        flag = this.AdjustPriceByPercent(bidKeywordDataUpdatePrice.MIuck3L0IJ(), bidKeywordDataUpdatePrice.jytivn1Jid(), bidKeywordDataUpdatePrice.oYKil16j68());
                        if (flag)
                        {
                            OperatorLog.SetDisplayLog(rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(51418) + this.keywordIds.Count + rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(51428));
                        }
                    }
                    else if (bidKeywordDataUpdatePrice.woEcyG1Oiy() == zi1h0UrT9if46TSiDt.RelativeRange)
                    {
                        flag = this.AdjustPriceByAmount(bidKeywordDataUpdatePrice.MIuck3L0IJ(), bidKeywordDataUpdatePrice.jytivn1Jid(), bidKeywordDataUpdatePrice.oYKil16j68());
                        if (flag)
                        {
                            OperatorLog.SetDisplayLog(rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(51418) + this.keywordIds.Count + rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(51428));
                        }
                    }
                    else if (bidKeywordDataUpdatePrice.woEcyG1Oiy() == zi1h0UrT9if46TSiDt.Init)
                    {
                        // Init mode resends each cached keyword's stored initial price.
                        flag = this.RestoreInitPrice();
                        if (flag)
                        {
                            OperatorLog.SetDisplayLog(rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(51446) + this.keywordIds.Count + rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(51428));
                        }
                    }
                    else if (bidKeywordDataUpdatePrice.woEcyG1Oiy() == zi1h0UrT9if46TSiDt.Backup)
                    {
                        // Backup mode resends prices saved under the backup id from yA1isocZd4().
                        flag = this.RestoreBackupPrice(bidKeywordDataUpdatePrice.yA1isocZd4());
                        if (flag)
                        {
                            OperatorLog.SetDisplayLog(rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(51446) + this.keywordIds.Count + rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(51428));
                        }
                    }
                    // Bound data is refreshed only after a successful update.
                    if (flag)
                    {
                        BBidKeyword.BindingDataUpdate(this.dbKey);
                    }
                }
            }
            catch (BidException ex)
            {
                // Raised when the remote service still fails after retries, or for the failure
                // codes SubmitKeywordPrices stops on; the exception message is shown directly.
                command.Complate(false, null, rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(3542));
                BidSogouClientLog.BidKeyword.Print.Error(rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(51456), ex);
                Application.Current.Dispatcher.Invoke(new Action(delegate ()
                {
                    MessageDialog.Show(ex.Message, rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(3010), MessageBoxButton.OK);
                }), new object[0]);
            }
            catch (Exception ex2)
            {
                BidSogouClientLog.BidKeyword.Print.Error(rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(51540), ex2);
                command.Complate(false, null, rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(3542));
                Application.Current.Dispatcher.Invoke(new Action(delegate ()
                {
                    MessageDialog.Show(rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(58074), rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(3010), MessageBoxButton.OK);
                }), new object[0]);
            }
            finally
            {
                // Runs on every path, so the final status always reflects the flag set by the
                // chosen mode.
                if (flag)
                {
                    command.Complate(true, null, rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(3408));
                }
                else
                {
                    command.Complate(false, null, rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(3542));
                }
            }
        }

        /// <summary>
        /// A null key returns true without calling the service. Otherwise the result is true
        /// whatever SubmitAccountBudget returned; failures reach the caller only as exceptions.
        /// </summary>
        private bool UpdateAccountBudget(DBKey key, double budget)
        {
            bool result;
            if (key == null)
            {
                result = true;
            }
            else
            {
                int num = 0;
                // One step out of one, so progress jumps straight from 0 to complete.
                int num2 = 1;
                AccountInfoType accountInfoType = new AccountInfoType();
                accountInfoType.accountid = key.Key.ToLong();
                accountInfoType.budget = budget;
                // The XML service proxy transmits value-type fields only when their Specified flag
                // is true, so both flags must be set or the id and budget are left out of the
                // request.
                accountInfoType.accountidSpecified = true;
                accountInfoType.budgetSpecified = true;
                num++;
                // A 200 ms pause follows each successful submission to space out calls to the
                // service.
                if (this.SubmitAccountBudget(key.Key.ToLong(), accountInfoType))
                {
                    Thread.Sleep(200);
                }
                BidKeywordUpdater.taskCommand.Report((double)num, (double)num2, rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(51594), null);
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Consumes planIds in batches of up to 450 by removing from the front. For example, 1000
        /// ids give batches of 450, 450 and 100, reporting 450/1000, 900/1000 and 1000/1000. The
        /// key must be non-null here because key.Key is read directly.
        /// </summary>
        private bool UpdatePlanBudgets(DBKey key, List<long> planIds, double budget)
        {
            bool result;
            if (planIds == null || !(planIds.Count > 0))
            {
                result = true;
            }
            else
            {
                int num = 0;
                int count = planIds.Count;
                do
                {
                    List<CpcPlanType> list = new List<CpcPlanType>();
                    for (int i = 0; i < 450; i++)
                    {
                        if (planIds.Count <= 0)
                        {
                            break;
                        }
                        CpcPlanType cpcPlanType = new CpcPlanType();
                        // Always taking index 0 and then removing it walks the list in order while
                        // emptying it.
                        cpcPlanType.cpcPlanId = planIds[0];
                        cpcPlanType.budget = budget;
                        cpcPlanType.cpcPlanIdSpecified = true;
                        cpcPlanType.budgetSpecified = true;
                        list.Add(cpcPlanType);
                        planIds.RemoveAt(0);
                    }
                    // Progress is cumulative across batches, measured against the count captured
                    // before the list was emptied.
                    num += list.Count;
                    if (this.SubmitPlanBudgets(key.Key.ToLong(), list))
                    {
                        Thread.Sleep(200);
                    }
                    BidKeywordUpdater.taskCommand.Report((double)num, (double)count, rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(50586), null);
                }
                while (planIds.Count > 0);
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Same batching as UpdatePlanBudgets but with keywordBatchSize per call; 1200 entries
        /// become batches of 500, 500 and 200. The cpcs list is emptied as it is sent, and the
        /// keyword dictionary is passed through only to derive mobile prices.
        /// </summary>
        private bool UpdateKeywordPrices(DBKey key, List<CpcType> cpcs, Dictionary<long, MBidKeyword> keywords)
        {
            bool result;
            if (cpcs == null || !(cpcs.Count > 0))
            {
                result = true;
            }
            else
            {
                int num = 0;
                int count = cpcs.Count;
                do
                {
                    List<CpcType> list = new List<CpcType>();
                    for (int i = 0; i < BidKeywordUpdater.keywordBatchSize; i++)
                    {
                        if (cpcs.Count <= 0)
                        {
                            break;
                        }
                        list.Add(cpcs[0]);
                        cpcs.RemoveAt(0);
                    }
                    num += list.Count;
                    if (this.SubmitKeywordPrices(key.Key.ToLong(), list, keywords))
                    {
                        Thread.Sleep(200);
                    }
                    BidKeywordUpdater.taskCommand.Report((double)num, (double)count, rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(51618), null);
                }
                while (cpcs.Count > 0);
                result = true;
            }
            return result;
        }

        /// <summary>
        /// A non-positive account id throws a plain Exception, which UpdateBudgetTask handles in
        /// its generic catch rather than the BidException branch.
        /// </summary>
        private bool SubmitAccountBudget(long accountId, AccountInfoType accountInfo)
        {
            bool result;
            if (accountId <= 0L)
            {
                throw new Exception(rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(51650) + accountId);
            }
            SogouAuthHeader authHeader = AppGlobal.GetAuthHeader(accountId);
            ServiceAccount serviceAccount = new ServiceAccount(authHeader);
            ApiResult<AccountInfoType> apiResult = serviceAccount.updateAccountInfo(accountInfo);
            int num = 0;
            // This code is checked only on the first response: when it matches, a dialog is shown
            // and true is returned with no retry and no local write.
            if (apiResult.status != ResultStatus.Success && apiResult.header.failures != null && apiResult.header.failures.Count > 0 && apiResult.header.failures[0].code == 1000004)
            {
                Application.Current.Dispatcher.Invoke(new Action(delegate ()
                {
                    MessageDialog.Show(rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(58096), rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(3010), MessageBoxButton.OK);
                }), new object[0]);
                result = true;
            }
            else
            {
                // Up to three retries follow the first call, so the service is called at most four
                // times.
                while (apiResult.status != ResultStatus.Success && num < 3)
                {
                    apiResult = serviceAccount.updateAccountInfo(accountInfo);
                    num++;
                }
                if (apiResult.status != ResultStatus.Success)
                {
                    throw new BidException(rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(51710) + apiResult.getFirstErroMsg());
                }
                // Only after the service accepts the change is the budget written to the local
                // SQLite store for this account, marked with IsBudget; the method returns that
                // write's result.
                MAccount mAccount = new MAccount();
                mAccount.SetAccountID(accountInfo.accountid);
                mAccount.SetBudget(accountInfo.budget);
                mAccount.IsBudget = true;
                result = BAccountBase.Update(new DBKey
                {
                    Type = DBType.Sqlite,
                    Key = accountId.ToString()
                }, mAccount, null);
            }
            return result;
        }

        /// <summary>
        /// Retries up to three times like the account path, but checks the failure code only after
        /// retries are exhausted. On success the plan ids and budgets echoed back in the response
        /// body, not the values sent, are written locally.
        /// </summary>
        private bool SubmitPlanBudgets(long accountId, List<CpcPlanType> plans)
        {
            bool result;
            if (accountId <= 0L)
            {
                throw new Exception(rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(51730) + accountId);
            }
            if (plans == null || !(plans.Count > 0))
            {
                result = true;
            }
            else
            {
                SogouAuthHeader authHeader = AppGlobal.GetAuthHeader(accountId);
                ServiceCpcPlan serviceCpcPlan = new ServiceCpcPlan(authHeader);
                ApiResult<List<CpcPlanType>> apiResult = serviceCpcPlan.updateCpcPlan(plans);
                int num = 0;
                while (apiResult.status != ResultStatus.Success && num < 3)
                {
                    apiResult = serviceCpcPlan.updateCpcPlan(plans);
                    num++;
                }
                if (apiResult.status != ResultStatus.Success || apiResult.body == null)
                {
                    // Failure code 4 shows a dialog and returns true, so this batch counts as
                    // handled and UpdatePlanBudgets continues with the next batch.
                    if (apiResult.header.failures != null && apiResult.header.failures.Count > 0 && apiResult.header.failures[0].code == 4)
                    {
                        Application.Current.Dispatcher.Invoke(new Action(delegate ()
                        {
                            MessageDialog.Show(rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(58096), rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(3010), MessageBoxButton.OK);
                        }), new object[0]);
                        return true;
                    }
                    // Any other failure, or a successful status with no body, aborts the remaining
                    // batches through a BidException.
                    throw new BidException(rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(51784) + apiResult.getFirstErroMsg());
                }
                else
                {
                    List<MPlan> list = new List<MPlan>();
                    foreach (CpcPlanType cpcPlanType in apiResult.body)
                    {
                        MPlan mPlan = new MPlan();
                        mPlan.SetPlanId(cpcPlanType.cpcPlanId);
                        mPlan.Budget = cpcPlanType.budget;
                        mPlan.IsBudget = true;
                        list.Add(mPlan);
                    }
                    result = BPlanBase.Update(new DBKey
                    {
                        Type = DBType.Sqlite,
                        Key = accountId.ToString()
                    }, list, null, null);
                }
            }
            return result;
        }

        /// <summary>
        /// Sends one batch of bids, retrying up to three times, and writes the returned status and
        /// prices into the local keyword table. A BidException ends the whole UpdateKeywordPrices
        /// loop, so later batches are not sent.
        /// </summary>
        private bool SubmitKeywordPrices(long accountId, List<CpcType> cpcs, Dictionary<long, MBidKeyword> keywords)
        {
            bool result;
            if (accountId <= 0L)
            {
                throw new Exception(rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(51092) + accountId);
            }
            if (cpcs == null || !(cpcs.Count > 0))
            {
                result = true;
            }
            else
            {
                SogouAuthHeader authHeader = AppGlobal.GetAuthHeader(accountId);
                ServiceCpc serviceCpc = new ServiceCpc(authHeader);
                ApiResult<List<CpcType>> apiResult = serviceCpc.updateCpc(cpcs);
                int num = 0;
                while (apiResult.status != ResultStatus.Success && num < 3)
                {
                    apiResult = serviceCpc.updateCpc(cpcs);
                    // Only the responses to retries are inspected for these codes; either one
                    // stops retrying at once with a BidException.
                    if (apiResult.header.failures != null && apiResult.header.failures.Count > 0)
                    {
                        if (apiResult.header.failures[0].code == 1020011)
                        {
                            throw new BidException(rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(51804));
                        }
                        if (apiResult.header.failures[0].code == 4)
                        {
                            throw new BidException(rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(51842));
                        }
                    }
                    num++;
                }
                if (apiResult.status != ResultStatus.Success || apiResult.body == null)
                {
                    throw new BidException(rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(51868) + apiResult.getFirstErroMsg());
                }
                List<MBidKeyword> list = new List<MBidKeyword>();
                foreach (CpcType cpcType in apiResult.body)
                {
                    MBidKeyword mBidKeyword = new MBidKeyword();
                    mBidKeyword.SetKeywordID(cpcType.cpcId);
                    // Status and PC price come from the service response, not from the values that
                    // were sent.
                    mBidKeyword.OnlineStatus = (SogouEnum.OnlineStatus)cpcType.status;
                    mBidKeyword.PCPrice = cpcType.price;
                    if (keywords.ContainsKey(cpcType.cpcId))
                    {
                        mBidKeyword.MobilePrice = mBidKeyword.PCPrice * keywords[cpcType.cpcId].PriceRatio;
                        mBidKeyword.MobilePrice = mBidKeyword.MobilePrice.ToDoubleF2();
                    }
                    else
                    {
                        // Keywords absent from the cache get a mobile price equal to the PC price.
                        mBidKeyword.MobilePrice = mBidKeyword.PCPrice;
                    }
                    // Only keywords with IsOnlineStatus or IsPCPrice set are included in the local
                    // update.
                    if (mBidKeyword.IsOnlineStatus || mBidKeyword.IsPCPrice)
                    {
                        list.Add(mBidKeyword);
                    }
                }
                result = BBidKeywordBase.Update(new DBKey
                {
                    Type = DBType.Sqlite,
                    Key = accountId.ToString()
                }, list, null, null);
            }
            return result;
        }

        /// <summary>
        /// Loads rows only when the cache is empty, limited to the listed columns for this
        /// instance's keyword ids. Assigning through the indexer keeps the last row for a repeated
        /// id instead of throwing.
        /// </summary>
        private void LoadKeywordCache()
        {
            if (BidKeywordUpdater.keywordCache.Count <= 0)
            {
                List<MBidKeyword> list = BBidKeyword.GetList(this.dbKey, this.keywordIds, new EBidKeyword[]
                {
                EBidKeyword.KeywordID,
                EBidKeyword.PriceRatio,
                EBidKeyword.MobilePrice,
                EBidKeyword.InitPCPrice,
                EBidKeyword.InitMobilePrice,
                EBidKeyword.PriceRatioType,
                EBidKeyword.ONLINESTATUS
                });
                foreach (MBidKeyword mBidKeyword in list)
                {
                    BidKeywordUpdater.keywordCache[mBidKeyword.KeywordID] = mBidKeyword;
                }
            }
        }

        /// <summary>
        /// Sends one entry per id in keywordIds with the same price, including ids missing from the
        /// cache; this mode applies neither the 0.3 floor nor the 999.99 ceiling. An empty cache
        /// shows a dialog and returns false without calling the service.
        /// </summary>
        private bool SetFixedPrice(double price)
        {
            List<CpcType> list = new List<CpcType>();
            if (BidKeywordUpdater.keywordCache.Count <= 0)
            {
                this.LoadKeywordCache();
            }
            bool result;
            if (BidKeywordUpdater.keywordCache == null || !(BidKeywordUpdater.keywordCache.Count > 0))
            {
                Application.Current.Dispatcher.Invoke(new Action(delegate ()
                {
                    MessageDialog.Show(rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(58154), rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(3010), MessageBoxButton.OK);
                }), new object[0]);
                result = false;
            }
            else
            {
                foreach (long num in this.keywordIds)
                {
                    list.Add(new CpcType
                    {
                        cpcId = num,
                        price = price,
                        cpcIdSpecified = true,
                        priceSpecified = true
                    });
                }
                result = this.UpdateKeywordPrices(this.dbKey, list, BidKeywordUpdater.keywordCache);
            }
            return result;
        }

        /// <summary>
        /// Direction 0 raises, 1 lowers and any other value returns the price unchanged; rate is a
        /// fraction of the current price. For example, price 2.00, rate 0.1 and direction 0 give
        /// 2.2, capped to 2.1 when limit is 2.1; a limit of 0 or less disables the cap, leaving
        /// only the 999.99 ceiling.
        /// </summary>
        private double CalculatePercentPrice(double price, double rate, double limit, int direction)
        {
            if (direction == 0)
            {
                double num = price + price * rate;
                if (num > limit && limit > 0.0)
                {
                    num = limit;
                }
                if (num > 999.99)
                {
                    num = 999.99;
                }
                return num;
            }
            if (direction != 1)
            {
                return price;
            }
            // When lowering, limit acts as a floor and minPrice is applied last. For example,
            // price 1.00 and rate 0.8 give 0.2, raised to a limit of 0.25 and then to minPrice
            // 0.3.
            double num2 = price - price * rate;
            if (num2 < limit && limit > 0.0)
            {
                num2 = limit;
            }
            if (num2 < this.minPrice)
            {
                num2 = this.minPrice;
            }
            return num2;
        }

        /// <summary>
        /// Iterates the cache rather than keywordIds, so only keywords that loaded from the
        /// database are changed. Keywords whose PriceRatioType is Mobile are adjusted from their
        /// mobile price; all others from their PC price.
        /// </summary>
        private bool AdjustPriceByPercent(double rate, double limit, int direction)
        {
            if (BidKeywordUpdater.keywordCache.Count <= 0)
            {
                this.LoadKeywordCache();
            }
            bool result;
            if (BidKeywordUpdater.keywordCache == null || !(BidKeywordUpdater.keywordCache.Count > 0))
            {
                Application.Current.Dispatcher.Invoke(new Action(delegate ()
                {
                    MessageDialog.Show(rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(58154), rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(3010), MessageBoxButton.OK);
                }), new object[0]);
                result = false;
            }
            else
            {
                List<CpcType> list = new List<CpcType>();
                foreach (KeyValuePair<long, MBidKeyword> keyValuePair in BidKeywordUpdater.keywordCache)
                {
                    MBidKeyword value = keyValuePair.Value;
                    list.Add(new CpcType
                    {
                        cpcId = value.KeywordID,
                        price = ((value.PriceRatioType == SogouEnum.PriceRatioType.Mobile) ? this.CalculatePercentPrice(value.MobilePrice, rate, limit, direction) : this.CalculatePercentPrice(value.PCPrice, rate, limit, direction)),
                        cpcIdSpecified = true,
                        priceSpecified = true
                    });
                }
                result = this.UpdateKeywordPrices(this.dbKey, list, BidKeywordUpdater.keywordCache);
            }
            return result;
        }

        /// <summary>
        /// Same flow as AdjustPriceByPercent, with CalculateAmountPrice adding or subtracting a
        /// fixed amount instead of a fraction.
        /// </summary>
        private bool AdjustPriceByAmount(double amount, double limit, int direction)
        {
            if (BidKeywordUpdater.keywordCache.Count <= 0)
            {
                this.LoadKeywordCache();
            }
            bool result;
            if (BidKeywordUpdater.keywordCache == null || !(BidKeywordUpdater.keywordCache.Count > 0))
            {
                Application.Current.Dispatcher.Invoke(new Action(delegate ()
                {
                    MessageDialog.Show(rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(58154), rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(3010), MessageBoxButton.OK);
                }), new object[0]);
                result = false;
            }
            else
            {
                List<CpcType> list = new List<CpcType>();
                foreach (KeyValuePair<long, MBidKeyword> keyValuePair in BidKeywordUpdater.keywordCache)
                {
                    MBidKeyword value = keyValuePair.Value;
                    list.Add(new CpcType
                    {
                        cpcId = value.KeywordID,
                        price = ((value.PriceRatioType == SogouEnum.PriceRatioType.Mobile) ? this.CalculateAmountPrice(value.MobilePrice, amount, limit, direction) : this.CalculateAmountPrice(value.PCPrice, amount, limit, direction)),
                        cpcIdSpecified = true,
                        priceSpecified = true
                    });
                }
                result = this.UpdateKeywordPrices(this.dbKey, list, BidKeywordUpdater.keywordCache);
            }
            return result;
        }

        /// <summary>
        /// For example, price 1.00, amount 0.5 and direction 0 give 1.5, capped by a positive limit
        /// and by 999.99. Price 0.60, amount 0.5 and direction 1 give 0.1, raised to a positive
        /// limit if above it and then to minPrice 0.3.
        /// </summary>
        private double CalculateAmountPrice(double price, double amount, double limit, int direction)
        {
            if (direction == 0)
            {
                double num = price + amount;
                if (num > limit && limit > 0.0)
                {
                    num = limit;
                }
                if (num > 999.99)
                {
                    num = 999.99;
                }
                return num;
            }
            if (direction != 1)
            {
                return price;
            }
            double num2 = price - amount;
            if (num2 < limit && limit > 0.0)
            {
                num2 = limit;
            }
            if (num2 < this.minPrice)
            {
                num2 = this.minPrice;
            }
            return num2;
        }

        /// <summary>
        /// Ids missing from the cache are skipped; each remaining keyword is sent its stored
        /// initial mobile price if its PriceRatioType is Mobile, otherwise its initial PC price.
        /// </summary>
        private bool RestoreInitPrice()
        {
            List<CpcType> list = new List<CpcType>();
            if (BidKeywordUpdater.keywordCache.Count <= 0)
            {
                this.LoadKeywordCache();
            }
            bool result;
            if (BidKeywordUpdater.keywordCache == null || !(BidKeywordUpdater.keywordCache.Count > 0))
            {
                Application.Current.Dispatcher.Invoke(new Action(delegate ()
                {
                    MessageDialog.Show(rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(58154), rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(3010), MessageBoxButton.OK);
                }), new object[0]);
                result = false;
            }
            else
            {
                foreach (long num in this.keywordIds)
                {
                    CpcType cpcType = new CpcType();
                    cpcType.cpcId = num;
                    if (BidKeywordUpdater.keywordCache.ContainsKey(num))
                    {
                        cpcType.price = ((BidKeywordUpdater.keywordCache[num].PriceRatioType == SogouEnum.PriceRatioType.Mobile) ? BidKeywordUpdater.keywordCache[num].InitMobilePrice : BidKeywordUpdater.keywordCache[num].InitPCPrice);
                        cpcType.cpcIdSpecified = true;
                        cpcType.priceSpecified = true;
                        list.Add(cpcType);
                    }
                }
                result = this.UpdateKeywordPrices(this.dbKey, list, BidKeywordUpdater.keywordCache);
            }
            return result;
        }

        /// <summary>
        /// Restores prices saved under one backup id; a keyword is sent only when it is both in the
        /// cache and in the backup details.
        /// </summary>
        private bool RestoreBackupPrice(string backupId)
        {
            List<CpcType> list = new List<CpcType>();
            if (BidKeywordUpdater.keywordCache.Count <= 0)
            {
                this.LoadKeywordCache();
            }
            bool result;
            if (BidKeywordUpdater.keywordCache == null || !(BidKeywordUpdater.keywordCache.Count > 0))
            {
                Application.Current.Dispatcher.Invoke(new Action(delegate ()
                {
                    MessageDialog.Show(rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(58154), rsDFPPhYywS5ZlBLD6.xQhRsfQ1tG(3010), MessageBoxButton.OK);
                }), new object[0]);
                result = false;
            }
            else
            {
                // Details are fetched only for this instance's keyword ids, keyed by keyword id.
                Dictionary<long, MKPriceBackupDetail> detaillDic = BKPriceBackupDetail.GetDetaillDic(this.dbKey, backupId, this.keywordIds);
                foreach (long num in this.keywordIds)
                {
                    if (BidKeywordUpdater.keywordCache.ContainsKey(num) && detaillDic.ContainsKey(num))
                    {
                        CpcType cpcType = new CpcType();
                        cpcType.cpcId = num;
                        // Mobile-ratio keywords take the backed-up mobile price (MBPrice); all
                        // others take the backed-up PC price.
                        if (BidKeywordUpdater.keywordCache[num].PriceRatioType == SogouEnum.PriceRatioType.Mobile)
                        {
                            cpcType.price = detaillDic[num].MBPrice;
                        }
                        else
                        {
                            cpcType.price = detaillDic[num].PCPrice;
                        }
                        cpcType.cpcIdSpecified = true;
                        cpcType.priceSpecified = true;
                        list.Add(cpcType);
                    }
                }
                result = this.UpdateKeywordPrices(this.dbKey, list, BidKeywordUpdater.keywordCache);
            }
            return result;
        }

        /// <summary>
        /// Runs once before the type is first used, so the cache dictionary exists before any
        /// constructor calls Clear on it.
        /// </summary>
        static BidKeywordUpdater()
        {
            BidKeywordUpdater.keywordBatchSize = 500;
            BidKeywordUpdater.keywordCache = new Dictionary<long, MBidKeyword>();
            BidKeywordUpdater.taskCommand = null;
        }
    }
}
