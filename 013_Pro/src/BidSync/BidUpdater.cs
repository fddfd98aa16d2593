/*
 * Changes account and plan budgets and keyword bid prices through the qh360api services, then
 * writes each accepted change to the local BidQH360 store. Each Start method creates a task
 * command through CmdManager, keeps it in the static MBidKeywordCommand, shows a progress dialog
 * and hands its arguments to UpdateBudgetTask or UpdateKeywordTask, which dispatch to the worker
 * methods and finish the command with Complate. Workers send plans in batches of 100 and keywords
 * in batches of 500, pausing 200 ms after each successful call. Keyword operations read prices and
 * ratio data from the static dicKPriceBackupKeyword, which the constructor clears and each keyword
 * method reloads through ImportKeywordData when empty.
 */
using Pro.Bidding.Common;
using Pro.Bidding.ExceptionEx;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Client.Controls.ProgressBar;
using Pro.BidQH360.Common;
using Pro.BidQH360.Enum;
using Pro.BidQH360.Model.BidData;
using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Common;
using System.Threading;
using System.Windows;
using Jwsem.qh360api.Model;
using System.Runtime.CompilerServices;
using keywordUpdateReq = Jwsem.qh360api.Model.MKeywordInfo.keywordUpdateReq;
using keywordUpdateRsp = Jwsem.qh360api.Model.MKeywordInfo.keywordUpdateRsp;
using campaignUpdateReq = Jwsem.qh360api.Model.MCampaignInfo.campaignUpdateReq;
using capaignBatchUpdateRsp = Jwsem.qh360api.Model.MCampaignInfo.capaignBatchUpdateRsp;

namespace BidSync
{
    /// <summary>
    /// 预算及关键词价格更新操作类
    /// </summary>
    internal partial class BidUpdater
    {
        #region 类变量
        /// <summary>
        /// 一次更新条数
        /// </summary>
        static int UpdateLimit = 500;

        /// <summary>
        /// 备份关键词价格Keyword
        /// </summary>
        static Dictionary<long, MBidKeyword> dicKPriceBackupKeyword = new Dictionary<long, MBidKeyword>();

        /// <summary>
        /// 当前执行的任务
        /// </summary>
        static TaskCommand MBidKeywordCommand = null;

        #endregion

        #region 变量
        /// <summary>
        /// Lowest price a downward adjustment may yield: AdjustmentControls and AdjustmentByAmount
        /// raise any lowered result below it to 0.3, after applying the caller's own floor, so a
        /// caller floor under 0.3 has no effect.
        /// </summary>
        double MobilePriceMin = 0.3;


        /// <summary>
        /// 与DB 交互的数据
        /// </summary>
        DBKey _DBKey = null;

        /// <summary>
        /// 备份Key
        /// </summary>
        string _backupUUID = string.Empty;

        /// <summary>
        /// 关键词ID集
        /// </summary>
        List<long> l_KeywordID = new List<long>();

        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="psender">读数据</param>
        /// <param name="keywordIDList">关键词ID集合</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal BidUpdater(DBKey psender, List<long> keywordIDList)
        {
            //初始化
            _DBKey = null;
            // The static keyword cache is cleared at the end of the constructor, so every new
            // BidUpdater makes the keyword methods reload it through ImportKeywordData on first
            // use; because the cache is static, this also discards data loaded by any earlier
            // instance.
            _backupUUID = string.Empty;
            l_KeywordID = new List<long>();

            //设置
            _DBKey = psender;
            // Keeps a reference to the caller's list, not a copy, so later changes to that list
            // change which IDs are processed and the counts that are logged.
            l_KeywordID = keywordIDList;
            //清除备份
            dicKPriceBackupKeyword.Clear();
        }
        #endregion

        #region 修改账户限额操作
        /// <summary>
        /// 提交修改限额任务
        /// </summary>
        /// <param name="accountId">账户ID</param>
        /// <param name="planIDList">计划ID集合，为空时修改账户限额</param>
        /// <param name="budget">限额</param>
        /// <param name="name">任务名称</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool StartBudgetUpdate(long accountId, List<long> planIDList, double budget, string name = "")
        {
            // Packs the budget and the target kind into one BudgetSettings object, which Excute
            // hands to UpdateBudgetTask as its second argument.
            BudgetSettings mbudget = new BudgetSettings();
            mbudget.SetBudget(budget);
            // Progress total: 1 for an account-level change, otherwise the number of plans, so 250
            // plan IDs give a bar that runs to 250.
            int maxCount = 1;
            try
            {
                // A null or empty plan list means the account budget is changed; UpdateBudgetTask
                // branches on the kind set here.
                if (planIDList == null || planIDList.Count == 0)
                    mbudget.SetBudgetType(BidTargets.ObjectKind.Account);
                else
                {
                    mbudget.SetBudgetType(BidTargets.ObjectKind.Plan);
                    maxCount = planIDList.Count;
                }

                // The command runs UpdateBudgetTask and is stored in the static field that the
                // worker methods report progress to, replacing whichever command was held before.
                MBidKeywordCommand = CmdManager.CreateTaskCommand(MyTools.NewGuid(), name, "修改" + name + "限额", new TaskCommand.CommandFunEventHandler(UpdateBudgetTask), true, false);
                // A null command is treated as a request that came too soon after another: the
                // user is told and nothing runs.
                if (MBidKeywordCommand == null)
                {
                    // Dispatcher.Invoke runs the dialog on the WPF UI thread and blocks this
                    // thread until the delegate has finished.
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            Pro.BidQH360.Client.ExControls.Windows.MessageDialog.Show("更新操作过于频繁！", "提示", System.Windows.MessageBoxButton.OK);
                        }));//切换过快
                    return false;
                }

