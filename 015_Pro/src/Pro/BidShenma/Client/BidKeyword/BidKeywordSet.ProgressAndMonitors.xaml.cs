/*
 * Keeps the keyword bidding panel in step with background work. Progress callbacks from the bid
 * handler fill labels and a progress bar for the one-off run and for the loop run, and rank-view
 * task counts feed a counter. Each toggle handler shows one monitor panel at a time and passes it
 * the last BidStaticDisplay snapshot that a progress callback stored, so a panel opened before any
 * callback gets null. Other handlers start a report sync when the date range changes, keep the
 * folder list's first checkbox in three-state agreement with the other items, and store the
 * quick-search height and expanded nodes in a per-user INI file that LoadQuickSearch reads back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using Jw.Login.V4;
using Jw.ExControl;
using Jwsem.AdSDK;
using Jwsem.AdSDK.Model;
using Jwsem.AdSDK.Model.Notification;
using Jwsem.AdSDK.Model.Response;
using Pro.Bidding;
using Pro.Bidding.Common;
using Pro.Common;
using Pro.Common.Log;
using Pro.Bidding.Model.Common;
using Pro.BidShenma.Common;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.BidManager;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Client.BidSystem;
using Pro.BidShenma.Client.BidKeyword.Editor;
using Pro.BidShenma.Client.ExControls;
using BidReportSync;
using Metadata;
using StringTable = StringResources.StringTable;
using BidHandler = Pro.Bidding.BidHandler;
using Pro.BidShenma.Client.Controls;

namespace Pro.BidShenma.Client.BidKeyword
{
    /// <summary>
    /// BidKeywordSet.xaml 的交互逻辑
    /// </summary>
    public partial class BidKeywordSet : UserControl
    {
        #region 刷新关键词 事件

        /// <summary>
        /// Snapshot of the one-off bid run. OnBidProgressChanged replaces it on every call, and
        /// ToggleOnceBidMonitor hands it to the once monitor panel.
        /// </summary>
        private BidStaticDisplay currentBidOnceMonitor = null;

        /// <summary>
        /// 刷新事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnBidProgressChanged(object sender, BidHandler.BidProgressEvent e)
        {
            // The field is assigned before the null check, so a sender of any other type clears
            // the snapshot that the monitor toggle reads later.
            currentBidOnceMonitor = sender as BidStaticDisplay;
            if (currentBidOnceMonitor == null) return;
            // Dispatcher.Invoke runs the label and bar updates on the thread that owns
            // progressBar_Once and blocks the caller until they finish.
            this.progressBar_Once.Dispatcher.Invoke(delegate ()
            {
                this.ContentAccountOper.Visibility = Visibility.Collapsed;
                // While the run has no end date the once operation area stays visible. Once
                // EndDate is set, the area stays visible only while real finished tasks are below
                // AllTask. For example, 40 of 50 keeps it shown and 50 of 50 hides it.
                if (!currentBidOnceMonitor.EndDate.HasValue)
                    ContentKeywordOnceOper.Visibility = Visibility.Visible;
                else
                {
                    if (e.RealFinishTask < currentBidOnceMonitor.AllTask)
                    { ContentKeywordOnceOper.Visibility = Visibility.Visible; }
                    else
                    { ContentKeywordOnceOper.Visibility = Visibility.Collapsed; }
                }

                lblContentRefercount.Text = SetMainManager.FormatRefershAction(currentBidOnceMonitor.Daterange, currentBidOnceMonitor.RefershAction);
                lblContentRefershdate.Text = currentBidOnceMonitor.StartDate.ToString("yyyy-MM-dd HH:mm");
                lblContentKeywordRemark.Text = currentBidOnceMonitor.Remark;
                lblContentKeywordRemark.ToolTip = currentBidOnceMonitor.Remark;
                // "N0" adds group separators, so 12345 becomes "12,345" under en-US. The result is
                // inserted into a format string taken from the string table.
                lblContentKeywordCount.Text = string.Format(StringTable.GetString(49700), currentBidOnceMonitor.KeywordCount.ToString("N0"));
                lblContentEditCount.Text = currentBidOnceMonitor.EditCount.ToString("N0");
                // The guard tests KeywordCount, but the divisor is AllTask. The rate is
                // RealFinishTask / AllTask shown as a percentage with two decimals, so 37 of 50
                // shows 74.00%. A zero keyword count formats 0 the same way.
                lblContentKeywordRate.Text = currentBidOnceMonitor.KeywordCount == 0 ? 0.ToString("P2") : (Convert.ToDouble(e.RealFinishTask) / currentBidOnceMonitor.AllTask).ToString("P2");
                // When real finished tasks plus edited tasks account for every task and the status
                // equals the noExpense result, the bar is set to its maximum. The percentage
                // branches below are then skipped.
                if (e.RealFinishTask + currentBidOnceMonitor.EditCount == currentBidOnceMonitor.AllTask && e.Status == (int)EKeywordBidResult.noExpense)
                {
                    progressBar_Once.Value = progressBar_Once.Maximum; return;
                }
                // A negative status measures progress as ignored tasks over tasks that did not
                // error, all taken from the event. For example, AllTask 100, AllErr 20 and
                // IgnoreTask 30 give 30/80 = 0.375 of Maximum. A zero denominator gives 0 and no
                // division takes place.
                if (e.Status < 0)
                {
                    double percent = e.AllTask - e.AllErr == 0 ? 0 : double.Parse(e.IgnoreTask + "") / (e.AllTask - e.AllErr);
                    progressBar_Once.Value = progressBar_Once.Maximum * percent;
                }
                else
                {
                    // Otherwise progress is finished tasks over the snapshot's tasks left after
                    // edits. For example, AllTask 50, EditCount 10 and FinishTask 20 give 20/40 =
                    // 0.5 of Maximum. The count reaches double through its string form and
                    // double.Parse.
                    double percent = currentBidOnceMonitor.AllTask - currentBidOnceMonitor.EditCount == 0 ? 0 : double.Parse(e.FinishTask + "") / (currentBidOnceMonitor.AllTask - currentBidOnceMonitor.EditCount);
                    progressBar_Once.Value = progressBar_Once.Maximum * percent;
                }
            });
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnBidProgressMainThread(object sender, BidHandler.BidProgressEvent e)
        {
            // Runs on the main form through InvokeHelper, so SetLookNum touches the rank label on
            // that form's thread.
            InvokeHelper.Invoke(SetMainManager.MainForm, delegate ()
            {
                // The counter shows finished rank-view tasks summed across the PC and mobile
                // displays.
                SetLookNum(BidShowRankManager.BidShowRankPCDisplay.AllBidShowRankFinishTask + BidShowRankManager.BidShowRankMBDisplay.AllBidShowRankFinishTask);
            }, "", 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowRank_TaskChange(object sender)
        {
            // Also marshalled to the main form, because it changes lblVisibleRemaining and
            // visibleRank.
            InvokeHelper.Invoke(SetMainManager.MainForm, () =>
            {
                var finishtask = BidShowRankManager.BidShowRankPCDisplay.AllBidShowRankFinishTask + BidShowRankManager.BidShowRankMBDisplay.AllBidShowRankFinishTask;

                    // The remaining-rank label is hidden and visibleRank cleared only when the
                    // combined finished count equals the combined task total. Nothing here shows
                    // the label again if the totals later differ.
                    if (finishtask == BidShowRankManager.BidShowRankPCDisplay.AllBidShowRankTask + BidShowRankManager.BidShowRankMBDisplay.AllBidShowRankTask)
                    {
                        visibleRank = false;
                        lblVisibleRemaining.Visibility = System.Windows.Visibility.Collapsed;
                    }
                

            }, "", 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetLookNum(int finishtask)
        {
            // The numerator is the caller's count. The total is recomputed on every call from both
            // displays, so 12 finished against 8 PC tasks and 10 mobile tasks reads 12 of 18.
            Label_ShowRank.Number = finishtask;
            Label_ShowRank.Total = BidShowRankManager.BidShowRankPCDisplay.AllBidShowRankTask + BidShowRankManager.BidShowRankMBDisplay.AllBidShowRankTask;
        }

        /// <summary>
        /// 加载快速查询
        /// </summary>
        /// <param name="advid"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadQuickSearch(string advid = "")
        {
            // Builds a loader with this control as owner, the advid passed in (empty by default),
            // and the expanded node names and panel height read from the INI file. It then runs
            // LoadQuickSearch2 on the main form's thread. TemplateSearchAdd also receives this
            // method as its callback.
            QuickSearchLoader loader = new QuickSearchLoader();
            loader.Owner = this;
            loader.advid = advid;
            // May be null when nothing is saved or when reading fails. The height below falls back
            // to 300 in the same cases.
            loader.expandItems = LoadQuickSearchExpandItems();
            loader.height = LoadQuickSearchHeight();
            InvokeHelper.Invoke(SetMainManager.MainForm, new Action(loader.LoadQuickSearch2), "", 0);
        }


        /// <summary>
        /// Snapshot of the loop bid run. OnBidProgressFinished replaces it, and
        /// ToggleLoopBidMonitor hands it to the loop monitor panel.
        /// </summary>
        private BidStaticDisplay currentBidLoopMonitor = null;

        /// <summary>
        /// 刷新事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnBidProgressFinished(object sender, BidHandler.BidProgressEvent e)
        {
            currentBidLoopMonitor = sender as BidStaticDisplay;
            if (currentBidLoopMonitor == null) return;
            // A missing end date is stamped with the current local time. This changes the shared
            // BidStaticDisplay object, so every later reader sees the run as ended.
            if (!currentBidLoopMonitor.EndDate.HasValue) currentBidLoopMonitor.EndDate = DateTime.Now;
            this.progressBar_Once.Dispatcher.Invoke(delegate ()
            {
                // Unlike the once handler, this writes to the loop labels. It also fills
                // negative-keyword, account-count and account-date fields, but it drives the same
                // progressBar_Once.
                lblRefercount.Text = SetMainManager.FormatRefershAction(currentBidLoopMonitor.Daterange, currentBidLoopMonitor.RefershAction);
                lblRefershdate.Text = currentBidLoopMonitor.StartDate.ToString("yyyy-MM-dd HH:mm");
                lblKeywordRemark.Text = currentBidLoopMonitor.Remark;
                lblKeywordRemark.ToolTip = currentBidLoopMonitor.Remark;
                lblKeywordCount.Text = string.Format(StringTable.GetString(49700), currentBidLoopMonitor.KeywordCount.ToString("N0"));
                lblEditCount.Text = currentBidLoopMonitor.EditCount.ToString("N0");
                // The loop rate divides real finished tasks by the keyword count, not AllTask, so
                // 90 of 120 keywords shows 75.00%.
                lblKeywordRate.Text = currentBidLoopMonitor.KeywordCount == 0 ? 0.ToString("P2") : (Convert.ToDouble(e.RealFinishTask) / currentBidLoopMonitor.KeywordCount).ToString("P2");
                lbPlantCleanCount.Text = string.Format(StringTable.GetString(49192), currentBidLoopMonitor.NegativeCount.ToString("N0"));
                lblAccountCount.Text = string.Format(StringTable.GetString(49952), currentBidLoopMonitor.AccountCount.ToString("N0"));
                // The date format string is the data attached to the Daterange enum value through
                // GetAttachBinderData. Each range type therefore prints StartDate in its own
                // format.
                lblAccountDate.Text = currentBidLoopMonitor.StartDate.ToString(Pro.Common.EnumExtensions.GetAttachBinderData(currentBidLoopMonitor.Daterange));
                // A negative status uses the same ignored-over-non-error formula as the once run.
                // The other branch divides FinishTask by KeywordCount, so 60 of 240 puts the bar
                // at a quarter of Maximum, and a zero keyword count gives 0.
                if (e.Status < 0)
                {
                    double percent = e.AllTask - e.AllErr == 0 ? 0 : double.Parse(e.IgnoreTask + "") / (e.AllTask - e.AllErr);
                    progressBar_Once.Value = progressBar_Once.Maximum * percent;
                }
                else
                {
                    double percent = currentBidLoopMonitor.KeywordCount == 0 ? 0 : double.Parse(e.FinishTask + "") / (currentBidLoopMonitor.KeywordCount);
                    progressBar_Once.Value = progressBar_Once.Maximum * percent;
                }
            });
        }


        #endregion

        #region 是否异常

        /// <summary>
        /// 是否异常（token 异常 或 其他异常）
        /// </summary>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NotifyAccountStatus(Pro.Bidding.BidHandler.BidUpdateUIEvent e)
        {
            // Any exception from the account lookup or from showing the notification is logged
            // here and not rethrown.
            try
            {
                // A null entry for the event's account id returns without notifying.
                var act = Pro.BidShenma.Common.AppGlobal.CurrentAccounts[e.Accountid];
                if (act == null) return;
                // The warning toast sits bottom right, titled with the account name. Its text is
                // the data attached to the status enum value, and CloseInterval is passed as 0.
                NotifyData notifyData = new NotifyData()
                {
                    MenuTitle = StringTable.GetString(49700),
                    ContentTitle = act.AccountName,
                    ContentText = Pro.Common.EnumExtensions.GetAttachBinderData(e.Status),
                    Position = Jwsem.AdSDK.MyEnum.ENotifyPosition.BottomRight,
                    ContentNotifyIcon = Jwsem.AdSDK.MyEnum.ENotifyIcon.Warning,
                    CloseInterval = 0
                };
                NotifyManager.ShowNotification(notifyData);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(StringTable.GetString(49716), ex);
            }
        }

        #endregion

        #region 监控

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ToggleLoopBidMonitor(object sender, MouseButtonEventArgs e)
        {
            // The click is recorded asynchronously with this toggle's own code before any
            // visibility changes.
            TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.ModuleKeywordV2, 3000000, StringTable.GetString(49776), "");

            // The three monitor panels are mutually exclusive. Clicking an open panel collapses
            // it, and opening one collapses the other two first.
            if (LoopBidMonitor_Control.Visibility == Visibility.Visible)
            {
                LoopBidMonitor_Control.Visibility = Visibility.Collapsed;
            }
            else
            {
                OnceBidMonitor_Control.Visibility = Visibility.Collapsed;
                ShowRankMonitor_Control.Visibility = Visibility.Collapsed;
                LoopBidMonitor_Control.Visibility = Visibility.Visible;
                // Passes the current loop snapshot, which may be null, together with whether the
                // circle progress bar is running.
                LoopBidMonitor_Control.SetLoopBidMonitor(currentBidLoopMonitor, aCircleProgressBar.IsRunning, false);
            }
        }



        [MethodImpl(MethodImplOptions.NoInlining)]

        private void ToggleOnceBidMonitor(object sender, MouseButtonEventArgs e)
        {
            TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.ModuleKeywordV2, 4000000, StringTable.GetString(49788), "");

            if (OnceBidMonitor_Control.Visibility == Visibility.Visible)
            {
                OnceBidMonitor_Control.Visibility = Visibility.Collapsed;
            }
            else
            {
                LoopBidMonitor_Control.Visibility = Visibility.Collapsed;
                ShowRankMonitor_Control.Visibility = Visibility.Collapsed;
                OnceBidMonitor_Control.Visibility = Visibility.Visible;
                // The once panel gets currentBidOnceMonitor, which is null until a
                // BidStaticDisplay has raised a progress event.
                OnceBidMonitor_Control.SetOnceBidMonitor(currentBidOnceMonitor, false);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ToggleShowRankMonitor(object sender, MouseButtonEventArgs e)
        {
            TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.ModuleKeywordV2, 2000000, StringTable.GetString(45694), "");

            if (ShowRankMonitor_Control.Visibility == Visibility.Visible)
            {
                ShowRankMonitor_Control.Visibility = Visibility.Collapsed;
            }
            else
            {
                OnceBidMonitor_Control.Visibility = Visibility.Collapsed;
                LoopBidMonitor_Control.Visibility = Visibility.Collapsed;
                ShowRankMonitor_Control.Visibility = Visibility.Visible;
                // The rank panel gets no snapshot, only the PC and mobile rank displays.
                ShowRankMonitor_Control.SetShowRankMonitor(null, BidShowRankManager.BidShowRankPCDisplay, BidShowRankManager.BidShowRankMBDisplay, false);
            }
        }

        #endregion

        #region 历史记录

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadAccountHistorySearch()
        {
            // Hands the built-in account search source to the search box. The folder variant below
            // does the same with its own source.
            TextBox_SearchAccount.SetSearchInfo(BuiltInSearch);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadFolderHistorySearch()
        {
            TextBox_SearchFolder.SetSearchInfo(BuiltInFolderSearch);
        }

        #endregion

        #region 数据列表 - 日期报表

        //日期报表
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnReportDateChanged(object sender, RoutedEventArgs e)
        {
            // isShow stays false unless a sync actually starts, so the collapse block below also
            // runs when no date type is chosen.
            var isShow = false;
            var type = DateFrame_ReportRange.SelectedDateType;

            if (type != EReportDate.None)
            {
                // A reversed range is swapped in the date control itself before syncing. Picking
                // the 10th to the 3rd therefore syncs and displays the 3rd to the 10th.
                if (DateFrame_ReportRange.SelectedStartDate > DateFrame_ReportRange.SelectedEndDate)
                {
                    var time0 = DateFrame_ReportRange.SelectedEndDate;
                    DateFrame_ReportRange.SelectedEndDate = DateFrame_ReportRange.SelectedStartDate;
                    DateFrame_ReportRange.SelectedStartDate = time0;
                }
                var service = new ReportSyncService();
                // The sync's boolean result decides whether the report columns stay. CurrentDbKey
                // selects the data being synced.
                isShow = service.StartReportSync(CurrentDbKey, DateFrame_ReportRange.SelectedStartDate, DateFrame_ReportRange.SelectedEndDate);
                // Set before the sync result is checked; the block below resets it to false if the
                // sync returned false.
                BBidKeyword.IsShowReport = true;
                foreach (var col in GridList.Columns)
                {
                    // Only columns whose header is an instance of the runtime-resolved type and
                    // has non-empty text are considered. Of those, columns listed in _remShowCol
                    // take the user's saved visibility when one exists, and otherwise become
                    // visible.
                    if (col.Header.GetType() == Type.GetTypeFromHandle(MetadataResolver.GetTypeHandle(16777226)))
                    {
                        var header = col.Header.ToString();
                        if (!string.IsNullOrEmpty(header))
                        {
                            if (SystemColumnOption._remShowCol.Contains(col.SortMemberPath))
                            {
                                if (AppSystemCofig.ColumnUserSelfDictionary.TryGetValue(col.SortMemberPath, out var x0))
                                    col.Visibility = x0.Visible ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                                else
                                    col.Visibility = System.Windows.Visibility.Visible;
                            }

                        }

                    }
                }

            }

            // A failed sync or a missing date type hides every report metric and conversion column
            // and clears IsShowReport.
            if (!isShow || type == EReportDate.None)
            {
                BBidKeyword.IsShowReport = false;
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
            {
                // The report click is tracked only when the report is actually shown.
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.ModuleKeywordReport, 6002000, StringTable.GetString(49800), "");
            }
        }

        #endregion

        #region 关键词 - CheckBox全选、反选

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFolderCheckChanged(object sender, RoutedEventArgs e)
        {
            // The clicked box's Tag is matched against item headers to find its position. If
            // nothing matches, index ends up at the item count.
            var index = 0;
            var cbx = sender as System.Windows.Controls.CheckBox;
            foreach (BidFolderItemEx item in ListView_BiddingFolder.ItemsSource)
            {

                if (cbx.Tag.ToString() == item.Header)
                {
                    break;
                }
                index++;
            }

            // True when either Shift key is held.
            var isLeftCtrl = System.Windows.Input.Keyboard.IsKeyDown(Key.LeftShift) || System.Windows.Input.Keyboard.IsKeyDown(Key.RightShift);

            // _index is the anchor of a range selection. Without Shift it moves to the clicked
            // item. With Shift it keeps an earlier anchor, or takes the click if still unset at
            // -1.
            if (isLeftCtrl)
            {
                if (_index == -1)
                    _index = index;
            }
            else
                _index = index;

            // The ends are put in order by rewriting _index itself, so the stored anchor becomes
            // the lower of the two positions.
            if (_index > index)
            {
                var repder = _index;
                _index = index;
                index = repder;
            }

            // The item whose header equals this string acts as select-all. Checking it sets every
            // item, itself included, to checked. An unchecked or indeterminate box clears all of
            // them.
            if (StringTable.GetString(13332) == cbx.Tag.ToString())
            {
                var nb1 = cbx.IsChecked;
                foreach (BidFolderItemEx item in ListView_BiddingFolder.ItemsSource)
                {
                    if (nb1 == true)
                        item.IsCheck = true;
                    else
                        item.IsCheck = false;
                }
            }
            else
            {
                // Defaults to a detached new item, so the assignment below has a target even when
                // no row carries the select-all header.
                var bif0 = new BidFolderItemEx();
                // Starts at the item count minus the select-all row and drops once for each other
                // checked item. With 5 rows and 2 of the 4 others checked it ends at 2.
                var nballs = ListView_BiddingFolder.Items.Count - 1;
                var idxes = 0;
                foreach (BidFolderItemEx item in ListView_BiddingFolder.ItemsSource)
                {
                    if (item.Header == StringTable.GetString(13332))
                        bif0 = item;

                    if (isLeftCtrl)
                    {
                        // With Shift, items strictly between the anchor and the click are checked
                        // and both ends are left as they are. Anchor 2 and click 6 checks items 3,
                        // 4 and 5.
                        if (idxes > _index && idxes < index)
                        {
                            item.IsCheck = true;
                        }
                    }

                    if ((item.Header != StringTable.GetString(13332)) && item.IsCheck == true)
                        --nballs;

                    idxes++;
                }

                // Zero left means all checked, so select-all is checked. An unchanged count means
                // none are checked, so it is cleared. Anything else gives null, which is the
                // indeterminate state.
                if (nballs == 0)
                    bif0.IsCheck = true;
                else if (nballs == ListView_BiddingFolder.Items.Count - 1)
                    bif0.IsCheck = false;
                else
                    bif0.IsCheck = null;

            }
            // After any change the central display is refreshed for the current database key.
            BidKeywordHelper.ToDisplayCenter(CurrentDbKey);
        }
        #endregion

        /// <summary>
        /// 系统从睡眠恢复时重新验证登录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnPowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            // Only a resume from sleep triggers anything. Login is re-validated with the stored
            // mobile and password, and the result is written to the services log at error level.
            if (e.Mode == PowerModes.Resume)
            {
                var bl = APIServiceV2.ValidResetUserLogin(Jw.Login.V4.Login.Mobile, Jw.Login.V4.Login.Password);
                CommonLog.ServicesAPI.Print.Error(StringTable.GetString(49836) + Jw.Login.V4.Login.Mobile + StringTable.GetString(6150) + bl);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void EnterBackgroundModeSafe()
        {
            // Wraps EnterBackgroundMode so that any exception is logged and does not propagate.
            // ExitBackgroundModeSafe does the same for leaving.
            try
            {
                EnterBackgroundMode();
            }
            catch (Exception e)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(StringTable.GetString(49882), e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ExitBackgroundModeSafe()
        {
            try
            {
                ExitBackgroundMode();
            }
            catch (Exception e)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(StringTable.GetString(49918), e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Jwsem.AdSDK.Model.AdActionResult HandleAdAction(Res_Ad_Conf aConf, Res_Ad_Get aGet)
        {
            // The context carries both ad responses to the worker, and TryBuyAd reads them from
            // there.
            AdActionContext context = new AdActionContext();
            context.aConf = aConf;
            context.aGet = aGet;
            try
            {
                AdActionWorker worker = new AdActionWorker();
                worker.Context = context;
                worker.result = false;
                // Only action 2 does anything. With web payment permission, TryBuyAd runs
                // synchronously on this control's UI thread. Without it, a string-table entry is
                // started through the shell and worker.result is left false.
                if (worker.Context.aGet.action == 2)
                {
                    if (Pro.BidShenma.Common.AppGlobal.UserProductPermission.IsWebPayment)
                    {
                        this.Dispatcher.Invoke(new Action(worker.TryBuyAd));
                    }
                    else
                    {
                        Process.Start(new ProcessStartInfo(StringTable.GetString(30174)) { UseShellExecute = true });
                    }
                }
                // A true worker.result maps to a Show result. Any other action, the shell branch,
                // or a false purchase gives Error, and so does any caught exception.
                if (worker.result)
                {
                    return new Jwsem.AdSDK.Model.AdActionResult() { ActionType = Jwsem.AdSDK.MyEnum.EActionResult.Show, Result = true };
                }
                else
                    return new Jwsem.AdSDK.Model.AdActionResult() { ActionType = Jwsem.AdSDK.MyEnum.EActionResult.Error, Result = false };
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(StringTable.GetString(49954), ex);
                return new Jwsem.AdSDK.Model.AdActionResult() { ActionType = Jwsem.AdSDK.MyEnum.EActionResult.Error, Result = false };
            }
        }

        /// <summary>
        /// Records whether EnterBackgroundMode itself set the main window's background flag.
        /// ExitBackgroundMode then clears only a flag this code set and leaves one set elsewhere
        /// untouched.
        /// </summary>
        private static bool isBackgroundMode;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void EnterBackgroundMode()
        {
            // Does nothing when the window is already flagged as background, so isBackgroundMode
            // stays false in that case.
            if (!Pro.Common.ExAttachedProperty.ExWindow.GetIsBackground(SetMainManager.MainForm))
            {
                Pro.Common.ExAttachedProperty.ExWindow.SetIsBackground(SetMainManager.MainForm, true);
                isBackgroundMode = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ExitBackgroundMode()
        {
            if (isBackgroundMode)
            {
                Pro.Common.ExAttachedProperty.ExWindow.SetIsBackground(SetMainManager.MainForm, false);
                isBackgroundMode = false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckUserDataFlag()
        {
            string path = System.IO.Path.Combine(ManagerFile.UserDataPath, StringTable.GetString(2738));
            string section = StringTable.GetString(24724);
            string key = StringTable.GetString(24736);
            // The value from the per-user INI file is compared ordinally and case-sensitively. A
            // missing key, returned as null, takes the same path as a mismatch.
            string val = BidKeywordHelper.ReadIniValue(path, section, key);
            if (val == null || !val.Equals(StringTable.GetString(24772)))
            {
                // The tooltip is set through the dispatcher, so this check can run off the UI
                // thread.
                this.Dispatcher.Invoke(() =>
                {
                    this.ToolTip = StringTable.GetString(24854);
                });
            }
        }

        /// <summary>
        /// 新建快速查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnAddTemplateSearchClick(object sender, MouseButtonEventArgs e)
        {
            // Opens the dialog modally and centred on the main form, with LoadQuickSearch as its
            // callback.
            TemplateSearchAdd search = new TemplateSearchAdd(LoadQuickSearch);
            search.Owner = SetMainManager.MainForm;
            search.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            search.ShowDialog();
        }

        /// <summary>
        /// 保存快速查询区域高度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SaveQuickSearchHeight(object sender, RoutedEventArgs e)
        {
            try
            {
                // Nothing is saved until the control has loaded and the common status bar flag is
                // set.
                if (!isLoaded || !isCommonStatusBar) return;

                // The first qualifying call only clears isFistQuick without writing, so only later
                // size changes reach the INI file.
                if (isFistQuick)
                {
                    isFistQuick = false;
                    return;
                }

                var path = System.IO.Path.Combine(ManagerFile.UserDataPath, StringTable.GetString(2738));
                string section = StringTable.GetString(24724);
                string key = StringTable.GetString(49988);
                // ActualHeight is a double written with ToString in the current culture.
                // LoadQuickSearchHeight reads it back through ToInt.
                string value = Grid_QuickSearch.ActualHeight.ToString();

                BidKeywordHelper.WriteIniValue(path, section, key, value);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(StringTable.GetString(50024), ex);
            }
        }

        /// <summary>
        /// 方法功能：获取快速查询区域高度
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int LoadQuickSearchHeight()
        {
            try
            {
                var path = System.IO.Path.Combine(ManagerFile.UserDataPath, StringTable.GetString(2738));
                string section = StringTable.GetString(24724);
                string key = StringTable.GetString(49988);

                var height = BidKeywordHelper.ReadIniValue(path, section, key);
                // An empty or missing value falls back to 300, and so does any exception while
                // reading.
                if (string.IsNullOrEmpty(height)) return 300;

                return Pro.Common.StringExtensions.ToInt(height);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(StringTable.GetString(50098), ex);
                return 300;
            }
        }

        /// <summary>
        /// 方法功能：获取快速查询展开状态
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<string> LoadQuickSearchExpandItems()
        {
            try
            {
                var path = System.IO.Path.Combine(ManagerFile.UserDataPath, StringTable.GetString(2738));
                string section = StringTable.GetString(24724);
                string key = StringTable.GetString(50164);
                List<string> lists = new List<string>();
                string QuickSearch = BidKeywordHelper.ReadIniValue(path, section, key);
                // Returns null, not an empty list, when nothing is stored or reading fails, so
                // callers must check for null.
                if (string.IsNullOrEmpty(QuickSearch)) return null;
                // Split keeps empty entries, so "A,B," gives "A", "B" and a final empty string.
                lists = QuickSearch.Split(',').ToList<string>();
                return lists;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(StringTable.GetString(50212), ex);
                return null;
            }
        }

        /// <summary>
        /// 保存快速查询展开项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SaveExpandedTreeItems(object sender, RoutedEventArgs e)
        {
            try
            {
                var path = System.IO.Path.Combine(ManagerFile.UserDataPath, StringTable.GetString(2738));
                string section = StringTable.GetString(24724);
                string key = StringTable.GetString(50164);
                // Built up as each expanded header followed by a separator string. A marker string
                // goes first when the quick-search button is unchecked.
                string userdata = string.Empty;
                // IsChecked == false excludes the null state, so an indeterminate button adds no
                // marker.
                if (this.Button_QuickSearch.IsChecked == false)
                    userdata += StringTable.GetString(50280);

                // Three levels of the quick-search tree are visited. Nodes deeper than the third
                // are never recorded.
                foreach (TreeViewItemEx item in this.Tree_QuickSearchTree.ItemsSource)
                {
                    if (item.IsExpanded) userdata += item.Header + StringTable.GetString(13554);
                    foreach (TreeViewItemEx itemex in item.Items)
                    {
                        if (itemex.IsExpanded) userdata += itemex.Header + StringTable.GetString(13554);
                        // The third level is visited only when a second-level node has children.
                        if (itemex.Items != null && itemex.Items.Count > 0)
                        {
                            foreach (TreeViewItemEx itemtwo in itemex.Items)
                            {
                                if (itemtwo.IsExpanded) userdata += itemtwo.Header + StringTable.GetString(13554);
                            }
                        }
                    }
                }
                // An empty result writes nothing, so collapsing every node with the button checked
                // leaves the earlier saved list in place.
                if (string.IsNullOrEmpty(userdata)) return;

                BidKeywordHelper.WriteIniValue(path, section, key, userdata);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(StringTable.GetString(50326), ex);
            }
        }
    }
}
