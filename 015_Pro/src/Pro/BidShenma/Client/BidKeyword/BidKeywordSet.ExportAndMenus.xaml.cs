/*
 * Handles the bottom toolbar and row actions of the keyword bidding grid. These are CSV export of
 * the selected keywords, copying them to the clipboard through a FIFO task queue, single-row and
 * global live-rank requests, and folder edit and delete buttons. It also routes quick-menu items
 * to their handlers by Id and applies bid-result events to the display task list. Selection always
 * comes from BBidKeyword.SelectIndexDic through TryGetSelectedKeywordIds, and database calls use
 * CurrentDbKey. Rank requests share the static BidShowRankManager.IsCancel flag: the rank combo
 * handlers set it to true, and the row refresh icon sets it back to false before each request.
 */
using BidFolderTasks;
using Pro.Bidding;
using Pro.Bidding.BidHandler;
using Pro.Bidding.Enum;
using Pro.Bidding.SQLite;
using Pro.BidShenma.BidManager;
using Pro.BidShenma.BidManager.Enum;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Client.BidKeyword.Editor;
using Pro.BidShenma.Client.BidSystem;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Client.Controls.DataGridView;
using Pro.BidShenma.Client.ExControls;
using Pro.BidShenma.Client.ExControls.Windows;
using Pro.BidShenma.Common;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;
using Pro.BidShenma.Model.BidTask;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using static Pro.Bidding.Enum.BidEnum;
using FIFOTaskItem = Pro.BidQH360.Common.FIFOTaskItem;

