/*
 * Pushes budget and keyword bid-price changes for one account to the remote ad platform, then
 * writes the same changes to the local bid database. The two Start methods create a TaskCommand
 * whose handler is ExecuteBudgetTask or ExecuteBidTask, and they pass the task arguments through
 * Excute. The handlers pick an update path, and each path splits its edits into batches sized by
 * the platform's quantity limit. Each batch is sent with automatic retry and then written to the
 * local rows. The static taskCommand and keywordCache are shared by every instance, so the Start
 * calls must run before any update method that reports progress.
 */
using Pro.BidShenma.Client.Common;
using Pro.Bidding.SQLite;
using Pro.Bidding.Common;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Client.ExControls.Windows;
using Pro.BidShenma.Client.Controls.ProgressBar;
using Pro.BidShenma.Common;
using Pro.BidShenma.Model.BidData;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Jw.SDK;
using Jw.SDK.Feed.Huichuan;
using Jw.SDK.Feed.Huichuan.Model;
using Jw.Common;
using Pro.Common;
using Pro.BidSqlite;
using System.Threading;
using Pro.Bidding.ExceptionEx;
using AccountLevels;
using BidTaskCommands;

namespace KeywordBidSync
{
    internal partial class BidPriceUpdater
    {
        private static int batchSize = 0x1F4;
        /// <summary>
        /// Floor for lowered prices, read from AppGlobal.MinPrice in the constructor; raised prices
        /// are only capped at 999 and never floored by it.
        /// </summary>
        private double minPrice;
        /// <summary>
        /// Account key for the current task: its Key string is parsed as the account id for remote
        /// edits and is also passed as-is to local keyword and backup lookups.
        /// </summary>
        private DBKey dbKey;
        /// <summary>
        /// Static, so every BidPriceUpdater shares one cache keyed by keyword id; the price methods
        /// call LoadKeywordCache only when it is empty, and the constructor empties it.
        /// </summary>
        private static Dictionary<long, MBidKeyword> keywordCache = new Dictionary<long, MBidKeyword>();
        /// <summary>
        /// Keyword ids chosen for the task; fixed, initial and backup pricing iterate this list,
        /// while percent and amount pricing iterate the cache instead.
        /// </summary>
        private List<long> keywordIds;
        /// <summary>
        /// Static task set by StartBudgetTask or StartBidTask; the batch update methods call Report
        /// on it, so they depend on a Start call having run first.
        /// </summary>
        private static TaskCommand taskCommand = null;

        internal BidPriceUpdater(DBKey key, List<long> ids)
        {
            minPrice = AppGlobal.MinPrice;
            dbKey = null;
            keywordIds = new List<long>();
            dbKey = key;
            keywordIds = ids;
            // Clearing the shared cache here forces the next price operation on any instance to
            // reload it for the new key and ids.
            keywordCache.Clear();
        }

        /// <summary>
        /// Returns false if no task can be created or if anything throws, and true once the task
        /// has been started. The level follows planIds: null or empty targets the whole account
        /// with a progress total of 1, and three plan ids target plans with a total of 3.
        /// </summary>
        internal bool StartBudgetTask(long accountId, List<long> planIds, double budget, string title = "")
        {
            BidBudgetInfo mBudget = new BidBudgetInfo();
            mBudget.SetBudget(budget);
            int num = 1;
            try
            {
                if (planIds == null || planIds.Count == 0)
                {
                    mBudget.SetLevel(AccountLevel.Account);
                }
                else
                {
                    mBudget.SetLevel(AccountLevel.Plan);
                    num = planIds.Count;
                }

                // ExecuteBudgetTask becomes the handler, so whatever Excute is given below arrives
                // there as its Params array.
                taskCommand = CmdManager.CreateTaskCommand(MyTools.NewGuid(), title, StringResources.StringTable.F0bxDjJJlU(68596) + title + StringResources.StringTable.F0bxDjJJlU(68060), new TaskCommand.CommandFunEventHandler(ExecuteBudgetTask), isOperLog: true);
                // A null task means nothing was started; the message is shown on the UI thread
                // through the dispatcher because this method may run off it.
                if (taskCommand == null)
                {
                    Application.Current.Dispatcher.Invoke(delegate
                    {
                        MessageDialog.Show(StringResources.StringTable.F0bxDjJJlU(59830), StringResources.StringTable.F0bxDjJJlU(4724), MessageBoxButton.OK);
                    });
                    return false;
                }

                taskCommand.Report(0.0, num, StringResources.StringTable.F0bxDjJJlU(68596) + title + StringResources.StringTable.F0bxDjJJlU(68060));
                // Argument order matters: ExecuteBudgetTask reads Params[0] as the plan id list
                // and Params[1] as the BidBudgetInfo.
                taskCommand.Excute(planIds, mBudget);
                // The modal progress dialog only appears for two or more plans; an account-level
                // or single-plan budget runs without it.
                if (planIds != null && planIds.Count > 1)
                {
                    EditorProgressBar editorProgressBar = new EditorProgressBar(taskCommand, 500, null);
                    editorProgressBar.ShowDialog();
                }

                return true;
            }
            catch (Exception value)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(value);
                return false;
            }
        }

