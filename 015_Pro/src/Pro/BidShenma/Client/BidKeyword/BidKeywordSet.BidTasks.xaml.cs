/*
 * Drives the keyword bidding center for the current account: choosing and loading an account,
 * restoring bid tasks left running, starting, pausing or cancelling bidding for the selected
 * keywords, and opening per-account shielding and display dialogs. The loader steps take an
 * object[] argument and ignore it. Slow work runs on background threads and reaches the UI through
 * Dispatcher.Invoke, which blocks until the UI code returns, so values set inside a dialog
 * callback can be read right after. Shared state includes CurrentDbKey, whose Key holds the
 * account id as a string, and BBidKeyword.SelectIndexDic, whose keys are the selected keyword ids.
 * The start, pause and cancel paths disable their buttons and re-enable them in a finally block.
 */
using Jwsem.MainSDK.V2.MyModels.User;
using Pro.Bidding;
using Pro.BidShenma.Client.BidKeyword.Editor;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Client.ExControls.Windows;
using Pro.BidShenma.Common;
using Pro.BidShenma.Common.DataGrid;
using Pro.BidShenma.Model.BidData.ColumnName;
using Pro.BidShenma.Model.Config;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Input;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Client.BidSystem;
using Pro.BidShenma.Client.Download;
using Pro.BidShenma.Common.BidOperation;
using Pro.BidShenma.Model.BidData;
using Pro.Common;
using Pro.Bidding.Enum;
using Pro.Bidding.BidEnum;
using static Pro.Bidding.Enum.BidEnum;
using System.IO;
using Pro.BidShenma.BidManager;
using BidFolderTasks;
using BidTaskCommands;
using Pro.Bidding.Model.Common;
using Pro.BidShenma.Bll.BidTask;
using Pro.Model.ProConfig;

namespace Pro.BidShenma.Client.BidKeyword
{
    /// <summary>
    /// BidKeywordSet.xaml 的交互逻辑
    /// </summary>
    public partial class BidKeywordSet : UserControl
    {
        #region 账户切换

