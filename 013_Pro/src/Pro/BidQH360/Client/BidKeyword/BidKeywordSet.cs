/*
 * Handles the bid-settings panel's task lifecycle: restoring unfinished bid tasks at startup,
 * starting, pausing and cancelling bidding for the selected keywords, and opening the settings
 * dialogs. Start, pause and cancel all read the shared selection in BBidKeyword.SelectIndexDic.
 * The click handlers check input on the UI thread and hand the slow work to background threads.
 * Those workers marshal every dialog and button change back through the Dispatcher. Their finally
 * blocks re-enable the buttons the handlers disabled, whether the worker finishes, returns early
 * or throws. Bid state moves through BTask for persistence, BidQH360Manager for running tasks and
 * BidDisplayTasks and CenterRuleEditHelper for what the panel shows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using BidSync;
using Pro.Bidding;
using Pro.Bidding.BidEnum;
using static Pro.Bidding.Enum.BidEnum;
using Pro.Bidding.Model.Common;
using Pro.Bidding.SQLite;
using Pro.BidQH360.BidManager;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Bll.BidTask;
using Pro.BidQH360.Client.BidSystem;
using Pro.BidQH360.Client.BidKeyword.Editor;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Client.Download;
using Pro.BidQH360.Client.ExControls.Windows;
using Pro.BidQH360.Common;
using Pro.BidQH360.Common.DataGrid;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.DBFactory.Model.Config;
using MBAcountAddOfJeson = Pro.Model.ProConfig.MBAcountAddOfJeson;
using Pro.Common;

namespace Pro.BidQH360.Client.BidKeyword
{
    /// <summary>
    /// 出价设置界面
    /// </summary>
    public partial class BidKeywordSet : UserControl
    {
        #region "方法"
        /// <summary>
        /// 加载出价任务
        /// </summary>
        /// <param name="args"></param>
        private void InitializeBidTasks(object[] args)
        {
            try
            {
                #region "数据修正"
                // A System-type key is used for the startup data repair below, separate from the
                // account-specific DbKey used later in this method.
                DBKey dbKey = new DBKey();
                dbKey.Type = DBType.System;
                // Repair runs before GetAllRunTask, so the run-task query sees extra keyword IDs
                // already deleted or paused and task state already reset.
                BTask.DeleteAndPauseExtraKeywordIds(dbKey, AppGlobal.CurrentAccounts.AccountIDs);
                BTask.ResetTask(AppGlobal.CurrentAccounts.AccountIDs);

                List<long> noRunKeywordIds = new List<long>();
                List<long> loopKeywordIds = new List<long>();
                // Returns the running tasks grouped by account ID, and through the out parameters
                // the keyword IDs for one-shot (single) and looping tasks that still need
                // restoring.
                Dictionary<long, List<long>> runTaskIds = BTask.GetAllRunTask(AppGlobal.CurrentAccounts.AccountIDs, out noRunKeywordIds, out loopKeywordIds);
                int count = noRunKeywordIds.Count + loopKeywordIds.Count;

                // The restore prompt is only considered when at least one single or loop keyword
                // is pending; with zero pending the method goes straight to initialising empty
                // task lists and the managers.
                if (count > 0)
                {
                    bool? isExists = null;
                    // With auto-bidding on, no dialog is shown and every pending keyword is
                    // restored as running. Without it, the user decides.
                    if (!AppGlobal.AppSetting.IsAutoBidding)
                    {
                        // Dispatcher.Invoke blocks until the dialog closes, so isExists holds the
                        // user's answer when the next line reads it. OK gives true and cancel
                        // gives false.
                        progressBar_Once.Dispatcher.Invoke(new Action(()=>
                        {
                            isExists = MessageDialog.Show("检测到您有出价任务未恢复!是否马上恢复出价进行!", "提示", MessageButton.OKCancel) == MessageResult.OK;
                        }));

                        // Only a true answer skips this block and leaves both ID lists intact, so
                        // those keywords are re-initialised as running tasks below.
                        if (isExists != true)
                        {
                            if (isExists == false)
                            {
                                // When the user declines, each account's remaining tasks go
                                // through a BidUpdater run tagged with the RecoverTask module
                                // code. One updater is built per account key.
                                foreach (var curRunTask in runTaskIds)
                                {
                                    DBKey key = new DBKey();
                                    // The key type comes from this control's DbKey, while the key
                                    // itself is the account ID from the dictionary entry.
                                    key.Type = DbKey.Type;
                                    key.Key = curRunTask.Key.ToString();
                                    BidUpdater updater = new BidUpdater(key, curRunTask.Value);
                                    BidTaskOptions options = new BidTaskOptions();
                                    options.SetModuleCode(BidModuleCode.RecoverTask);
                                    updater.StartKeywordUpdate(options, "");
                                }
                            }

                            // Both lists are then emptied, so the IniSingleTasks and IniLoopTasks
                            // calls below receive nothing and no declined keyword shows as
                            // bidding.
                            BTask.RestartPasueBidding(runTaskIds);
                            noRunKeywordIds.Clear();
                            loopKeywordIds.Clear();

                            BidKeywordHelper.ToDisplayCenter(DbKey);
                        }
                    }
                }

                // These calls are reached on every path through the block above, including the one
                // that found no pending tasks, so the display task lists are always set up before
                // the alarm, rank and bidding managers start.
                BidDisplayTasks.IniSingleTasks(noRunKeywordIds);
                BidDisplayTasks.IniLoopTasks(loopKeywordIds);
                
                BidResultAlarmManager.iniAlarmManager();
                BidShowRankManager.IniBidShowRankManager();
                BidQH360Manager.IniBidingTask(AppGlobal.Permission); 

                // The timed recovery manager is handed the main form's price editor, the display
                // tasks' bidding check and the tip function before InitTask(true) starts it.
                TimedRecoveryManager.EditorPrice = SetMainManager.EditPrice;
                TimedRecoveryManager.IsBiding = BidDisplayTasks.IsBiding;
                TimedRecoveryManager.ShowTip = SetMainManager.ShowTip;
                TimedRecoveryManager.InitTask(true);
                #endregion
            }
            catch (Exception ex)
            {
                // Any failure in repair or restore is only logged. The rest of the initialisation
                // after the failing step is skipped.
                BidQH360ClientLog.BidKeyword.Print.Error("恢复出价任务异常！", ex);
            }
        }
        /// <summary>
        /// 启动时清理数据
        /// </summary>
        /// <param name="args"></param>
        private void CleanUpOnStartup(object[] args)
        {
            try
            {
                // Cache deletion and the code fetch run asynchronously, and layout setup is queued
                // to the UI thread, so none of them delay the update-flag check below.
                Pro.BidQH360.Common.BidOperation.BidDeleteDataOper.AsyDeleteCache();
                ThreadPool.QueueUserWorkItem(new WaitCallback(FetchAboutAndWeixinCodes));
                InvokeHelper.BeginInvokeOnCheck(this, new Action(InitializeLayout), "");

                // Without the update flag directory there is nothing to report, so the method ends
                // here.
                if (!Directory.Exists(ManagerFile.UpdateFlagPath))
                    return;

                string flagFile = Path.Combine(ManagerFile.UpdateFlagPath, "UpdateSuccess.flag");
                if (File.Exists(flagFile))
                {
                    // The flag file is deleted before the message is shown, so the "updated"
                    // notice appears once per update and not on later starts.
                    File.Delete(flagFile);
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        MessageDialog.Show("软件已更新到最新版本！");
                    }));
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("启动清理数据异常！", ex);
            }
        }
        /// <summary>
        /// 延时刷新
        /// </summary>
        private void ScheduleDelayedRefresh()
        {
            // The 20 ms sleep blocks whichever thread calls this method before RefreshLayout is
            // queued to the dispatcher at Normal priority.
            Thread.Sleep(20);
            InvokeHelper.BeginInvoke(this, new Action(RefreshLayout), DispatcherPriority.Normal, "");
        }
        #endregion

        #region "事件"
        #region "登录"
        /// <summary>
        /// 下载账户数据
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void OnDownloadClick(object a, RoutedEventArgs b)
        {            
            TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.Login, 2000000L, "自动下载账户数据库", "");

            // The account is looked up by this panel's DbKey.Key parsed as a long. Without a match
            // no download can be built, so the user is told and the method returns.
            MBidAccount account = AppGlobal.GetCurrentAccount(DbKey.Key.ToLong());
            if (account == null)
            {
                MessageDialog.Show("下载账户时未发现账户Id，无法进行数据下载", "提示");
                return;
            }

            // The download request carries the account's name, password and ID taken from the
            // current account record.
            MBAcountAddOfJeson AddAccount = new MBAcountAddOfJeson()
            {
                AccountName = account.AccountName,
                Password = account.Password,
                AccountID = account.AccountId,
            };
            // Only the ID and name columns are requested. The result matters only as a null check.
            MAccount localAccount = BAccount.GetList(DbKey, new Pro.BidQH360.Model.BidData.ColumnName.EAccount[]
            {
                Pro.BidQH360.Model.BidData.ColumnName.EAccount.AccountID,
                Pro.BidQH360.Model.BidData.ColumnName.EAccount.AccountName
            });
            // The second element tells the download manager whether a local account record already
            // exists in this panel's database.
            DownloadManager.DownloadData(new object[] { AddAccount, localAccount != null });
        }
        #endregion
        #region "基本设置"
        #region "操作页面"
        /// <summary>
        /// 开始
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void OnStartBidClick(object a, RoutedEventArgs b)
        {
            TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.BidKeyword, 1L, "", "");            
            // The trial check and the empty-selection check run on the UI thread first, so invalid
            // starts never create a worker thread.
            if (CheckAndNotifyTrial()) return;
            if (!(BBidKeyword.SelectIndexDic.Count > 0))
            {
                MessageDialog.Show("没有选中的关键词");
                return;
            }

            // The worker runs on a background thread so the UI stays responsive during the
            // permission checks and BTask.StartBidding. Being a background thread, it does not
            // keep the process alive on exit.
            Thread m_BiddingingThread = new Thread(StartBiddingWorker);
            m_BiddingingThread.IsBackground = true;
            m_BiddingingThread.Start();
        }
        /// <summary>
        /// 启动出价任务
        /// </summary>
        private void StartBiddingWorker()
        {
            try
            {
                // The start button stays disabled while the worker runs. The finally block
                // re-enables it on every exit, including the early returns.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    Button_StartBidTask.IsEnabled = false;
                }));

                if (!(AppGlobal.CurrentAccounts.Count > 0))
                {
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        MessageDialog.Show("请先添加账户！");
                    }));
                    return;
                }
                // The first permission check compares only the selection size with KeywordAdCount.
                // Unlimited-keyword permission skips it.
                if (!AppGlobal.Permission.IsNoLimitKeyword && BBidKeyword.SelectIndexDic.Count > AppGlobal.Permission.KeywordAdCount)
                {
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        MessageDialog.Show("选中的关键词数量超过了权限限制！");
                    }));
                    return;
                }

                List<long> selectedIds = new List<long>();
                List<long> newTaskIds = new List<long>();
                foreach (KeyValuePair<long, int> curSelect in BBidKeyword.SelectIndexDic)
                {
                    // A keyword already present in either the loop or the single bidding
                    // dictionary is not counted as new. It still goes into selectedIds.
                    if (!BidDisplayTasks.mLoopTasks.DicBidingTasks.ContainsKey(curSelect.Key) && !BidDisplayTasks.mSingleTasks.DicBidingTasks.ContainsKey(curSelect.Key))
                        newTaskIds.Add(curSelect.Key);
                    selectedIds.Add(curSelect.Key);
                }
                if (!(selectedIds.Count > 0))
                    return;

                // The second limit counts only new keywords plus those already bidding. Example:
                // limit 100, 90 bidding, 15 selected of which 5 are already bidding gives 10 + 90
                // = 100 and passes. 11 new keywords would give 101 and be refused.
                int totalCount = newTaskIds.Count + BidDisplayTasks.CurrentSingleCount + BidDisplayTasks.CurrentLoopCount;
                if (!AppGlobal.Permission.IsNoLimitKeyword && totalCount > AppGlobal.Permission.KeywordAdCount)
                {
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        MessageDialog.Show("出价中的关键词数量超过了权限限制！");
                    }));
                    return;
                }

                // Each key maps to those of the Top, Right and Bottom display positions that are
                // selected for it. Keywords with a non-empty list need rule editing and are held
                // back.
                Dictionary<long, List<EDisplayType>> displayTypes = CenterRuleEditHelper.GetSelectedDisplayTypes(new EDisplayType[] { EDisplayType.Top, EDisplayType.Right, EDisplayType.Bottom });
                List<long> startIds = new List<long>();
                List<long> displayIds = new List<long>();
                foreach (KeyValuePair<long, List<EDisplayType>> curDisplay in displayTypes)
                {
                    // Only keywords returned here with an empty list go into startIds, so
                    // startIds, not selectedIds, decides what is started.
                    if (curDisplay.Value.Count > 0)
                        displayIds.Add(curDisplay.Key);
                    else
                        startIds.Add(curDisplay.Key);
                }

                int allStartCount = displayTypes.Count;
                int topCount = 0;
                int rightCount = 0;
                int bottomCount = 0;
                // Counters per position feed the rule-edit tips. displayCount counts each keyword
                // once even if it has several positions.
                if (displayIds.Count > 0)
                {
                    int displayCount = 0;
                    foreach (long curId in displayIds)
                    {
                        bool isDisplay = false;
                        if (displayTypes[curId].Contains(EDisplayType.Top))
                        {
                            topCount++;
                            isDisplay = true;
                        }
                        if (displayTypes[curId].Contains(EDisplayType.Right))
                        {
                            isDisplay = true;
                            rightCount++;
                        }
                        if (displayTypes[curId].Contains(EDisplayType.Bottom))
                        {
                            bottomCount++;
                            isDisplay = true;
                        }
                        if (isDisplay)
                            displayCount++;
                    }

                    // When every keyword needs rule editing, nothing can start. A tip is shown for
                    // each position that occurred and the worker returns.
                    if (!(displayCount < allStartCount))
                    {
                        if (topCount > 0)
                            CenterRuleEditHelper.ShowRuleEditTip(EDisplayType.Top, true);
                        if (rightCount > 0)
                            CenterRuleEditHelper.ShowRuleEditTip(EDisplayType.Right, true);
                        if (bottomCount > 0)
                            CenterRuleEditHelper.ShowRuleEditTip(EDisplayType.Bottom, true);
                        return;
                    }

                    // Example: 3 keywords, 2 with Top selected gives displayCount 2 < 3, so the
                    // user is asked whether to start the remaining one. Cancel stops the whole
                    // start.
                    string strDisplay = "检测到" + displayCount.ToString() + "个关键词";
                    strDisplay = strDisplay + "的展现位置需在规则编辑中处理，是否继续启动其它关键词出价？";
                    bool isReturn = false;
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        isReturn = MessageDialog.Show(strDisplay, "提示", MessageButton.OKCancel) == MessageResult.OK;
                    }));
                    if (!isReturn)
                        return;
                }

                List<long> singleIds = new List<long>();
                List<long> loopIds = new List<long>();
                // StartBidding splits the started IDs into single and loop tasks. The display
                // lists are initialised only when it reports success.
                if (BTask.StartBidding(DbKey, startIds, out singleIds, out loopIds))
                {
                    BidDisplayTasks.IniSingleTasks(singleIds);
                    BidDisplayTasks.IniLoopTasks(loopIds);
                    // Loop IDs are appended to singleIds after IniSingleTasks has run, so one list
                    // covers every started keyword for setting the Normal pause state and
                    // refreshing the display.
                    singleIds.AddRange(loopIds);
                    CenterRuleEditHelper.SetPauseState(singleIds, EBiddingPause.Normal);
                    RefreshDisplayData(singleIds);
                }
                else
                {
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        MessageDialog.Show("启动出价失败！");
                    }));
                    return;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are both logged and reported to the user through the dispatcher,
                // since this runs off the UI thread.
                BidQH360ClientLog.BidKeyword.Print.Error("启动出价异常！", ex);
                this.Dispatcher.Invoke(new Action(() =>
                {
                    MessageDialog.Show("启动出价异常！");
                }));
            }
            finally
            {
                // The button's own Dispatcher is used because this finally block runs on the
                // worker thread.
                Button_StartBidTask.Dispatcher.Invoke(new Action(() =>
                {
                    Button_StartBidTask.IsEnabled = true;
                }));
            }
        }
        /// <summary>
        /// 暂停出价任务
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void OnPauseBidClick(object a, RoutedEventArgs b)
        {
            TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.BidKeyword, 2L, "暂停出价任务", "");
            if (!(BBidKeyword.SelectIndexDic.Count > 0))
            {
                MessageDialog.Show("没有选中的关键词");
                return;
            }

            // Pause uses PauseOnlyBid. Cancel passes PauseActive to the same worker.
            EPasueType pauseTypeTemp = EPasueType.PauseOnlyBid;
            // Both buttons are disabled before the thread starts, so pause and cancel can't
            // overlap. EnablePauseButtons in the worker's finally block turns them back on.
            Button_CancleBidTask.IsEnabled = false;
            Button_PauseBidTask.IsEnabled = false;
            
            Thread m_BiddingingThread = new Thread(PauseBiddingWorker);
            m_BiddingingThread.IsBackground = true;
            m_BiddingingThread.Start(pauseTypeTemp);
        }
        /// <summary>
        /// 暂停/取消出价任务
        /// </summary>
        /// <param name="pauseType"></param>
        private void PauseBiddingWorker(object pauseType)
        {
            try
            {
                // The boxed argument from Thread.Start is unboxed here. Passing anything but an
                // EPasueType value would throw and be caught below.
                EPasueType curPauseType = (EPasueType)pauseType;
                List<long> targetKeyowrds = new List<long>();
                // The selected keys are copied into a list when the worker starts, so later code
                // works on that list and not on the shared dictionary.
                foreach (KeyValuePair<long, int> curSelect in BBidKeyword.SelectIndexDic)
                {
                    targetKeyowrds.Add(curSelect.Key);
                }

                // Only cancel (PauseActive) asks for confirmation. The message includes how many
                // keywords BidQH360Manager currently has running, or says none are running.
                if (curPauseType == EPasueType.PauseActive)
                {
                    string strDisplay = string.Empty;
                    if (!(BidQH360Manager.CurrTaskDictionary.Count > 0))
                        strDisplay = "当前没有正在出价的关键词，是否确定取消选中关键词的出价任务？";
                    else
                        strDisplay = "当前有" + BidQH360Manager.CurrTaskDictionary.Count.ToString() + "个关键词正在出价，是否确定取消选中关键词的出价任务？";

                    bool isReturn = false;
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        isReturn = MessageDialog.Show(strDisplay, "提示", MessageButton.OKCancel) == MessageResult.OK;
                    }));
                    // Declining returns from inside try, so the finally block still re-enables the
                    // buttons.
                    if (!isReturn)
                        return;
                }

                if (targetKeyowrds.Count > 0)
                {
                    // Running tasks are stopped in the manager before the pause is written through
                    // BTask, so no live task keeps bidding after its stored state changes.
                    BidQH360Manager.StopBidingTask(targetKeyowrds, curPauseType);
                }
                if (targetKeyowrds.Count > 0)
                {
                    // The display, centre view and pause state are updated only when BTask reports
                    // the pause succeeded.
                    if (BTask.PasueBidding(DbKey, targetKeyowrds, curPauseType))
                    {
                        BidDisplayTasks.SetTasksPause(targetKeyowrds);
                        BidKeywordHelper.ToDisplayCenter(DbKey);
                        EBiddingPause biddingPause = EBiddingPause.Unknown;
                        // Cancel maps to the Cancel pause state and every other pause type to
                        // Pause, so the rule editor shows which action was taken.
                        if (curPauseType == EPasueType.PauseActive)
                            biddingPause = EBiddingPause.Cancel;
                        else
                            biddingPause = EBiddingPause.Pause;
                        CenterRuleEditHelper.SetPauseState(targetKeyowrds, biddingPause);
                    }
                }
            }
            catch (Exception ex)
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    MessageDialog.Show("暂停出价异常！");
                }));
                BidQH360ClientLog.Client.Print.Error("暂停出价异常！", ex);
            }
            finally
            {
                // EnablePauseButtons is invoked on the pause button's dispatcher because this
                // finally block runs on the worker thread.
                Button_PauseBidTask.Dispatcher.Invoke(new Action(EnablePauseButtons));
            }
        }
        /// <summary>
        /// 暂停/取消出价任务
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void OnCancelBidClick(object a, RoutedEventArgs b)
        {
            TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.BidKeyword, 3L, "暂停/取消出价任务", "");
            if (!(BBidKeyword.SelectIndexDic.Count > 0))
            {
                MessageDialog.Show("没有选中的关键词");
                return;
            }

            // Cancel reuses PauseBiddingWorker with PauseActive, which adds the confirmation
            // dialog and records the Cancel state.
            EPasueType pauseTypeTemp = EPasueType.PauseActive;
            Button_CancleBidTask.IsEnabled = false;
            Button_PauseBidTask.IsEnabled = false;
            Thread m_BiddingingThread = new Thread(PauseBiddingWorker);
            m_BiddingingThread.IsBackground = true;
            m_BiddingingThread.Start(pauseTypeTemp);
        }
        #endregion
        #endregion
        #region "系统设置"
        #region "链接过滤"
        /// <summary>
        /// Opens the link-filter settings as a modal window owned by the main form. The account ID
        /// stays 0 when DbKey is null or its key is empty, and failures are only logged.
        /// </summary>
        private void OnOpenUrlSecondSetClick(object a, RoutedEventArgs b)
        {
            try
            {
                long accountId = 0;
                if (DbKey != null && !string.IsNullOrEmpty(DbKey.Key))
                    accountId = DbKey.Key.ToLong();

                BidSystem.URLSecoundSet setWindow = new BidSystem.URLSecoundSet(accountId);
                setWindow.Owner = SetMainManager.MainForm;
                setWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }
        #endregion
        #region "集团公司"
        /// <summary>
        /// Same pattern as the link-filter handler, for the group-company settings window: account
        /// ID 0 without a usable DbKey key, and errors logged.
        /// </summary>
        private void OnOpenUrlGroupCompanySetClick(object a, RoutedEventArgs b)
        {
            try
            {
                long accountId = 0;
                if (DbKey != null && !string.IsNullOrEmpty(DbKey.Key))
                    accountId = DbKey.Key.ToLong();

                BidSystem.URLGroupCompanySet setWindow = new BidSystem.URLGroupCompanySet(accountId);
                setWindow.Owner = SetMainManager.MainForm;
                setWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }
        #endregion
        #region "关键词屏蔽"
        /// <summary>
        /// Opens the keyword-exclusion settings modally for the current account, or for account ID
        /// 0 when DbKey has no key. Errors are logged only.
        /// </summary>
        private void OnOpenKeywordExceptionSetClick(object a, RoutedEventArgs b)
        {
            try
            {
                long accountId = 0;
                if (DbKey != null && !string.IsNullOrEmpty(DbKey.Key))
                    accountId = DbKey.Key.ToLong();

                BidSystem.KeywordExeptionSet setWindow = new BidSystem.KeywordExeptionSet(accountId);
                setWindow.Owner = SetMainManager.MainForm;
                setWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }
        #endregion
        #region "地域设置"
        /// <summary>
        /// Opens the region display settings the same way. The account ID is taken from DbKey.Key
        /// when present.
        /// </summary>
        private void OnOpenKeywordDisplaySetClick(object a, RoutedEventArgs b)
        {
            try
            {
                long accountId = 0;
                if (DbKey != null && !string.IsNullOrEmpty(DbKey.Key))
                    accountId = DbKey.Key.ToLong();

                BidSystem.KeyowrdDisSet setWindow = new BidSystem.KeyowrdDisSet(accountId);
                setWindow.Owner = SetMainManager.MainForm;
                setWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }
        #endregion
        #region "系统出价"
        /// <summary>
        /// 打开后台设置页
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void OnOpenSystemSetClick(object a, RoutedEventArgs b)
        {
            try
            {
                // The system bidding settings window takes no account ID, unlike the other
                // settings windows here.
                SystemSetBid setWindow = new SystemSetBid();
                setWindow.Owner = SetMainManager.MainForm;
                setWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }
        #endregion
        #region "打开日志文件夹"
        /// <summary>
        /// 打开日志文件夹
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void OnOpenFilePathClick(object a, RoutedEventArgs b)
        {
            try
            {
                // Opens the folder at the application's log path. Failures are logged, not shown.
                ManagerFile.OpenFilePath(BidQH360Ci.AppPath.LogPath);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("打开日志文件夹异常！", ex);
            }
        }
        #endregion

        #endregion
        #region  "效果图"
        #region "推广位置"
        #region "设置默认地域"
        /// <summary>
        /// 设置默认地域
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void OnOpenDefaultRegionSetClick(object a, RoutedEventArgs b)
        {
            try
            {
                // The default-region window receives account ID 0 when no account key is
                // available, as the other settings windows do.
                long accountId = 0;
                if (DbKey != null && !string.IsNullOrEmpty(DbKey.Key))
                    accountId = DbKey.Key.ToLong();

                BidSystem.DefaultRegionSet setWindow = new BidSystem.DefaultRegionSet(accountId);
                setWindow.Owner = SetMainManager.MainForm;
                setWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }
        #endregion
        #endregion
        #endregion
        #region "帮助"

        #region "帮助"
        /// <summary>
        /// 打开帮助文档
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnOpenHelpClick(object sender, RoutedEventArgs e)
        {
            try
            {
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.Help, 1000000L, "", "");
                // UseShellExecute is set to true so the help link opens through the shell's
                // default handler. Under .NET Core and later, Process.Start would not open a URL
                // otherwise.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("http://help.example/help_md/?id=31") { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("打开帮助文档异常！", ex);
            }
        }
        #endregion

        #endregion
        #region "设备类型"
        /// <summary>
        /// 选择电脑设备
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void OnSelectDeviceTypeClick(object a, RoutedEventArgs b)
        {
            // Each device choice is tracked under its own ID before the keyword list is filtered
            // by the chosen device type.
            TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.KeywordFilter, 1004000L, "选择电脑设备", "");
            SelectByDeviceType(EDeviceType.Computer, false);
        }
        /// <summary>
        /// 选择全部设备
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void OnSelectAllDeviceClick(object a, RoutedEventArgs b)
        {
            TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.KeywordFilter, 1002000L, "选择全部设备", "");
            // All devices is selected the same way as the computer choice, with the same false
            // second argument.
            SelectByDeviceType(EDeviceType.All, false);
        }
        #endregion
        #endregion
    }
}