namespace Pro.BidShenma.Client.BidKeyword
{
    public partial class BidKeywordSet : UserControl, IComponentConnector, IStyleConnector
    {
        /// <summary>下载关键词列表</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExportKeywords2(object sender, RoutedEventArgs e)
        {
            try
            {
                // Tracking happens before the selection check, so the click is recorded even when
                // nothing is selected and the export stops.
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.关键词竞价, 2001000L, "下载关键词列表", "");
                // TryGetSelectedKeywordIds has already shown its own prompt when the selection is
                // empty, so this returns without a second message.
                if (!TryGetSelectedKeywordIds(out var keywordIDs))
                {
                    return;
                }
                // The suggested name carries a minute-level timestamp from the ".yyyy_MM_dd_HH_mm"
                // pattern, so two exports in the same minute propose the same file name.
                System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog
                {
                    AddExtension = true,
                    RestoreDirectory = true,
                    Title = "下载列表",
                    Filter = "CSV文件(*.csv)|*.csv",
                    FileName = "关键词竞价列表" + DateTime.Now.ToString(".yyyy_MM_dd_HH_mm") + ".csv"
                };
                // Cancelling the dialog ends the export before any database read or file write.
                if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
                string FileName = saveFileDialog.FileName;
                // Row data is loaded from the database by the selected ids rather than read from
                // the grid's visible items, so rows follow the order that GetKeywordViewList
                // returns.
                List<MBidKeywordView> ls = BBidKeyword.GetKeywordViewList(CurrentDbKey, keywordIDs);
                List<ColumnItem> list = new List<ColumnItem>();
                // Only columns whose header is a plain string are exported, because header text
                // becomes the CSV caption; columns with templated header objects are skipped.
                foreach (DataGridColumn Column in GridList.Columns)
                {
                    if (Column.Header.GetType() == typeof(string))
                    {
                        string header = Column.Header.ToString();
                        // Empty headers and the "#" row-number column are left out.
                        if (!string.IsNullOrEmpty(header) && header != "#")
                        {
                            list.Add(new ColumnItem
                            {
                                IsShow = (Column.Visibility == Visibility.Visible),
                                ColumnName = Column.SortMemberPath,
                                DisplayName = header,
                                ColumnWidth = Column.Width.Value,
                                Column = Column,
                                Index = Column.DisplayIndex
                            });
                        }
                    }
                }

                // Sorting by DisplayIndex makes the CSV column order match what the user sees
                // after dragging columns, not the declaration order in GridList.Columns.
                var tmps = list.OrderBy(m => m.Index).ToList();
                List<ColumnItem> systemList = new List<ColumnItem>();
                StringBuilder sbHeader = new StringBuilder(20);
                foreach (ColumnItem item in tmps)
                {
                    // Hidden columns are dropped here, and systemList is reused for every row, so
                    // header cells and data cells stay aligned one-to-one.
                    if (item.IsShow == true && item.DisplayName != "#")
                    {
                        systemList.Add(item);
                        // Each caption is followed by " ,", so the header line ends with a
                        // trailing separator: visible columns A and B give "A ,B ,".
                        sbHeader.Append(item.DisplayName + " ,");
                    }
                }
                // The file is overwritten rather than appended, and Encoding.Unicode writes UTF-16
                // little-endian with a byte-order mark.
                using (StreamWriter stream = new StreamWriter(FileName, false, Encoding.Unicode))
                {
                    stream.WriteLine(sbHeader.ToString());
                    foreach (var item in ls)
                    {
                        // BuildRowText receives the same ordered column list as the header, so a
                        // row's cells appear in header order.
                        stream.WriteLine(BuildRowText(systemList, item));
                    }
                }

                // Opening through the shell launches whatever program is associated with .csv
                // files.
                if (MessageDialog.Show("已完成导出，是否现在打开查看", "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(FileName) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                // Any failure in the dialog, database read or file write ends up here and is
                // reported with one generic message.
                BidShenmaClientLog.BidKeyword.Print.Error("下载关键词列表出错", ex);
                MessageDialog.Show("下载关键词列表出错", "提示");
            }
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CopyKeywordClick(object sender, RoutedEventArgs e)
        {
            // The copy work is queued rather than run inline, so the database lookup happens off
            // this handler; items in the FIFO queue run in the order they were added.
            TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.关键词竞价, 8001000L, "复制关键词", "");
            if (m_copy_keyword.IsEnabled)
            {
                var fifoTask = new FIFOTaskItem(CopyKeywordTask, null);
                TaskQueue.AddTask(fifoTask);
            }
        }
        /// <summary>
        /// Keyboard-command path to the same queued copy task; unlike the click handler it records
        /// no tracking event.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CopyKeywordExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (m_copy_keyword.IsEnabled)
            {
                var fifoTask = new FIFOTaskItem(CopyKeywordTask, null);
                TaskQueue.AddTask(fifoTask);
            }
        }
        /// <summary>
        /// Because this runs from the task queue, every UI or clipboard access is sent to the UI
        /// thread through m_copy_keyword.Dispatcher.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CopyKeywordTask(object[] files)
        {
            try
            {
                List<long> keywordidList = new List<long>();
                // Reading the selection goes through the dispatcher because
                // TryGetSelectedKeywordIds may show a dialog; with no selection the prompt appears
                // and the list stays empty.
                m_copy_keyword.Dispatcher.Invoke(() =>
                {
                    TryGetSelectedKeywordIds(out keywordidList);
                });

                List<String> dtKeyword = BBidKeyword.GetKeyword(CurrentDbKey, keywordidList);
                // A null or empty result leaves the clipboard untouched and writes no log, but the
                // finally block still refreshes the list.
                if (dtKeyword != null && dtKeyword.Count > 0)
                {
                    StringBuilder sb = new StringBuilder(1024);
                    // AppendLine gives one keyword per line with a trailing newline, so three
                    // keywords produce three lines.
                    foreach (string item in dtKeyword)
                        sb.AppendLine(item);
                    var text = sb.ToString();

                    m_copy_keyword.Dispatcher.Invoke(() =>
                    {
                        //复制时会出现线程错误，任何与COM组件交互的行为都必须在Invoke函数中进行，即设置系统剪贴板
                        System.Windows.Clipboard.SetDataObject(text);
                    });

                    // The log event is raised only when a handler is attached; the message embeds
                    // the count, for example 3 keywords give "复制_3_行关键词".
                    if (OperatorLog.BidPrintLog_Event != null)
                        OperatorLog.BidPrintLog_Event(null,
                            new BidPrintLogEvent(EBidLogType.系统日志)
                            {
                                log = $"复制_{dtKeyword.Count.ToString()}_行关键词",
                                CreateTime = DateTime.Now
                            });
                }
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("复制关键词出错", ex);
                // The error dialog is shown on the UI thread because this catch block runs on the
                // queue's thread.
                m_copy_keyword.Dispatcher.Invoke(() =>
                {
                    MessageDialog.Show("复制关键词出错", "提示");
                });
            }
            finally
            {
                // RefreshList runs on the UI thread in every outcome: success, nothing found or an
                // exception.
                m_copy_keyword.Dispatcher.Invoke(new Action(RefreshList));
            }
        }