                // Created before Excute so the bar can be passed to the task as its third
                // argument.
                EditorProgressBar Edit_Bar = new EditorProgressBar(MBidKeywordCommand, 500, null);

                // Reports 0 of maxCount before execution starts so the bar begins empty.
                MBidKeywordCommand.Report(0, maxCount, "修改" + name + "限额", null);
                // Argument order matters: UpdateBudgetTask reads paramlist[0] as the plan list,
                // [1] as the BudgetSettings and [2] as the progress bar.
                MBidKeywordCommand.Excute(planIDList, mbudget, Edit_Bar);
                // The dialog is shown only for more than one plan; a single plan or an account
                // change runs without it.
                if (planIDList != null && planIDList.Count > 1)
                    Edit_Bar.ShowDialog();

                // True means the task was submitted, not that the budget changed; the outcome is
                // reported through the command.
                return true;
            }
            catch (Exception ex)
            {
                // Failures while creating or starting the task are logged and reported to the
                // caller as false.
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// 修改账户限额操作
        /// </summary>
        /// <param name="Counter"></param>
        /// <param name="paramlist"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateBudgetTask(TaskCommand Counter, params object[] paramlist)
        {
            // Stays -1 unless UpdatePlanBudget sets it from a 30911 or 30505 API failure; the
            // finally block reads it to choose a message.
            long errcode = -1;
            // Becomes true only when a worker returns true normally; any exception leaves it
            // false, so the finally block reports failure.
            bool ret = false;

            // Given a fresh instance up front so the catch blocks have an object to call
            // GetBudgetType on if an exception occurs before the argument is read.
            BudgetSettings mbudget = new BudgetSettings();
            EditorProgressBar cr = paramlist[2] as EditorProgressBar;
            try
            {
                // A cancelled command is closed with a null result before any API call is made.
                if (Counter.IsCancel)
                {
                    Counter.Complate(null, null, "操作取消！");
                    return;
                }

                //获取需要更新操作的数据
                List<long> planIDList = paramlist[0] as List<long>;
                // Replaces the placeholder with the settings built by StartBudgetUpdate.
                mbudget = paramlist[1] as BudgetSettings;

                //账户操作
                if (mbudget.GetBudgetType() == BidTargets.ObjectKind.Account)
                {
                    // Account path: the account ID comes from the DBKey held since construction.
                    ret = UpdateAccountBudget(_DBKey, mbudget.GetBudget());
                }
                else
                {
                    // Plan path: sends the same budget to every listed plan in batches; errcode
                    // receives the failure code that stopped it, if any.
                    ret = UpdatePlanBudget(_DBKey, planIDList, mbudget.GetBudget(), out errcode);
                }



            }
            catch (BidException bidEx)
            {
                // A BidException's own message is shown to the user as is.
                Counter.Complate(false, null, "执行任务出错！");
                if (mbudget.GetBudgetType() == BidTargets.ObjectKind.Account)
                    BidQH360ClientLog.BidKeyword.Print.Error("修改账户预算遇到错误:", bidEx);
                else
                    BidQH360ClientLog.BidKeyword.Print.Error("修改计划预算遇到错误:", bidEx);

                Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        Pro.BidQH360.Client.ExControls.Windows.MessageDialog.Show(bidEx.Message, "提示", System.Windows.MessageBoxButton.OK);
                    }));
            }
            catch (Exception ex)
            {
                // Any other exception gets a generic message built from the budget kind's
                // ToString.
                Counter.Complate(false, null, "执行任务出错！");
                BidQH360ClientLog.BidKeyword.Print.Error("修改预算遇到错误:", ex);

                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    Pro.BidQH360.Client.ExControls.Windows.MessageDialog.Show(mbudget.GetBudgetType().ToString() + "限额修改失败！", "提示", System.Windows.MessageBoxButton.OK);
                }));
            }
            finally
            {
                // The finally block also runs after either catch block, so a failed run always
                // reaches the else branch below.
                if (ret)
                {
                    Counter.Complate(true, null, "执行完毕！");
                }
                else
                {
                    // Only the two plan failure codes that UpdateCampaignInfo returns instead of
                    // throwing get a message here: 30911 when the PC budget would exceed the
                    // account budget, 30505 when the plan does not exist; other codes show
                    // nothing.
                    Counter.Complate(false, null, "执行任务出错！");
                    Pro.BidQH360.Client.Common.InvokeHelper.Invoke(Pro.BidQH360.Client.BidKeyword.SetMainManager.MainForm, new Action(() =>
                    {
                        if (errcode == 30911)
                            Pro.BidQH360.Client.ExControls.Windows.MessageDialog.Show("PC预算不得超过账户预算", "提示", System.Windows.MessageBoxButton.OK);
                        else if (errcode == 30505)
                            Pro.BidQH360.Client.ExControls.Windows.MessageDialog.Show("推广计划不存在!", "提示", System.Windows.MessageBoxButton.OK);

                    }), "", 0);

                }

            }
        }


        /// <summary>
        /// 修改账户限额
        /// </summary>
        /// <param name="psender">读写管理者</param>
        /// <param name="budget"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool UpdateAccountBudget(DBKey psender, double budget)
        {
            // With no DBKey there is nothing to update, and the call counts as success.
            if (psender == null) return true;

            // Single-step progress: the account update counts as 1 of 1.
            int ProCount = 0;
            int maxCount = 1;
            ProCount++;

            // Sends the new PC budget and writes it locally; the 200 ms pause follows only a true
            // result.
            if (UpdateAccountBuget(psender.Key.ToLong(), budget))
                Thread.Sleep(200);

            // Progress is reported as finished and true is returned whether UpdateAccountBuget
            // returned true or false (the 20206 case or a failed local write); its other API
            // errors arrive as exceptions.
            MBidKeywordCommand.Report(ProCount, maxCount, "执行完毕！", null);
            return true;
        }
        /// <summary>
        /// 修改计划限额
        /// </summary>
        /// <param name="psender">读数据</param>
        /// <param name="planIDList"></param>
        /// <param name="budget"></param>
        /// <param name="errcode"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool UpdatePlanBudget(DBKey psender, List<long> planIDList, double budget, out long errcode)
        {
            // Assigned first because an out parameter must be set before the early return below.
            errcode = -1;
            // A null or empty list means nothing to send, which counts as success.
            if (planIDList == null || planIDList.Count <= 0) return true;

            int ProCount = 0;
            int maxCount = planIDList.Count;
            // Buffer for the current batch: it is sent once it holds 100 requests and cleared
            // after each successful send.
            List<campaignUpdateReq> cpnlist = new List<campaignUpdateReq>();

            for (int i = 0; i < maxCount; i++)
            {
                cpnlist.Add(new campaignUpdateReq()
                {
                    id = planIDList[i],
                    budget = budget
                });
                // Worked example: with 250 plans, batches go out at the 100th and 200th item and
                // the last 50 after the loop, so progress reads 100, 200 and then 250 of 250.
                if (cpnlist.Count < 100) continue;

                // A batch failing with 30911 or 30505 returns false at once with errcode set;
                // batches already sent stay changed and later ones are never sent. Other failures
                // throw.
                if (UpdateCampaignInfo(psender.Key.ToLong(), cpnlist, out errcode))
                    Thread.Sleep(200);
                else
                    return false;

                ProCount += cpnlist.Count;
                MBidKeywordCommand.Report(ProCount, maxCount, "更新成功！", null);
                cpnlist.Clear();
            }

            // Sends the remainder of fewer than 100 requests left after the loop.
            if (cpnlist.Count > 0)
            {
                if (UpdateCampaignInfo(psender.Key.ToLong(), cpnlist, out errcode))
                    Thread.Sleep(200);
                else
                    return false;

                ProCount += cpnlist.Count;
                MBidKeywordCommand.Report(ProCount, maxCount, "更新成功！", null);
                cpnlist.Clear();
            }

            return true;
        }

        /// <summary>
        /// 更新账户
        /// </summary>
        /// <param name="accoutid"></param>
        /// <param name="budget"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool UpdateAccountBuget(long accoutid, double budget)
        {
            // An account ID of zero or below is rejected before any API call.
            if (accoutid <= 0) throw new Exception("更新账户失败,账户ID为:" + accoutid);

            Jwsem.qh360api.Model.accountUpdateBudgetRsp rsp = null;

            // Builds an AccountService client authenticated for this account.
            Jwsem.qh360api.Common.APIAuthHeader authHeader = AppGlobal.GetAuthHeader(accoutid);
            Jwsem.qh360api.Api.AccountService API = new Jwsem.qh360api.Api.AccountService(authHeader);
            // Only the PC budget is sent, through platType "pc".
            Jwsem.qh360api.Common.APIResult<Jwsem.qh360api.Model.accountUpdateBudgetRsp> result = API.updateBudget(new Jwsem.qh360api.Model.accountUpdateBudgetReq()
            {
                budget = budget,
                platType = "pc"
            });
            rsp = result.body;

            // The call counts as failed if its status is not SUCCESS or it came back without a
            // body.
            if (result.status != Jwsem.qh360api.Common.ResultStatus.SUCCESS || rsp == null)
            {
                if (result.failures != null && result.failures.Count > 0)
                {
                    // Code 20206 (budget below the day's spend, per the message) is shown to the
                    // user and returned as false; any other failure code is thrown with its code
                    // and message, and no failure list at all throws a generic error.
                    if (result.failures[0].code == 20206)
                    {
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                Pro.BidQH360.Client.ExControls.Windows.MessageDialog.Show("账户预算不能低于当日消费", "提示", System.Windows.MessageBoxButton.OK);
                            }));
                        return false;
                    }
                    else
                        throw new Exception(result.failures[0].code + result.failures[0].message);
                }
                else throw new Exception("更新账户失败,请联系开发人员");
            }

            // Once the API has accepted the change, the same budget is written to the local
            // BidQH360 store keyed by the account ID, and that write's result is returned.
            MAccount account = new MAccount();
            account.SetAccountID(accoutid);
            account.SetBudget(budget);
            account.IsBudget = true;

            return BAccountBase.Update(new DBKey
            {
                Type = DBType.BidQH360,
                Key = accoutid.ToString()
            }, account);
        }

        /// <summary>
        /// Sends one batch of plan budget updates through CampaignService.batchUpdate with up to
        /// three attempts, then writes the new budgets locally. It returns false with errcode set
        /// only when the first item failure is 30911 or 30505; other failures throw, and on success
        /// the local write decides the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool UpdateCampaignInfo(long accountid, List<campaignUpdateReq> PList, out long errcode)
        {
            // Set before any throw or return because it is an out parameter.
            errcode = -1;
            if (accountid <= 0) throw new Exception("更新推广计划失败,账户ID为:" + accountid);
            if (PList == null || PList.Count <= 0) return true;

            List<MPlan> planlist = new List<MPlan>();
            capaignBatchUpdateRsp rsp = null;

            Jwsem.qh360api.Common.APIAuthHeader authHeader = AppGlobal.GetAuthHeader(accountid);
            Jwsem.qh360api.Api.CampaignService API = new Jwsem.qh360api.Api.CampaignService(authHeader);
            // Starts as an empty result with rsp still null, so the retry loop below always calls
            // batchUpdate at least once.
            Jwsem.qh360api.Common.APIResult<capaignBatchUpdateRsp> result = new Jwsem.qh360api.Common.APIResult<capaignBatchUpdateRsp>();

            int tryCount = 0;
            // && binds tighter than ||, so this reads result == null || (not yet successful &&
            // fewer than 3 tries): the call repeats until it returns SUCCESS with a body or three
            // attempts have been made.
            while (result == null || (result.status != Jwsem.qh360api.Common.ResultStatus.SUCCESS || rsp == null) && tryCount < 3)
            {
                result = API.batchUpdate(PList);
                rsp = result.body;
                tryCount++;
            }

            List<long> failids = new List<long>();

            // Entered on an unsuccessful final result, or on any per-item failure in the body even
            // when the call itself succeeded.
            if (!(result.status == Jwsem.qh360api.Common.ResultStatus.SUCCESS && rsp != null) || rsp.failures != null && rsp.failures.Count > 0)
            {
                // Request-level failures end the whole batch with an exception.
                if (result.failures != null && result.failures.Count > 0) throw new Exception("批量更新操作失败!");


                foreach (Jwsem.qh360api.Common.FailureItem item in rsp.failures)
                {
                    failids.Add(item.id);
                }

                // Only the first item failure decides: 30911 and 30505 are returned to the caller
                // through errcode, anything else is thrown with its code and message.
                if (rsp.failures[0].code == 30911
                    || rsp.failures[0].code == 30505)
                {
                    errcode = rsp.failures[0].code;
                    return false;

                }
                else
                {
                    throw new Exception(rsp.failures[0].code + rsp.failures[0].message);
                }

            }
            // Reached only when nothing failed, so each request becomes an MPlan carrying its id
            // and budget for the local write.
            foreach (campaignUpdateReq item in PList)
            {
                if (failids.Contains(item.id))
                    continue;
                planlist.Add(new MPlan()
                {
                    PlanId = item.id,
                    Budget = item.budget.ToDouble()
                });
            }

            // The local copy is updated through BPlanBase with the account ID as key, and that
            // result is the method's result.
            return BPlanBase.Update(new DBKey
            {
                Type = DBType.BidQH360,
                Key = accountid.ToString()
            }, planlist);

        }


        #endregion

        #region 更新关键词操作
        /// <summary>
        /// 提交任务
        /// </summary>
        /// <param name="par"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool StartKeywordUpdate(BidTaskOptions par, string backupuuid = "")
        {
            try
            {
                // A non-empty backupuuid is replaced by a fixed label and is used only as the task
                // name; an empty one passes through as an empty name. The backup key the task uses
                // comes from par.backupuuid instead.
                if (!string.IsNullOrEmpty(backupuuid))
                    backupuuid = "提交任务";


                 // Stores the new command in the static field, as StartBudgetUpdate does, so
                 // UpdateModifierBudget reports progress to it.
                 MBidKeywordCommand= CmdManager.CreateTaskCommand(MyTools.NewGuid(), backupuuid, "修改关键词限额", new TaskCommand.CommandFunEventHandler(UpdateKeywordTask), true, false);
                 if (MBidKeywordCommand == null)
                 {
                     Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            Pro.BidQH360.Client.ExControls.Windows.MessageDialog.Show("更新操作过于频繁！", "提示", System.Windows.MessageBoxButton.OK);
                        }));//切换过快
                     return false;
                 }

                EditorProgressBar Edit_Bar = new EditorProgressBar(MBidKeywordCommand, 500, null);

                 // The starting total is the number of selected keyword IDs; UpdateModifierBudget
                 // later reports against the number of requests it sends.
                 MBidKeywordCommand.Report(0, l_KeywordID.Count, "修改关键词限额", null);

                // par is the only task argument; UpdateKeywordTask reads it as paramlist[0].
                MBidKeywordCommand.Excute(par);

                // Unlike the budget path, the progress dialog is shown for every keyword task.
                Edit_Bar.ShowDialog();

                // True means the task was submitted; the result of the price change arrives
                // through the command.
                return true;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// 修改关键词价格操作
        /// </summary>
        /// <param name="Counter"></param>
        /// <param name="paramlist"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateKeywordTask(TaskCommand Counter, params object[] paramlist)
        {
            // Set by the chosen operation; an operation code not handled below leaves it false, so
            // the task completes as failed.
            bool ret = false;
            #region coding
            try
            {
                if (Counter.IsCancel)
                {
                    Counter.Complate(null, null, "操作取消！");
                    return;
                }

                // The operation code selects one of five price operations; each loads the shared
                // keyword cache first if it is empty.
                BidTaskOptions par = paramlist[0] as BidTaskOptions;

                // SetPrice: the value from GetPriceRange is used as one fixed price for every
                // selected keyword.
                if (par.GetOpType() == BidModuleCode.SetPrice)
                {
                    ret = ImportMobilePrice(par.GetPriceRange());
                    // The log line counts the selected keyword IDs, not the requests actually
                    // sent.
                    if (ret)
                        OperatorLog.SetDisplayLog("已成功修改" + l_KeywordID.Count.ToString() + "个关键词价格");
                }
                else if (par.GetOpType() == BidModuleCode.AdjustByRatio)
                {
                    // AdjustByRatio: GetPriceRange is the ratio, GetPriceLimit the cap or floor,
                    // and GetAdjustDirection is 0 to raise or 1 to lower.
                    ret = IncreaseMobilePrice(par.GetPriceRange(), par.GetPriceLimit(), par.GetAdjustDirection());
                    if (ret)
                        OperatorLog.SetDisplayLog("已成功修改" + l_KeywordID.Count.ToString() + "个关键词价格");
                }
                else if (par.GetOpType() == BidModuleCode.AdjustByAmount)
                {
                    // AdjustByAmount: same parameters, but GetPriceRange is a fixed amount added
                    // or subtracted.
                    ret = DecreaseMobilePrice(par.GetPriceRange(), par.GetPriceLimit(), par.GetAdjustDirection());
                    if (ret)
                        OperatorLog.SetDisplayLog("已成功修改" + l_KeywordID.Count.ToString() + "个关键词价格");
                }
                else if (par.GetOpType() == BidModuleCode.Init)
                {
                    // Init restores each keyword's initial price from the cache.
                    ret = InitBudget();
                    if (ret)
                        OperatorLog.SetDisplayLog("已成功恢复" + l_KeywordID.Count.ToString() + "个关键词价格");
                }
                else if (par.GetOpType() == BidModuleCode.Backup)
                {
                    // Backup restores prices saved under the backup key carried in par.
                    ret = ImportBackupPrice(par.backupuuid);
                    if (ret)
                        OperatorLog.SetDisplayLog("已成功恢复" + l_KeywordID.Count.ToString() + "个关键词价格");
                }

                // The local keyword binding data is refreshed only after a successful operation.
                if (ret)
                    BBidKeyword.BindingDataUpdate(_DBKey);
            }
            catch (BidException bidEx)
            {
                // A BidException's message reaches the user as is; DoActionUpdate raises these for
                // API failures.
                Counter.Complate(false, null, "执行任务出错！");
                BidQH360ClientLog.BidKeyword.Print.Error("修改关键词价格遇到问题", bidEx);
                Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        Pro.BidQH360.Client.ExControls.Windows.MessageDialog.Show(bidEx.Message, "提示", System.Windows.MessageBoxButton.OK);
                    }));

            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("修改关键词价格出错！", ex);
                Counter.Complate(false, null, "执行任务出错！");
                Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        Pro.BidQH360.Client.ExControls.Windows.MessageDialog.Show("更新关键词价格失败，请重新操作！", "提示", System.Windows.MessageBoxButton.OK);
                    }));
            }
            finally
            {
                // Completes the command with the final outcome; after an exception ret is false,
                // so failure is reported.
                if (ret)
                {
                    Counter.Complate(true, null, "执行完毕！");
                }
                else
                    Counter.Complate(false, null, "执行任务出错！");
            }
            #endregion
        }

        /// <summary>
        /// 修改关键词限额
        /// </summary>
        /// <param name="psender">读数据</param>
        /// <param name="l_updateReq">更新的数据</param>
        /// <param name="dicKeyword">日志</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool UpdateModifierBudget(DBKey psender, List<keywordUpdateReq> l_updateReq, Dictionary<long, MBidKeyword> dicKeyword)
        {
            // Null or empty input sends nothing and counts as success.
            if (l_updateReq == null || l_updateReq.Count <= 0) return true;

            // maxCount is taken before the loop drains the list, so progress is measured against
            // the original count.
            int ProCount = 0;
            int maxCount = l_updateReq.Count;

            // Empties the caller's list: each pass moves up to UpdateLimit (500) items from its
            // front into l_Temp. Example: 1200 requests go out as 500, 500 and 200, reporting 500,
            // 1000 and 1200 of 1200.
            do
            {
                List<keywordUpdateReq> l_Temp = new List<keywordUpdateReq>();
                for (int i = 0; i < UpdateLimit; i++)
                {
                    if (l_updateReq.Count <= 0)
                        break;
                    l_Temp.Add(l_updateReq[0]);
                    l_updateReq.RemoveAt(0);
                }
                ProCount += l_Temp.Count;
                // A false result from DoActionUpdate only skips the 200 ms pause and the loop goes
                // on; API failures arrive as BidException and stop the loop, leaving earlier
                // batches applied.
                if (DoActionUpdate(psender.Key.ToLong(), l_Temp, dicKeyword))
                    Thread.Sleep(200);
                MBidKeywordCommand.Report(ProCount, maxCount, "修改关键词限额", null);
            } while (l_updateReq.Count > 0);

            // Returns true whenever no exception escaped.
            return true;
        }

        /// <summary>
        /// 提交修改操作
        /// </summary>
        /// <param name="accountid">账户ID</param>
        /// <param name="qReq">修改限额</param>
        /// <param name="dicKeyword">日志</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool DoActionUpdate(long accountid, List<keywordUpdateReq> qReq, Dictionary<long, MBidKeyword> dicKeyword)
        {
            // Account IDs of zero or below are rejected before any call.
            if (accountid <= 0) throw new Exception("更新关键词失败,账户ID为:" + accountid);
            if (qReq == null || qReq.Count <= 0) return true;

            keywordUpdateRsp rsp = null;

            // Starts as an empty result with rsp null, so the loop below calls update at least
            // once; it retries until SUCCESS with a body or three attempts.
            Jwsem.qh360api.Common.APIResult<keywordUpdateRsp> result = new Jwsem.qh360api.Common.APIResult<keywordUpdateRsp>();

            Jwsem.qh360api.Common.APIAuthHeader authHeader = AppGlobal.GetAuthHeader(accountid);
            Jwsem.qh360api.Api.KeywordService API = new Jwsem.qh360api.Api.KeywordService(authHeader);

            int tryCount = 0;
            while (result == null || (result.status != Jwsem.qh360api.Common.ResultStatus.SUCCESS || rsp == null) && tryCount < 3)
            {
                result = API.update(qReq);
                rsp = result.body;
                // Failure code 60911 (ad group missing, per the message) stops retrying at once
                // with a BidException.
                if (result.failures != null && result.failures.Count > 0)
                {
                    if (result.failures[0].code == 60911)
                    {
                        throw new BidException("更新关键词失败,推广组不存在");
                    }
                }
                tryCount++;

            }
            // When the attempts run out, a result that is still failed is raised as a BidException
            // carrying the first failure code if there is one.
            if (result.status != Jwsem.qh360api.Common.ResultStatus.SUCCESS || rsp == null)
            {
                if (result.failures != null && result.failures.Count > 0)
                    throw new BidException("更新关键词，错误信息:" + result.failures[0].code + "，请稍后重试");
                else
                    throw new BidException("更新关键词失败,请联系软件开发人员");
            }

            // Local records are built from the requests themselves, not from the response body.
            List<MBidKeyword> l_updateData = new List<MBidKeyword>();

            foreach (keywordUpdateReq item in qReq)
            {
                MBidKeyword bidkeyword = new MBidKeyword();
                bidkeyword.SetKeywordID(item.id);
                // A request without a price leaves PCPrice at the value a new MBidKeyword holds.
                if (item.price.HasValue)
                    bidkeyword.PCPrice = item.price.Value;

                if (dicKeyword.ContainsKey(item.id))
                {
                    bidkeyword.MobilePrice = bidkeyword.PCPrice * dicKeyword[item.id].PriceRatio;

                    bidkeyword.MobilePrice = bidkeyword.MobilePrice.ToDoubleF2();
                }
                else
                    bidkeyword.MobilePrice = bidkeyword.PCPrice;

                // Only records whose IsOnlineStatus or IsPCPrice is true are written locally.
                if (bidkeyword.IsOnlineStatus || bidkeyword.IsPCPrice)
                    l_updateData.Add(bidkeyword);
            }

            // Writes the batch to the local BidQH360 store keyed by the account ID and returns
            // that result.
            return BBidKeywordBase.Update(new DBKey
            {
                Type = DBType.BidQH360,
                Key = accountid.ToString()
            }, l_updateData);

        }

        /// <summary>
        /// 统一设置关键词价格
        /// </summary>
        /// <param name="price">价格</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ImportMobilePrice(double price)
        {
            // Sets one price on every selected keyword.
            List<keywordUpdateReq> l_tempData = new List<keywordUpdateReq>();

            // The static cache is loaded through ImportKeywordData only when it is empty; since
            // only the constructor clears it, a cache loaded earlier by this instance is reused.
            if (dicKPriceBackupKeyword.Count <= 0)
                ImportKeywordData();

            // A cache that is still empty after loading aborts with the "price too low to modify"
            // message and false.
            if (dicKPriceBackupKeyword == null || dicKPriceBackupKeyword.Count <= 0)
            {

                Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        Pro.BidQH360.Client.ExControls.Windows.MessageDialog.Show("报价过低无法修改","提示",System.Windows.MessageBoxButton.OK);
                    }));
                return false;
            }


            // Requests are built from the selected IDs, not the cache, so IDs missing from the
            // cache are still sent and get a mobile price equal to the PC price in DoActionUpdate.
            foreach (long keywordid in l_KeywordID)
            {
                keywordUpdateReq req = new keywordUpdateReq();
                req.id = keywordid;
                req.price = price;
                l_tempData.Add(req);
            }
            // The cache is passed along so DoActionUpdate can derive mobile prices from each
            // keyword's ratio.
            return UpdateModifierBudget(_DBKey, l_tempData, dicKPriceBackupKeyword);
        }
        #endregion

        #region 调控关键词价格操作
        /// <summary>
        /// 按比例提高或降低关键词价格
        /// </summary>
        /// <param name="pickUpParam">控制的幅度</param>
        /// <param name="maxPrice">上限或下限</param>
        /// <param name="optype">操作类型0提高,1降低</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IncreaseMobilePrice(double pickUpParam, double maxPrice, int optype)
        {
            // Adjusts each cached keyword's price by a ratio in the chosen direction, with the
            // same cache loading and empty check as ImportMobilePrice.
            if (dicKPriceBackupKeyword.Count <= 0)
                ImportKeywordData();

            if (dicKPriceBackupKeyword == null || dicKPriceBackupKeyword.Count <= 0)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        Pro.BidQH360.Client.ExControls.Windows.MessageDialog.Show("报价过低无法修改", "提示", System.Windows.MessageBoxButton.OK);
                    }));
                return false;
            }

            List<keywordUpdateReq> l_tempData = new List<keywordUpdateReq>();
            // Iterates the cache rather than l_KeywordID, so every keyword loaded into it is
            // adjusted.
            foreach (KeyValuePair<long, MBidKeyword> kv in dicKPriceBackupKeyword)
            {
                MBidKeyword bidkeyword = kv.Value;

                keywordUpdateReq req = new keywordUpdateReq();
                req.id = bidkeyword.KeywordID;

                // Keywords whose ratio type is 移动溢价 are adjusted from their mobile price, all
                // others from their PC price.
                if (bidkeyword.PriceRatioType == QH360Enum.PriceRatioType.移动溢价)
                    req.price = AdjustmentControls(bidkeyword.MobilePrice, pickUpParam, maxPrice, optype);
                else
                    req.price = AdjustmentControls(bidkeyword.PCPrice, pickUpParam, maxPrice, optype);

                l_tempData.Add(req);
            }

            return UpdateModifierBudget(_DBKey, l_tempData, dicKPriceBackupKeyword);
        }

        /// <summary>
        /// 调整价格
        /// </summary>
        /// <param name="price">当前价格</param>
        /// <param name="param">幅度参数</param>
        /// <param name="maxPrice">上限</param>
        /// <param name="optype">操作类型0提高,1降低</param>
        /// <returns>修改后的价格</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double AdjustmentControls(double price, double param, double maxPrice, int optype)
        {
            // Raise: price × (1 + param), so 2.0 with 0.2 gives 2.4; a positive maxPrice caps it
            // (2.2 gives 2.2), and 999 caps it in every case.
            if (optype == 0)
            {
                double result = price + price * param;
                if (result > maxPrice && maxPrice > 0)
                    result = maxPrice;
                if (result > 999)
                    result = 999;
                return result;
            }
            else if (optype == 1)
            {
                // Lower: price × (1 − param), with a positive maxPrice as a floor and then
                // MobilePriceMin; 1.0 with 0.8 gives about 0.2, raised to 0.3.
                double result = price - price * param;
                if (result < maxPrice && maxPrice > 0)
                    result = maxPrice;
                if (result < MobilePriceMin)
                    result = MobilePriceMin;
                return result;
            }
            else
            {
                // Any optype other than 0 or 1 leaves the price unchanged.
                return price;
            }
        }
        #endregion

        #region 关键词操作
        /// <summary>
        /// 按额度提高或降低关键词价格
        /// </summary>
        /// <param name="decreaseParam">调整的额度</param>
        /// <param name="min">上限或下限</param>
        /// <param name="optype">操作类型0提高,1降低</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool DecreaseMobilePrice(double decreaseParam, double min, int optype)
        {
            // Same flow as IncreaseMobilePrice, but shifts each cached keyword's price by a fixed
            // amount through AdjustmentByAmount.
            if (dicKPriceBackupKeyword.Count <= 0)
                ImportKeywordData();

            if (dicKPriceBackupKeyword == null || dicKPriceBackupKeyword.Count <= 0)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        Pro.BidQH360.Client.ExControls.Windows.MessageDialog.Show("报价过低无法修改", "提示", System.Windows.MessageBoxButton.OK);
                    }));
                return false;
            }

            List<keywordUpdateReq> l_tempData = new List<keywordUpdateReq>();
            // As in IncreaseMobilePrice, the whole cache is processed, choosing the mobile or PC
            // price by ratio type.
            foreach (KeyValuePair<long, MBidKeyword> kv in dicKPriceBackupKeyword)
            {
                MBidKeyword bidkeyword = kv.Value;

                keywordUpdateReq req = new keywordUpdateReq();
                req.id = bidkeyword.KeywordID;
                if (bidkeyword.PriceRatioType == QH360Enum.PriceRatioType.移动溢价)
                    req.price = AdjustmentByAmount(bidkeyword.MobilePrice, decreaseParam, min, optype);
                else
                    req.price = AdjustmentByAmount(bidkeyword.PCPrice, decreaseParam, min, optype);

                l_tempData.Add(req);
            }

            return UpdateModifierBudget(_DBKey, l_tempData, dicKPriceBackupKeyword);


        }

        /// <summary>
        /// 修改价格
        /// </summary>
        /// <param name="price">当前价格</param>
        /// <param name="decreaseParam">调整的额度</param>
        /// <param name="min">上限或下限</param>
        /// <param name="optype">操作类型0提高,1降低</param>
        /// <returns>修改后的价格</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double AdjustmentByAmount(double price, double decreaseParam, double min, int optype)
        {
            // Raise: price + amount, so 1.5 + 0.5 gives 2.0; a positive min caps it (1.8 gives
            // 1.8), and then 999 caps it.
            if (optype == 0)
            {
                double result = price + decreaseParam;

                if (result > min && min > 0)
                    result = min;

                if (result > 999)
                    result = 999;

                return result;
            }
            else if (optype == 1)
            {
                // Lower: price − amount, with a positive min as a floor and then MobilePriceMin;
                // 0.5 − 0.4 gives 0.1, which becomes 0.3.
                double result = price - decreaseParam;
                if (result < min && min > 0)
                    result = min;

                if (result < MobilePriceMin)
                    result = MobilePriceMin;

                return result;
            }
            // Any other optype returns the price unchanged.
            return price;
        }

        /// <summary>
        /// 恢复关键词初始价格
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool InitBudget()
        {
            // Restores the initial prices held in the cache for the selected keywords.
            List<keywordUpdateReq> l_tempData = new List<keywordUpdateReq>();

            if (dicKPriceBackupKeyword.Count <= 0)
                ImportKeywordData();

            if (dicKPriceBackupKeyword == null || dicKPriceBackupKeyword.Count <= 0)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        Pro.BidQH360.Client.ExControls.Windows.MessageDialog.Show("报价过低无法修改", "提示", System.Windows.MessageBoxButton.OK);
                    }));
                return false;
            }

            // Selected IDs missing from the cache are skipped rather than sent.
            foreach (long keywordid in l_KeywordID)
            {
                keywordUpdateReq req = new keywordUpdateReq();
                req.id = keywordid;
                if (dicKPriceBackupKeyword.ContainsKey(keywordid))
                {
                    // Keywords of type 移动溢价 restore InitMobilePrice, others InitPCPrice.
                    if (dicKPriceBackupKeyword[keywordid].PriceRatioType == QH360Enum.PriceRatioType.移动溢价)
                        req.price = dicKPriceBackupKeyword[keywordid].InitMobilePrice;
                    else
                        req.price = dicKPriceBackupKeyword[keywordid].InitPCPrice;
                    l_tempData.Add(req);
                }
            }

            return UpdateModifierBudget(_DBKey, l_tempData, dicKPriceBackupKeyword);
        }

        /// <summary>
        /// 导入备份数据
        /// </summary>
        /// <param name="pukey">备份Key</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ImportBackupPrice(string pukey)
        {
            // Restores prices from the saved backup named by pukey, limited to the selected
            // keywords.
            List<keywordUpdateReq> l_tempData = new List<keywordUpdateReq>();

            if (dicKPriceBackupKeyword.Count <= 0)
                ImportKeywordData();

            if (dicKPriceBackupKeyword == null || dicKPriceBackupKeyword.Count <= 0)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        Pro.BidQH360.Client.ExControls.Windows.MessageDialog.Show("报价过低无法修改", "提示", System.Windows.MessageBoxButton.OK);
                    }));
                return false;
            }

            // Fetches the backup details saved under this key for the selected IDs, keyed by
            // keyword ID.
            Dictionary<long, MKPriceBackupDetail> mbackup = BKPriceBackupDetail.GetDetaillDic(_DBKey, pukey, l_KeywordID);

            foreach (long keywordid in l_KeywordID)
            {
                // An ID is sent only if both the cache and the backup contain it.
                if (!dicKPriceBackupKeyword.ContainsKey(keywordid) || !mbackup.ContainsKey(keywordid))
                    continue;

                keywordUpdateReq req = new keywordUpdateReq();
                req.id = keywordid;
                // Uses the backup's MBPrice for keywords of type 移动溢价 and its PCPrice otherwise.
                if (dicKPriceBackupKeyword[keywordid].PriceRatioType == QH360Enum.PriceRatioType.移动溢价)
                    req.price = mbackup[keywordid].MBPrice;
                else
                    req.price = mbackup[keywordid].PCPrice;
                l_tempData.Add(req);
            }

            return UpdateModifierBudget(_DBKey, l_tempData, dicKPriceBackupKeyword);
        }
        #endregion
    }
}