        /// <summary>
        /// Task handler for budget changes. It routes Account level to UpdateAccountBudget and Plan
        /// level to UpdateGroupBudgets, sending the plan ids as group ids. The finally block then
        /// completes the task with success or failure according to flag.
        /// </summary>
        private void ExecuteBudgetTask(TaskCommand command, params object[] Params)
        {
            bool flag = false;
            BidBudgetInfo mBudget = new BidBudgetInfo();
            try
            {
                // A task cancelled before it starts completes with a null result and sends no
                // remote edit.
                if (command.IsCancel)
                {
                    command.Complate(null, null, StringResources.StringTable.F0bxDjJJlU(44284));
                    return;
                }

                List<long> list = Params[0] as List<long>;
                mBudget = (Params[1] as BidBudgetInfo);
                // Both update methods return true unless they throw, so flag stays false only when
                // an exception was raised.
                flag = ((mBudget.GetLevel() == AccountLevel.Account) ? UpdateAccountBudget(dbKey, mBudget.GetBudget()) : UpdateGroupBudgets(dbKey, list, mBudget.GetBudget()));
            }
            catch (BidException ex)
            {
                // BidException messages are shown to the user verbatim, and the log text depends
                // on whether the budget was account or plan level.
                command.Complate(false, null, StringResources.StringTable.F0bxDjJJlU(59956));
                if (mBudget.GetLevel() == AccountLevel.Account)
                {
                    BidShenmaClientLog.BidKeyword.Print.Error(StringResources.StringTable.F0bxDjJJlU(68608), ex);
                }
                else
                {
                    BidShenmaClientLog.BidKeyword.Print.Error(StringResources.StringTable.F0bxDjJJlU(68678), ex);
                }

                Application.Current.Dispatcher.Invoke(delegate
                {
                    MessageDialog.Show(ex.Message, StringResources.StringTable.F0bxDjJJlU(4724), MessageBoxButton.OK);
                });
            }
            catch (Exception ex)
            {
                // EditAccountBudget and EditGroupBudget raise plain Exception on a failed remote
                // call, so their failures arrive here and the dialog prefixes a generic text with
                // the level name.
                command.Complate(false, null, StringResources.StringTable.F0bxDjJJlU(59956));
                BidShenmaClientLog.BidKeyword.Print.Error(StringResources.StringTable.F0bxDjJJlU(68744), ex);
                Application.Current.Dispatcher.Invoke(delegate
                {
                    MessageDialog.Show(mBudget.GetLevel().ToString() + StringResources.StringTable.F0bxDjJJlU(76406), StringResources.StringTable.F0bxDjJJlU(4724), MessageBoxButton.OK);
                });
            }
            finally
            {
                // flag is only set when the update call returned without throwing, so success is
                // reported only for a completed update.
                if (flag)
                {
                    command.Complate(true, null, StringResources.StringTable.F0bxDjJJlU(37330));
                }
                else
                {
                    command.Complate(false, null, StringResources.StringTable.F0bxDjJJlU(59956));
                }
            }
        }

        /// <summary>
        /// A null key is treated as nothing to do and succeeds. Otherwise one edit for the account
        /// taken from key.Key is sent, and progress is reported as 1 of 1. Returns true whenever
        /// EditAccountBudget does not throw, even if its local write returned false.
        /// </summary>
        private bool UpdateAccountBudget(DBKey key, double budget)
        {
            if (key == null)
            {
                return true;
            }

            int num = 0;
            int num2 = 1;
            if (EditAccountBudget(key.Key.ToLong(), new AccountEdit
            {
                AccountId = key.Key.ToLong(),
                Budget = budget
            }))
            {
                // The 200 ms pause follows only an edit whose local write also succeeded.
                Thread.Sleep(200);
            }

            num++;
            taskCommand.Report(num, num2, StringResources.StringTable.F0bxDjJJlU(68788));
            return true;
        }

