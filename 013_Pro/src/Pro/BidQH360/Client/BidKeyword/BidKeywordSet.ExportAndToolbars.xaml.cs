/*
 * Handles the keyword list's toolbar and menu actions. It exports the selected keywords to a CSV
 * file, copies their text to the clipboard, asks for a rank refresh on one row, switches the
 * rank-monitoring mode, edits or deletes quick-search folders, and routes menu items to other
 * handlers. Export and copy both read the selection from the keys of
 * Bll.BidData.BBidKeyword.SelectIndexDic, which are keyword ids. Copy goes through
 * taskQueueManager and moves every UI and clipboard access onto the dispatcher.
 * m_copy_keyword.IsEnabled serves as its busy flag. Menu handlers take a CommonControlItem from
 * the clicked element's Tag and branch on its Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace Pro.BidQH360.Client.BidKeyword
{
    /// <summary>
    /// 功能说明：关键词列表展示
    /// </summary>
    public partial class BidKeywordSet : UserControl
    {
        #region 事件处理  Begin

        /// <summary>
        /// 导出搜索关键词点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExportKeywords(object sender, RoutedEventArgs e)
        {
            try
            {
                // The tracking click is recorded before any check, so it is logged even when
                // nothing is selected or the save dialog is cancelled; the numeric code is passed
                // as-is.
                BidQH360.Common.TrackBiddingManager.ClickV2Async(BidQH360.Common.EBiddingModuleCodeV2.BidKeyword, 2001000L, "导出关键词列表", "");
                List<long> keywordIdList = new List<long>();
                // GetKeywordIdList shows its own message when the selection is empty, so this
                // return needs no further feedback.
                if (!GetKeywordIdList(out keywordIdList)) { return; }

                System.Windows.Forms.SaveFileDialog fileDialog = null;
                System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.No;
                fileDialog = new System.Windows.Forms.SaveFileDialog();
                fileDialog.AddExtension = true;
                fileDialog.RestoreDirectory = true;
                fileDialog.Title = "导出";
                fileDialog.Filter = "SOV文件(*.csv)|*.csv";
                // The timestamp has minute precision (yyyyMMddHHmm, twelve digits), so two exports
                // in the same minute propose the same file name.
                fileDialog.FileName = "关键词_" + DateTime.Now.ToString("yyyyMMddHHmm") + ".csv";

                Action action = delegate ()
                {
                    result = fileDialog.ShowDialog();
                };
                // Dispatcher.Invoke is synchronous, so the closure has set result before the check
                // below reads it.
                this.Dispatcher.Invoke(action);
                if (result != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
                string pathName = fileDialog.FileName;

                // Rows are loaded from the data layer by id rather than taken from the grid's
                // items, so their order is whatever GetKeywordViewList returns.
                List<Model.BidData.MBidKeywordView> keywordList = Bll.BidData.BBidKeyword.GetKeywordViewList(DbKey, keywordIdList);

                List<BidSystem.ColumnItem> tempColumnItemList = new List<BidSystem.ColumnItem>();
                foreach (DataGridColumn column in this.GridList.Columns)
                {
                    // The header type must match exactly, because GetType equality rejects
                    // subclasses; columns with any other header type are never exported.
                    if (column.Header.GetType() == typeof(ControlPropertys.DropDownCheckBoxsItem))
                    {
                        string header = column.Header.ToString();
                        // Skips blank headers and the "序号" row-number column.
                        if (string.IsNullOrEmpty(header) || header == "序号")
                        {
                            continue;
                        }

                        BidSystem.ColumnItem item = new BidSystem.ColumnItem();
                        item.IsShow = column.Visibility == Visibility.Visible;
                        item.ColumnName = column.SortMemberPath;
                        item.DisplayName = header;
                        item.ColumnWidth = column.Width.Value;
                        item.Column = column;
                        item.Index = column.DisplayIndex;
                        tempColumnItemList.Add(item);
                    }

                }
                // Sorting by DisplayIndex makes the CSV column order follow the order the user
                // sees after dragging columns, not their declaration order.
                List<BidSystem.ColumnItem> columnItemList = tempColumnItemList.OrderBy(x => x.Index).ToList();
                List<BidSystem.ColumnItem> showItems = new List<BidSystem.ColumnItem>();

                StringBuilder titleText = new StringBuilder(20);
                foreach (var item in columnItemList)
                {
                    // Hidden columns are left out; the header line and every data row are built
                    // from the same showItems list, so their columns line up.
                    if (item.IsShow && item.DisplayName != "序号")
                    {
                        showItems.Add(item);
                        // Each header gets a trailing comma and is not quoted, so columns named A
                        // and B produce the line "A,B,".
                        titleText.Append(item.DisplayName + ",");
                    }
                }

                // false overwrites an existing file; Encoding.Unicode writes UTF-16 little-endian
                // with a byte-order mark.
                using (System.IO.StreamWriter fileWriter = new System.IO.StreamWriter(pathName, false, Encoding.Unicode))
                {
                    fileWriter.WriteLine(titleText.ToString());
                    foreach (var model in keywordList)
                    {
                        // Each row's text comes from FormatKeywordRow, driven by the same
                        // visible-column list as the header.
                        fileWriter.WriteLine(FormatKeywordRow(showItems, model));
                    }
                }
                //打开文件


                if (ExControls.Windows.MessageDialog.Show("导出成功，是否打开文件", "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    // UseShellExecute = true opens the file with the program associated with .csv
                    // instead of trying to run it as an executable.
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(pathName) { UseShellExecute = true });
                }

            }
            catch (Exception ex)
            {
                // Any failure in this handler, including dialog, data or file-write errors, is
                // logged and shown only as one generic message.
                Common.BidQH360ClientLog.BidKeyword.Print.Error("导出搜索关键词失败", ex);
                ExControls.Windows.MessageDialog.Show("导出搜索关键词失败", "提示");
            }
        }


        /// <summary>
        /// 复制关键词文字
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CopyKeywords(object sender, RoutedEventArgs e)
        {
            // Tracking happens before the enabled check, so clicks made while a copy is still
            // running are logged as well.
            BidQH360.Common.TrackBiddingManager.ClickV2Async(BidQH360.Common.EBiddingModuleCodeV2.BidKeyword, 8001000L, "复制关键词", "");
            // A disabled m_copy_keyword means the click is ignored; CopyKeywordTask's finally
            // block sets it back to true.
            if (m_copy_keyword.IsEnabled == false) return;
            // Queues the copy as a FIFO task with null arguments; CopyKeywordTask never reads
            // args.
            BidQH360.Common.FIFOTaskItem taskItem = new BidQH360.Common.FIFOTaskItem(CopyKeywordTask, null);
            taskQueueManager.AddTask(taskItem);
        }
        /// <summary>
        /// 关键词页面复制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCopyKeywordExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Same queueing as CopyKeywords but without the tracking call, for the routed copy
            // command.
            if (m_copy_keyword.IsEnabled == false) return;
            BidQH360.Common.FIFOTaskItem taskItem = new BidQH360.Common.FIFOTaskItem(CopyKeywordTask, null);
            taskQueueManager.AddTask(taskItem);
        }

        /// <summary>
        /// 复制关键词内容，包括关键词文字信息
        /// </summary>
        /// <param name="args"></param>
        private void CopyKeywordTask(object[] args)
        {
            // The inner try catches and reports failures, and the outer finally re-enables the
            // button even if reporting the error throws.
            try
            {
                try
                {
                    List<long> keywordidList = new List<long>();
                    // The selection is read on the control's dispatcher and copied into a local
                    // list, so the data call works on a snapshot.
                    m_copy_keyword.Dispatcher.Invoke(() =>
                    {
                        foreach (long keywordid in Bll.BidData.BBidKeyword.SelectIndexDic.Keys)
                        {
                            keywordidList.Add(keywordid);
                        }
                    });

                    // With no selection an empty id list is passed; a null or empty result copies
                    // nothing and shows no message.
                    List<string> keyWordList = Bll.BidData.BBidKeyword.GetKeyword(DbKey, keywordidList);
                    if (keyWordList != null && keyWordList.Count > 0)
                    {
                        StringBuilder textSB = new StringBuilder(1024);
                        foreach (var str in keyWordList)
                            textSB.AppendLine(str);
                        string text = textSB.ToString();

                        // Clipboard access needs the STA UI thread, hence the Invoke.
                        m_copy_keyword.Dispatcher.Invoke(() =>
                        {
                            Clipboard.Clear();
                            Clipboard.SetText(text);
                        });

                        // The ?. operator skips the operation-log event when no handler is
                        // attached; the count is the number of keywords copied.
                        BidQH360.Common.OperatorLog.BidPrintLog_Event?.Invoke(null, new Bidding.BidHandler.BidPrintLogEvent(Bidding.BidHandler.EBidLogType.Other) { log = "成功复制了" + keyWordList.Count + "个关键词", CreateTime = DateTime.Now });
                    }
                }
                catch (Exception ex)
                {
                    Common.BidQH360ClientLog.BidKeyword.Print.Error("复制关键词内容失败", ex);

                    m_copy_keyword.Dispatcher.Invoke(() =>
                    {
                        ExControls.Windows.MessageDialog.Show("复制关键词内容失败", "提示");
                    });
                }

            }
            finally
            {
                // Runs after success and failure alike, so the copy button is not left disabled.
                m_copy_keyword.Dispatcher.Invoke(() =>
                {
                    m_copy_keyword.IsEnabled = true;
                });
            }
        }




        /// <summary>
        /// 获取关键词id列表
        /// </summary>
        /// <param name="keywordIdList"></param>
        /// <returns></returns>
        private bool GetKeywordIdList(out List<long> keywordIdList)
        {
            // The out list is assigned first, so callers get an empty list even when false is
            // returned.
            keywordIdList = new List<long>();
            if (Bll.BidData.BBidKeyword.SelectIndexDic.Count <= 0)
            {
                ExControls.Windows.MessageDialog.Show("未选中任何一个关键词，请选中关键词后重试", "提示");
                return false;
            }
            else
            {
                // Only the keys (keyword ids) are taken, in the dictionary's enumeration order;
                // the values are ignored.
                foreach (var item in Bll.BidData.BBidKeyword.SelectIndexDic)
                {
                    keywordIdList.Add(item.Key);
                }
            }
            return true;
        }
        #endregion 事件处理  End


        /// <summary>
        /// 点击清除按钮
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void PrintLog_ClearButton_Click(object sender, MouseButtonEventArgs e)
        {
            // Empties the logMessages collection.
            logMessages.Clear();
        }


        #region 出价按钮点击事件
        /// <summary>
        /// 获取关键词排名
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ApplyRankSetting(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The sender must be an Image whose Tag is the row's MBidKeywordView; otherwise
            // nothing happens.
            Image refreshControl = sender as Image;
            if (refreshControl == null) return;
            BidQH360.Model.BidData.MBidKeywordView model = refreshControl.Tag as BidQH360.Model.BidData.MBidKeywordView;
            if (model == null) return;

            // The device comes from an attached property on the clicked image; None stops the
            // handler.
            Bidding.Enum.BidEnum.EDeviceType deviceType = ExControls.AttachedProperty.RefreshAttach.GetRefreshDevice(refreshControl);
            if (ExControls.AttachedProperty.RefreshAttach.GetRefreshDevice(refreshControl) == Bidding.Enum.BidEnum.EDeviceType.None) return;
            // A refresh is only requested when the matching IsNotPCShowing or IsNotMBShowing flag
            // is true. For example, a PC icon on a row with IsNotPCShowing false returns here
            // without a request.
            if (deviceType == Bidding.Enum.BidEnum.EDeviceType.PC && model.IsNotPCShowing == false)
            {
                return;
            }
            else if (deviceType == Bidding.Enum.BidEnum.EDeviceType.Mobile && model.IsNotMBShowing == false)
            {
                return;
            }
            // Clears the cancel flag first, so a cancel set earlier by rank mode 6 does not stop
            // this request.
            BidManager.BidShowRankManager.IsCancel = false;
            try
            {
                // When CheckAndNotifyTrial returns true, no rank task is started.
                if (CheckAndNotifyTrial()) return;

                Dictionary<long, string> regionDic = new Dictionary<long, string>();
                // Region source: a keyword-type bidding row with current time-interval rules uses
                // the rules' region settings, and any other row uses its own RegionType and
                // Region.
                if (model.Ways == Bidding.Enum.BidEnum.EBiddingWays.KeywordType && model.CurrTimeIntervalRules != null)
                {
                    // A fixed region is used directly; otherwise the DefaultRegion of the first
                    // plan returned for this keyword id is used.
                    if (model.CurrTimeIntervalRules.RegionType == Bidding.Enum.BidEnum.ERegionType.Fixed)
                        regionDic.Add(model.KeywordID, model.CurrTimeIntervalRules.Region.ToString());
                    else
                    {
                        var list = Bll.BidData.BPlan.GetListByKeywordIds(DbKey, new List<string>() { model.KeywordID.ToString() });
                        regionDic[model.KeywordID] = list[0].DefaultRegion.ToString();
                    }
                }
                else
                {
                    if (model.RegionType == Bidding.Enum.BidEnum.ERegionType.Fixed)
                        regionDic.Add(model.KeywordID, model.Region.ToString());
                    else
                    {
                        var list = Bll.BidData.BPlan.GetListByKeywordIds(DbKey, new List<string>() { model.KeywordID.ToString() });
                        regionDic[model.KeywordID] = list[0].DefaultRegion.ToString();
                    }
                }

                // Starts a rank task for this single keyword, with the region map keyed by its
                // KeywordID.
                BidManager.BidShowRankManager.SetKeywordTask(DbKey, deviceType, null, new List<long>() { model.KeywordID }, true, regionDic);

            }
            catch (Exception ex)
            {
                // Failures here are only logged; the user sees no message.
                Common.BidQH360ClientLog.BidKeyword.Print.Error("获取排名失败", ex);
            }
        }
        #endregion

        #region 列表头标题

        /// <summary>
        /// 记录列表头控件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void RememberSortHeader(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.Primitives.DataGridColumnHeader dataGridHeader = sender as System.Windows.Controls.Primitives.DataGridColumnHeader;
            if (dataGridHeader == null)
                return;
            // Matching is case-insensitive through ToLower, so headers "Version" and "BidTip"
            // match; any other header is ignored.
            switch (dataGridHeader.Content.ToString().ToLower())
            {
                case "version":
                    // Stored for later use as the primary sort header.
                    primarySortHeader = dataGridHeader;
                    break;
                case "bidtip":
                    secondarySortHeader = dataGridHeader;
                    break;

            }
        }

        #endregion


        /// <summary>
        /// 排名监测选择
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void OnRankItemClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The sender is cast directly to Border, and its Tag carries the chosen rank option.
            BidQH360.Common.CommonControlItem commonItem = ((Border)sender).Tag as BidQH360.Common.CommonControlItem;
            // Each option Id records its own tracking code, passed as-is; ids outside 0 to 6
            // record nothing.
            switch (commonItem.Id)
            {
                case 0:
                    BidQH360.Common.TrackBiddingManager.ClickV2Async(BidQH360.Common.EBiddingModuleCodeV2.BidKeyword, 1001000L, "拉回结果-自动选择-搜狗PC", "");
                    break;
                case 1:
                    BidQH360.Common.TrackBiddingManager.ClickV2Async(BidQH360.Common.EBiddingModuleCodeV2.BidKeyword, 1005000L, "拉回结果-自动选择-搜狗移动", "");
                    break;
                case 2:
                    BidQH360.Common.TrackBiddingManager.ClickV2Async(BidQH360.Common.EBiddingModuleCodeV2.BidKeyword, 1006000L, "拉回结果-自动选择-爱奇艺", "");
                    break;
                case 3:
                    BidQH360.Common.TrackBiddingManager.ClickV2Async(BidQH360.Common.EBiddingModuleCodeV2.BidKeyword, 1002000L, "拉回结果-自动选择-不拉回（出价用）", "");
                    break;
                case 4:
                    BidQH360.Common.TrackBiddingManager.ClickV2Async(BidQH360.Common.EBiddingModuleCodeV2.BidKeyword, 1003000L, "拉回结果-自动选择-不拉回（关停用）", "");
                    break;
                case 5:
                    BidQH360.Common.TrackBiddingManager.ClickV2Async(BidQH360.Common.EBiddingModuleCodeV2.BidKeyword, 1004000L, "拉回结果-自动选择-奇虎", "");
                    break;
                case 6:
                    BidQH360.Common.TrackBiddingManager.ClickV2Async(BidQH360.Common.EBiddingModuleCodeV2.BidKeyword, 1005000L, "预估出价-爱奇艺", "");
                    break;
                default:
                    break;
            }
            // The combo's label and selection are updated to the clicked item before the mode
            // change is applied.
            ExControls.AttachedProperty.ExComboBox.SetLabelText(ComboBox_ShowRank, commonItem.Text);
            ComboBox_ShowRank.SelectedItem = commonItem;
            if (commonItem == null)
                return;
            // Value's string form is parsed as an EDeviceType name or number; Enum.Parse throws if
            // it matches neither.
            Bidding.Enum.BidEnum.EDeviceType deviecType = (Bidding.Enum.BidEnum.EDeviceType)System.Enum.Parse(typeof(Bidding.Enum.BidEnum.EDeviceType), commonItem.Value.ToString());
            // Ids 0, 1 and 2 count as bid show-rank modes; higher ids do not.
            bool isBidShowRank = commonItem.Id < 3;
            // Id 6 cancels rank work: it marks a pending cancel if a task is active, sets
            // IsCancel, cancels the rank task and then reports a null task change.
            if (commonItem.Id == 6)
            {
                if (isRankTaskActive) isCancelPending = true;

                BidManager.BidShowRankManager.IsCancel = true;
                BidManager.BidShowRankManager.CancleRankTask();

                ShowRank_TaskChange(null);
            }
            else
            {
                // Every other option passes its device type and show-rank flag on to
                // KeywordShowRankConfig_Change.
                KeywordShowRankConfig_Change(deviecType, isBidShowRank);
            }
        }


        /// <summary>
        /// 排名监测选择
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void OnShowRankChanged(object sender, RoutedEventArgs e)
        {
            // Applies the same mode logic as OnRankItemClick but reads the combo's current
            // SelectedItem and records no tracking click.
            BidQH360.Common.CommonControlItem commonItem = ComboBox_ShowRank.SelectedItem as BidQH360.Common.CommonControlItem;
            if (commonItem == null)
                return;
            ExControls.AttachedProperty.ExComboBox.SetLabelText(ComboBox_ShowRank, commonItem.Text);
            Bidding.Enum.BidEnum.EDeviceType deviecType = (Bidding.Enum.BidEnum.EDeviceType)System.Enum.Parse(typeof(Bidding.Enum.BidEnum.EDeviceType), commonItem.Value.ToString());
            bool isBidShowRank = commonItem.Id < 3;
            if (commonItem.Id == 6)
            {
                if (isRankTaskActive) isCancelPending = true;

                BidManager.BidShowRankManager.IsCancel = true;
                BidManager.BidShowRankManager.CancleRankTask();

                ShowRank_TaskChange(null);
            }
            else
            {
                KeywordShowRankConfig_Change(deviecType, isBidShowRank);
            }
        }

        #region 关键词标签配置

        /// <summary>
        /// 打开关键词标签配置
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void OpenKeywordTagConfig(object sender, RoutedEventArgs e)
        {
            // Opens the tag configuration as a modal dialog owned by the main form; its result is
            // not used.
            BidQH360.Common.TrackBiddingManager.ClickV2Async(BidQH360.Common.EBiddingModuleCodeV2.BidKeyword, 8003000L, "打开关键词标签配置", "");
            Editor.KeywordTagConfig keywordTagConfig = new Editor.KeywordTagConfig(DbKey);
            keywordTagConfig.Owner = SetMainManager.MainForm;
            keywordTagConfig.ShowDialog();
        }
        #endregion


        #region 快捷搜索
        /// <summary>
        /// 刷新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                BidQH360.Common.TrackBiddingManager.ClickV2Async(BidQH360.Common.EBiddingModuleCodeV2.BidKeyword, 3001000L, "快捷搜索刷新", "");
                // The button's Tag must be a BidFolderItemEx.
                BidFolderItemEx folderItem = (sender as Button).Tag as BidFolderItemEx;
                // Only a bidding folder with a non-null quick-search value is handled; that value
                // is cast to string as the folder id.
                if (folderItem.ItemType == TreeItemType.BiddingFolder && folderItem.QuickSearch != null && folderItem.QuickSearch.Value != null)
                {
                    string folderId = (string)folderItem.QuickSearch.Value;
                    global::BidKeyword.FolderActions.FolderCommands.EditFolder(DbKey, folderId);
                }
                else
                {
                    // Any other node shows a "node not found" message.
                    ExControls.Windows.MessageDialog.Show("没有找到此节点", "提示");
                    return;
                }
            }
            catch (Exception ex)
            {
                Common.BidQH360ClientLog.BidKeyword.Print.Error("文件夹刷新失败", ex);
                ExControls.Windows.MessageDialog.Show("文件夹刷新失败", "提示");
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteBiddingFolder(object sender, RoutedEventArgs e)
        {
            try
            {
                BidQH360.Common.TrackBiddingManager.ClickV2Async(BidQH360.Common.EBiddingModuleCodeV2.BidKeyword, 3002000L, "删除快捷搜索", "");
                // Uses the same Tag and folder checks as btnSearch_Click.
                BidFolderItemEx folderItem = (sender as Button).Tag as BidFolderItemEx;
                if (folderItem.ItemType == TreeItemType.BiddingFolder && folderItem.QuickSearch != null && folderItem.QuickSearch.Value != null)
                {
                    string folderId = (string)folderItem.QuickSearch.Value;
                    Editor.DeleteFolderTip dialog = new Editor.DeleteFolderTip(folderId, folderItem.Header);
                    dialog.Owner = SetMainManager.MainForm;
                    // Deletion goes ahead only when the confirmation dialog returns true; false or
                    // null ends the handler.
                    bool? isDel = dialog.ShowDialog();
                    if (isDel != true)
                        return;
                    // Online and local deletion are independent checkboxes: either, both (online
                    // first) or neither may run.
                    if (dialog.OnLineChecked == true)
                        global::BidKeyword.FolderActions.FolderCommands.DeleteOnlineFolder(DbKey, folderId, folderItem.Header);
                    if (dialog.LocalChecked == true)
                        global::BidKeyword.FolderActions.FolderCommands.DeleteFolder(DbKey, folderId);
                }
                else
                {
                    ExControls.Windows.MessageDialog.Show("没有找到此节点", "提示");
                    return;
                }
            }
            catch (Exception ex)
            {
                Common.BidQH360ClientLog.BidKeyword.Print.Error("快捷搜索删除失败", ex);
                ExControls.Windows.MessageDialog.Show("快捷搜索删除失败", "提示");
            }
        }

        #endregion

        #region 顶部菜单点击事件

        /// <summary>
        /// 工具栏菜单点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnToolbarItemClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Menu Id 0 exports keywords, 1 runs the second export, 2 opens rule import, 3 opens
            // rule backup details and 4 opens rule backup; other ids do nothing.
            BidQH360.Common.CommonControlItem commonItem = ((Border)sender).Tag as BidQH360.Common.CommonControlItem;
            if (commonItem == null) return;
            if (commonItem.Id == 0)
                ExportKeywords(sender, new RoutedEventArgs());
            else if (commonItem.Id == 1)
                ExportKeywords2(sender, new RoutedEventArgs());
            else if (commonItem.Id == 2)
                OpenImportRule(sender, new RoutedEventArgs());
            else if (commonItem.Id == 3)
                OpenKeywordRulesBackupDetail(sender, new RoutedEventArgs());
            else if (commonItem.Id == 4)
                OpenKeywordRulesBackup(sender, new RoutedEventArgs());

        }

        /// <summary>
        /// 状态
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void OnTopToolbarClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Id 0 enables, 1 deletes and 2 disables the keywords; other ids do nothing.
            BidQH360.Common.CommonControlItem commonItem = ((Border)sender).Tag as BidQH360.Common.CommonControlItem;
            if (commonItem == null)
                return;
            if (commonItem.Id == 0)
                OnEnableKeywordsClick(sender, new RoutedEventArgs());
            else if (commonItem.Id == 1)
                OnDeleteKeywordsClick(sender, new RoutedEventArgs());
            else if (commonItem.Id == 2)
                OnDisableKeywordsClick(sender, new RoutedEventArgs());
        }

        /// <summary>
        /// 出价
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void OnBottomToolbarClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            BidQH360.Common.CommonControlItem commonItem = ((Border)sender).Tag as BidQH360.Common.CommonControlItem;
            if (commonItem == null)
                return;

            // Id 3 opens price editing, 0 applies the keyword operation, 1 opens price backup
            // details and 2 opens price backup.
            if (commonItem.Id == 3)
                OpenKeywordPriceEdit(sender, new RoutedEventArgs());
            else if (commonItem.Id == 0)
                ApplyKeywordOperation(sender, new RoutedEventArgs());
            else if (commonItem.Id == 1)
                OpenKeywordPriceBackupDetail(sender, new RoutedEventArgs());
            else if (commonItem.Id == 2)
                OpenKeywordPriceBackup(sender, new RoutedEventArgs());
        }

        #endregion 顶部菜单点击事件

        #region 侧边菜单点击事件 Begin
        /// <summary>
        /// 侧边菜单点击事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void OnSideToolbarClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            BidQH360.Common.CommonControlItem commonItem = ((Border)sender).Tag as BidQH360.Common.CommonControlItem;
            if (commonItem == null)
                return;
            // Ids 1 to 5 are handled; Id 0 and any other id do nothing.
            if (commonItem.Id == 1)
                OpenKeywordMathTypeEdit(sender, new RoutedEventArgs());
            else if (commonItem.Id == 2)
                PauseKeywords(sender, new RoutedEventArgs());
            else if (commonItem.Id == 3)
                ResumeKeywords(sender, new RoutedEventArgs());
            else if (commonItem.Id == 4)
                OpenKeywordTabsBackupDetail(sender, new RoutedEventArgs());
            else if (commonItem.Id == 5)
                OpenKeywordTabsBackup(sender, new RoutedEventArgs());

        }

        #endregion 侧边菜单点击事件 End
    }
}