        /// <summary>
        /// Makes sure an account is selected, brings its database up to the program version, and
        /// only then loads the account's views. It returns early when there is no account or when
        /// the database update fails.
        /// </summary>
        void LoadAccount(object[] args)
        {
            try
            {
                // Converts one alarm setting and saves it. When BidAlarm is 0 but AlarmPrice is
                // positive, BidAlarm becomes -1 and BidAlarmType becomes 1. The values are used as
                // they stand.
                if (Pro.Bll.ProConfig.BidShenma.BidSystemSetConfig.MBidSystemConfig.BidAlarm == 0 && Pro.Bll.ProConfig.BidShenma.BidSystemSetConfig.MBidSystemConfig.AlarmPrice > 0M)
                {
                    Pro.Bll.ProConfig.BidShenma.BidSystemSetConfig.MBidSystemConfig.BidAlarm = -1;
                    Pro.Bll.ProConfig.BidShenma.BidSystemSetConfig.MBidSystemConfig.BidAlarmType = 1;
                    Pro.Bll.ProConfig.BidShenma.BidSystemSetConfig.Update(Pro.Bll.ProConfig.BidShenma.BidSystemSetConfig.MBidSystemConfig);
                }
                // Picks an account only when no key is set yet. The order is DefaultAccID, then
                // DefaultLoadKey, then the first id, and each default is used only if it is in the
                // current list. Example: ids [101, 202], DefaultAccID 0 and DefaultLoadKey 202
                // give 202, while DefaultLoadKey 303 would give 101.
                if (string.IsNullOrEmpty(CurrentDbKey.Key) && AppGlobal.CurrentAccounts.Count > 0 && AppGlobal.CurrentAccounts.AccountIDs.Count > 0)
                {
                    long accountId = 0;
                    if (AppGlobal.DefaultAccID > 0 && AppGlobal.CurrentAccounts.AccountIDs.Contains(AppGlobal.DefaultAccID)) accountId = AppGlobal.DefaultAccID;
                    else if (AppGlobal.DefaultLoadKey > 0 && AppGlobal.CurrentAccounts.AccountIDs.Contains(AppGlobal.DefaultLoadKey)) accountId = AppGlobal.DefaultLoadKey;
                    else accountId = AppGlobal.CurrentAccounts.AccountIDs[0];
                    // The key is stored before the UI switch, so the empty-key check below and
                    // every later step see the chosen account.
                    CurrentDbKey.Key = accountId.ToString();
                    Dispatcher.Invoke(() => 
                    {
                        SetMainManager.SwitchAccount(accountId);
                    });
                    // Records the use against the chosen account only when an account was picked
                    // here, not when a key was already set.
                    APIServiceV2.AsynRecordUsing(new RecordUsing
                    {
                        Plat = 8,
                        Proid = Jw.Common.EProduct.竞价神码,
                        Accid = accountId
                    });
                }
                // A key that is still empty means no account could be chosen. The code clears the
                // center display and the account tree, marks the keyword data for reload, stops
                // the loading indicator and asks the user to add an account.
                if(string.IsNullOrEmpty(CurrentDbKey.Key))
                {
                    BBidKeyword.NeedReload = true;
                    BidKeywordHelper.ToClearDisplayCenter();
                    SetMainManager.ToClearAccountTreeData();
                    Dispatcher.Invoke(() =>
                    {
                        CancleLoading();
                        MessageDialog.Show("请先添加竞价账户");
                    });
                    return;
                }
                // Any later loading reads this account's database, so a failed update logs the
                // error, tells the user, and stops before the views are touched.
                bool _ret = DataBaseUpdater.ExecuteDBUpdate(CurrentDbKey.Key, AppGlobal.ProgramVersion);
                if (!_ret)
                {
                    BidShenmaLog.Common.Print.Error("DataBaseUpdater.ExecuteDBUpdate 执行数据库更新出错");
                    Dispatcher.Invoke(() =>
                    {
                        MessageDialog.Show("该账户数据异常，请于右上角“问题反馈”联系技术人员紧急处理!");
                    });
                    return;
                }
                // The tab switch runs on the UI thread. The remaining steps run in this order:
                // conversion permission, account switch, user count, a queued folder-tree load,
                // the center display, and an empty quick search that shows all keywords.
                Dispatcher.Invoke(SetMainManager.ToTabCapitainar);
                AppGlobal.SetConvPermission(CurrentDbKey.Key.ToLong());
                SetMainManager.SwitchAccount(default(ESearchDataType), CurrentDbKey, null);
                SetMainManager.RefreshAccountUserCount(CurrentDbKey.Key);
                BidFolderActions.EnqueueFolderTreeLoad(CurrentDbKey, null);
                BidKeywordHelper.ToDisplayCenter(CurrentDbKey);
                LoadQuickSearch("");
            }
            catch (Exception ex)
            {
                // Errors are only logged, so a failure part way leaves the steps already done in
                // place.
                BidShenmaClientLog.BidKeyword.Print.Error("提单中心（BBidKeyword.LoadAccount() 出错）", ex);
            }
        }


        /// <summary>
        /// Reloads the permission-driven panels and controls first. After that the grid refresh,
        /// the unmerged-keyword load and the other refreshes show data under the new permissions.
        /// </summary>
        void RefreshPermissionsAndDisplay(object[] args)
        {
            try
            {
                SetMainManager.InitPermissionUIWithPanelName();
                SetMainManager.ToFreshPermissionControl();
                // Waits 20 ms on this thread, then queues the grid load on the UI thread.
                DelayedDisplayRefresh();
                LoadUnmergeKeyword();
                BidKeywordHelper.OtherRefresh();
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("提单中心（BBidKeyword.LoadPermissionAfterAccount() 出错）", ex);
            }
        }
        #endregion
        #region 获取竞价任务