        /// <summary>
        /// Sends one account budget edit with up to 3 attempts through
        /// OperManager.ExecuteAutoRetry, throws if the final response failed or carried no data,
        /// and otherwise returns the result of the local account update.
        /// </summary>
        private bool EditAccountBudget(long accountId, AccountEdit edit)
        {
            // Zero or negative ids, including 0 from an unparsable key, throw before any remote
            // call.
            if (!(accountId > 0))
            {
                throw new Exception(StringResources.StringTable.F0bxDjJJlU(68812) + accountId);
            }

            // The lambda pairs each response with a flag that is true on success and on every
            // failure except a first failure code of -3, and hands it to ExecuteAutoRetry along
            // with the count 3.
            Return<AccountInfo> @return = OperManager.ExecuteAutoRetry(() => {
                Return<AccountInfo> @return2 = Account.Edit(accountId, edit);
                bool item = true;
                if (@return2.Status != EStatus.Success)
                {
                    Fail fail = @return2.Fails.FirstOrDefault();
                    if (fail != null && fail.Code == -3L)
                    {
                        item = false;
                    }
                }

                return new ValueTuple<bool, Return<AccountInfo>>(item, @return2);
            }, 3);
            // A success status without Data counts as failure as well.
            if (@return.Status != EStatus.Success || @return.Data == null)
            {
                Fail fail2 = @return.Fails.FirstOrDefault();
                // Failure code 2 adds a dedicated dialog before the generic exception, so the user
                // sees two messages for that case.
                if (fail2 != null && fail2.Code == 2L)
                {
                    Application.Current.Dispatcher.Invoke(delegate
                    {
                        MessageDialog.Show(StringResources.StringTable.F0bxDjJJlU(76278), StringResources.StringTable.F0bxDjJJlU(4724), MessageBoxButton.OK);
                    });
                }

                throw new Exception(StringResources.StringTable.F0bxDjJJlU(68872));
            }

            // The local account row is written from the values that were sent, not from the
            // returned AccountInfo. It is stored under the account's bid database key, as the page reads it.
            MAccount mAccount = new MAccount();
            mAccount.SetAccountID(edit.AccountId);
            mAccount.SetBudget(edit.Budget);
            mAccount.IsBudget = true;
            return BAccountBase.Update(new DBKey
            {
                Type = DBType.日志账号,
                Key = accountId.ToString()
            }, mAccount);
        }

        /// <summary>
        /// Sends the same budget to every group id, batch by batch, and returns true for null or
        /// empty input and after every batch has completed. Any batch that throws stops the rest,
        /// so earlier batches stay applied remotely and locally.
        /// </summary>
        private bool UpdateGroupBudgets(DBKey key, List<long> groupIds, double budget)
        {
            if (groupIds == null || !(groupIds.Count > 0))
            {
                return true;
            }

            int num = 0;
            int num2 = groupIds.Count;
            // The batch size comes from the platform's quantity limit for keyword edits and is
            // used here for group edits as well.
            int quantityLimit = OperManager.GetQuantityLimit(EPlatform.HuiChuan, EMaterialType.Keyword, EOperationType.Edit);
            List<List<long>> list = ListSplitHelper<long>.SplitByCount(groupIds, quantityLimit);
            foreach (List<long> item in list)
            {
                // Each batch sends the same budget for all of its group ids.
                if (EditGroupBudget(key.Key.ToLong(), new HcBudgetEdit
                {
                    Ids = item.ToArray(),
                    Budget = budget
                }))
                {
                    // Pauses 200 ms between batches, but only after a batch whose local write
                    // succeeded.
                    Thread.Sleep(200);
                }

                taskCommand.Report(num, num2, StringResources.StringTable.F0bxDjJJlU(68904));
            }

            return true;
        }

