/*
 * Keeps the keyword bidding view's progress counters, monitor panels, report columns, folder
 * filter and quick-search area in step with events from the bidding engine and from the user. Bid
 * update events become per-keyword pause, fail or finish entries in BidDisplayTasks. Progress
 * events from one-off and loop bid runs store their BidStaticDisplay sender in onceStaticDisplay
 * and loopStaticDisplay, which the monitor toggles later pass to their panels. Work coming from
 * background callbacks reaches the UI through Dispatcher.Invoke or InvokeHelper.Invoke on the main
 * form. The quick-search height is saved to a user XML setting by SaveQuickSearchHeight and read
 * back by ReadQuickSearchHeight (default 300) when LoadQuickSearch rebuilds the panel, while a
 * static backgroundEnabledByUs flag pairs EnableMainFormBackground with DisableMainFormBackground.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Windows.Controls.Primitives;
using System.Resources;
using System.Windows.Media.Animation;


using log4net;

using Pro.Common;
using Pro.Common.Log;
using Pro.Common.ExAttachedProperty;
using Pro.BidQH360;
using Pro.BidQH360.BidManager;
using Pro.BidQH360.Common;
using Pro.BidQH360.BidManager.Enum;
using Pro.BidQH360.BidManager.Model;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidTask;
using AdTaskState = Pro.BidQH360.BidManager.Enum.AdTaskState;
using Pro.BidQH360.Client;
using Pro.BidQH360.Client.ExControls.Controls;
using Pro.BidQH360.Client.BidSystem;

using Pro.Bidding;
using Pro.Bidding.Common;
using Pro.Bidding.Enum;
using static Pro.Bidding.Enum.BidEnum;
using Pro.Bidding.BidHandler;

using Pro.BidQH360.Client.BidKeyword.Editor;
using Pro.BidQH360.Client.Common;
using CsvReader;
using System.Management;
using Pro.BidQH360.Client.BidKeyword;

using Jwsem.AdSDK;
using Jwsem.AdSDK.Model;
using Jwsem.AdSDK.Model.Response;
using Jwsem.AdSDK.Model.Notification;
using Jwsem.AdSDK.MyEnum;

using Pro.Bidding.Model.Common;

using BidReportSync;

namespace Pro.BidQH360.Client.BidKeyword
{
    public partial class BidKeywordSet : UserControl
    {
        /// <summary>
        /// Turns one bid update for a keyword into a display-task outcome. Start is ignored, break
        /// statuses and PriceDelay pause the keyword, not-found, not-monitored and expert-not-set
        /// statuses fail it, and every other status finishes it with a BidStaticItem that carries
        /// the prices and trend of the event's device.
        /// </summary>
        private void HandleBidUpdateUI(BidUpdateUIEvent uiEvent)
        {
            // Start carries no result yet, so the display is left unchanged.
            if (uiEvent.Status == ECompleteStatus.Start)
                return;
            // Both break statuses pause the keyword before the task is read, so a break is shown
            // even when the event has no task.
            if (uiEvent.Status == ECompleteStatus.PrivateBreak || uiEvent.Status == ECompleteStatus.Break)
            {
                BidDisplayTasks.SetTasksPause(new List<long>() { uiEvent.KeywordId });
                return;
            }
            // Match is the starting way; a task with a negative Count switches it to Default, e.g.
            // Count -1 gives Default and Count 0 keeps Match.
            EBiddingWays _bidtype = EBiddingWays.Match;
            // This is a direct cast: a Task of another type throws here, and only a null Task
            // reaches the return below.
            MTask _mtask = (MTask)uiEvent.Task;
            if (_mtask == null)
                return;
            if (_mtask.Count < 0)
                _bidtype = EBiddingWays.Default;
            // Every finished item is recorded with the OnlinePromotion state, whatever the
            // keyword's state was before.
            BidStaticItem item = new BidStaticItem(AdTaskState.OnlinePromotion, uiEvent.KeywordId, _bidtype);
            // Only TargetComplete marks the item as having reached its target; the other finishing
            // statuses leave this false.
            item.EnqualTarget = uiEvent.Status == ECompleteStatus.TargetComplete;
            // Only the price pair of the event's device is copied, and each price only when its
            // own flag is set, so an unset price keeps the item's initial value; a device that is
            // neither Mobile nor Pc gets no prices at all.
            if (uiEvent.Device == EDeviceType.Mobile)
            {
                if (uiEvent.IsInitMobilePrice)
                    item.IniPrice = uiEvent.InitMobilePrice;
                if (uiEvent.IsMobilePrice)
                    item.FinilPrice = uiEvent.MobilePrice;
            }
            if (uiEvent.Device == EDeviceType.Pc)
            {
                if (uiEvent.IsInitPcPrice)
                    item.IniPrice = uiEvent.InitPcPrice;
                if (uiEvent.IsPcPrice)
                    item.FinilPrice = uiEvent.PcPrice;
            }
            // Math.Sign keeps only the direction of the change: a change of -0.35 gives -1, 0
            // gives 0 and 2 gives 1.
            if (uiEvent.IsPriceChange)
                item.PriceState = Math.Sign(uiEvent.PriceChange);
            // Unlike the price, the position change is copied as it is rather than reduced to a
            // sign.
            if (uiEvent.IsPostionChange)
                item.RankState = uiEvent.PostionChange;
            // The status decides the outcome only after the item is built; the pause and fail
            // paths identify the keyword by id alone.
            if (uiEvent.Status == ECompleteStatus.PriceDelay)
                BidDisplayTasks.SetTasksPause(new List<long>() { uiEvent.KeywordId });
            else if (uiEvent.Status == ECompleteStatus.KeywordNotFound ||
                uiEvent.Status == ECompleteStatus.KeywordNotMonitor || uiEvent.Status == ECompleteStatus.ExpertNotSet)
                BidDisplayTasks.SetTaskFail(new List<long>() { uiEvent.KeywordId });
            else
                BidDisplayTasks.SetTasksFinish(item);
        }

        /// <summary>
        /// Handles progress of a one-off bid run. The sender is kept in onceStaticDisplay for
        /// ToggleOnceMonitor; a sender of another type leaves the field null and nothing is
        /// updated.
        /// </summary>
        private void OnStaticDisplayProgress(object sender, BidProgressEvent e)
        {
            onceStaticDisplay = sender as BidStaticDisplay;
            if (onceStaticDisplay == null) return;
            // Dispatcher.Invoke blocks the raising thread until the bar and label have been
            // updated.
            progressBar_Once.Dispatcher.Invoke(() =>
            {
                progressBar_Once.Text = e.CostTime;
                // Value and MaxValue are cast to int, which drops any fraction, e.g. 12.9 of 40.0
                // shows as 12 of 40.
                progressBar_Once.Number = (int)e.Value;
                progressBar_Once.Total = (int)e.MaxValue;

                //这个是每次竞价开始都会执行 重置计算量
                Label_WordTotal.Number = 0;
                // The word counter restarts at 0 of AllKeyword; OnProgressCompleted later moves
                // its Number to the finished count.
                Label_WordTotal.Total = onceStaticDisplay.AllKeyword;
            });
        }

        /// <summary>
        /// Ignores the event values: it shows the status frame, hides the bar's value text, names
        /// the account-information step in the schedule and resets the bar to 0 of a fixed 1000.
        /// </summary>
        private void OnMainFormProgress(object sender, BidProgressEvent e)
        {
            InvokeHelper.Invoke(SetMainManager.MainForm, new Action(() =>
            {
                StatusFrame_Once.Visibility = Visibility.Visible;
                UserProgressBar_Once.IsValueShowing = false;
                UpdateSchedule(BidProgressTask.获取账户信息.ToString());
                UserProgressBar_Once.Number = 0;
                UserProgressBar_Once.Total = 1000;

            }), "", 0);
        }
        /// <summary>
        /// Handles progress of the loop bid run. The sender is kept in loopStaticDisplay for
        /// ToggleLoopMonitor, and EndDate is stamped only when empty, so later calls keep the first
        /// stamp.
        /// </summary>
        private void OnProgressCompleted(object sender, BidProgressEvent e)
        {
            loopStaticDisplay = sender as BidStaticDisplay;
            if (loopStaticDisplay == null) return;
            if (!loopStaticDisplay.EndDate.HasValue)
                loopStaticDisplay.EndDate = DateTime.Now;
            progressBar_Once.Dispatcher.Invoke(() =>
            {

                //任务开始
                BidStaticStateChanged();

                progressBar_Once.Number = (int)e.Value;
                progressBar_Once.Total = (int)e.MaxValue;

                progressBar_Once.Text = e.CostTime;

                Label_ThisNum.Number = loopStaticDisplay.FinishCount;
                // Remaining words are the total less the finished ones, e.g. 120 keywords with 45
                // finished shows 75.
                Label_LastNum.Number = loopStaticDisplay.AllKeyword - loopStaticDisplay.FinishCount;
                Label_TotalNum.Number = loopStaticDisplay.AllKeyword;

                // The show-rank counter first takes the bid run's finished count; the stopped
                // branch below replaces it with the show-rank display's own finished count.
                SetLookNum(loopStaticDisplay.FinishCount);

                Label_RankNum.Number = loopStaticDisplay.RankChangeCount;
                Label_PriceNum.Number = loopStaticDisplay.PriceChangeCount;
                Label_UpPriceNum.Number = loopStaticDisplay.AddPriceCount;
                Label_DownPriceNum.Number = loopStaticDisplay.PriceDownCount;

                Label_WordUpPriceNum.Number = loopStaticDisplay.WordAddPriceCount;

                Label_PtbTaskNum.Number = loopStaticDisplay.AutoPTBCount;
                Label_PtbOkNum.Number = loopStaticDisplay.FinishPTBCount;
                Label_PtbFailNum.Number = loopStaticDisplay.FailPTBCount;

                Label_ExperNotSet.Number = loopStaticDisplay.ExpertNotSetCount;
                Label_WordStop.Number = loopStaticDisplay.StopKeywordCount;
                Label_MonitorNum.Number = loopStaticDisplay.StartMonitorCount;

                Label_WordTotal.Number = loopStaticDisplay.FinishCount;

                //判断还剩多少任务
                if (ProgressBar_ThisInfo.IsRunning)
                {
                    var _showInfo = ShowRank_Control.UpdatePlayCircle();
                    if (_showInfo != null)
                    {
                        ShowRank_MonthPromotion.LoadMonthPromotion(_showInfo);
                    }
                    if (AutoBalanceCount.IsRunning)
                        BidTaskNextNotify(true);
                }
                else
                {
                    SetLookNum(ShowRank_Control.CurDisplayFinishCount);

                    loopStaticDisplay.Speed = 0;
                    loopStaticDisplay.SchedulRemaining = 0;

                    Label_Speed.Speed = 0;
                    Label_Schedule.Speed = 0;
                }
            });
        }
        /// <summary>
        /// Runs on the main form: with the online box unchecked it checks the offline box and
        /// switches to the temporary show-rank mode, otherwise it selects the normal mode.
        /// </summary>
        public void ShowRank_TaskChange(object sender)
        {
            InvokeHelper.Invoke(SetMainManager.MainForm, new Action(() =>
            {

                if (((bool)this.ShowRank_CheckBox_OnLine.IsChecked) == false)
                {
                    this.ShowRank_CheckBox_OffLine.IsChecked = true;
                    this.currentChangeTaskModel = ShowRankTaskModelEnum.BidShowRankModeTemporary;
                }
                else
                    this.currentChangeTaskModel = ShowRankTaskModelEnum.BidShowRankModeNormal;
            }), "", 0);
        }
        /// <summary>
        /// Marks every row as shown neither on PC nor on mobile; each item in GridList must be an
        /// MBidKeywordView for the cast in the loop.
        /// </summary>
        private void HideGridShowingFlags()
        {
            foreach (MBidKeywordView temp in GridList.Items)
            {
                temp.IsNotPCShowing = true;
                temp.IsNotMBShowing = true;
            }
        }
        /// <summary>
        /// The total adds the PC and mobile show-rank task counts, e.g. 30 PC and 20 mobile tasks
        /// with 12 finished shows 12 of 50.
        /// </summary>
        public void SetLookNum(int finishtask)
        {
            Label_ShowRank.Number = finishtask;
            Label_ShowRank.Total = BidShowRankManager.BidShowRankPCDisplay.AllBidShowRankTask + BidShowRankManager.BidShowRankMBDisplay.AllBidShowRankTask;
        }
        /// <summary>
        /// A second click on an open panel only hides it; opening it collapses the one-off monitor
        /// so at most one of the two bid monitors is visible.
        /// </summary>
        private void ToggleLoopMonitor(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.投放管理, 3000000, "点击【查看轮询竞价监控】（后台统计)");
            if (LoopBidMonitor_Control.Visibility == System.Windows.Visibility.Visible)
            {
                LoopBidMonitor_Control.Visibility = System.Windows.Visibility.Collapsed;
                return;
            }
            OnceBidMonitor_Control.Visibility = System.Windows.Visibility.Collapsed;
            LoopBidMonitor_Control.Visibility = System.Windows.Visibility.Visible;

            // loopStaticDisplay stays null until OnProgressCompleted has run with a
            // BidStaticDisplay sender; the running flag tells the panel whether the loop is still
            // active.
            LoopBidMonitor_Control.SetLoopBidMonitor(loopStaticDisplay, aCircleProgressBar.IsRunning, false);
        }

        /// <summary>
        /// Mirrors ToggleLoopMonitor for the one-off run, handing over onceStaticDisplay as
        /// OnStaticDisplayProgress last stored it.
        /// </summary>
        private void ToggleOnceMonitor(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.投放管理, 4000000, "点击【查看单次竞价底盘】（后台统计)");
            if (OnceBidMonitor_Control.Visibility == System.Windows.Visibility.Visible)
            { OnceBidMonitor_Control.Visibility = System.Windows.Visibility.Collapsed; return; }
            LoopBidMonitor_Control.Visibility = System.Windows.Visibility.Collapsed;
            OnceBidMonitor_Control.Visibility = System.Windows.Visibility.Visible;
            OnceBidMonitor_Control.SetOnceBidMonitor(onceStaticDisplay, false);
        }
        /// <summary>
        /// Opening this panel collapses both bid monitors, but the bid monitor toggles do not
        /// collapse this one, so it can stay open beside either of them.
        /// </summary>
        private void ToggleShowRankMonitor(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.投放管理, 2000000, "点击【查看展现位置监控】（后台统计)");
            if (ShowRankMonitor_Control.Visibility == System.Windows.Visibility.Visible)
            {
                ShowRankMonitor_Control.Visibility = System.Windows.Visibility.Collapsed;
                return;
            }
            OnceBidMonitor_Control.Visibility = System.Windows.Visibility.Collapsed;
            LoopBidMonitor_Control.Visibility = System.Windows.Visibility.Collapsed;
            ShowRankMonitor_Control.Visibility = System.Windows.Visibility.Visible;
            // No bid display is passed; the panel works from the PC and mobile show-rank displays
            // only.
            ShowRankMonitor_Control.SetShowRankMonitor(null, BidShowRankManager.BidShowRankPCDisplay, BidShowRankManager.BidShowRankMBDisplay, false);

        }
        /// <summary>
        /// Maps each fixed search text to a fixed position in ListView_Account, so the list must
        /// hold at least five items; any other text leaves the selection unchanged.
        /// </summary>
        public void LoadAccountHistorySearch()
        {
            TextBox_SearchAccount.SetSearchInfo((searchText) => {
                switch (searchText)
                {
                    case "已暂停":
                        ListView_Account.SelectedItem = ListView_Account.Items[4];
                        break;
                    case "非百度账户":
                        ListView_Account.SelectedItem = ListView_Account.Items[3];
                        break;
                    case "非投放账户":
                        ListView_Account.SelectedItem = ListView_Account.Items[3];
                        break;
                    case "投放中":
                        ListView_Account.SelectedItem = ListView_Account.Items[1];
                        break;
                    case "暂停投放":
                        ListView_Account.SelectedItem = ListView_Account.Items[2];
                        break;
                }
             });
        }
        /// <summary>
        /// Unlike the account box, the folder box hands its search text to a named handler.
        /// </summary>
        public void LoadFolderHistorySearch()
        {
            TextBox_SearchFolder.SetSearchInfo(TextBox_SearchFolder_SearchInfoMessage);
        }
        /// <summary>
        /// Shows a bottom-right information notice naming the account and the text attached to the
        /// update's status; an unknown account stops here, and any exception is logged instead of
        /// thrown.
        /// </summary>
        private void NotifyBidStatus(BidUpdateUIEvent uiEvent)
        {
            try
            {
                MBidAccount maccount = AppGlobal.CurrentAccounts[uiEvent.Accountid];
                if (maccount == null) return;
                NotifyData data = new NotifyData()
                {
                    MenuTitle = "推广任务",
                    ContentTitle = maccount.AccountName,
                    ContentText = EnumExtensions.GetAttachBinderData(uiEvent.Status),
                    Position = ENotifyPosition.RightBottom,
                    ContentNotifyIcon = ENotifyIcon.Info,
                    CloseInterval = 0
                };
                NotifyManager.ShowNotification(data);
            }
            catch (Exception ex)
            { BidQH360ClientLog.BidKeyword.Print.Error("进入BidEventUIUpdate时发生了异常:", ex); }
        }
        /// <summary>
        /// For a chosen range it orders the dates, syncs the keyword report and restores saved
        /// column visibility; when no range is chosen or the sync fails, every report column is
        /// hidden and IsShowReport goes back to false. Each path records its own click code.
        /// </summary>
        private void OnReportRangeChanged(object sender, RoutedEventArgs e)
        {
            bool flag = false;
            var enumType = DateFrame_ReportRange.SelectedDateType;
            if (enumType != Client.ExControls.Controls.EReportDate.None)
            {
                // Reversed dates are swapped before syncing, e.g. a start on the 10th and an end
                // on the 3rd becomes the 3rd to the 10th.
                if (DateFrame_ReportRange.SelectedStartDate > DateFrame_ReportRange.SelectedEndDate)
                {
                    DateTime now = DateFrame_ReportRange.SelectedEndDate;
                    DateFrame_ReportRange.SelectedEndDate = DateFrame_ReportRange.SelectedStartDate;
                    DateFrame_ReportRange.SelectedStartDate = now;
                }
                KeywordReportSyncService syncService = new KeywordReportSyncService();
                // The sync result alone decides whether the report columns set above stay in
                // effect.
                flag = syncService.RunSync(DbKey,
                    DateFrame_ReportRange.SelectedStartDate, DateFrame_ReportRange.SelectedEndDate);
                BBidKeyword.IsShowReport = true;
                foreach (DataGridColumn column in GridList.Columns)
                {
                    // Only columns whose header is a DropDownCheckBoxsItem, with non-empty header
                    // text, listed in _remShowCol and present in the user dictionary get their saved
                    // visibility. Other columns keep their current visibility.
                    if (column.Header.GetType() == typeof(ControlPropertys.DropDownCheckBoxsItem))
                    {
                        string header = column.Header.ToString();
                        if (!string.IsNullOrEmpty(header)
                            && SystemColumnOption._remShowCol.Contains(column.SortMemberPath))
                        {
                            MColumnSetItem _temp = null;
                            if (AppSystemCofig.ColumnUserSelfDictionary.TryGetValue(column.SortMemberPath, out _temp))
                            {
                                column.Visibility = _temp.Visible ? Visibility.Visible : Visibility.Collapsed;
                            }
                        }
                    }
                }
            }
            if (!flag || enumType == Client.ExControls.Controls.EReportDate.None)
            {
                BBidKeyword.IsShowReport = false;
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.投放管理, (long)EBiddingFuncCodeV2.投放管理_关键词列表_设置报表属性, "点击【设置报表属性】使【显示一段时间统计数据】，默认【今天】（后台统计）");
                // This is a fixed list; a report column added to the grid must be added here too
                // or it stays visible when reporting is turned off.
                gvc_RImpression.Visibility = System.Windows.Visibility.Collapsed;
                gvc_RClick.Visibility = System.Windows.Visibility.Collapsed;
                gvc_RCost.Visibility = System.Windows.Visibility.Collapsed;
                gvc_RCpc.Visibility = System.Windows.Visibility.Collapsed;
                gvc_RCtr.Visibility = System.Windows.Visibility.Collapsed;
                gvc_AvgRank.Visibility = System.Windows.Visibility.Collapsed;
                gvc_Conv.Visibility = System.Windows.Visibility.Collapsed;
                gvc_ConvCost.Visibility = System.Windows.Visibility.Collapsed;
                gvc_Conversation.Visibility = System.Windows.Visibility.Collapsed;
                gvc_Customer.Visibility = System.Windows.Visibility.Collapsed;
                gvc_Message.Visibility = System.Windows.Visibility.Collapsed;
                gvc_ConversationCost.Visibility = System.Windows.Visibility.Collapsed;
                gvc_CustomerCost.Visibility = System.Windows.Visibility.Collapsed;
                gvc_MessageCost.Visibility = System.Windows.Visibility.Collapsed;
                gvc_Itr.Visibility = System.Windows.Visibility.Collapsed;
                gvc_Car.Visibility = System.Windows.Visibility.Collapsed;
                gvc_Wsr.Visibility = System.Windows.Visibility.Collapsed;
                gvc_ClickWx.Visibility = System.Windows.Visibility.Collapsed;
                gvc_ClickWxCost.Visibility = System.Windows.Visibility.Collapsed;
                gvc_ClickBtnWx.Visibility = System.Windows.Visibility.Collapsed;
                gvc_ClickBtnWxCost.Visibility = System.Windows.Visibility.Collapsed;
                gvc_CopyWx.Visibility = System.Windows.Visibility.Collapsed;
                gvc_CopyWxCost.Visibility = System.Windows.Visibility.Collapsed;
                gvc_OpenWx.Visibility = System.Windows.Visibility.Collapsed;
                gvc_OpenWxCost.Visibility = System.Windows.Visibility.Collapsed;
                gvc_ScanWx.Visibility = System.Windows.Visibility.Collapsed;
                gvc_ScanWxCost.Visibility = System.Windows.Visibility.Collapsed;
                gvc_Submit.Visibility = System.Windows.Visibility.Collapsed;
                gvc_SubmitCost.Visibility = System.Windows.Visibility.Collapsed;
                gvc_Phone.Visibility = System.Windows.Visibility.Collapsed;
                gvc_PhoneCost.Visibility = System.Windows.Visibility.Collapsed;
                gvc_Download.Visibility = System.Windows.Visibility.Collapsed;
                gvc_DownloadCost.Visibility = System.Windows.Visibility.Collapsed;
                gvc_Register.Visibility = System.Windows.Visibility.Collapsed;
                gvc_RegisterCost.Visibility = System.Windows.Visibility.Collapsed;
                gvc_Login.Visibility = System.Windows.Visibility.Collapsed;
                gvc_LoginCost.Visibility = System.Windows.Visibility.Collapsed;
                gvc_Dialogue.Visibility = System.Windows.Visibility.Collapsed;
                gvc_DialogueCost.Visibility = System.Windows.Visibility.Collapsed;
                gvc_Cart.Visibility = System.Windows.Visibility.Collapsed;
                gvc_CartCost.Visibility = System.Windows.Visibility.Collapsed;
                gvc_Order.Visibility = System.Windows.Visibility.Collapsed;
                gvc_OrderCost.Visibility = System.Windows.Visibility.Collapsed;
                gvc_Payment.Visibility = System.Windows.Visibility.Collapsed;
                gvc_PaymentCost.Visibility = System.Windows.Visibility.Collapsed;
                gvc_Signup.Visibility = System.Windows.Visibility.Collapsed;
                gvc_SignupCost.Visibility = System.Windows.Visibility.Collapsed;
                gvc_Activity.Visibility = System.Windows.Visibility.Collapsed;
                gvc_ActivityCost.Visibility = System.Windows.Visibility.Collapsed;
                gvc_TConv1.Visibility = System.Windows.Visibility.Collapsed;
                gvc_TConv1Cost.Visibility = System.Windows.Visibility.Collapsed;
                gvc_TConv2.Visibility = System.Windows.Visibility.Collapsed;
                gvc_TConv2Cost.Visibility = System.Windows.Visibility.Collapsed;
                gvc_TConv3.Visibility = System.Windows.Visibility.Collapsed;
                gvc_TConv3Cost.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.投放管理, (long)EBiddingFuncCodeV2.投放管理_关键词列表_不设置报表属性, "点击【设置报表属性】使【显示一段时间统计数据】，默认【今天】（后台统计）");
        }
        /// <summary>
        /// Opens the editor-setting dialog for the current account and then reloads the list. It
        /// needs a non-empty DbKey.Key, a known account and both arguments; the finally block still
        /// clears the stored setting and history entry for this key on every early return and on
        /// failure.
        /// </summary>
        private void ProcessEditorSetting(string editorSettingPath, string downDate)
        {
            try
            {
                if (string.IsNullOrEmpty(DbKey.Key)) return;
                MBidAccount maccount = AppGlobal.CurrentAccounts[DbKey.Key.ToLong()];
                if (maccount == null) return;
                if (string.IsNullOrEmpty(editorSettingPath) || string.IsNullOrEmpty(downDate)) return;
                // The dialog is modal, so QueryData runs only after the user closes it.
                this.Dispatcher.Invoke(() =>
                {
                    DialogSettingTile _dialog = new DialogSettingTile(maccount, editorSettingPath, downDate);
                    _dialog.Owner = SetMainManager.MainForm;
                    _dialog.ShowDialog();
                    QueryData(false);
                });
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("处理临时人群异常", ex);
            }
            finally
            {
                BidKeywordHelper.DeleteEditorSettingInfo(DbKey.Key);
                BidKeywordHelper.EditorSettingCrmHistory.Remove(DbKey.Key.ToLong());
            }
        }
        /// <summary>
        /// The item whose Tag equals _ShowAllCampaign checks or clears every item; any other item
        /// recomputes the all item's three-state value, and the business totals are recounted
        /// afterwards.
        /// </summary>
        void OnFolderCheckChanged(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.CheckBox Cbox = sender as System.Windows.Controls.CheckBox;
            if (_ShowAllCampaign == Cbox.Tag.ToString())
            {
                bool? value = Cbox.IsChecked;
                foreach (BidFolderItemEx _temp in ListView_BiddingFolder.ItemsSource)
                {
                    if (value == true)
                        _temp.IsCheck = true;
                    else
                        _temp.IsCheck = false;
                }
            }
            else
            {
                // Stays a detached placeholder if no item carries the all header, in which case
                // the result below reaches no list item.
                BidFolderItemEx _temp1 = new BidFolderItemEx();
                // Counts the unchecked ordinary items, assuming one of the items is the all item.
                // With five items, _num1 starts at 4: four checked gives 0 and true, none checked
                // gives 4 and false, two checked gives 2 and null for a partial state.
                int _num1 = ListView_BiddingFolder.Items.Count - 1;
                foreach (BidFolderItemEx _temp in ListView_BiddingFolder.ItemsSource)
                {
                    if (_temp.Header == _ShowAllCampaign)
                        _temp1 = _temp;
                    else
                        if (_temp.IsCheck == true)
                        _num1 -= 1;
                }
                if (_num1 == 0)
                    _temp1.IsCheck = true;
                else if (_num1 == ListView_BiddingFolder.Items.Count - 1)
                    _temp1.IsCheck = false;
                else
                    _temp1.IsCheck = null;
            }
            BidKeywordHelper.ToDisplayCenter(DbKey);//重新统计业务值
        }
        /// <summary>
        /// 电源状态 恢复处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void OnPowerModeChanged(object sender, Microsoft.Win32.PowerModeChangedEventArgs e)
        {
            //恢复
            if (e.Mode != Microsoft.Win32.PowerModes.Resume)
                return;
            //获取最新的USE信息
            bool result = APIServiceV2.ValidResetUserLogin(Jw.Login.V4.Login.Mobile, Jw.Login.V4.Login.Password);
            // The attempt's outcome is only logged; nothing else reacts to a failed login here.
            CommonLog.ServicesAPI.Print.Error("电源状态 恢复: 登录=" + Jw.Login.V4.Login.Mobile + "==" + result);
        }

        /// <summary>
        /// The left panel data and the saved height are read on the calling thread. Only the
        /// refresh runs on the main form. The quick-search tree holds the saved templates
        /// (SearchTemplateManager.LoadingSetting); the template that advid names becomes the list's
        /// template filter (FilterType), shown on the filter bar.
        /// </summary>
        public void LoadQuickSearch(string advid = "")
        {
            TreeViewItemEx searchItem;
            // LoadingSetting returns the tree root and, through searchItem, the saved template
            // named by advid, or null when none matches.
            TreeViewItemEx templates = new Search.SearchTemplateManager().LoadingSetting(advid, out searchItem);
            // Dispatcher.Invoke lets this run from a worker thread while only the tree binding
            // touches the UI.
            Dispatcher.Invoke(() => Tree_QuickSearchTree.ItemsSource = new List<TreeViewItemEx> { templates });
            Dictionary<string, Expander> expandItems = ListView_QuikSearchLeftData();
            int height = ReadQuickSearchHeight();
            InvokeHelper.Invoke(SetMainManager.MainForm, new Action(() =>
            {
                QuickSearch_Dialog.RefushMainHuaTi(expandItems, advid, 0);
                // The saved height is the whole quick-search area's (SaveQuickSearchHeight).
                Grid_QuickSearch.Height = height;
                if (searchItem != null) aFilterControl.FilterTemplateContext = searchItem.Header;
            }), "", 0);
            // The list filter is refreshed only when a template was found, so an empty advid
            // leaves the current filter in place.
            if (searchItem != null) SetMainManager.RefreshSearchByFilterControl(Pro.Bidding.BidEnum.ESearchDataType.FilterType, DbKey, searchItem);
        }
        /// <summary>
        /// Wraps EnableMainFormBackground so a failure is logged rather than thrown to the caller.
        /// </summary>
        private static void EnableBackgroundSafely()
        {
            try
            {
                EnableMainFormBackground();
            }
            catch (Exception ex)
            { BidQH360ClientLog.BidKeyword.Print.Error("jobu2nvvewisgpu ex=", ex); }
        }
        /// <summary>
        /// Wraps DisableMainFormBackground in the same way, logging any failure.
        /// </summary>
        private static void DisableBackgroundSafely()
        {
            try
            {
                DisableMainFormBackground();
            }
            catch (Exception ex)
            { BidQH360ClientLog.BidKeyword.Print.Error("发生了异常:知识点：【5.3.15 AOP截获后实现返回结果窗体消息】", ex); }
        }
        /// <summary>
        /// Handles only the remote-jump action. With web payment permission it finds, on the UI
        /// thread, the domain and account of the first entry whose tplid matches, updates recent
        /// accounts for the feedback template and launches the editor; without permission it opens
        /// a web page in the default browser. Any exception is logged and returns a failed
        /// jump-to-Url result.
        /// </summary>
        private Jwsem.AdSDK.Model.AdActionResult ExecuteAdAction(Jwsem.AdSDK.Model.Response.Res_Ad_Conf conf, Jwsem.AdSDK.Model.Response.Res_Ad_Get resource)
        {
            try
            {
                bool result = false;
                switch (resource.action)
                {
                    case (int)EAction.远程跳转:
                        {
                            if (AppGlobal.UserProductPermission.IsWebPayment)
                            {
                                this.Dispatcher.Invoke(new Action(() =>
                                {
                                    var temp = resource.adInfo.ToXiaoluAdResult();
                                    BBidKeyword bllKeyWord = new BBidKeyword();
                                    string pcDomain = "";
                                    long accId = 0;
                                    // With no matching entry pcDomain stays empty and accId stays
                                    // 0, and the editor is still launched with them.
                                    foreach (var item in temp.huatidata)
                                    {
                                        if (resource.tplid == item.tplid)
                                        {
                                            pcDomain = item.pcDomain;
                                            accId = item.accId;
                                            break;
                                        }
                                    }
                                    if (resource.tplid == "twb_feedback_edit")
                                    {
                                        // An unknown account id gives null and skips the history
                                        // update.
                                        var currAccount = AppGlobal.CurrentAccounts[accId];
                                        if (currAccount != null)
                                        {
                                            BBidKeyword.UpdateSelectAccountHistory(currAccount.AccessToken);
                                            string shopName = "";
                                            // The shop name wins over the user name: when both are
                                            // set, CurrentAccountName gets the shop name.
                                            if (!string.IsNullOrEmpty(temp.userName))
                                                shopName = temp.userName;
                                            if (!string.IsNullOrEmpty(temp.shopName))
                                                shopName = temp.shopName;
                                            // Removing the token before inserting at index 0 keeps
                                            // a single entry per token, at the front of the list.
                                            BidKeywordHelper.RecentlyAccountHistory.RemoveWhere(x => x.AccessToken == currAccount.AccessToken);
                                            BidKeywordHelper.RecentlyAccountHistory.Insert(0, new MRecentlyAccountTree()
                                            {
                                                AccessToken = currAccount.AccessToken,
                                                AccountName = currAccount.AccountName,
                                                ApiUrl = currAccount.ApiUrl,
                                                CurrentAccountName = shopName,
                                                TokenIsDelete = 0,
                                                UserName = temp.username,
                                                paydeptid= temp.paydeptid
                                            });
                                        }
                                    }
                                    BidKeywordHelper.LaunchEditor(resource.tplid, pcDomain, temp.sessionId, AppGlobal.CurrentAccount, resource.mediaId);
                                }));
                            }
                            else
                            {
                                Process.Start(new ProcessStartInfo("http://www.vendor.example/web/UnityVisitWebPay.aspx") { UseShellExecute = true });
                            }
                        }
                        break;
                    default: break;
                }
                if (result)
                {
                    return new Jwsem.AdSDK.Model.AdActionResult() { ActionType = Jwsem.AdSDK.MyEnum.EActionResult.跳转到客户端, Result = true };
                }
                else
                {
                    return new Jwsem.AdSDK.Model.AdActionResult() { ActionType = Jwsem.AdSDK.MyEnum.EActionResult.跳转到Url, Result = false };
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("发生了异常:知识点：【5.3.14 实现AOP截获后调用旧窗体接口】", ex);
                return new AdActionResult() { ActionType = EActionResult.跳转到Url, Result = false };
            }
        }
        /// <summary>
        /// The flag is set only when this call turned the background on; if the form was already in
        /// background mode the flag stays as it is, so DisableMainFormBackground will not clear a
        /// background set elsewhere.
        /// </summary>
        private static void EnableMainFormBackground()
        {
            if (!ExWindow.GetIsBackground(SetMainManager.MainForm))
            {
                ExWindow.SetIsBackground(SetMainManager.MainForm, true);
                backgroundEnabledByUs = true;
            }
        }
        /// <summary>
        /// Clears the background only if EnableMainFormBackground set it, then resets the flag so a
        /// second call does nothing.
        /// </summary>
        private static void DisableMainFormBackground()
        {
            if (backgroundEnabledByUs)
            {
                ExWindow.SetIsBackground(SetMainManager.MainForm, false);
                backgroundEnabledByUs = false;
            }
        }
        private void CheckUserDataFile()
        {
            string loadHistoryMessagePath = System.IO.Path.Combine(ManagerFile.UserDataPath, BidKeywordHelper.EditorSettingPath);
            string HeaderMessageConfigFile = BidKeywordHelper.BIDKEYWORD;
            string HeaderMessageSelectNode = BidKeywordHelper.SHOWHEADERME;
            // A missing setting (null) is treated the same as a stored value that differs from
            // SHOWHEADERMESSAGE.
            string _isShowHeaderMessage = BidKeywordHelper.XmlRead(loadHistoryMessagePath, HeaderMessageConfigFile, HeaderMessageSelectNode);
            if (_isShowHeaderMessage == null || !_isShowHeaderMessage.Equals(BidKeywordHelper.SHOWHEADERMESSAGE))
            {
                this.Dispatcher.Invoke(new Action(() => { }));
            }
        }

        private void OpenTemplateSearchDialog(object sender, MouseButtonEventArgs e)
        {
            // The dialog is handed a callback that rebuilds the quick-search panel for the advid
            // it reports; ShowDialog blocks until it closes.
            TemplateSearchAdd searchadd = new TemplateSearchAdd(advid => LoadQuickSearch(advid));
            searchadd.Owner = SetMainManager.MainForm;
            searchadd.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            searchadd.ShowDialog();
        }
        /// <summary>
        /// 当窗体大小改变时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SaveQuickSearchHeight(object sender, RoutedEventArgs e)
        {
            try
            {
                // Nothing is saved before initialisation and layout are complete;
                // skipNextLayoutSave swallows exactly one save and clears itself, so the following
                // call saves again.
                if (!bIsInit || !isLayoutLoaded) return;
                if (skipNextLayoutSave)
                {
                    skipNextLayoutSave = false;
                    return;
                }
                //将界面搜索项放到配置文件中
                string loadHistoryMessagePath = System.IO.Path.Combine(ManagerFile.UserDataPath, BidKeywordHelper.EditorSettingPath);
                string configFile = BidKeywordHelper.BIDKEYWORD;
                string selectNode = BidKeywordHelper.QUICKSEARCHHEIGHT;
                // ActualHeight is the whole quick-search area's rendered height, which
                // LoadQuickSearch later assigns to Grid_QuickSearch.Height.
                string height = Grid_QuickSearch.ActualHeight.ToString();
                BidKeywordHelper.XmlWrite(loadHistoryMessagePath, configFile, selectNode, height);
            }
            catch (Exception ex)
            { BidQH360ClientLog.BidKeyword.Print.Error("发生了异常:知识点：【5.3.3 当窗体大小改变时】", ex); }
        }

        /// <summary>
        /// Returns the saved quick-search height, or 300 when the setting is missing or empty or
        /// when reading it throws, in which case the exception is logged.
        /// </summary>
        private int ReadQuickSearchHeight()
        {
            try
            {
                string loadHistoryMessagePath = System.IO.Path.Combine(ManagerFile.UserDataPath, BidKeywordHelper.EditorSettingPath);
                string configFile = BidKeywordHelper.BIDKEYWORD;
                string selectNode = BidKeywordHelper.QUICKSEARCHHEIGHT;
                string height = BidKeywordHelper.XmlRead(loadHistoryMessagePath, configFile, selectNode);
                if (string.IsNullOrEmpty(height)) return 300;
                else return height.ToInt();
            }
            catch (Exception ex)
            { BidQH360ClientLog.BidKeyword.Print.Error("发生了异常:知识点：【5.3.5 初始化账户信息后，设置筛选器】", ex); return 300; }
        }

    }
}