        /// <summary>
        /// Brings back bid tasks that were running when the program last stopped. Stale keyword ids
        /// are removed and paused, the tasks are reset, and the running tasks are read back grouped
        /// by account id. If auto bidding is off, the user chooses whether to continue them. After
        /// that the display task lists, the alarm and rank managers and the bidding task manager
        /// are set up, and the timed-recovery callbacks are wired.
        /// </summary>
        void RestoreRunningTasks(object[] args)
        {
            try
            {
                // This key sets only Type, so the delete-and-pause call covers the bidding-center
                // database for every current account id rather than one account.
                Bidding.SQLite.DBKey dbKeyForDeleteKeywords = new Bidding.SQLite.DBKey();
                dbKeyForDeleteKeywords.Type = Bidding.SQLite.DBType.提单中心;
                BTask.DeleteAndPauseExtraKeywordIds(dbKeyForDeleteKeywords, AppGlobal.CurrentAccounts.AccountIDs);
                BTask.ResetTask(AppGlobal.CurrentAccounts.AccountIDs);
                List<long> singlekeywordIds = new List<long>();
                List<long> loopkeywordIds = new List<long>();
                Dictionary<long, List<long>> runningKeywordDic = BTask.GetAllRunTask(AppGlobal.CurrentAccounts.AccountIDs, out singlekeywordIds, out loopkeywordIds);
                int curTaskCount = singlekeywordIds.Count + loopkeywordIds.Count;
                if (curTaskCount > 0)
                {
                    if (!AppGlobal.AppSetting.IsAutoBidding)
                    {
                        //等单继续
                        bool? isExists = null;
                        // The hidden progress bar and the visible pause button are set on the UI
                        // thread together with the prompt. Because Invoke is synchronous, isExists
                        // holds the answer when the check below runs.
                        progressBar_Once.Dispatcher.Invoke(() =>
                        {
                            progressBar_Once.Visibility = System.Windows.Visibility.Hidden;
                            Button_PauseBidTask.Visibility = System.Windows.Visibility.Visible;
                            isExists = IsLingDanContinue();
                        });
                        // True keeps the tasks running. False and null both pause and restart
                        // them, but only false first downloads the current keyword prices for each
                        // account.
                        if (isExists != true)
                        {
                            if (isExists == false)
                            {
                                foreach (KeyValuePair<long, List<long>> item in runningKeywordDic)
                                {
                                    // Each entry's key is an account id. It becomes the Key of a
                                    // DBKey that takes its Type from CurrentDbKey, and the entry's
                                    // value holds that account's keyword ids.
                                    var y = new KeywordBidSync.BidPriceUpdater(new Bidding.SQLite.DBKey { Type = CurrentDbKey.Type, Key = item.Key.ToString() }, item.Value);
                                    var commandArgs = new BidCommandArgs();
                                    commandArgs.SetTaskKind(BidModuleCode.BidTaskKind.DownloadKeywordPrice);
                                    y.StartBidTask(commandArgs, "");
                                }
                            }
                            BTask.RestartPasueBidding(runningKeywordDic);
                            // The id lists are emptied so the display task lists below start
                            // empty, because these tasks were paused.
                            singlekeywordIds.Clear();
                            loopkeywordIds.Clear();
                            BidKeywordHelper.ToDisplayCenter(CurrentDbKey);
                        }
                    }
                }
                // When the user kept the tasks, or when auto bidding is on, the restored single
                // and loop ids fill the display task lists here.
                BidDisplayTasks.IniSingleTasks(singlekeywordIds);
                BidDisplayTasks.IniLoopTasks(loopkeywordIds);
                BidResultAlarmManager.iniAlarmManager();
                BidShowRankManager.IniBidShowRankManager();
                BidShenmaManager.IniBidingTask(AppGlobal.Permission);
                // The recovery manager gets its price-edit, is-bidding and tip callbacks before
                // InitTask starts it, so it can call them from the start.
                TimedRecoveryManager.EditorPrice = new Func<Bidding.SQLite.DBKey, List<long>, string, bool>(SetMainManager.EditPrice);
                TimedRecoveryManager.IsBiding = new Func<bool>(BidDisplayTasks.IsBiding);
                TimedRecoveryManager.ShowTip = new Func<string, bool>(SetMainManager.ShowTip);
                TimedRecoveryManager.InitTask(true);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("提单中心（LoadDataForTask 出错）", ex);
            }
        }