        /// <summary>
        /// Sends one batch of group budget edits with the same retry and error handling as
        /// EditAccountBudget, then stores the returned groups as local plan rows.
        /// </summary>
        private bool EditGroupBudget(long accountId, HcBudgetEdit edit)
        {
            if (!(accountId > 0))
            {
                throw new Exception(StringResources.StringTable.F0bxDjJJlU(68376) + accountId);
            }

            // A null edit is treated as nothing to send and succeeds after the account id check.
            if (edit == null)
            {
                return true;
            }

            ReturnArray<GroupInfo> returnArray = OperManager.ExecuteAutoRetry(() => {
                ReturnArray<GroupInfo> returnArray2 = Group.EditBudget(accountId, edit);
                bool item = true;
                if (returnArray2.Status != EStatus.Success)
                {
                    Fail fail = returnArray2.Fails.FirstOrDefault();
                    if (fail != null && fail.Code == -3L)
                    {
                        item = false;
                    }
                }

                return new ValueTuple<bool, ReturnArray<GroupInfo>>(item, returnArray2);
            }, 3);
            // Both a failed status and a null Datas array are errors; a first failure code of 2
            // gets its own dialog before the exception.
            if (returnArray.Status != EStatus.Success || returnArray.Datas == null)
            {
                Fail fail2 = returnArray.Fails.FirstOrDefault();
                if (fail2 != null && fail2.Code == 2L)
                {
                    Application.Current.Dispatcher.Invoke(delegate
                    {
                        MessageDialog.Show(StringResources.StringTable.F0bxDjJJlU(76322), StringResources.StringTable.F0bxDjJJlU(4724), MessageBoxButton.OK);
                    });
                }

                throw new Exception(StringResources.StringTable.F0bxDjJJlU(68928));
            }

            // Unlike the account path, local rows are built from the GroupInfo values the platform
            // returned, not from the values that were sent.
            List<MPlan> plans = new List<MPlan>();
            foreach (GroupInfo datum in returnArray.Datas)
            {
                MPlan mPlan = new MPlan();
                // A missing GroupId or Budget is stored as 0, so a group without an id is written
                // as plan 0.
                mPlan.SetPlanId(datum.GroupId ?? 0L);
                mPlan.SetBudget(datum.Budget ?? 0.0);
                mPlan.IsBudget = true;
                plans.Add(mPlan);
            }

            return BPlanBase.Update(new DBKey
            {
                Type = DBType.日志账号,
                Key = accountId.ToString()
            }, plans);
        }

