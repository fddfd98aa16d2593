/*
 * Event handlers for the keyword bidding grid control. They open dialogs (system settings, default
 * region, bid analysis, page snapshots), run rank queries, toggle pause and start, save the column
 * layout and run the context-menu commands. Rank queries run on background threads. The rank
 * buttons pass a device type to PrepareRankData, which sends the selected keyword ids to
 * BidShowRankManager on the UI thread. ShowRank runs RunRankTask, which works out a region for
 * every bound keyword and submits them in batches of 500. Column changes go through
 * SaveColumnChanged, which updates the shared AppSystemCofig.ColumnUserSelfDictionary and then
 * queues a write.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pro.BidShenma.BidManager;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Client.BidKeyword.Editor;
using Pro.BidShenma.Client.BidSystem;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Client.ExControls.Windows;
using Pro.BidShenma.Common;
using Pro.BidShenma.Model.BidData;
using Pro.Bidding;
using Pro.Bidding.Common;
using Pro.Bidding.Enum;
using Pro.Bidding.Model.Common;
using Pro.Bidding.SQLite;
using Pro.Common;
using static Pro.Bidding.Enum.BidEnum;
using Button = System.Windows.Controls.Button;
using DataGridColumn = System.Windows.Controls.DataGridColumn;
using DataGridColumnEventArgs = System.Windows.Controls.DataGridColumnEventArgs;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using SelectionChangedEventArgs = System.Windows.Controls.SelectionChangedEventArgs;
using Pro.Common.ExAttachedProperty;
using LIFOTaskQueueManager = Pro.BidQH360.Common.LIFOTaskQueueManager;
using LIFOTaskItem = Pro.BidQH360.Common.LIFOTaskItem;

namespace Pro.BidShenma.Client.BidKeyword
{
    /// <summary> 竞价词 </summary>
	public partial class BidKeywordSet: UserControl
	{
        /// <summary> 系统设置 </summary>
        private void OpenSystemSettings(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opened modally and owned by the main form, so this handler blocks until the
                // settings window closes; any failure is logged, not rethrown.
                var window = new SystemSetBid();
                window.Owner = SetMainManager.MainForm;
                window.ShowDialog();
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary>
        /// Takes a routed click and does nothing with it, so any event bound here has no effect.
        /// </summary>
        private void HandleNoOpClick(object sender, RoutedEventArgs e)
        {
        }

        /// <summary> 打开竞价文件 </summary>
        private void OpenBidFile(object sender, RoutedEventArgs e)
        {
            try
            {
                // Asks ManagerFile to open the bid file location; a failure is logged under the
                // client log with its own message.
                ManagerFile.OpenFilePath(BidShenmaLang.path_BidFile);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error(BidShenmaLang.ex_OpenBidFile, ex);
            }
        }

        /// <summary> 默认区域设置 </summary>
        private void ShowDefaultRegion(object sender, RoutedEventArgs e)
        {
            try
            {
                // planId stays 0 when there is no current key or its Key is empty, and that 0 is
                // what DefaultRegionSet receives.
                long planId = 0;
                if (CurrentDbKey != null && !string.IsNullOrEmpty(CurrentDbKey.Key)) planId = MyConvert.ToLong(CurrentDbKey.Key);
                var window = new DefaultRegionSet(planId);
                window.Owner = SetMainManager.MainForm;
                // The center display is refreshed only when the dialog returns true; cancelling or
                // closing it leaves the display as it was.
                if (window.ShowDialog() == true) SetMainManager.ToDisplayCenter(CurrentDbKey);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary> 打开帮助 </summary>
        private void OpenHelpLink(object sender, RoutedEventArgs e)
        {
            //记录埋点
            TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.Help, 1000000, BidShenmaLang.track_Help, "");
            try
            {
                // UseShellExecute = true lets the shell open the help URL with its registered
                // handler. The tracking call above sits outside the try, so the click is counted
                // even if the launch fails.
                Process.Start(new ProcessStartInfo(BidShenmaLang.url_Help) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error(BidShenmaLang.ex_OpenHelp, ex);
            }
        }

        /// <summary> 查看移动排名 </summary>
        private void RankMobile(object sender, RoutedEventArgs e)
        {
            //记录埋点
            TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.BiddingKeyword, 1002000, BidShenmaLang.track_RankMobile, "");
            // Of the three rank buttons, only the mobile one records a tracking click; all three
            // pass isBidRegion = false.
            StartRankThread(false, EDeviceType.Mobile);
        }

        /// <summary> 查看排名 </summary>
        private void RankAuto(object sender, RoutedEventArgs e)
        {
            // EDeviceType.All asks for rank on every device type, using the same selection path as
            // the PC and mobile buttons.
            StartRankThread(false, EDeviceType.All);
        }

        /// <summary> 查看PC排名 </summary>
        private void RankPc(object sender, RoutedEventArgs e)
        {
            StartRankThread(false, EDeviceType.PC);
        }

        /// <summary> 开启查看排名线程 </summary>
        private void StartRankThread(bool isBidRegion, EDeviceType type)
        {
            // Clears the shared cancel flag before the worker starts, so a cancel from an earlier
            // run does not stop this one.
            BidShowRankManager.IsCancel = false;

            // Thread.Start accepts a single object, so both arguments are packed into a KeyValue.
            // PrepareRankData casts Key to bool and Value to EDeviceType, so these types must
            // match.
            var keyValue = new KeyValue();
            keyValue.Key = isBidRegion;
            keyValue.Value = type;
            Thread thread = new Thread(PrepareRankData);
            // A background thread does not keep the process alive when the application exits.
            thread.IsBackground = true;
            thread.Start(keyValue);
        }
        
        /// <summary> 点击查看排名。外部方式调用 </summary>
        public void ShowRank(EDeviceType type)
        {
            // Same cancel reset as StartRankThread, but the device type is passed boxed on its own
            // and RunRankTask casts it straight back.
            BidShowRankManager.IsCancel = false;
            
            Thread thread = new Thread(RunRankTask);
            thread.IsBackground = true;
            thread.Start(type);
        }

        /// <summary> 点击查看排名 </summary>
        private void PrepareRankData(object obj)
        {
            try
            {
                var keyValue = obj as KeyValue;
                // When memory is low the query is dropped without a message from this method.
                if (CheckMemoryLow()) return;

                bool isBidRegion = (bool)keyValue.Key;
                EDeviceType type = (EDeviceType)keyValue.Value;

                var dictionary = new Dictionary<long, List<long>>();
                long planid = 0;
                //全量竞价暂不支持全部
                if (!long.TryParse(CurrentDbKey.Key, out planid))
                {
                    // A Key that is not numeric ends the query silently. A null CurrentDbKey
                    // throws here, and the catch below logs it.
                    return;
                }
                dictionary[planid] = new List<long>();
                // Only the keys of SelectIndexDic are used, so the request covers the selected
                // rows, all filed under the single current plan id.
                foreach (var item in BBidKeyword.SelectIndexDic)
                {
                    dictionary[planid].Add(item.Key);
                }
                if (dictionary[planid].Count <= 0)
                {
                    // This code runs on a worker thread, so the empty-selection message is shown
                    // through Dispatcher.Invoke.
                    Dispatcher.Invoke(() => MessageDialog.Show(BidShenmaLang.msg_DPxJQxc8, BidShenmaLang.title_xvMXjxma, MessageBoxButton.OK));
                    return ;
                }
                Dispatcher.Invoke(new Action(() =>
                {
                    // BidListener runs synchronously on the UI thread; its last argument is true
                    // only for the mobile device type.
                    BidShowRankManager.BidListener(dictionary, type, isBidRegion, type == EDeviceType.Mobile);
                }));
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error(BidShenmaLang.ex_DRc3Rnki, ex);
            }
        }
		
		/// <summary> 点击查看排名 </summary>
        private void RunRankTask(object obj)
        {
            var type = (EDeviceType)obj;

            // A second call while a run is in progress returns at once. The flag is cleared in the
            // finally block, which every return below also passes through.
            if (IsRankTaskRunning) return;
            IsRankTaskRunning = true;
            InvokeHelper.Invoke(SetMainManager.MainForm, () =>
            {
              
            });

            try
            {
                if (CheckMemoryLow()) return;
                long planid = 0;
                if (!long.TryParse(CurrentDbKey.Key, out planid)) return;
                // Uses every bound row from BindingDataIndex, not only the selection as
                // PrepareRankData does.
                var idList = BBidKeyword.BindingDataIndex.GetAll();

                //业务：计划选中时显示排名。
                //1、获取关键词
                //2、获取区域
                var dbKeyPlan = new DBKey { Type = DBType.Plan, Key = planid.ToString() };
                // Holds the region for each keyword in the batch being built; it is swapped for a
                // fresh dictionary after each submit.
                var dic = new Dictionary<long, string>(); //key:关键词Id 价值:区域
                var kwIdList = new List<long>();
                foreach (var keyWordId in idList)
                {
                    // A keyword with no rule is skipped entirely: neither its region nor its id is
                    // added, so it gets no rank query.
                    var rules = BBidKeywordRules.GetMRule(dbKeyPlan, keyWordId);
                    if (rules == null) continue;
                    // For Sharp_Stepped rules, a time-interval rule that covers the current time
                    // inside the rule's StartDate..EndDate takes priority over the rule's own
                    // region.
                    if (rules.Ways == EBiddingWays.Sharp_Stepped)
                    {
                        //如果开启时段出价
                        MBidTimeIntervalRules timeRule = null;
                        if (BBidTimeIntervalRules.HaveIRByKwAndContainCTime(dbKeyPlan, rules.KeyWordID, rules.StartDate, rules.EndDate, out timeRule))
                        {
                            //时段规则
                            if (timeRule.RegionType == ERegionType.RegionValue)
                            {
                                // dic.Add throws ArgumentException if the keyword id is already
                                // present, which sends the whole task to the catch. The
                                // default-region branches use the indexer and overwrite instead.
                                dic.Add(rules.KeyWordID, timeRule.Region.ToString());
                            }
                            else
                            {
                                //如果是默认区域，用计划的默认区域
                                var planList = BPlan.GetListByKeywordIds(dbKeyPlan, new List<string> { rules.KeyWordID.ToString() });
                                // The default region is taken from the first plan returned for
                                // this keyword; an empty result throws on [0] and ends the run in
                                // the catch.
                                dic[rules.KeyWordID] = planList[0].DefaultRegion;
                            }
                        }
                        else
                        {
                            // No time rule covers the current time, so the region comes from the
                            // keyword rule itself.
                            if (rules.RegionType == ERegionType.RegionValue)
                            {
                                dic.Add(rules.KeyWordID, rules.Region.ToString());
                            }
                            else
                            {
                                //如果是默认区域，用计划的默认区域
                                var planList = BPlan.GetListByKeywordIds(dbKeyPlan, new List<string> { rules.KeyWordID.ToString() });
                                dic[rules.KeyWordID] = planList[0].DefaultRegion;
                            }
                        }
                    }
                    else
                    {
                        //没有开启时段出价
                        if (rules.RegionType == ERegionType.RegionValue)
                        {
                            // Same choice between the rule's own region and the plan default as
                            // above, used when the rule is not Sharp_Stepped.
                            dic.Add(rules.KeyWordID, rules.Region.ToString());
                        }
                        else
                        {
                            //如果是默认区域，用计划的默认区域
                            var planList = BPlan.GetListByKeywordIds(dbKeyPlan, new List<string> { rules.KeyWordID.ToString() });
                            dic[rules.KeyWordID] = planList[0].DefaultRegion;
                        }
                    }

                    // The id is added only after its region is recorded, so the batch list and the
                    // dictionary stay paired.
                    kwIdList.Add(keyWordId);
                    // Submits every 500 keywords. For example, 1,234 keywords with rules go out as
                    // batches of 500 and 500 inside the loop, then 234 after it.
                    if (kwIdList.Count >= 500)
                    {
                        // Cancellation is checked only at batch boundaries. Taking the request
                        // resets cancelRequested so the next run is not affected, and the unsent
                        // batch is dropped.
                        if (cancelRequested)
                        {
                            cancelRequested = false;
                            return;
                        }
                        // Fresh collections are created after the hand-off, so the ones already
                        // passed to SetKeywordTask are not changed by later iterations.
                        var listTemp = kwIdList;
                        var dicTemp = dic;
                        BidShowRankManager.SetKeywordTask(dbKeyPlan, type, null, listTemp, true, dicTemp);
                        kwIdList = new List<long>();
                        dic = new Dictionary<long, string>();
                    }
                }
                //不满500一样要执行
                if (kwIdList.Count > 0)
                {
                    // The trailing partial batch goes through the same cancel check before it is
                    // submitted.
                    if (cancelRequested)
                    {
                        cancelRequested = false;
                        return;
                    }
                    var listTemp = kwIdList;
                    var dicTemp = dic;

                    BidShowRankManager.SetKeywordTask(dbKeyPlan, type, null, listTemp, true, dicTemp);
                    kwIdList = new List<long>();
                    dic = new Dictionary<long, string>();
                }
            }
            catch (Exception ex)
            {
                BidShenmaLog.BidShenma.Print.Error(BidShenmaLang.ex_RankTask, ex);
            }
            finally
            {
                // Always cleared, even after an exception or an early return, so a later ShowRank
                // can start again.
                IsRankTaskRunning = false;
                InvokeHelper.Invoke(SetMainManager.MainForm, () =>
                {
                   
                });
            }
        }

        /// <summary> 打开PC快照 </summary>
        private void Button_OpenKeywordPC_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //记录埋点
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.BiddingKeyword, (int)EBidKeywordClickV2.Button_OpenKeywordPC, "竞价词", "");
                    
                // The sender must be a Button whose Tag is an MBidKeywordView with a snapshot
                // path; otherwise the click does nothing.
                var button = sender as Button;
                if (button == null) return;
                var model = button.Tag as MBidKeywordView;
                if (model == null || string.IsNullOrEmpty(model.PCSnapShotPath)) return;
                // A recorded path whose file no longer exists shows a message instead of opening
                // an empty window.
                if (!File.Exists(model.PCSnapShotPath))
                {
                    MessageDialog.Show(BidShenmaLang.msg_XUVrll3q, BidShenmaLang.title_8Uek4zfr, MessageBoxButton.OK);
                    return;
                }
                ShowSnapshotWindow(model.PCSnapShotPath, model.Keyword, model.Region, EDeviceType.PC);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary> 打开移动快照 </summary>
        private void OpenMobileSnapshot(object sender, RoutedEventArgs e)
        {
            try
            {
                //记录埋点
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.BiddingKeyword, (int)EBidKeywordClickV2.Button_OpenKeywordMB, "竞价词", "");
                
                var button = sender as Button;
                if (button == null) return;
                var model = button.Tag as MBidKeywordView;
                // Same checks as the PC snapshot handler, but against MBSnapShotPath, before the
                // mobile window opens.
                if (model == null || string.IsNullOrEmpty(model.MBSnapShotPath)) return;
                if (!File.Exists(model.MBSnapShotPath))
                {
                    MessageDialog.Show(BidShenmaLang.msg_XUVrll3q, BidShenmaLang.title_8Uek4zfr, MessageBoxButton.OK);
                    return;
                }
                ShowSnapshotWindow(model.MBSnapShotPath, model.Keyword, model.Region, EDeviceType.Mobile);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary> 打开快照 </summary>
        /// <param name="path">绝对路径</param>
        /// <param name="keyword">关键词</param>
        /// <param name="region">区域</param>
        /// <param name="deviceType">设备类型</param>
        private void ShowSnapshotWindow(string path, string keyword, int region, EDeviceType deviceType)
        {
            try
            {
                // The title is built from a device-specific prefix, a region part and the file's
                // last-write time.
                string title = string.Empty;
                string localUrl = path;
                //标题
                if (deviceType == EDeviceType.Mobile) title = BidShenmaLang.title_KSNrtqmh;
                else title = BidShenmaLang.title_5qqzOuCv;

                // When the path contains the marker string BidShenmaLang.title_1jIhIlQx, the
                // region code is read from the path rather than from the region argument. For
                // example, "...<marker>123\page" gives "123" for the lookup.
                if (localUrl.IndexOf(BidShenmaLang.title_1jIhIlQx) >= 0)
                {
                    title += BidShenmaLang.title_MVMel9cL;
                    //动态区域
                    var dynamic = localUrl.Substring(localUrl.IndexOf(BidShenmaLang.title_1jIhIlQx));
                    // Without a backslash after the marker, no region name is added, though the
                    // region label has already been added to the title.
                    if (dynamic.IndexOf("\\") >= 0)
                    {
                        dynamic = dynamic.Replace(BidShenmaLang.title_1jIhIlQx, "");
                        dynamic = dynamic.Substring(0, dynamic.IndexOf("\\"));

                        MRegionCodeItem item = RegionManagerSHC.GetRegionItemByCode(dynamic.ToInt());
                        if (item != null)
                            title += BidShenmaLang.title_MCl5e9XHW + item.areaname;
                    }
                }
                else
                {
                    title += BidShenmaLang.title_MVMel9cL;
                    // A region of 0 adds only the label, with no area name.
                    if (region != 0)
                    {
                        MRegionCodeItem item = RegionManagerSHC.GetRegionItemByCode(region);
                        if (item != null)
                            title += BidShenmaLang.title_MCl5e9XHW + item.areaname;
                    }
                }

                //更新时间
                var time = File.GetLastWriteTime(localUrl);
                // Uses the snapshot file's last-write time, formatted as yyyy-MM-dd HH:mm:ss, as
                // the update time.
                title += BidShenmaLang.title_de2wpxxL + time.ToString("yyyy-MM-dd HH:mm:ss");

                // Marks the main window as background while the modal snapshot is open and resets
                // it once ShowDialog returns.
                ExWindow.SetIsBackground(Application.Current.MainWindow, true);
                // Mobile and PC snapshots use separate browser windows, both owned by
                // Application.Current.MainWindow rather than SetMainManager.MainForm.
                if (deviceType == EDeviceType.Mobile)
                {
                    //移动
                    var browser = new BidSnapShotMobile();
                    //打开指定的 前台网页 
                    browser.Htmlpath = localUrl;
                    browser.Owner = Application.Current.MainWindow;
                    browser.Title = title;
                    browser.ShowDialog();
                }
                else
                {
                    //电脑
                    var browser = new BidSnapShotPC();
                    //打开指定的 前台网页 
                    browser.Htmlpath = localUrl;
                    browser.Owner = Application.Current.MainWindow;
                    browser.Title = title;
                    browser.ShowDialog();
                }
                ExWindow.SetIsBackground(Application.Current.MainWindow, false);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error(BidShenmaLang.ex_XRRpzQPl, ex);
            }
        }

        /// <summary> 打开竞价分析 </summary>
        private void OpenStepAnalyse(object sender, RoutedEventArgs e)
        {
            try
            {
                //记录埋点
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.BiddingKeyword, (int)EBidKeywordClickV2.Button_OpenCompetition, "竞价词", "");
                var button = sender as Button;
                // Here the button's Tag holds the keyword id, parsed from its string form, not a
                // view model. A Tag that is not numeric does nothing.
                if (button == null || button.Tag == null) return;
                long keyWordId = 0;
                if (long.TryParse(button.Tag.ToString(), out keyWordId))
                {
                    //竞价分析
                    var analyse = new BidStepAnalyse(keyWordId, CurrentDbKey);
                    analyse.Owner = SetMainManager.MainForm;
                    analyse.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary> 暂停或启动竞价 </summary>
        private void ToggleBidTask(object sender, RoutedEventArgs e)
        {
            try
            {
                // Every pause started from this handler is of type Normal.
                EPasueType pauseType = EPasueType.Normal;

                // A direct cast: a sender that is not a Button throws InvalidCastException, which
                // the catch logs.
                var tb = (Button)sender;
                if (tb == null || tb.Tag == null) return;
                var model = tb.Tag as MBidKeywordView;
                if (model == null) return;

                // The toggle is ignored unless both the cancel and start buttons are enabled.
                if (!Button_CancleBidTask.IsEnabled || !Button_StartBidTask.IsEnabled) return;
                //删除定时暂停任务
                BidKeywordHelper.RemoveBidKeywordPML(model.KeywordID);

                //如果已经是暂停，就启动
                if (model.BiddingPause == EBiddingPause.Pause)
                {
                    // A keyword that is already paused is started instead, by reusing the start
                    // handler with the same arguments.
                    OnStartBiddingClick(sender, e);
                    return;
                }

                // Disabling the cancel button makes the enabled check above reject further toggles
                // while the pause worker runs.
                Button_CancleBidTask.IsEnabled = false;
                Button_PauseBidTask.IsEnabled = false;
                var newThread = new Thread(PauseBiddingWorker);
                newThread.IsBackground = true;
                newThread.Start(pauseType);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        #region 列头保存状态

        /// <summary> 列头变动，保存 </summary>
        private void GridList_ColumnDisplayIndexChanged(object sender, DataGridColumnEventArgs e)
        {
            // Reordering a column by drag changes DisplayIndex, so the layout is saved again.
            SaveColumnChanged();
        }
        
        /// <summary> 保存列设置 </summary>
        public void SaveColumnChanged()
        {
            //数据加载中
            if (SetMainManager.IsColumnBinding) return;

            #region 判断列宽是否有重复

            // Collects each column's DisplayIndex. If any two are the same, nothing is saved; for
            // example, [0,1,1,3] gives a set of 3 against 4 entries and returns.
            var setItem = new List<int>();
            foreach (var item in GridList.Columns)
            {
                setItem.Add(item.DisplayIndex);
            }
            if (HasDuplicateIndexes(setItem)) return;

            #endregion

            #region 保存
            foreach (var item in GridList.Columns)
            {
                // Only columns with plain string headers are stored; templated or object headers
                // are skipped, as are empty ones.
                if (item.Header.GetType() != typeof(string)) continue;
                string headerStr = item.Header.ToString();
                if (string.IsNullOrEmpty(headerStr)) continue;

                int ivisib = 0;
                if (item.Visibility == Visibility.Visible) ivisib = 1;
                bool visible = ivisib != 0;


                MColumnSetItem setItemTemp;

                // Entries are keyed by SortMemberPath. Existing ones get only Width and Index
                // updated, keeping their Visible and DisplayName; new ones get all fields.
                if (AppSystemCofig.ColumnUserSelfDictionary.TryGetValue(item.SortMemberPath, out setItemTemp))
                {
                    // Width.Value stores only the numeric part of the DataGridLength, without its
                    // unit type.
                    setItemTemp.Width = item.Width.Value;
                    setItemTemp.Index = item.DisplayIndex;

                }
                else
                {
                    var setItemNew = new MColumnSetItem();
                    setItemNew.ColumnName = item.SortMemberPath;
                    setItemNew.DisplayName = headerStr; ;
                    setItemNew.Visible = visible;
                    setItemNew.Width = item.Width.Value;
                    setItemNew.Index = item.DisplayIndex;

                    AppSystemCofig.ColumnUserSelfDictionary.Add(setItemNew.ColumnName, setItemNew);
                }
            }
            #endregion

            //排序
            var orderCol = new List<MColumnSetItem>();
            // Builds a list of every saved column ordered by Index; the write to the database is
            // then queued on taskQueueManager instead of running inline.
            foreach (var item in AppSystemCofig.ColumnUserSelfDictionary) orderCol.Add(item.Value);
            orderCol.Sort((x, y) => x.Index.CompareTo(y.Index));

            //写入数据库
            taskQueueManager.AddTask(null);
        }

        /// <summary> 保存 </summary>
        private static void SaveUserColumnSet(LIFOTaskItem lifoTaskItem)
        {
            // Ignores its task item and persists the whole user column set held in AppSystemCofig.
            AppSystemCofig.SetUserSelfColumnSet();
        }

        /// <summary> 列头变动，保存 </summary>
        private void OnColumnHeaderMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Releasing the mouse on a header can follow a resize or drag, so the layout is saved
            // again.
            SaveColumnChanged();
        }

        /// <summary> 禁止点击标题拖动 </summary>
        private void SuppressMouseEvent(object sender, MouseButtonEventArgs e)
        {
            // Marking the event handled stops later handlers from acting on this mouse button
            // event.
            e.Handled = true;
        }

        /// <summary> 检查重复 </summary>
        private static bool HasDuplicateIndexes(List<int> indexes)
        {
            // Distinct values go into a set; a set smaller than the list means a repeat. An empty
            // list returns false.
            ISet<int> tempSet = new HashSet<int>();

            for (int i = 0; i < indexes.Count; i++)
                tempSet.Add(indexes[i]);

            //如果长度不相同，则说明有重复的元素
            return !(tempSet.Count == indexes.Count);
        }
        #endregion

        #region 右键菜单操作

        /// <summary> 可以执行 </summary>
        private void AllowCommandExecution(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                // Every command bound here can always run; the try only guards against logging
                // failures in the handler.
                e.CanExecute = true;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary>
        /// Same always-true check as AllowCommandExecution, for a second set of command bindings.
        /// </summary>
        private void AllowCommandExecutionAlt(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                e.CanExecute = true;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary> 批量修改关键词 </summary>
        private void RunHelperCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // All batch-edit work, including which keywords are affected, is handled by
            // BidKeywordHelper.
            BidKeywordHelper.PopupMenusBatchModifyKeyword();
        }

        /// <summary> 批量修改链接 </summary>
        private void RunHelperAction(object sender, RoutedEventArgs e)
        {
            // Opens the batch link-edit popup through BidKeywordHelper.
            BidKeywordHelper.PopupMenusBatchModifyLink();
        }

        /// <summary> 批量修改创意 </summary>
        private void RunHelperActionAlt(object sender, RoutedEventArgs e)
        {
            // Opens the batch creative-edit popup through BidKeywordHelper.
            BidKeywordHelper.PopupMenusBatchModifyCreative();
        }
        #endregion
        
        /// <summary> 选择分组 </summary>
        private void OnBidFolderClick(object sender, MouseButtonEventArgs e)
        {
            // Group selection is passed on to BidKeywordHelper.BidFolderSelected.
            BidKeywordHelper.BidFolderSelected();
        }

        /// <summary> 选中项改变，刷新显示 </summary>
        private void OnSelectionChangedDisplay(object sender, SelectionChangedEventArgs e)
        {
            // Each selection change refreshes the center display for the current key.
            BidKeywordHelper.ToDisplayCenter(CurrentDbKey);
        }
    }
}