        /// <summary>
        /// Startup housekeeping: the cache is deleted asynchronously, app info is preloaded on a
        /// pool thread, qmcCache is set up on the UI thread, and the update marker is consumed.
        /// </summary>
        void CleanupOnStartup(object[] args)
        {
            try
            {
                BidDeleteDataOper.AsyDeleteCache();
                System.Threading.ThreadPool.QueueUserWorkItem(PreloadAppInfo);
                InvokeHelper.BeginInvokeOnCheck(this, () =>
                {
                    qmcCache.Init();
                }, "");
                // The updater executable in the update flag folder acts as a marker. Deleting it
                // right after it is found means the success message appears only once for each
                // update.
                if (Directory.Exists(ManagerFile.UpdateFlagPath))
                {
                    var _updateFlagpath = Path.Combine(ManagerFile.UpdateFlagPath, "Jwsem.UpdateMain.exe");
                    if (File.Exists(_updateFlagpath))
                    {
                        File.Delete(_updateFlagpath);
                        this.Dispatcher.Invoke(() =>
                        {
                            MessageDialog.Show("更新成功！");
                        });
                    }
                }
                
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("ClearLocalData 出错", ex);
            }
        }
        /// <summary>
        /// Blocks the calling thread for 20 ms before the grid load is queued on the UI thread.
        /// </summary>
        void DelayedDisplayRefresh()
        {
            Thread.Sleep(20);
            InvokeHelper.BeginInvokeOnCheck(this, () =>
            {
                LoaDKeywordDatatoDataGrid();
            }, "");
        }
        #endregion
        /// <summary>
        /// Starts a data download for the current account using its stored name, password and id.
        /// </summary>
        private void OnDownloadAccountClick(object sender, System.Windows.RoutedEventArgs e)
        {
            MBidAccount account = AppGlobal.GetCurrentAccount(CurrentDbKey.Key.ToLong());
            if (account == null)
            {
                MessageDialog.Show("未找到当前竞价账户", "提示");
            }
            else
            {
                MBAcountAddOfJeson accountInfo = new MBAcountAddOfJeson { AccountName = account.AccountName, Password = account.Password, AccountID = account.AccountId };
                // The second download argument is true when this account already has a local
                // account row.
                MAccount localAccount = BAccount.GetList(CurrentDbKey, new EAccount[] { EAccount.AccountId, EAccount.AccountName });
                DownloadManager.DownloadData(new object[] { accountInfo, localAccount != null });
            }
        }
        /// <summary>
        /// Records the click and lets the user guide take over. It needs at least one selected
        /// keyword, then does the checks and the database work on a background thread so the UI
        /// stays responsive.
        /// </summary>
        private void OnStartBiddingClick(object sender, System.Windows.RoutedEventArgs e)
        {
            TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.提单中心, 1, "启动竞价", "");
            if (ShowUserGuide()) return;
            if (!(BBidKeyword.SelectIndexDic.Count > 0))
            {
                MessageDialog.Show("无选中的关键词");
                return;
            }
            Thread thread = new Thread(StartBiddingWorker);
            thread.IsBackground = true;
            thread.Start();
        }
        #region 启动竞价任务
        /// <summary>
        /// Starts bidding for the selected keywords. It checks the account and keyword limits,
        /// sorts out keywords that already have a bidding-center task, starts the rest, and
        /// refreshes their rows.
        /// </summary>
        private void StartBiddingWorker()
        {
            bool isallloop = false;
            try
            {
                // The button is disabled first, and the finally block re-enables it on every exit,
                // including the early returns.
                Dispatcher.Invoke(() => { Button_StartBidTask.IsEnabled = false; });
                if (AppGlobal.CurrentAccounts.Count <= 0)
                {
                    Dispatcher.Invoke(() => { MessageDialog.Show("请先添加竞价账户"); });
                    return;
                }
                // First limit check: the selection alone must fit KeywordAdCount unless the
                // permission has no keyword limit.
                if (!AppGlobal.Permission.IsNoLimitKeyword() && BBidKeyword.SelectIndexDic.Count > AppGlobal.Permission.KeywordAdCount)
                {
                    Dispatcher.Invoke(() =>
                    {
                        MessageDialog.Show("单次启动关键词超选中出权限限制"); ;
                    });
                    return;
                }
                List<long> targetKeywordId = new List<long>();
                foreach (KeyValuePair<long, int> item in BBidKeyword.SelectIndexDic)
                {
                    targetKeywordId.Add(item.Key);
                }
                if (targetKeywordId.Count <= 0) return;
                // Second limit check: tasks already running count too. Example: a limit of 100
                // with 30 selected, 50 single and 25 loop tasks gives 105, which is refused.
                int allstart = targetKeywordId.Count + BidDisplayTasks.CurrentSingleCount + BidDisplayTasks.CurrentLoopCount;
                if (!AppGlobal.Permission.IsNoLimitKeyword() && allstart > AppGlobal.Permission.KeywordAdCount)
                {
                    Dispatcher.Invoke(() =>
                    {
                        MessageDialog.Show("启动关键词超权限限制，不允许启动竞价");
                    });
                    return;
                }
                // Gets, for each keyword, which of the three bidding-center modes are set. This
                // dictionary, not targetKeywordId, decides which keywords are started.
                Dictionary<long, List<EDisplayType>> dicCenterType = CenterRuleEditHelper.GetKeywordDisplayTypes(new[] { EDisplayType.提单中心_搜索结果页第1位_显示指定名次, EDisplayType.提单中心超词竞价, EDisplayType.提单中心超词竞价24 });
                List<long> wushuju = new List<long>();
                List<long> yushuju = new List<long>();
                // A keyword with any mode set goes to yushuju, and one with none goes to wushuju.
                // Only wushuju is passed to StartBidding below.
                foreach (KeyValuePair<long, List<EDisplayType>> item in dicCenterType)
                {
                    if (item.Value.Count > 0) yushuju.Add(item.Key); else wushuju.Add(item.Key);
                }
                int count_all = dicCenterType.Count;
                int count_1 = 0;
                int count_chaoci = 0; var count_chaoci24live = 0;
                if (yushuju.Count > 0)
                {
                    var count_yushuju_all = 0;
                    foreach (var id in yushuju)
                    {
                        var curisAll = false;
                        // Each mode has its own counter, so a keyword with two modes counts in
                        // both counters but only once in count_yushuju_all.
                        if (dicCenterType[id].Contains(EDisplayType.提单中心_搜索结果页第1位_显示指定名次)) { count_1++; curisAll = true; }
                        if (dicCenterType[id].Contains(EDisplayType.提单中心超词竞价)) { count_chaoci++; curisAll = true; }
                        if (dicCenterType[id].Contains(EDisplayType.提单中心超词竞价24)) { count_chaoci24live++; curisAll = true; }
                        if (curisAll) count_yushuju_all++;
                    }
                    // When every keyword already has a mode set, nothing is started. The rule
                    // editor opens once for each mode in use. Example: three keywords, two on
                    // first position and one on 超词竞价, open two editors.
                    if (count_yushuju_all >= count_all)
                    {
                        if (count_1 > 0)
                        {
                            CenterRuleEditHelper.OpenRuleEditor(EDisplayType.提单中心_搜索结果页第1位_显示指定名次, true);
                        }
                        if (count_chaoci > 0)
                        {
                            CenterRuleEditHelper.OpenRuleEditor(EDisplayType.提单中心超词竞价, true);
                        }
                        if (count_chaoci24live > 0) { CenterRuleEditHelper.OpenRuleEditor(EDisplayType.提单中心超词竞价24, true); }
                        return;
                    }
                    else
                    {
                        // For a mixed selection the user must confirm. Yes continues with the
                        // keywords that have no mode, and any other answer returns.
                        var strShow = $"启动的关键词中有{count_yushuju_all}个已设置了提单中心任务";
                        bool needReturn = false;
                        Dispatcher.Invoke(() =>
                        {
                            strShow += "继续启动会覆盖已设置任务是否继续启动";
                            if (MessageDialog.Show(strShow, UCMessageForm.EMessageButtons.确定取消) == UCMessageForm.EDialogResult.Yes) needReturn = false;
                            else
                            {
                                needReturn = true;
                            }
                        });
                        if (needReturn) return;
                    }
                }
                List<long> singleIds = new List<long>();
                List<long> ppcLoopIds = new List<long>();
                // StartBidding splits the started ids into single and loop tasks. A false result
                // shows an error and returns.
                if (BTask.StartBidding(CurrentDbKey, wushuju, out singleIds, out ppcLoopIds))
                {
                    BidDisplayTasks.IniSingleTasks(singleIds);
                    BidDisplayTasks.IniLoopTasks(ppcLoopIds);
                    if (singleIds.Count <= 0 && ppcLoopIds.Count > 0) isallloop = true;
                    // singleIds now also holds the loop ids, so the pause reason and the row
                    // refresh cover every started keyword.
                    singleIds.AddRange(ppcLoopIds);
                    CenterRuleEditHelper.SetPauseReason(singleIds, EBiddingPause.超词模式不能暂停);
                    RefreshDisplayedKeywords(singleIds);
                }
                else
                {
                    Dispatcher.Invoke(() =>
                    {
                        MessageDialog.Show("启动出错"); ;
                    });
                    return;
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and shown as a general start error, and the finally
                // block still re-enables the button.
                BidShenmaClientLog.BidKeyword.Print.Error("提单中心（启动竞价任务出错）", ex);
                Dispatcher.Invoke(() =>
                {
                    MessageDialog.Show("启动出错");
                });
            }
            finally
            {
                Button_StartBidTask.Dispatcher.Invoke(() =>
                {
                    Button_StartBidTask.IsEnabled = true;
                });
            }
        }
        #endregion
        /// <summary>
        /// Pauses the selected keywords in OnlyPause mode. Both buttons stay disabled until the
        /// worker's finally block re-enables them.
        /// </summary>
        private void OnPauseBiddingClick(object sender, System.Windows.RoutedEventArgs e)
        {
            TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.提单中心, 2, "暂停竞价", "");
            if (!(BBidKeyword.SelectIndexDic.Count > 0))
            {
                MessageDialog.Show("无选中关键词");
                return;
            }
            EPasueType passtye = EPasueType.OnlyPause;
            Button_CancleBidTask.IsEnabled = false;
            Button_PauseBidTask.IsEnabled = false;
            Thread thd_startKeyword = new Thread(new ParameterizedThreadStart(PauseBiddingWorker));
            thd_startKeyword.IsBackground = true;
            thd_startKeyword.Start(passtye);
        }
        /// <summary>
        /// Same flow as pausing, but in CancelBidding mode, which asks for confirmation in the
        /// worker.
        /// </summary>
        private void Button_CancleBidTask_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.提单中心, 3, "取消竞价", "");
            if (!(BBidKeyword.SelectIndexDic.Count > 0))
            {
                MessageDialog.Show("无选中的关键词");
                return;
            }
            var passtye = EPasueType.CancelBidding;
            Button_CancleBidTask.IsEnabled = false;
            Button_PauseBidTask.IsEnabled = false;
            Thread thd_startKeyword = new Thread(new ParameterizedThreadStart(PauseBiddingWorker));
            thd_startKeyword.IsBackground = true;
            thd_startKeyword.Start(passtye);
        }
        #region 暂停竞价任务
        /// <summary>
        /// Stops the selected keywords' running tasks, then saves the pause or cancel. The display
        /// and the pause reason change only if saving succeeds.
        /// </summary>
        private void PauseBiddingWorker(object eType)
        {
            try
            {
                var mode = (EPasueType)eType;
                List<long> targetKeyowrds = new List<long>();
                List<long> singletaskids = new List<long>();
                List<long> quicksearchids = new List<long>();

                List<long> keywordIds = new List<long>();
                foreach (KeyValuePair<long, int> item in BBidKeyword.SelectIndexDic)
                {
                    targetKeyowrds.Add(item.Key);
                    var bean = BBidKeyword.BindingDataIndex.GetDicData(item.Key);
                    // Keywords missing from the bound data are still in targetKeyowrds. Only the
                    // running-task check is skipped for them.
                    if (bean == null) continue;
                    if (BidShenmaManager.CurrTaskDictionary.ContainsKey(item.Key))
                    {
                        singletaskids.Add(item.Key);
                    }
                    else
                    {
                    }
                }
                // Cancelling asks first. The message shows how many tasks are currently bidding
                // across the manager, not only among the selected keywords, and declining returns
                // through finally.
                if (mode == EPasueType.CancelBidding)
                {
                    var strDis = string.Empty;
                    if (!(BidShenmaManager.CurrTaskDictionary.Count > 0)) strDis = "当前参竞任务";
                    else strDis = "参竞的任务中" + $@"{BidShenmaManager.CurrTaskDictionary.Count}"+ "个正在参竞";
                    bool isContinue = false;
                    Dispatcher.Invoke(() =>
                    {
                        if (MessageDialog.Show(strDis, UCMessageForm.EMessageButtons.确定取消) == UCMessageForm.EDialogResult.Yes) isContinue = true;
                    });
                    if (!isContinue) return;
                }
                if (targetKeyowrds.Count > 0)
                {
                    // Running tasks are stopped in memory before the database is changed.
                    BidShenmaManager.StopBidingTask(targetKeyowrds, mode);
                }
                if (targetKeyowrds.Count > 0)
                {
                    if (BTask.PasueBidding(CurrentDbKey, targetKeyowrds, mode))
                    {
                        BidDisplayTasks.SetTasksPause(targetKeyowrds);
                        BidKeywordHelper.ToDisplayCenter(CurrentDbKey);
                        // The start value -1 is always replaced: cancel sets 用户手动取消, and pause
                        // sets 用户手动.
                        var scoring = (EBiddingPause)(-1);
                        if (mode == EPasueType.CancelBidding) scoring = EBiddingPause.用户手动取消; else scoring = EBiddingPause.用户手动;
                        CenterRuleEditHelper.SetPauseReason(targetKeyowrds, scoring);
                    }
                }
            }
            catch (Exception ex)
            {
                Dispatcher.Invoke(() =>
                {
                    MessageDialog.Show("暂停竞价出错");
                });
                BidShenmaClientLog.Client.Print.Error("暂停竞价出错", ex);
            }
            finally
            {
                Button_PauseBidTask.Dispatcher.Invoke(() =>
                {
                    Button_PauseBidTask.IsEnabled = true;
                    Button_CancleBidTask.IsEnabled = true;
                });
            }
        }
        #endregion

        #region URL 企业 屏蔽
        /// <summary>
        /// Opens the URL second-setting dialog as a modal window owned by the main form. The
        /// account id is 0 when no account key is set.
        /// </summary>
        private void OnUrlSecondSetClick(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                long acid = 0;
                if (CurrentDbKey != null && !string.IsNullOrEmpty(CurrentDbKey.Key)) acid = CurrentDbKey.Key.ToLong();
                URLSecoundSet url_secondset = new URLSecoundSet(acid);
                url_secondset.Owner = SetMainManager.MainForm;
                url_secondset.ShowDialog();
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }
        /// <summary>
        /// Same pattern for the group company URL shielding dialog: account id 0 when there is no
        /// key, owned by the main form, modal.
        /// </summary>
        private void OnUrlGroupCompanySetClick(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                long acid = 0;
                if (CurrentDbKey != null && !string.IsNullOrEmpty(CurrentDbKey.Key)) acid = CurrentDbKey.Key.ToLong();
                URLGroupCompanySet m_URLCompanyShield = new URLGroupCompanySet(acid);
                m_URLCompanyShield.Owner = SetMainManager.MainForm;
                m_URLCompanyShield.ShowDialog();
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }
        /// <summary>
        /// Same pattern for the keyword exception dialog. Errors from building or showing it are
        /// only logged.
        /// </summary>
        private void OnKeywordExceptionSetClick(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                long acid = 0;
                if (CurrentDbKey != null && !string.IsNullOrEmpty(CurrentDbKey.Key)) acid = CurrentDbKey.Key.ToLong();
                KeywordExeptionSet KeywordReject_teset = new KeywordExeptionSet(acid);
                KeywordReject_teset.Owner = SetMainManager.MainForm;
                KeywordReject_teset.ShowDialog();
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }
        /// <summary>
        /// Same pattern for the keyword display settings dialog, which opens as a modal window for
        /// the current account id, or 0.
        /// </summary>
        private void OnKeywordDisplaySetClick(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                long acid = 0;
                if (CurrentDbKey != null && !string.IsNullOrEmpty(CurrentDbKey.Key)) acid = CurrentDbKey.Key.ToLong();
                KeyowrdDisSet KeyowrdDis_teset = new KeyowrdDisSet(acid);
                KeyowrdDis_teset.Owner = SetMainManager.MainForm;
                KeyowrdDis_teset.ShowDialog();
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }
        #endregion
    }
}