        /// <summary>
        /// Starts a bid-price task that ExecuteBidTask runs with args as Params[0]. Returns false
        /// when no task can be created or when setup throws. An empty title is replaced by a
        /// default one.
        /// </summary>
        internal bool StartBidTask(BidCommandArgs args, string title = "")
        {
            try
            {
                if (string.IsNullOrEmpty(title))
                {
                    title = StringResources.StringTable.F0bxDjJJlU(68948);
                }

                taskCommand = CmdManager.CreateTaskCommand(MyTools.NewGuid(), title, StringResources.StringTable.F0bxDjJJlU(68966), new TaskCommand.CommandFunEventHandler(ExecuteBidTask), isOperLog: true);
                if (taskCommand == null)
                {
                    Application.Current.Dispatcher.Invoke(delegate {
                        MessageDialog.Show(StringResources.StringTable.F0bxDjJJlU(59830), StringResources.StringTable.F0bxDjJJlU(4724), MessageBoxButton.OK);
                    });
                    return false;
                }

                // The progress bar is created before Excute and shown modally after it, so it is
                // attached to the task from the first report onward.
                EditorProgressBar editorProgressBar = new EditorProgressBar(taskCommand, 500, null);
                // The progress total is the number of selected keyword ids, even for kinds that
                // end up sending fewer edits.
                taskCommand.Report(0.0, keywordIds.Count, StringResources.StringTable.F0bxDjJJlU(68966));
                taskCommand.Excute(args);
                editorProgressBar.ShowDialog();
                return true;
            }
            catch (Exception value)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(value);
                return false;
            }
        }

        /// <summary>
        /// Task handler for bid prices. It dispatches on the task kind, writes a display log when
        /// the change succeeds, and refreshes bound keyword data for dbKey. The finally block then
        /// completes the task. An unrecognised kind leaves flag false and is reported as a failure.
        /// </summary>
        private void ExecuteBidTask(TaskCommand command, params object[] Params)
        {
            bool flag = false;
            try
            {
                if (command.IsCancel)
                {
                    command.Complate(null, null, StringResources.StringTable.F0bxDjJJlU(44284));
                    return;
                }

                BidCommandArgs commandArgs = Params[0] as BidCommandArgs;
                if (commandArgs.GetTaskKind() == BidModuleCode.BidTaskKind.FixedPrice)
                {
                    flag = SetFixedPrice(commandArgs.GetValue());
                    if (flag)
                    {
                        // The logged count is keywordIds.Count, not the number of edits actually
                        // sent, which can be smaller for initial and backup restores.
                        OperatorLog.SetDisplayLog(StringResources.StringTable.F0bxDjJJlU(68992) + keywordIds.Count + StringResources.StringTable.F0bxDjJJlU(69002));
                    }
                }
                else
                {
                    if (commandArgs.GetTaskKind() == BidModuleCode.BidTaskKind.Percent)
                    {
                        flag = AdjustPricesByPercent(commandArgs.GetValue(), commandArgs.GetLimit(), commandArgs.GetDirection());
                        if (flag)
                        {
                            OperatorLog.SetDisplayLog(StringResources.StringTable.F0bxDjJJlU(68992) + keywordIds.Count + StringResources.StringTable.F0bxDjJJlU(69002));
                        }
                    }
                    else
                    {
                        if (commandArgs.GetTaskKind() == BidModuleCode.BidTaskKind.Amount)
                        {
                            flag = AdjustPricesByAmount(commandArgs.GetValue(), commandArgs.GetLimit(), commandArgs.GetDirection());
                            if (flag)
                            {
                                OperatorLog.SetDisplayLog(StringResources.StringTable.F0bxDjJJlU(68992) + keywordIds.Count + StringResources.StringTable.F0bxDjJJlU(69002));
                            }
                        }
                        else
                        {
                            if (commandArgs.GetTaskKind() == BidModuleCode.BidTaskKind.InitialPrice)
                            {
                                flag = RestoreInitialPrices();
                                if (flag)
                                {
                                    OperatorLog.SetDisplayLog(StringResources.StringTable.F0bxDjJJlU(69020) + keywordIds.Count + StringResources.StringTable.F0bxDjJJlU(69002));
                                }
                            }
                            else
                            {
                                if (commandArgs.GetTaskKind() == BidModuleCode.BidTaskKind.BackupPrice)
                                {
                                    flag = RestoreBackupPrices(commandArgs.backupuuid);
                                    if (flag)
                                    {
                                        OperatorLog.SetDisplayLog(StringResources.StringTable.F0bxDjJJlU(69020) + keywordIds.Count + StringResources.StringTable.F0bxDjJJlU(69002));
                                    }
                                }
                                else if (commandArgs.GetTaskKind() == BidModuleCode.BidTaskKind.PriceBackup)
                                {
                                    // A price backup writes no display log, but on success it
                                    // still refreshes the bound data below.
                                    flag = CreatePriceBackup(commandArgs.backupuuid);
                                }
                            }
                        }
                    }
                }

                if (flag)
                {
                    // The binding refresh runs only after a successful change, so the UI reloads
                    // the keyword rows that were just written locally.
                    BBidKeyword.BindingDataUpdate(dbKey);
                }
            }
            catch (BidException ex)
            {
                // BidException is raised by EditKeywordPrices when the platform returned a failure
                // code, and its message, which includes that code, is shown as it is.
                command.Complate(false, null, StringResources.StringTable.F0bxDjJJlU(59956));
                BidShenmaClientLog.BidKeyword.Print.Error(StringResources.StringTable.F0bxDjJJlU(69030), ex);
                Application.Current.Dispatcher.Invoke(delegate {
                    MessageDialog.Show(ex.Message, StringResources.StringTable.F0bxDjJJlU(4724), MessageBoxButton.OK);
                });
            }
            catch (Exception ex2)
            {
                // Any other exception, such as a failure without a code or an invalid account id,
                // gets a fixed message instead of the exception text.
                BidShenmaClientLog.BidKeyword.Print.Error(StringResources.StringTable.F0bxDjJJlU(69114), ex2);
                command.Complate(false, null, StringResources.StringTable.F0bxDjJJlU(59956));
                Application.Current.Dispatcher.Invoke(delegate {
                    MessageDialog.Show(StringResources.StringTable.F0bxDjJJlU(76366), StringResources.StringTable.F0bxDjJJlU(4724), MessageBoxButton.OK);
                });
            }
            finally
            {
                if (flag)
                {
                    command.Complate(true, null, StringResources.StringTable.F0bxDjJJlU(37330));
                }
                else
                {
                    command.Complate(false, null, StringResources.StringTable.F0bxDjJJlU(59956));
                }
            }
        }

        /// <summary>
        /// Sends keyword edits in batches sized by the platform's keyword edit limit and returns
        /// true for an empty list and after all batches have completed. A throwing batch stops the
        /// loop, and earlier batches remain applied.
        /// </summary>
        private bool UpdateKeywordPrices(DBKey key, List<KeywordEdit> edits, Dictionary<long, MBidKeyword> cache)
        {
            if (edits == null || !(edits.Count > 0))
            {
                return true;
            }

            int num = 0;
            int num2 = edits.Count;
            int quantityLimit = OperManager.GetQuantityLimit(EPlatform.HuiChuan, EMaterialType.Keyword, EOperationType.Edit);
            // ToList copies the edits, so the caller's list is not touched by the split.
            List<List<KeywordEdit>> list = ListSplitHelper<KeywordEdit>.SplitByCount(edits.ToList(), quantityLimit);
            foreach (List<KeywordEdit> item in list)
            {
                // Pauses 200 ms before the next batch only when the previous batch's local write
                // succeeded.
                if (EditKeywordPrices(key.Key.ToLong(), item, cache))
                {
                    Thread.Sleep(200);
                }

                taskCommand.Report(num, num2, StringResources.StringTable.F0bxDjJJlU(69168));
            }

            return true;
        }

        /// <summary>
        /// Sends one batch of keyword price edits with up to 3 attempts, then writes the prices
        /// that were sent to the local keyword rows.
        /// </summary>
        private bool EditKeywordPrices(long accountId, List<KeywordEdit> edits, Dictionary<long, MBidKeyword> cache)
        {
            if (!(accountId > 0))
            {
                throw new Exception(StringResources.StringTable.F0bxDjJJlU(68518) + accountId);
            }

            if (edits == null || !(edits.Count > 0))
            {
                return true;
            }

            // As in the budget paths, the retry flag is false only when the first failure code is
            // -3.
            ReturnArray<KeywordInfo> returnArray = OperManager.ExecuteAutoRetry(() => {
                ReturnArray<KeywordInfo> returnArray2 = Keyword.Edit(accountId, edits.ToArray());
                bool item = true;
                if (returnArray2.Status != EStatus.Success)
                {
                    Fail fail = returnArray2.Fails.FirstOrDefault();
                    if (fail != null && fail.Code == -3L)
                    {
                        item = false;
                    }
                }

                return new ValueTuple<bool, ReturnArray<KeywordInfo>>(item, returnArray2);
            }, 3);
            if (returnArray.Status != EStatus.Success || returnArray.Datas == null)
            {
                Fail fail2 = returnArray.Fails.FirstOrDefault();
                if (fail2 != null)
                {
                    // A failure with a code becomes BidException, so ExecuteBidTask shows this
                    // message, code included, to the user.
                    throw new BidException(StringResources.StringTable.F0bxDjJJlU(69200) + fail2.Code + StringResources.StringTable.F0bxDjJJlU(69224));
                }

                // Without any failure entry, a plain Exception is raised and the user sees the
                // generic failure text.
                throw new Exception(StringResources.StringTable.F0bxDjJJlU(69230));
            }

            // Local rows take the sent prices rather than the returned KeywordInfo; a null
            // KeywordId or Price becomes 0.
            List<MBidKeyword> list = new List<MBidKeyword>();
            foreach (KeywordEdit item in edits)
            {
                MBidKeyword mBidKeyword = new MBidKeyword();
                mBidKeyword.SetKeywordID(item.KeywordId ?? 0L);
                mBidKeyword.MobilePrice = (item.Price ?? 0.0);
                // Only rows whose IsMobilePrice reports true after MobilePrice is set are written
                // locally.
                if (mBidKeyword.IsMobilePrice)
                {
                    list.Add(mBidKeyword);
                }
            }

            // The write goes to the same account key used for the remote call, built from
            // accountId.
            return BBidKeywordBase.Update(new DBKey
            {
                Type = DBType.日志账号,
                Key = accountId.ToString()
            }, list);
        }

        /// <summary>
        /// Sets one price on every selected keyword id, including ids that are not in the cache.
        /// The cache check only guards against an empty load, and an empty cache shows a dialog and
        /// returns false.
        /// </summary>
        private bool SetFixedPrice(double price)
        {
            List<KeywordEdit> list = new List<KeywordEdit>();
            // The cache is reloaded only when it is empty, so a cache that already has entries is
            // reused as it stands.
            if (!(keywordCache.Count > 0))
            {
                LoadKeywordCache();
            }

            if (keywordCache == null || !(keywordCache.Count > 0))
            {
                Application.Current.Dispatcher.Invoke(delegate {
                    MessageDialog.Show(StringResources.StringTable.F0bxDjJJlU(76388), StringResources.StringTable.F0bxDjJJlU(4724), MessageBoxButton.OK);
                });
                return false;
            }

            foreach (long item in keywordIds)
            {
                KeywordEdit keywordEdit = new KeywordEdit();
                keywordEdit.KeywordId = item;
                keywordEdit.Price = price;
                list.Add(keywordEdit);
            }

            return UpdateKeywordPrices(dbKey, list, keywordCache);
        }

        /// <summary>
        /// direction = 0 raises and direction = 1 lowers. Any other direction returns price unchanged. percent is a fraction: 0.1
        /// means 10 %. bound is a bound only when it is above 0.
        /// </summary>
        private double AdjustByPercent(double price, double percent, double bound, int direction)
        {
            // Neither case checks the input price, so a 0 price stays 0 when raised by a
            // percentage.
            switch (direction)
            {
                case 0:
                    {
                        // Raise example: price = 2.0 and percent = 0.1 give 2.2. With bound = 2.1 the result is
                        // capped to 2.1. Nothing goes above 999.
                        double num = price + price * percent;
                        // The bound is checked before the 999 cap, so a bound of 1200 still ends
                        // at 999.
                        if (num > bound && bound > 0.0)
                        {
                            num = bound;
                        }

                        // Raising has a 999 ceiling but no minPrice floor.
                        if (num > 999.0)
                        {
                            num = 999.0;
                        }

                        return num;
                    }
                case 1:
                    {
                        // Lower example: price = 2.0 and percent = 0.1 give 1.8. With bound = 1.9 the result is
                        // raised to 1.9. minPrice is applied last, so it wins over a smaller bound.
                        double num2 = price - price * percent;
                        // Lowering has no 999 ceiling; a bound above the price lifts the result up
                        // to that bound.
                        if (num2 < bound && bound > 0.0)
                        {
                            num2 = bound;
                        }

                        // With minPrice = 0.3, price 0.3 lowered by 0.5 gives 0.15, which is
                        // lifted back to 0.3.
                        if (num2 < minPrice)
                        {
                            num2 = minPrice;
                        }

                        return num2;
                    }
            }

            return price;
        }

        /// <summary>
        /// Adjusts every cached keyword by a percentage from its current MobilePrice, so it covers
        /// the keywords in the cache rather than the keywordIds list. An empty cache after loading
        /// shows a dialog and returns false.
        /// </summary>
        private bool AdjustPricesByPercent(double percent, double bound, int direction)
        {
            if (!(keywordCache.Count > 0))
            {
                LoadKeywordCache();
            }

            if (keywordCache == null || !(keywordCache.Count > 0))
            {
                Application.Current.Dispatcher.Invoke(delegate {
                    MessageDialog.Show(StringResources.StringTable.F0bxDjJJlU(76388), StringResources.StringTable.F0bxDjJJlU(4724), MessageBoxButton.OK);
                });
                return false;
            }

            List<KeywordEdit> list = new List<KeywordEdit>();
            foreach (KeyValuePair<long, MBidKeyword> item in keywordCache)
            {
                MBidKeyword value = item.Value;
                KeywordEdit keywordEdit = new KeywordEdit();
                keywordEdit.KeywordId = value.KeywordID;
                // Each new price comes from the cached MobilePrice, not from a fresh remote read.
                keywordEdit.Price = AdjustByPercent(value.MobilePrice, percent, bound, direction);
                list.Add(keywordEdit);
            }

            return UpdateKeywordPrices(dbKey, list, keywordCache);
        }

        /// <summary>
        /// Same flow as AdjustPricesByPercent, but it shifts each cached MobilePrice by a fixed
        /// amount through AdjustByAmount.
        /// </summary>
        private bool AdjustPricesByAmount(double amount, double bound, int direction)
        {
            if (!(keywordCache.Count > 0))
            {
                LoadKeywordCache();
            }

            if (keywordCache == null || !(keywordCache.Count > 0))
            {
                Application.Current.Dispatcher.Invoke(delegate {
                    MessageDialog.Show(StringResources.StringTable.F0bxDjJJlU(76388), StringResources.StringTable.F0bxDjJJlU(4724), MessageBoxButton.OK);
                });
                return false;
            }

            List<KeywordEdit> list = new List<KeywordEdit>();
            foreach (KeyValuePair<long, MBidKeyword> item in keywordCache)
            {
                MBidKeyword value = item.Value;
                KeywordEdit keywordEdit = new KeywordEdit();
                keywordEdit.KeywordId = value.KeywordID;
                keywordEdit.Price = AdjustByAmount(value.MobilePrice, amount, bound, direction);
                list.Add(keywordEdit);
            }

            return UpdateKeywordPrices(dbKey, list, keywordCache);
        }

        /// <summary>
        /// Same bounds as AdjustByPercent, but amount is an absolute amount. For example, price = 2.0 and amount
        /// = 0.5 give 2.5 when raised and 1.5 when lowered, before bound, 999 and minPrice are applied.
        /// </summary>
        private double AdjustByAmount(double price, double amount, double bound, int direction)
        {
            switch (direction)
            {
                case 0:
                    {
                        // Price 998.8 raised by 0.5 gives 999.3, which is cut to 999.
                        double num = price + amount;
                        if (num > bound && bound > 0.0)
                        {
                            num = bound;
                        }

                        if (num > 999.0)
                        {
                            num = 999.0;
                        }

                        return num;
                    }
                case 1:
                    {
                        // Price 0.4 lowered by 0.5 gives -0.1; with no bound above 0 it is lifted
                        // to minPrice.
                        double num2 = price - amount;
                        if (num2 < bound && bound > 0.0)
                        {
                            num2 = bound;
                        }

                        if (num2 < minPrice)
                        {
                            num2 = minPrice;
                        }

                        return num2;
                    }
            }

            return price;
        }

        /// <summary>
        /// Restores each selected keyword to its cached InitMobilePrice. Ids missing from the cache
        /// are skipped, so fewer edits than selected ids may be sent.
        /// </summary>
        private bool RestoreInitialPrices()
        {
            List<KeywordEdit> list = new List<KeywordEdit>();
            if (!(keywordCache.Count > 0))
            {
                LoadKeywordCache();
            }

            if (keywordCache == null || !(keywordCache.Count > 0))
            {
                Application.Current.Dispatcher.Invoke(delegate {
                    MessageDialog.Show(StringResources.StringTable.F0bxDjJJlU(76388), StringResources.StringTable.F0bxDjJJlU(4724), MessageBoxButton.OK);
                });
                return false;
            }

            foreach (long item in keywordIds)
            {
                KeywordEdit keywordEdit = new KeywordEdit();
                keywordEdit.KeywordId = item;
                if (keywordCache.ContainsKey(item))
                {
                    // The initial price is sent exactly as cached, with no 999 cap or minPrice
                    // floor applied.
                    keywordEdit.Price = keywordCache[item].InitMobilePrice;
                    list.Add(keywordEdit);
                }
            }

            return UpdateKeywordPrices(dbKey, list, keywordCache);
        }

        /// <summary>
        /// Restores the prices saved under backupId. A keyword is sent only when it is both in the
        /// cache and in that backup's details, and the backup's MBPrice is sent without any range
        /// checks.
        /// </summary>
        private bool RestoreBackupPrices(string backupId)
        {
            List<KeywordEdit> list = new List<KeywordEdit>();
            if (!(keywordCache.Count > 0))
            {
                LoadKeywordCache();
            }

            if (keywordCache == null || !(keywordCache.Count > 0))
            {
                Application.Current.Dispatcher.Invoke(delegate {
                    MessageDialog.Show(StringResources.StringTable.F0bxDjJJlU(76388), StringResources.StringTable.F0bxDjJJlU(4724), MessageBoxButton.OK);
                });
                return false;
            }

            // The backup details are looked up by dbKey, backupId and the selected ids, and keyed
            // by keyword id for the check below.
            Dictionary<long, MKPriceBackupDetail> detaillDic = BKPriceBackupDetail.GetDetaillDic(dbKey, backupId, keywordIds);
            foreach (long item in keywordIds)
            {
                if (keywordCache.ContainsKey(item) && detaillDic.ContainsKey(item))
                {
                    KeywordEdit keywordEdit = new KeywordEdit();
                    keywordEdit.KeywordId = item;
                    keywordEdit.Price = detaillDic[item].MBPrice;
                    list.Add(keywordEdit);
                }
            }

            return UpdateKeywordPrices(dbKey, list, keywordCache);
        }

    }
}