        /// <summary>
        /// Returns true with the key of every entry in SelectIndexDic, in dictionary enumeration
        /// order. When the dictionary is empty it shows a prompt and returns false with an empty
        /// list. Callers that are not on the UI thread must call it through the dispatcher.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool TryGetSelectedKeywordIds(out List<long> keywordIDs)
        {
            keywordIDs = new List<long>();
            if (BBidKeyword.SelectIndexDic.Count <= 0)
            {
                MessageDialog.Show("请先选择要操作的关键词", "提示");
                return false;
            }
            foreach (var keyItem in BBidKeyword.SelectIndexDic)
            {
                keywordIDs.Add(keyItem.Key);
            }

            return true;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ClearLogs(object sender, MouseButtonEventArgs e)
        {
            // Empties the pending log collection when the clear icon is clicked.
            PendingLogs.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshRankImageClick(object sender, MouseButtonEventArgs e)
        {
            // Per-row refresh icon: the row's data travels in the image's Tag, and the device
            // comes from an attached property on the same image.
            Image refresh_button_new = sender as Image;
            if (refresh_button_new == null)
                return;
            MBidKeywordView keyword_data = refresh_button_new.Tag as MBidKeywordView;
            if (keyword_data == null)
            {
                return;
            }
            EDeviceType de = (ExControls.AttachedProperty.RefreshAttach.GetRefreshDevice(refresh_button_new));
            // When the attached device value is -1, no request is made.
            if ((int)de == -1) return;
            // A request goes out only when the row's "not showing" flag for that device is true;
            // otherwise the click is ignored.
            if (de == EDeviceType.Pc && !keyword_data.IsNotPCShowing) return;
            if (de == EDeviceType.Mobile && !keyword_data.IsNotMBShowing) return;
            // The rank combo handlers set IsCancel to true when cancelling, so it is reset here
            // before a new single-keyword request.
            Pro.BidShenma.BidManager.BidShowRankManager.IsCancel = false; //需要还原状态
            try
            {
                // When showPopup returns true, the request stops here.
                if (showPopup()) return;
                // Maps the keyword id to the region string sent with the rank request.
                Dictionary<long, String> item = new Dictionary<long, String>();
                // For 实时竞价模拟_精准抢位 keywords with a current time-interval rule, the rule's region
                // settings are used; all other keywords use their own RegionType and Region.
                if (keyword_data.Ways == EBiddingWays.实时竞价模拟_精准抢位 && keyword_data.CurrTimeIntervalRules != null)
                {
                    // A 指定城市 region is sent as its string form; any other region type falls back
                    // to the plan's DefaultRegion.
                    if (keyword_data.CurrTimeIntervalRules.RegionType == ERegionType.指定城市)
                        item.Add(keyword_data.KeywordID, keyword_data.CurrTimeIntervalRules.Region.ToString());
                    else
                    {
                        // Only the first plan returned is used; an empty result throws, and that
                        // exception is logged below without any request being sent.
                        var ls = BPlan.GetListByKeywordIds(CurrentDbKey, new List<string>() { keyword_data.KeywordID.ToString() });
                        item[keyword_data.KeywordID] = ls[0].DefaultRegion;
                    }
                }
                else
                {
                    if (keyword_data.RegionType == ERegionType.指定城市)
                        item.Add(keyword_data.KeywordID, keyword_data.Region.ToString());
                    else
                    {
                        var ls = BPlan.GetListByKeywordIds(CurrentDbKey, new List<string>() { keyword_data.KeywordID.ToString() });
                        item[keyword_data.KeywordID] = ls[0].DefaultRegion;
                    }
                }

                // Sends a rank task for this one keyword only, together with the device and the
                // region map built above.
                BidShowRankManager.SetKeywordTask(CurrentDbKey, de, null, new List<long>() { keyword_data.KeywordID }, true, item);
            }
            catch (Exception ex)
            {
                // Failures here are only logged; the user sees no dialog.
                BidShenmaClientLog.BidKeyword.Print.Error("查看实时排名出错", ex);
            }


        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ColumnHeaderClick(object sender, RoutedEventArgs e)
        {
            DataGridColumnHeader dch = sender as DataGridColumnHeader;
            if (dch == null) return;
            // Matching uses the header's content text, so renaming the 测速 or 创意质量 column headers
            // stops them from being remembered.
            string mem = dch.Content.ToString().ToLower();
            switch (mem)
            {
                case "测速":
                    FirstHeaderControl = dch;
                    break;
                case "创意质量":
                    SecondHeaderControl = dch;
                    break;
                default:
                    break;
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RankOptionMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Each rank option is a Border whose Tag holds a CommonControlItem; its Id drives both
            // the tracking code and the action taken.
            var tag = ((Border)sender).Tag as CommonControlItem;

            switch (tag.Id)
            {
                case 0:
                    TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.关键词竞价, 1001000L, "关闭实时排名", "");
                    break;
                case 1:
                    TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.关键词竞价, 1002000L, "查看实时PC排名", "");
                    break;
                case 2:
                    TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.关键词竞价, 1003000L, "查看实时MB排名", "");
                    break;
            }

            // Updates the combo's label and selected item before acting, so the display reflects
            // the option the user chose.
            ExControls.AttachedProperty.ExComboBox.SetLabelText(ComboBox_ShowRank, tag.Text);
            ComboBox_ShowRank.SelectedItem = tag;
            if (tag == null) return;
            // The device is parsed from the tag's Value string, which may hold either an enum name
            // or a number.
            EDeviceType deviceType = (EDeviceType)Enum.Parse(typeof(EDeviceType), tag.Value.ToString()); //设置排名类型  0pc  1mb
            bool isShow = tag.Id == 0;//显示或关闭实时排名
            // Id 2 takes the cancel path. Any other Id starts the rank thread, with isShow true
            // only for Id 0.
            if (tag.Id == 2)
            {
                if (IsRankTaskRunning) cancelRequested = true; //若出现下面的提示框后，实时排名改变时作其取消处理
                Pro.BidShenma.BidManager.BidShowRankManager.IsCancel = true; //给是否取消的标记要复位（初始状态不调用竞价接口）， 否则在手动取消码的时候，因为没有关键词不影响状态，就不会走任务结束的方法，所以没有释放资源
                Pro.BidShenma.BidManager.BidShowRankManager.CancleRankTask();
                this.ShowRank_TaskChange(null); //在外层取消排名任务（解决外面的排名 不会被内层提示框取消而不变的情况）
            }
            else
                StartRankThread(isShow, deviceType);
        }


        /// <summary>
        /// Same decision logic as RankOptionMouseDown but driven by the combo's selection, with no
        /// tracking call; the two handlers must be changed together.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RankComboSelectionChanged(object sender, RoutedEventArgs e)
        {
            CommonControlItem tag = ComboBox_ShowRank.SelectedItem as CommonControlItem;
            if (tag == null) return;
            ExControls.AttachedProperty.ExComboBox.SetLabelText(ComboBox_ShowRank, tag.Text);
            EDeviceType deviceType = (EDeviceType)Enum.Parse(typeof(EDeviceType), tag.Value.ToString()); //设置排名类型  0pc  1mb
            bool isShow = tag.Id == 0;//显示或关闭实时排名
            if (tag.Id == 2)
            {
                if (IsRankTaskRunning) cancelRequested = true; //若出现下面的提示框后，实时排名改变时作其取消处理
                Pro.BidShenma.BidManager.BidShowRankManager.IsCancel = true; //给是否取消的标记要复位（初始状态不调用竞价接口）， 否则在手动取消码的时候，因为没有关键词不影响状态，就不会走任务结束的方法，所以没有释放资源
                Pro.BidShenma.BidManager.BidShowRankManager.CancleRankTask();
                this.ShowRank_TaskChange(null); //在外层取消排名任务（解决外面的排名 不会被内层提示框取消而不变的情况）
            }
            else
                StartRankThread(isShow, deviceType);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenKeywordTagConfig(object sender, RoutedEventArgs e)
        {
            TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.关键词竞价, 8003000L, "搜索标签设置", "");
            // The configuration window is modal and owned by the main form, so this handler blocks
            // until it closes.
            KeywordTagConfig ksc = new KeywordTagConfig(CurrentDbKey);
            ksc.Owner = SetMainManager.MainForm;
            ksc.ShowDialog();
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void QuickSearchFolder(object sender, RoutedEventArgs e)
        {
            try
            {
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.关键词竞价, 3001000L, "批量编辑任务", "");
                // The button's Tag must hold a BidFolderItemEx. A null or different Tag throws,
                // and the catch block reports it with the same message as an invalid selection.
                var bFolder = (sender as Button).Tag as BidFolderItemEx;
                // Only bidding folders with a QuickSearch value go on to editing; the value is
                // cast to string and used as the folder id.
                if (bFolder.ItemType == TreeItemType.BiddingFolder
                    && bFolder.QuickSearch != null && bFolder.QuickSearch.Value != null)
                {
                    string folderid = (string)bFolder.QuickSearch.Value;
                    BidFolderActions.EditFolderById(CurrentDbKey, folderid);
                }
                else
                {
                    MessageDialog.Show("编辑选择有错误", "提示");
                    return;
                }
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("编辑选择有错误", ex);
                MessageDialog.Show("编辑选择有错误", "提示");
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeleteFolderClick(object sender, RoutedEventArgs e)
        {
            try
            {
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.关键词竞价, 3002000L, "删除关键词", "");
                // Same Tag contract and folder checks as QuickSearchFolder.
                var bFolder = (sender as Button).Tag as BidFolderItemEx;
                if (bFolder.ItemType == TreeItemType.BiddingFolder
                    && bFolder.QuickSearch != null && bFolder.QuickSearch.Value != null)
                {
                    string folderid = (string)bFolder.QuickSearch.Value;
                    var x = new DeleteFolderTip(folderid, bFolder.Header);
                    x.Owner = SetMainManager.MainForm;
                    // Deletion happens only when the tip dialog returns true; both checkboxes can
                    // be set, in which case the online deletion runs before the local one.
                    if (x.ShowDialog() == true)
                    {
                        if (x.OnLineChecked == true)
                        {
                            //在线删除
                            BidFolderActions.DeleteOnlineFolder(CurrentDbKey, folderid, bFolder.Header);
                        }
                        // Local deletion does not depend on the online choice, so a local-only
                        // delete leaves the online folder untouched.
                        if (x.LocalChecked == true)
                        {
                            BidFolderActions.DeleteFolder(CurrentDbKey, folderid);
                        }
                    }
                }
                else
                {
                    MessageDialog.Show("编辑选择有错误", "提示");
                    return;
                }
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("编辑选择有错误", ex);
                MessageDialog.Show("编辑选择有错误", "提示");
            }
        }


        /// <summary>
        /// 底部快捷菜单绑定方法
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DispatchLeftMenuClick(object sender, MouseButtonEventArgs e)
        {
            var tag = ((Border)sender).Tag as CommonControlItem;
            if (tag == null) return;
            // Ids map to handlers in this order: 0 is the CSV export above, 1 ExportKeywords, 2
            // import rules, 3 rule backup detail, 4 rule backup. Other Ids do nothing. A fresh
            // RoutedEventArgs is passed, with the Border as sender.
            if (tag.Id == 0)
                ExportKeywords2(sender, new RoutedEventArgs());
            else if (tag.Id == 1)
                ExportKeywords(sender, new RoutedEventArgs());
            else if (tag.Id == 2)
                OpenImportRule(sender, new RoutedEventArgs());
            else if (tag.Id == 3)
                OpenKeywordRulesBackupDetail(sender, new RoutedEventArgs());
            else if (tag.Id == 4)
                OpenKeywordRulesBackup(sender, new RoutedEventArgs());
        }

        /// <summary>
        /// 底部快捷菜单绑定方法
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DispatchSecondMenuClick(object sender, MouseButtonEventArgs e)
        {
            var tag = ((Border)sender).Tag as CommonControlItem;
            if (tag == null) return;
            // Id 0 handles the selected keywords, 1 the second batch action and 2 the batch
            // action; other Ids are ignored.
            if (tag.Id == 0)
                OnSelectedKeywordsClick(sender, new RoutedEventArgs());
            else if (tag.Id == 1)
                OnSecondBatchActionClick(sender, new RoutedEventArgs());
            else if (tag.Id == 2)
                OnBatchActionClick(sender, new RoutedEventArgs());
        }

        /// <summary>
        /// 底部快捷菜单绑定方法
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DispatchThirdMenuClick(object sender, MouseButtonEventArgs e)
        {
            var tag = ((Border)sender).Tag as CommonControlItem;
            if (tag == null) return;

            // This menu has no Id 0 entry. Ids 1 to 6 open match-type edit, activate, pause,
            // replace, tab backup detail and tab backup.
            if (tag.Id == 1)
                OpenKeywordMathTypeEdit(sender, new RoutedEventArgs());
            else if (tag.Id == 2)
                SetPauseStatusActive(sender, new RoutedEventArgs());
            else if (tag.Id == 3)
                SetPauseStatusPaused(sender, new RoutedEventArgs());
            else if (tag.Id == 4)
                OpenKeywordReplace(sender, new RoutedEventArgs());
            else if (tag.Id == 5)
                OpenKeywordTabsBackupDetail(sender, new RoutedEventArgs());
            else if (tag.Id == 6)
                OpenKeywordTabsBackup(sender, new RoutedEventArgs());
        }

        /// <summary>
        /// 底部快捷菜单绑定方法
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DispatchFourthMenuClick(object sender, MouseButtonEventArgs e)
        {
            var tag = ((Border)sender).Tag as CommonControlItem;
            if (tag == null) return;

            // Id 3 is the price editor and Ids 0 to 2 are the price set, price backup detail and
            // price backup. Checking Id 3 first has no effect on the result because each Id
            // matches only one branch.
            if (tag.Id == 3)
                OpenKeywordPriceEdit(sender, new RoutedEventArgs());
            else if (tag.Id == 0)
                OpenKeywordPriceSet(sender, new RoutedEventArgs());
            else if (tag.Id == 1)
                OpenKeywordPriceBackupDetail(sender, new RoutedEventArgs());
            else if (tag.Id == 2)
                OpenKeywordPriceBackup(sender, new RoutedEventArgs());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnBidUpdateUI(BidUpdateUIEvent e)
        {
            // Events with the 已下线 status change nothing in the display.
            if (e.Status == ECompleteStatus.已下线)
            {
                return;
            }
            else if (e.Status == ECompleteStatus.触发下线频率降低继续 || e.Status == ECompleteStatus.触发下线频率降低暂停)
            {
                // Both 触发下线频率降低 statuses, whether the bid continues or pauses, mark the keyword as
                // paused in the display.
                Pro.BidShenma.Client.Common.BidDisplayTasks.SetTasksPause(new List<long>() { e.KeywordId });
            }
            else
            {
                EBiddingWays ways = EBiddingWays.无;
                // The event's task is cast directly to MTask, so a task of another type throws
                // here; a null task ends handling without any update.
                MTask task = (MTask)e.Task;
                if (task == null) return;
                // A negative Count on the task marks the update as 自动暂停恢复; otherwise the bidding
                // way stays 无.
                if (task.Count < 0) ways = EBiddingWays.自动暂停恢复;
                BidStaticItem value = new BidStaticItem(Pro.BidShenma.Client.Common.AdTaskState.竞价格局变化, e.KeywordId, ways);
                // EnqualTarget is true only for the 竞价平稳 status.
                value.EnqualTarget = e.Status == ECompleteStatus.竞价平稳;

                // Only the price pair for the event's device is copied, and each price only when
                // its flag is set. For example, a Mobile event with IsMobilePrice true and
                // IsInitMobilePrice false sets only FinilPrice.
                if (e.Device == EDeviceType.Mobile)
                {
                    if (e.IsInitMobilePrice) value.IniPrice = e.InitMobilePrice;
                    if (e.IsMobilePrice) value.FinilPrice = e.MobilePrice;
                }

                if (e.Device == EDeviceType.Pc)
                {
                    if (e.IsInitPcPrice) value.IniPrice = e.InitPcPrice;
                    if (e.IsPcPrice) value.FinilPrice = e.PcPrice;
                }

                // Price and rank change states are copied only when their flags are set, so unset
                // fields keep their defaults.
                if (e.IsPriceChange) value.PriceState = e.PriceChange;
                if (e.IsPostionChange) value.RankState = e.PostionChange;

                // A 已暂停 event only marks the keyword paused, and the built value is not used;
                // every other status finishes the display task with the value.
                if (e.Status == ECompleteStatus.已暂停)
                {
                    Pro.BidShenma.Client.Common.BidDisplayTasks.SetTasksPause(new List<long>() { e.KeywordId });
                }
                else
                {
                    Pro.BidShenma.Client.Common.BidDisplayTasks.SetTasksFinish(value);
                }
            }
        }
    }
}
