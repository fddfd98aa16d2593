/*
 * Runs batch edits of account or plan budgets and of keyword bid prices as background task
 * commands. The edits go to the shenmaapi services, and the values that are accepted are written
 * back through the business layer. EditBudget and EditPrice create a TaskCommand and keep it in
 * the static taskCommand field. They start it with an argument array and show a modal progress
 * bar, and the task delegates unpack those arguments in the same order. Price modes build new
 * prices from the static KeywordCache and send them through UpdateKeywordPrices, which batches
 * them into SubmitKeywordPrices. Every Submit method retries its API call and then saves through
 * an Update call keyed by a Mysql DBKey made from the account id.
 */
namespace Pro.BidShenma.Client.Common.BatchEdit
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using Pro.Common;

    internal class KeywordBudgetPriceEditor
    {
        /// <summary>
        /// Number of keywords sent per updateKeyword call by UpdateKeywordPrices. It is set to 500
        /// in the static constructor and is not changed anywhere else.
        /// </summary>
        private static int BatchSize;
        /// <summary>
        /// Keyword rows keyed by KeywordID and shared by all instances because the field is static.
        /// LoadKeywords fills it, the price modes read it, and the constructor clears it.
        /// </summary>
        private static Dictionary<long, Pro.BidShenma.Model.BidData.MBidKeyword> KeywordCache;
        /// <summary>
        /// Lower bound for any price lowered by AdjustByRatio or AdjustByAmount. It is copied from
        /// AppGlobal.MinPrice when the editor is constructed.
        /// </summary>
        private double minPrice;
        private Pro.Bidding.SQLite.DBKey dbKey;
        /// <summary>
        /// Keyword ids chosen for price editing. They drive LoadKeywords, SetUniformPrice,
        /// RestoreInitialPrices, RestoreBackupPrices and the counts shown in progress and in the
        /// operator log.
        /// </summary>
        private List<long> keywordIds;
        /// <summary>
        /// The task created by the last EditBudget or EditPrice call. It is static, and the Update
        /// methods call Report on it, so one of those two calls must assign it before any task body
        /// runs.
        /// </summary>
        private static Pro.Bidding.Common.TaskCommand taskCommand;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal KeywordBudgetPriceEditor(Pro.Bidding.SQLite.DBKey key, List<long> ids)
        {
            // Called first, before any field is initialised.
            A6jLwb2MxY8uKyxLDTK.en7wtR209Y3FAkJMhuJ.j2YFbkvzpAGZp();
            this.minPrice = Pro.BidShenma.Common.AppGlobal.MinPrice;
            this.dbKey = null;
            this.keywordIds = new List<long>();
            this.dbKey = key;
            this.keywordIds = ids;
            // The cache is static, so clearing it here makes the next price mode reload rows for
            // this instance's keywordIds and not reuse rows loaded for an earlier selection.
            KeywordCache.Clear();
        }

        /// <summary>
        /// Starts a budget task and blocks on a progress dialog when more than one plan is
        /// involved. A null or empty planIds marks the work as an account budget, and any other
        /// list marks it as a plan budget. It returns false when no task could be created or when
        /// an exception occurs, and true once the task has been started.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool EditBudget(long accountId, List<long> planIds, double budgetValue, string taskName = "")
        {
            PSTSDhd2nRsJ1KjnDT.sRcqvx4USiqLC5ZYGr budget = new PSTSDhd2nRsJ1KjnDT.sRcqvx4USiqLC5ZYGr();
            budget.MLO8vPD44l(budgetValue);
            // Progress total is 1 for the account case and the plan count otherwise, so three plan
            // ids give a range of 0 to 3.
            int total = 1;
            try
            {
                if (planIds == null || planIds.Count == 0)
                    budget.jla8qA4QJh(dLK14w19GeOQRGhg24.To1yAjEHgDjiMXHY1D.Account);
                else
                {
                    budget.jla8qA4QJh(dLK14w19GeOQRGhg24.To1yAjEHgDjiMXHY1D.Plan);
                    total = planIds.Count;
                }
                // The created command runs ExecuteBudgetTask. A null return means no command could
                // be created, and the user is then told so through the UI dispatcher.
                taskCommand = Pro.Bidding.Common.CmdManager.CreateTaskCommand(Pro.Common.MyTools.NewGuid(), taskName, TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(66490) + taskName + TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(65934), ExecuteBudgetTask,
                    true, false);
                if (taskCommand == null)
                {
                    // Dialogs are marshalled onto the WPF dispatcher so that this code does not
                    // depend on which thread it is running on.
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(delegate
                    {
                        Pro.BidShenma.Client.ExControls.Windows.MessageDialog.Show(TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(58096), TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(4328),
                            System.Windows.MessageBoxButton.OK);
                    }));
                    return false;
                }
                taskCommand.Report(0, (double)total, TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(66490) + taskName + TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(65934), null);

                // The array order, planIds first and then the budget object, must match the
                // Params[0] and Params[1] reads in ExecuteBudgetTask.
                taskCommand.Excute(
                    new object[]
                    {
                        planIds, budget
                    });
                // A single plan or an account edit shows no dialog, so the method returns as soon
                // as the task has been started.
                if (planIds != null && planIds.Count > 1)
                {
                    // The progress bar is bound to the shared taskCommand. The 500 is passed
                    // through unchanged to its constructor.
                    Pro.BidShenma.Client.Controls.ProgressBar.EditorProgressBar progressBar = new Pro.BidShenma.Client.Controls.ProgressBar.EditorProgressBar(taskCommand, 500, null);
                    progressBar.ShowDialog();
                }
                return true;
            }
            catch (Exception ex)
            {
                Pro.BidShenma.Client.Common.BidShenmaClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Task body for a budget edit. It returns at once if the command is already cancelled.
        /// Otherwise it unpacks the plan ids and the budget object and calls UpdateAccountBudget
        /// when GG78GJ5hv2 yields 0, and UpdatePlanBudgets otherwise. The finally block completes
        /// the command as succeeded or failed according to success, so failures also pass through
        /// the catch blocks, which log the error and show a dialog.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExecuteBudgetTask(Pro.Bidding.Common.TaskCommand command, params object[] Params)
        {
            // A default instance, so the catch blocks can still read GG78GJ5hv2 when the Params
            // cast has not been reached.
            PSTSDhd2nRsJ1KjnDT.sRcqvx4USiqLC5ZYGr budget = new PSTSDhd2nRsJ1KjnDT.sRcqvx4USiqLC5ZYGr();
            bool success = false;
            try
            {
                if (command.IsCancel)
                {
                    command.Complate(
                        default(bool?),
                        null,
                        TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(42568));
                    return;
                }
                List<long> planIds = Params[0] as List<long>;
                budget = Params[1] as PSTSDhd2nRsJ1KjnDT.sRcqvx4USiqLC5ZYGr;
                // The numeric value 0 takes the account path. Any other value, including Plan,
                // takes the plan path and uses the plan id list.
                success = (int)budget.GG78GJ5hv2() == 0
                    ? UpdateAccountBudget(dbKey, budget.M548mA1aY6())
                    : UpdatePlanBudgets(dbKey, planIds, budget.M548mA1aY6());
            }
            catch (Pro.Bidding.ExceptionEx.BidException bidEx)
            {
                // A BidException picks one of two log messages depending on whether the budget
                // object reports Account, and then shows the exception text to the user.
                command.Complate(false, null, TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(13604));
                if (budget.GG78GJ5hv2() == dLK14w19GeOQRGhg24.To1yAjEHgDjiMXHY1D.Account)
                    Pro.BidShenma.Client.Common.BidShenmaClientLog.BidKeyword.Print.Error(
                        TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(66502), bidEx);
                else
                    Pro.BidShenma.Client.Common.BidShenmaClientLog.BidKeyword.Print.Error(
                        TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(66572), bidEx);
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(delegate
                {
                    Pro.BidShenma.Client.ExControls.Windows.MessageDialog.Show(bidEx.Message,
                        TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(4328), System.Windows.MessageBoxButton.OK);
                }));
            }
            catch (Exception ex)
            {
                // Any other exception is logged, and the dialog text starts with the budget
                // object's GG78GJ5hv2 value.
                command.Complate(false, null, TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(13604));
                Pro.BidShenma.Client.Common.BidShenmaClientLog.BidKeyword.Print.Error(
                    TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(66638), ex);
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(delegate
                {
                    Pro.BidShenma.Client.ExControls.Windows.MessageDialog.Show(budget.GG78GJ5hv2().ToString() + TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(73880),
                        TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(4328), System.Windows.MessageBoxButton.OK);
                }));
            }
            finally
            {
                // Runs after every path except the cancelled early return, so success is the
                // single flag that decides the final outcome.
                if (success)
                    command.Complate(new bool?(true), null, TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(13470));
                else
                    command.Complate(false, null, TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(13604));
            }
        }

        /// <summary>
        /// Pushes one account budget. The account id is key.Key parsed with ToLong, and the
        /// accountId argument of EditBudget is not used here. A null key returns true without
        /// calling the API. The method returns true even when SubmitAccountBudget returned false,
        /// so user-visible failures come only from exceptions or the dialog inside the submit call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool UpdateAccountBudget(Pro.Bidding.SQLite.DBKey key, double budget)
        {
            if (key == null) return true;

            int done = 0;
            int total = 1;

            Jwsem.shenmaapi.Model.AccountInfoType account = new Jwsem.shenmaapi.Model.AccountInfoType();
            account.userId = new long?(key.Key.ToLong());
            account.budget = new double?(budget);
            // A budget of exactly 0 also sends budgetType 0. Any other amount leaves budgetType
            // unset.
            if (budget == 0)
                account.budgetType = new int?(0);
            done++;
            // The 200 ms pause only follows a submit that returned true, and it happens before
            // progress is reported.
            if (SubmitAccountBudget(key.Key.ToLong(), account))
                System.Threading.Thread.Sleep(200);
            // Reports 1 of 1, since an account edit is a single unit of progress.
            taskCommand.Report(done, total, TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(66682), null);
            return true;
        }

        /// <summary>
        /// Sends plan budgets in chunks of up to 450 campaigns. This consumes planIds by removing
        /// each id as it is queued, so the caller's list is empty afterwards. For example, 1000 ids
        /// give chunks of 450, 450 and 100, and progress reports 450, 900 and 1000 of 1000. An
        /// empty or null list returns true without any API call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool UpdatePlanBudgets(Pro.Bidding.SQLite.DBKey key, List<long> planIds, double budget)
        {
            if (planIds == null || planIds.Count <= 0) return true;

            int done = 0;
            int total = planIds.Count;
            do
            {
                List<Jwsem.shenmaapi.Model.CampaignType> campaigns = new List<Jwsem.shenmaapi.Model.CampaignType>();
                // The inner loop stops early when the list runs out, so the last chunk can be
                // shorter than 450.
                for (int index = 0; index < 450; index++)
                {
                    if (planIds.Count <= 0)
                        break;

                    Jwsem.shenmaapi.Model.CampaignType campaign = new Jwsem.shenmaapi.Model.CampaignType();
                    campaign.campaignId = new long?(planIds[0]);
                    campaign.budget = new double?(budget);
                    campaigns.Add(campaign);
                    planIds.RemoveAt(0);
                }
                // Progress counts queued campaigns whether or not the submit succeeded.
                done += campaigns.Count;
                if (SubmitPlanBudgets(key.Key.ToLong(), campaigns))
                    System.Threading.Thread.Sleep(200);
                taskCommand.Report(done, total, TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(66706), null);
            }
            while (planIds.Count > 0);

            return true;
        }

        /// <summary>
        /// Updates one account through AccountService and, on success, saves the budget locally. A
        /// non-positive id throws. The call is repeated while the status is not OK until three
        /// attempts have been made. A failure whose first code is 2 shows a dialog and returns
        /// false, and any other failure throws, which ExecuteBudgetTask catches as a general
        /// exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool SubmitAccountBudget(long accountId, Jwsem.shenmaapi.Model.AccountInfoType account)
        {
            if (accountId <= 0L) throw new Exception(TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(66730) + accountId.ToString());

            // A non-null placeholder, so the retry condition is evaluated against the status of a
            // fresh result.
            Jwsem.shenmaapi.ApiResult<Jwsem.shenmaapi.Model.accountInfo> result = new Jwsem.shenmaapi.ApiResult<Jwsem.shenmaapi.Model.accountInfo>();

            Jwsem.shenmaapi.ApiHeader header = Pro.BidShenma.Common.AppGlobal.GetAuthHeader(accountId);
            Jwsem.shenmaapi.Api.AccountService service = new Jwsem.shenmaapi.Api.AccountService(header);

            int attempts = 0;
            while (result == null || (result.status != Jwsem.shenmaapi.ResultStatus.OK && attempts < 3))
            {
                result = service.updateAccount(account);
                attempts++;
            }
            if (result.status != Jwsem.shenmaapi.ResultStatus.OK || result.body == null)
            {
                if (result.header.Failures != null && result.header.Failures.Count > 0 && result.header.Failures[0].code == 2L)
                {
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(delegate
                    {
                        Pro.BidShenma.Client.ExControls.Windows.MessageDialog.Show(TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(73752),
                            TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(4328), System.Windows.MessageBoxButton.OK);
                    }));
                    return false;
                }
                throw new Exception(TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(66790));
            }
            // The saved model uses the values that were sent, not values read back from the
            // response. IsBudget is set to true, and the result of that local update becomes the
            // return value.
            Pro.BidShenma.Model.BidData.MAccount model = new Pro.BidShenma.Model.BidData.MAccount();
            model.SetAccountID(account.userId.ToLong());
            model.SetBudget(account.budget.ToDouble());
            model.IsBudget = true;

            return Pro.BidShenma.Bll.BidData.BAccountBase.Update(
                new Pro.Bidding.SQLite.DBKey()
                {
                    Type = Pro.Bidding.SQLite.DBType.Mysql,
                    Key = accountId.ToString()
                }, model, null);
        }


        /// <summary>
        /// Updates a chunk of campaigns through CampaignService with the same retry rules and
        /// failure handling as SubmitAccountBudget, using a different dialog and exception message.
        /// An empty chunk returns true with no call. On success the local plans are built from the
        /// campaigns returned in the response body, not from the ones that were sent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool SubmitPlanBudgets(long accountId, List<Jwsem.shenmaapi.Model.CampaignType> campaigns)
        {
            if (accountId <= 0L) throw new Exception(TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(66278) + accountId.ToString());

            if (campaigns == null || campaigns.Count <= 0) return true;

            Jwsem.shenmaapi.ApiResult<Jwsem.shenmaapi.Model.campaignInfo> result = new Jwsem.shenmaapi.ApiResult<Jwsem.shenmaapi.Model.campaignInfo>();

            Jwsem.shenmaapi.ApiHeader header = Pro.BidShenma.Common.AppGlobal.GetAuthHeader(accountId);
            Jwsem.shenmaapi.Api.CampaignService service = new Jwsem.shenmaapi.Api.CampaignService(header);
            int attempts = 0;

            while (result == null || (result.status != Jwsem.shenmaapi.ResultStatus.OK && attempts < 3))
            {
                result = service.updateCampaign(campaigns);
                attempts++;
            }
            if (result.status != Jwsem.shenmaapi.ResultStatus.OK || result.body == null)
            {
                if (result.header.Failures != null && result.header.Failures.Count > 0 && result.header.Failures[0].code == 2L)
                {
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(delegate
                    {
                        Pro.BidShenma.Client.ExControls.Windows.MessageDialog.Show(TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(73796),
                            TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(4328), System.Windows.MessageBoxButton.OK);
                    }));
                    return false;
                }
                throw new Exception(TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(66822));
            }

            List<Pro.BidShenma.Model.BidData.MPlan> plans = new List<Pro.BidShenma.Model.BidData.MPlan>();

            foreach (Jwsem.shenmaapi.Model.CampaignType campaign in result.body.campaignTypes)
            {
                Pro.BidShenma.Model.BidData.MPlan plan = new Pro.BidShenma.Model.BidData.MPlan();
                plan.SetPlanId(campaign.campaignId.ToLong());
                plan.SetBudget(campaign.budget.ToDouble());
                plan.IsBudget = true;
                plans.Add(plan);
            }

            return Pro.BidShenma.Bll.BidData.BPlanBase.Update(
                new Pro.Bidding.SQLite.DBKey()
                {
                    Type = Pro.Bidding.SQLite.DBType.Mysql,
                    Key = accountId.ToString()
                }, plans, null, null);
        }

        /// <summary>
        /// Starts a keyword price task for keywordIds and always waits on a modal progress dialog.
        /// The setting object chooses the mode and carries its parameters. An empty taskName is
        /// replaced by a default name. The method returns false if no command could be created or
        /// an exception is thrown, and true otherwise.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool EditPrice(pfMuDHCgPnNYF1EPAZ.eYMbeXKq7Jfw48Lifd setting, string taskName = "")
        {
            try
            {
                if (string.IsNullOrEmpty(taskName))
                    taskName = TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(66842);
                taskCommand = Pro.Bidding.Common.CmdManager.CreateTaskCommand(Pro.Common.MyTools.NewGuid(), taskName, TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(66860), ExecutePriceTask, true, false);
                if (taskCommand == null)
                {
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(delegate
                    {
                        Pro.BidShenma.Client.ExControls.Windows.MessageDialog.Show(TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(58096), TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(4328),
                            System.Windows.MessageBoxButton.OK);
                    }));
                    return false;
                }
                // The dialog is constructed before Excute starts the work, and ShowDialog blocks
                // this caller until the dialog closes.
                Pro.BidShenma.Client.Controls.ProgressBar.EditorProgressBar progressBar = new Pro.BidShenma.Client.Controls.ProgressBar.EditorProgressBar(taskCommand, 500, null);
                // Progress total is the number of selected keyword ids, whatever the mode ends up
                // sending.
                taskCommand.Report(0, (double)keywordIds.Count, TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(66860), null);
                taskCommand.Excute(
                        new object[]
                    {
                        setting
                    });
                progressBar.ShowDialog();
                return true;
            }
            catch (Exception ex)
            {
                Pro.BidShenma.Client.Common.BidShenmaClientLog.BidKeyword.Print.Error((object)ex);
                return false;
            }
        }


        /// <summary>
        /// Task body for price edits. It returns at once on cancellation, and otherwise dispatches
        /// on the mode returned by ULR8Bmnasp. Dimension sets one price for all keywords,
        /// MaxPriceRatio adjusts by a ratio, MinPriceRatio adjusts by a fixed amount, Initial
        /// restores initial prices, and BackUp restores a named backup. Each successful mode writes
        /// an operator log line with the keyword count. A mode matching none of these leaves
        /// success false, so the command completes as failed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExecutePriceTask(Pro.Bidding.Common.TaskCommand command, params object[] Params)
        {
            bool success = false;
            try
            {
                if (command.IsCancel)
                {
                    command.Complate(
                        default(bool?),
                        null,
                        TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(42568));
                    return;
                }

                pfMuDHCgPnNYF1EPAZ.eYMbeXKq7Jfw48Lifd setting = Params[0] as pfMuDHCgPnNYF1EPAZ.eYMbeXKq7Jfw48Lifd;
                if (setting.ULR8Bmnasp() == dHHmtZkaMPBqyQjv1s.npQSZZldKPlWBuqjRs.Dimension)
                {
                    // Msa8gukESA supplies the price here. In the two adjust modes it supplies the
                    // ratio or amount, while GaQ8xAP0AU gives the limit and TIM8wQkRFU gives the
                    // direction.
                    success = SetUniformPrice(setting.Msa8gukESA());
                    if (success) Pro.BidShenma.Common.OperatorLog.SetDisplayLog(TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(66886) + keywordIds.Count.ToString() + TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(66896));
                }
                else if (setting.ULR8Bmnasp() == dHHmtZkaMPBqyQjv1s.npQSZZldKPlWBuqjRs.MaxPriceRatio)
                {
                    success = AdjustPricesByRatio(setting.Msa8gukESA(), setting.GaQ8xAP0AU(), setting.TIM8wQkRFU());
                    if (success) Pro.BidShenma.Common.OperatorLog.SetDisplayLog(TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(66886) + keywordIds.Count.ToString() + TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(66896));
                }
                else if (setting.ULR8Bmnasp() == dHHmtZkaMPBqyQjv1s.npQSZZldKPlWBuqjRs.MinPriceRatio)
                {
                    success = AdjustPricesByAmount(setting.Msa8gukESA(), setting.GaQ8xAP0AU(), setting.TIM8wQkRFU());
                    if (success) Pro.BidShenma.Common.OperatorLog.SetDisplayLog(TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(66886) + keywordIds.Count.ToString() + TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(66896));
                }
                else if (setting.ULR8Bmnasp() == dHHmtZkaMPBqyQjv1s.npQSZZldKPlWBuqjRs.Initial)
                {
                    success = this.RestoreInitialPrices();
                    if (success) Pro.BidShenma.Common.OperatorLog.SetDisplayLog(TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(66914) + keywordIds.Count.ToString() + TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(66896));
                }
                else if (setting.ULR8Bmnasp() == dHHmtZkaMPBqyQjv1s.npQSZZldKPlWBuqjRs.BackUp)
                {
                    // FtD83xfhGm supplies the backup name that is looked up in the backup details.
                    success = this.RestoreBackupPrices(setting.FtD83xfhGm());
                    if (success) Pro.BidShenma.Common.OperatorLog.SetDisplayLog(TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(66914) + keywordIds.Count.ToString() + TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(66896));
                }
                // BindingDataUpdate runs only after a mode succeeded.
                if (success) Pro.BidShenma.Bll.BidData.BBidKeyword.BindingDataUpdate(dbKey);
            }
            catch (Pro.Bidding.ExceptionEx.BidException bidEx)
            {
                // BidExceptions include the error codes raised by SubmitKeywordPrices, and their
                // message is shown to the user as it is.
                command.Complate(false, null, TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(13604));
                Pro.BidShenma.Client.Common.BidShenmaClientLog.BidKeyword.Print.Error(
                    TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(66924), bidEx);
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(delegate
                {
                    Pro.BidShenma.Client.ExControls.Windows.MessageDialog.Show(bidEx.Message,
                            TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(4328), System.Windows.MessageBoxButton.OK);
                }));
            }
            catch (Exception ex)
            {
                Pro.BidShenma.Client.Common.BidShenmaClientLog.BidKeyword.Print.Error(
                    TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(67008), ex);
                command.Complate(false, null, TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(13604));
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(delegate
                {
                    Pro.BidShenma.Client.ExControls.Windows.MessageDialog.Show(TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(73840),
                            TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(4328), System.Windows.MessageBoxButton.OK);
                }));
            }
            finally
            {
                if (success)
                {
                    command.Complate(new bool?(true), null, TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(13470));
                }
                else
                {
                    command.Complate(false, null, TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(13604));
                }
            }
        }

        /// <summary>
        /// Splits keywords into batches of BatchSize and submits each batch, reporting cumulative
        /// progress after each one. The input list is consumed, with each item removed as it is
        /// batched. For example, 1200 keywords become batches of 500, 500 and 200. It returns true
        /// regardless of the submit results, so errors surface only as exceptions.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool UpdateKeywordPrices(Pro.Bidding.SQLite.DBKey key, List<Jwsem.shenmaapi.Model.KeywordType> keywords, Dictionary<long, Pro.BidShenma.Model.BidData.MBidKeyword> cache)
        {
            if (keywords == null || keywords.Count <= 0) return true;

            int done = 0;
            int total = keywords.Count;
            do
            {
                List<Jwsem.shenmaapi.Model.KeywordType> batch = new List<Jwsem.shenmaapi.Model.KeywordType>();
                for (int index = 0; index < BatchSize; index++)
                {
                    if (keywords.Count <= 0)
                        break;
                    batch.Add(keywords[0]);
                    keywords.RemoveAt(0);
                }
                done += batch.Count;
                // The 200 ms pause follows only a submit that returned true.
                if (SubmitKeywordPrices(key.Key.ToLong(), batch, cache))
                    System.Threading.Thread.Sleep(200);
                taskCommand.Report(done, total, TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(67062), null);
            }
            while (keywords.Count > 0);

            return true;
        }

        /// <summary>
        /// Sends one batch through KeywordService and saves the new prices locally. The loop also
        /// retries while the response holds no keyword list, and a first failure code of 60911
        /// stops retrying at once with a BidException. After the loop, a failed result throws a
        /// BidException that includes the first failure code when one exists. The saved mobile
        /// price is the PC price scaled by the cached PriceRatio.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool SubmitKeywordPrices(long accountId, List<Jwsem.shenmaapi.Model.KeywordType> keywords, Dictionary<long, Pro.BidShenma.Model.BidData.MBidKeyword> cache)
        {
            if (accountId <= 0L) throw new Exception(TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(66412) + accountId.ToString());

            if (keywords == null || keywords.Count <= 0) return true;

            List<Jwsem.shenmaapi.Model.KeywordType> updated = null;
            Jwsem.shenmaapi.ApiResult<Jwsem.shenmaapi.Model.keywordInfo> result = new Jwsem.shenmaapi.ApiResult<Jwsem.shenmaapi.Model.keywordInfo>();

            Jwsem.shenmaapi.ApiHeader header = Pro.BidShenma.Common.AppGlobal.GetAuthHeader(accountId);
            Jwsem.shenmaapi.Api.KeywordService service = new Jwsem.shenmaapi.Api.KeywordService(header);
            int attempts = 0;

            while (result == null || ((result.status != Jwsem.shenmaapi.ResultStatus.OK || updated == null) && attempts < 3))
            {
                result = service.updateKeyword(keywords);
                // This reads result.body on every attempt, so the body is expected to be present
                // even on a non-OK status.
                updated = result.body.keywordTypes;
                if (result.header.Failures != null && result.header.Failures.Count > 0)
                {
                    if (result.header.Failures[0].code == 60911L)
                    {
                        throw new Pro.Bidding.ExceptionEx.BidException(TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(67094));
                    }
                }
                attempts++;
            }
            if (result.status != Jwsem.shenmaapi.ResultStatus.OK || updated == null)
            {
                if (result.header.Failures != null && result.header.Failures.Count > 0)
                {
                    throw new Pro.Bidding.ExceptionEx.BidException(TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(67132) + result.header.Failures[0].code.ToString() + TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(67156));
                }
                throw new Pro.Bidding.ExceptionEx.BidException(TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(67162));
            }

            List<Pro.BidShenma.Model.BidData.MBidKeyword> models = new List<Pro.BidShenma.Model.BidData.MBidKeyword>();

            // Local models are built from the requested keywords, not from the updated list
            // returned by the service.
            foreach (Jwsem.shenmaapi.Model.KeywordType keyword in keywords)
            {
                Pro.BidShenma.Model.BidData.MBidKeyword model = new Pro.BidShenma.Model.BidData.MBidKeyword();
                model.SetKeywordID(keyword.keywordId.Value);
                model.PCPrice = (double)keyword.price.Value;

                if (cache.ContainsKey(keyword.keywordId.Value))
                {
                    model.MobilePrice = model.PCPrice * cache[keyword.keywordId.Value].PriceRatio;
                    model.MobilePrice = model.MobilePrice.ToDoubleF2();
                }
                else
                    model.MobilePrice = model.PCPrice;

                // Only models whose IsOnlineStatus or IsPCPrice is true are passed to
                // BBidKeywordBase.Update.
                if (model.IsOnlineStatus || model.IsPCPrice)
                    models.Add(model);
            }

            return Pro.BidShenma.Bll.BidData.BBidKeywordBase.Update(
                new Pro.Bidding.SQLite.DBKey()
                {
                    Type = Pro.Bidding.SQLite.DBType.Mysql,
                    Key = accountId.ToString()
                }, models, null, null);
        }

        /// <summary>
        /// Fills KeywordCache from BBidKeyword.GetList for this instance's dbKey and keywordIds,
        /// requesting only the listed columns. It does nothing if the cache already holds entries.
        /// Rows with a repeated KeywordID overwrite earlier ones.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadKeywords()
        {
            if (KeywordCache.Count <= 0)
            {
                List<Pro.BidShenma.Model.BidData.MBidKeyword> keywords = Pro.BidShenma.Bll.BidData.BBidKeyword.GetList(
                    this.dbKey, this.keywordIds,
                    new Pro.BidShenma.Model.BidData.ColumnName.EBidKeyword[]
                    {
                        Pro.BidShenma.Model.BidData.ColumnName.EBidKeyword.KeywordID,
                        Pro.BidShenma.Model.BidData.ColumnName.EBidKeyword.ReferOnlineClass,
                        Pro.BidShenma.Model.BidData.ColumnName.EBidKeyword.ReferOnlineStatus,
                        Pro.BidShenma.Model.BidData.ColumnName.EBidKeyword.PriceRatioType,
                        Pro.BidShenma.Model.BidData.ColumnName.EBidKeyword.PriceRatioRefer,
                        Pro.BidShenma.Model.BidData.ColumnName.EBidKeyword.PriceRatio,
                        Pro.BidShenma.Model.BidData.ColumnName.EBidKeyword.PCPrice,
                        Pro.BidShenma.Model.BidData.ColumnName.EBidKeyword.MobilePrice,
                        Pro.BidShenma.Model.BidData.ColumnName.EBidKeyword.InitPCPrice,
                        Pro.BidShenma.Model.BidData.ColumnName.EBidKeyword.InitMobilePrice,
                        Pro.BidShenma.Model.BidData.ColumnName.EBidKeyword.RowState
                    });
                // The indexer assignment overwrites duplicates, where Add would throw.
                foreach (Pro.BidShenma.Model.BidData.MBidKeyword keyword in keywords)
                    KeywordCache[keyword.KeywordID] = keyword;
            }
        }

        /// <summary>
        /// Sends the same price for every id in keywordIds, including ids with no cached row. The
        /// cache is still required to be non-empty, and it supplies the mobile-price ratio in
        /// SubmitKeywordPrices.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool SetUniformPrice(double price)
        {
            List<Jwsem.shenmaapi.Model.KeywordType> keywords = new List<Jwsem.shenmaapi.Model.KeywordType>();
            if (KeywordCache.Count <= 0) this.LoadKeywords();
            // An empty cache after loading means none of the ids were found. The user is shown a
            // dialog and the mode fails.
            if (KeywordCache == null || KeywordCache.Count <= 0)
            {
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(delegate
                {
                    Pro.BidShenma.Client.ExControls.Windows.MessageDialog.Show(TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(73862), TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(4328),
                        System.Windows.MessageBoxButton.OK);
                }));
                return false;
            }

            foreach (long id in keywordIds)
            {
                Jwsem.shenmaapi.Model.KeywordType keyword = new Jwsem.shenmaapi.Model.KeywordType();
                keyword.keywordId = new long?(id);
                keyword.price = new double?(price);
                keywords.Add(keyword);
            }

            return UpdateKeywordPrices(dbKey, keywords, KeywordCache);
        }

        /// <summary>
        /// Raises (direction 0) or lowers (direction 1) a price by a fraction of itself, and any
        /// other direction returns the price unchanged. A raised price is capped at a positive
        /// limit and then at 999. A lowered price is floored at a positive limit and then at
        /// minPrice. For example, 2.0 with ratio 0.1 gives 2.2, or 2.1 with limit 2.1. Lowering
        /// gives 1.8, or 1.9 with limit 1.9. A limit of 0 or less disables the limit check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double AdjustByRatio(double price, double ratio, double limit, int direction)
        {
            switch (direction)
            {
                case 0:
                    double raised = price + (price * ratio);
                    if (raised > limit && limit > 0)
                        raised = limit;
                    if (raised > 999d)
                        raised = 999d;
                    return raised;
                case 1:
                    double lowered = price - (price * ratio);
                    if (lowered < limit && limit > 0)
                        lowered = limit;
                    if (lowered < minPrice)
                        lowered = minPrice;
                    return lowered;
            }
            return price;
        }

        /// <summary>
        /// Builds one new price per cached keyword, so the set comes from the cache and not
        /// directly from keywordIds. Keywords whose PriceRatioType is weighted start from
        /// MobilePrice, and all others start from PCPrice.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool AdjustPricesByRatio(double ratio, double limit, int direction)
        {
            if (KeywordCache.Count <= 0) this.LoadKeywords();
            if (KeywordCache == null || KeywordCache.Count <= 0)
            {
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(delegate
                {
                    Pro.BidShenma.Client.ExControls.Windows.MessageDialog.Show(TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(73862), TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(4328),
                        System.Windows.MessageBoxButton.OK);
                }));
                return false;
            }

            List<Jwsem.shenmaapi.Model.KeywordType> keywords = new List<Jwsem.shenmaapi.Model.KeywordType>();
            foreach (KeyValuePair<long, Pro.BidShenma.Model.BidData.MBidKeyword> pair in KeywordCache)
            {
                Pro.BidShenma.Model.BidData.MBidKeyword cached = pair.Value;
                Jwsem.shenmaapi.Model.KeywordType keyword = new Jwsem.shenmaapi.Model.KeywordType();
                keyword.keywordId = new long?(cached.KeywordID);

                if (cached.PriceRatioType == Pro.Model.Enum.ShenmaEnum.PriceRatioType.weighted)
                    keyword.price = new double?(AdjustByRatio(cached.MobilePrice, ratio, limit, direction));
                else
                    keyword.price = new double?(AdjustByRatio(cached.PCPrice, ratio, limit, direction));
                keywords.Add(keyword);
            }

            return this.UpdateKeywordPrices(dbKey, keywords, KeywordCache);
        }

        /// <summary>
        /// Same flow as AdjustPricesByRatio, but it moves each base price by a fixed amount through
        /// AdjustByAmount.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool AdjustPricesByAmount(double amount, double limit, int direction)
        {
            if (KeywordCache.Count <= 0) this.LoadKeywords();
            if (KeywordCache == null || KeywordCache.Count <= 0)
            {
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(delegate
                {
                    Pro.BidShenma.Client.ExControls.Windows.MessageDialog.Show(TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(73862), TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(4328),
                        System.Windows.MessageBoxButton.OK);
                }));
                return false;
            }

            List<Jwsem.shenmaapi.Model.KeywordType> keywords = new List<Jwsem.shenmaapi.Model.KeywordType>();
            foreach (KeyValuePair<long, Pro.BidShenma.Model.BidData.MBidKeyword> pair in KeywordCache)
            {
                Pro.BidShenma.Model.BidData.MBidKeyword cached = pair.Value;
                Jwsem.shenmaapi.Model.KeywordType keyword = new Jwsem.shenmaapi.Model.KeywordType();
                keyword.keywordId = new long?(cached.KeywordID);
                if (cached.PriceRatioType == Pro.Model.Enum.ShenmaEnum.PriceRatioType.weighted)
                    keyword.price = new double?(AdjustByAmount(cached.MobilePrice, amount, limit, direction));
                else
                    keyword.price = new double?(AdjustByAmount(cached.PCPrice, amount, limit, direction));

                keywords.Add(keyword);
            }

            return this.UpdateKeywordPrices(dbKey, keywords, KeywordCache);
        }

        /// <summary>
        /// Adds (direction 0) or subtracts (direction 1) a fixed amount, with the same limit, 999
        /// cap and minPrice floor as AdjustByRatio. For example, 2.0 plus 0.5 gives 2.5, capped to
        /// 2.3 when the limit is 2.3. 2.0 minus 0.5 gives 1.5, raised to minPrice if that is
        /// higher. Any other direction returns the price unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double AdjustByAmount(double price, double amount, double limit, int direction)
        {
            switch (direction)
            {
                case 0:
                    double raised = price + amount;
                    if (raised > limit && limit > 0)
                        raised = limit;
                    if (raised > 999d)
                        raised = 999d;
                    return raised;
                case 1:
                    double lowered = price - amount;
                    if (lowered < limit && limit > 0)
                        lowered = limit;
                    if (lowered < minPrice)
                        lowered = minPrice;
                    return lowered;

            }
            return price;
        }

        /// <summary>
        /// Resets each selected keyword that has a cached row to its stored initial price:
        /// InitMobilePrice when the row is weighted, InitPCPrice otherwise. Ids with no cached row
        /// are skipped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool RestoreInitialPrices()
        {
            List<Jwsem.shenmaapi.Model.KeywordType> keywords = new List<Jwsem.shenmaapi.Model.KeywordType>();
            if (KeywordCache.Count <= 0) this.LoadKeywords();
            if (KeywordCache == null || KeywordCache.Count <= 0)
            {
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(delegate
                {
                    Pro.BidShenma.Client.ExControls.Windows.MessageDialog.Show(TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(73862), TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(4328),
                        System.Windows.MessageBoxButton.OK);
                }));
                return false;
            }

            foreach (long id in keywordIds)
            {
                Jwsem.shenmaapi.Model.KeywordType keyword = new Jwsem.shenmaapi.Model.KeywordType();
                keyword.keywordId = new long?(id);
                if (KeywordCache.ContainsKey(id))
                {
                    if (KeywordCache[id].PriceRatioType ==
                        Pro.Model.Enum.ShenmaEnum.PriceRatioType.weighted)
                        keyword.price = new double?(KeywordCache[id].InitMobilePrice);
                    else
                        keyword.price = new double?(KeywordCache[id].InitPCPrice);
                    keywords.Add(keyword);
                }
            }

            return this.UpdateKeywordPrices(dbKey, keywords, KeywordCache);
        }

        /// <summary>
        /// Restores prices from the named backup, loaded for dbKey and keywordIds. An id is sent
        /// only if it is present in both the cache and the backup. Weighted rows take the backup's
        /// MBPrice and all others its PCPrice.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool RestoreBackupPrices(string backupName)
        {
            List<Jwsem.shenmaapi.Model.KeywordType> keywords = new List<Jwsem.shenmaapi.Model.KeywordType>();
            if (KeywordCache.Count <= 0) LoadKeywords();
            if (KeywordCache == null || KeywordCache.Count <= 0)
            {
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(delegate
                {
                    Pro.BidShenma.Client.ExControls.Windows.MessageDialog.Show(TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(73862), TMtQeruWRrP96KHmnt.IZWbpbfgRHVUE77Yuy.GpAs8tufMA(4328),
                        System.Windows.MessageBoxButton.OK);
                }));
                return false;
            }

            Dictionary<long, Pro.BidShenma.Model.BidData.MKPriceBackupDetail> backup = Pro.BidShenma.Bll.BidData.BKPriceBackupDetail.GetDetaillDic(dbKey, backupName, keywordIds);

            foreach (long id in keywordIds)
            {
                if (!KeywordCache.ContainsKey(id) || !backup.ContainsKey(id)) continue;

                Jwsem.shenmaapi.Model.KeywordType keyword = new Jwsem.shenmaapi.Model.KeywordType();
                keyword.keywordId = new long?(id);
                if (KeywordCache[id].PriceRatioType == Pro.Model.Enum.ShenmaEnum.PriceRatioType.weighted)
                    keyword.price = new double?(backup[id].MBPrice);
                else
                    keyword.price = new double?(backup[id].PCPrice);
                keywords.Add(keyword);
            }

            return this.UpdateKeywordPrices(dbKey, keywords, KeywordCache);
        }

        /// <summary>
        /// Runs once before the first use of the type. It sets the batch size to 500, creates the
        /// empty shared cache, and clears the shared command.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static KeywordBudgetPriceEditor()
        {
            // Called first in the static constructor, before the static fields are set.
            A6jLwb2MxY8uKyxLDTK.en7wtR209Y3FAkJMhuJ.j2YFbkvzpAGZp();
            BatchSize = 500;
            KeywordCache = new Dictionary<long, Pro.BidShenma.Model.BidData.MBidKeyword>();
            KeywordBudgetPriceEditor.taskCommand = null;
        }
    }
}
