/*
 * Event handlers for the keyword grid's toolbar, each starting from the current selection. Most
 * handlers record a tracking click, then read the selected keyword IDs through GetSelectIds, or
 * plan IDs through GetSelectedPlanIds. They stop quietly when nothing usable is selected;
 * otherwise they open a modal editor owned by the main window or start a batch update keyed by
 * DbKey. Exceptions are caught in most handlers and logged to the BidKeyword log, sometimes with a
 * message box. ConfigureColumns copies the grid's column layout into a dialog and writes the
 * edited values back when the dialog returns true.
 */
using Pro.BidQH360.AccountManager.AccountToken;
using Pro.Bidding.SQLite;
using Pro.BidQH360.BidManager;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Client.BidKeyword.Editor;
using Pro.BidQH360.Client.BidSystem;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Client.ExControls.Windows;
using Pro.BidQH360.Common;
using Pro.BidQH360.Model.BidData;
using Pro.Common;
using Pro.Bidding.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Pro.BidQH360.Client.BidKeyword
{
    /// <summary>
    /// 搜索词排名管理2
    /// </summary>
    public partial class BidKeywordSet : System.Windows.Controls.UserControl
    {
        #region Init

        void OpenAccountRegionEdit(object sender, RoutedEventArgs e)
        {
            try
            {
                // The tracking call is made before the selection is checked, so the click is
                // recorded even when the handler returns without opening anything.
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.MultipleMethodsMultipleFactors, 1008000, "业务统筹调价-选中账户-调整地域", "");
                // Plan IDs, not keyword IDs, are collected here. A null or empty result ends the
                // handler before any dialog is created.
                List<long> Ids = GetSelectedPlanIds(false);
                if (Ids == null || Ids.Count == 0)
                {
                    return;
                }
                // The dialog gets the database key and the plan ID list; ShowDialog blocks this
                // handler until the window closes.
                AccountRegionEdit win = new AccountRegionEdit(DbKey, Ids);
                win.Owner = System.Windows.Application.Current.MainWindow;
                win.ShowDialog();
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }

        void OpenPlanPriceRatioEdit(object sender, RoutedEventArgs e)
        {
            try
            {
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.MultipleMethodsMultipleFactors, 1009000, "业务统筹调价-选中账户-调整计划源出价比例", "");
                List<long> Ids = GetSelectedPlanIds(false);
                // BPlan.GetListByPlanIds takes string IDs, so each long plan ID is converted with
                // ToString. For example, 1024 becomes "1024".
                List<string> ids = new List<string>();
                foreach (var item in Ids)
                {
                    var id = item.ToString();
                    ids.Add(id);
                }
                List<MPlan> plans = Pro.BidQH360.Bll.BidData.BPlan.GetListByPlanIds(DbKey, ids);
                if (Ids == null || Ids.Count == 0)
                {
                    return;
                }
                // The editor receives the loaded MPlan objects rather than the raw IDs.
                PlanPriceRatioEdit win = new PlanPriceRatioEdit(DbKey, plans);
                win.Owner = System.Windows.Application.Current.MainWindow;
                win.ShowDialog();
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }

        void OpenKeywordMathTypeEdit(object sender, RoutedEventArgs e)
        {
            try
            {
                List<long> Ids = new List<long>();
                // GetSelectIds overwrites Ids through the out parameter, so the list created on
                // the line above is replaced. A false return means there is no usable selection,
                // and the handler exits before a dialog is built.
                if (!GetSelectIds(out Ids))
                {
                    return;
                }
                KeywordMathTypeEdit win = new KeywordMathTypeEdit(DbKey, Ids);
                win.Owner = System.Windows.Application.Current.MainWindow;
                win.ShowDialog();
            }
            catch (Exception ex)
            {
                // This handler also shows a message box after logging. Several other handlers here
                // only log.
                BidQH360ClientLog.BidKeyword.Print.Error("打开关键词匹配模式出价调整界面异常", ex);
                MessageDialog.Show("打开关键词匹配模式出价调整界面异常", "提示");
            }
        }

        void PauseKeywords(object sender, RoutedEventArgs e)
        {
            try
            {
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.ResourceOptimization_OneClickOps_Keyword, 4002000, "资源优化-关键词级别-工具栏-开启", "");
                List<long> Ids = new List<long>();
                if (!GetSelectIds(out Ids))
                {
                    return;
                }

                // A new controller is created for each click and given the selected keyword IDs
                // with the target status PauseStatus.NeedStart.
                PauseBatchUpdater.BidPauseController controller = new PauseBatchUpdater.BidPauseController();
                controller.RunKeywordPauseUpdate(DbKey, Ids, Pro.BidQH360.Enum.QH360Enum.PauseStatus.NeedStart);

            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("关键词级别批量开启异常", ex);
            }
        }

        void ResumeKeywords(object sender, RoutedEventArgs e)
        {
            try
            {
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.ResourceOptimization_OneClickOps_Keyword, 4003000, "资源优化-关键词级别-工具栏-暂停", "");
                List<long> Ids = new List<long>();
                if (!GetSelectIds(out Ids))
                {
                    return;
                }

                PauseBatchUpdater.BidPauseController controller = new PauseBatchUpdater.BidPauseController();
                // This handler differs from PauseKeywords only in its tracking code and in passing
                // PauseStatus.NeedPause as the target status.
                controller.RunKeywordPauseUpdate(DbKey, Ids, Pro.BidQH360.Enum.QH360Enum.PauseStatus.NeedPause);

            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("关键词级别批量暂停异常", ex);
            }
        }

        void OpenKeywordReplace(object sender, RoutedEventArgs e)
        {
            try
            {
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.ResourceOptimization_OneClickOps_Keyword, 4004000, "资源优化-关键词级别-工具栏-高级替换", "");
                List<long> Ids = new List<long>();
                if (!GetSelectIds(out Ids))
                {
                    return;
                }
                // The replace dialog accepts at most 1000 keywords. For example, 1000 selected IDs
                // open the dialog, while 1001 show the message and return.
                if (Ids.Count > 1000)
                {
                    MessageDialog.Show("选中关键词不能大于1000", "提示");
                    return;
                }
                KeywordReplace win = new KeywordReplace(DbKey, Ids);
                // These backup and replace dialogs are owned by SetMainManager.MainForm rather
                // than Application.Current.MainWindow.
                win.Owner = SetMainManager.MainForm;
                win.ShowDialog();

            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("关键词级别批量高级替换异常", ex);
            }
        }

        void OpenKeywordPriceBackup(object sender, RoutedEventArgs e)
        {
            try
            {
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.ResourceOptimization_OneClickOps_Keyword, 5004000, "资源优化-关键词级别-工具栏-创建出价备份", "");
                List<long> Ids = new List<long>();
                if (!GetSelectIds(out Ids))
                {
                    return;
                }
                KeywordPriceBackup win = new KeywordPriceBackup(DbKey, Ids);
                win.Owner = SetMainManager.MainForm;
                win.ShowDialog();

            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("关键词出价备份库创建界面异常", ex);
            }
        }

        void OpenKeywordPriceBackupDetail(object sender, RoutedEventArgs e)
        {
            try
            {
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.ResourceOptimization_OneClickOps_Keyword, 5003000, "资源优化-关键词级别-工具栏-查看出价备份", "");
                // No selection is read here: the detail window is opened for the whole DbKey.
                KeywordPriceBackupDetail win = new KeywordPriceBackupDetail(DbKey);
                win.Owner = SetMainManager.MainForm;
                win.ShowDialog();

            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("关键词出价备份库查看界面异常", ex);
            }
        }

        void ApplyKeywordOperation(object sender, RoutedEventArgs e)
        {
            try
            {
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.ResourceOptimization_OneClickOps_Keyword, 5002000, "资源优化-关键词级别-工具栏-时段分时出价", "");
                List<long> Ids = new List<long>();
                if (!GetSelectIds(out Ids))
                {
                    return;
                }

                // The account is checked after the selection. If ValidAccount, given the key
                // converted with ToLong, returns false, the handler stops and no update starts.
                if (BidGetAccountInf.ValidAccount(DbKey.Key.ToLong()) == false)
                {
                    return;
                }

                // The updater is built from DbKey and the selected keyword IDs. Its options are
                // marked with BidModuleCode.Keyword before StartKeywordUpdate runs with an empty
                // string as the second argument.
                BidSync.BidUpdater updater = new BidSync.BidUpdater(DbKey, Ids);
                BidTaskOptions options = new BidTaskOptions();
                options.SetModuleCode(BidModuleCode.Keyword);
                updater.StartKeywordUpdate(options, "");
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("资源优化-关键词-时段分时出价-查看界面异常", ex);
            }
        }

        void OpenKeywordPriceEdit(object sender, RoutedEventArgs e)
        {
            try
            {
                // There is no tracking call here; only selected keyword IDs are needed to open the
                // price editor.
                List<long> Ids = new List<long>();
                if (!GetSelectIds(out Ids))
                {
                    return;
                }
                KeywordPriceEdit win = new KeywordPriceEdit(DbKey, Ids);
                win.Owner = Application.Current.MainWindow;
                win.ShowDialog();

            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }

        void OpenKeywordPriceRatioEdit(object sender, RoutedEventArgs e)
        {
            try
            {
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.ResourceOptimization_OneClickOps_Keyword, 8002000, "业务统筹调价-选中关键词-调整单元源出价比例", "");
                List<long> ids = new List<long>();
                if (!GetSelectIds(out ids))
                {
                    return;
                }

                // When GetPlanCount returns false, the handler shows the message about choosing
                // keywords under a single plan and stops before loading any keyword.
                if (!BBidKeyword.GetPlanCount(DbKey, ids))
                {
                    MessageDialog.Show("只可选择同一计划下的关键词", "提示信息", MessageBoxButton.OK);
                    return;
                }

                // Only the first selected keyword is loaded. Its account, plan and group IDs,
                // current ratio, ratio type and names seed the dialog, so the group shown is that
                // of ids[0].
                MBidKeyword mKeyword = BBidKeyword.GetMKeyword(DbKey, ids[0]);
                if (mKeyword == null)
                {
                    MessageDialog.Show("请选择数据进行创建！", "提示信息", MessageBoxButton.OK);
                    return;
                }

                // The dialog receives values, not the ID list, so it edits the ratio of that one
                // group.
                KeywordPriceRatioEdit win = new KeywordPriceRatioEdit(DbKey, mKeyword.AccountID, mKeyword.PlanID, mKeyword.GroupID, mKeyword.PriceRatio, mKeyword.PriceRatioType, mKeyword.GroupName, mKeyword.PlanName);
                win.Owner = Application.Current.MainWindow;
                win.ShowDialog();
            }
            catch (Exception ex)
            {
              
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }

        }

        void ConfigureColumns(object sender, RoutedEventArgs e)
        {
            try
            {
                // i is incremented for every column but is not used anywhere else in this method.
                int i = 0;
                List<ColumnItem> cis = new List<ColumnItem>();
                foreach (DataGridColumn gridColumn in GridList.Columns)
                {
                    ++i;
                    // Only columns whose header is a DropDownCheckBoxsItem are offered. Columns with
                    // any other header type, or with an empty header text, are left out and keep
                    // their current settings.
                    if (gridColumn.Header.GetType() != typeof(ControlPropertys.DropDownCheckBoxsItem)) continue;
                    string header = gridColumn.Header.ToString();
                    if (string.IsNullOrEmpty(header)) continue;
                    ColumnItem columnItem = new ColumnItem();
                    // Each ColumnItem snapshots the column's visibility, sort path, header text,
                    // width, display position and the column object itself. The column reference
                    // lets the results be written back after the dialog closes.
                    columnItem.IsShow = gridColumn.Visibility == Visibility.Visible;
                    columnItem.ColumnName = gridColumn.SortMemberPath;
                    columnItem.DisplayName = header;
                    // Width.Value is the numeric part of the DataGridLength; the unit type is not
                    // stored in ColumnItem.
                    columnItem.ColumnWidth = gridColumn.Width.Value;
                    columnItem.Column = gridColumn;
                    columnItem.Index = gridColumn.DisplayIndex;
                    cis.Add(columnItem);
                }

                // Sorting by DisplayIndex lists the columns in the order the user currently sees.
                // For example, columns with indices 3, 0 and 5 are listed as 0, 3, 5.
                var disPlayIndex = cis.OrderBy(s => s.Index).ToList();
                var cis1 = new ObservableCollection<ColumnItem>();
                foreach (ColumnItem columnItem in disPlayIndex)
                {
                    cis1.Add(columnItem);
                };

                // The dialog edits the ColumnItem objects inside cis1, and the loop below reads
                // those same objects once the dialog returns true.
                SystemColumnOption systemColumn = new SystemColumnOption(ref cis1);
                systemColumn.Owner = Application.Current.MainWindow;
                systemColumn.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                // ShowDialog returns bool? and is cast to bool here. Anything other than true
                // leaves the grid unchanged.
                bool isShow = (bool)systemColumn.ShowDialog();
                if (isShow)
                {
                    foreach (ColumnItem columnItem in cis1)
                    {
                        // When BBidKeyword.IsShowReport is false, columns named in
                        // SystemColumnOption._remShowCol are skipped entirely. Their visibility,
                        // order, width and header keep their current values.
                        if (!BBidKeyword.IsShowReport && SystemColumnOption._remShowCol.Contains(columnItem.ColumnName))
                        {
                        }
                        else
                        {
                            columnItem.Column.Visibility = columnItem.IsShow ? Visibility.Visible : Visibility.Collapsed;
                            // The saved layout keeps the choice, so a report range change or the
                            // next start shows the column as chosen here.
                            MColumnSetItem saved;
                            if (AppSystemCofig.ColumnUserSelfDictionary.TryGetValue(columnItem.ColumnName, out saved)) saved.Visible = columnItem.IsShow;
                            // DisplayIndex is set column by column in dialog order. WPF shifts the
                            // other columns on each assignment, so the final order follows the
                            // sequence of these writes.
                            columnItem.Column.DisplayIndex = columnItem.Index;

                            columnItem.Column.Width = columnItem.ColumnWidth;
                            ((ControlPropertys.DropDownCheckBoxsItem)columnItem.Column.Header).Content = columnItem.DisplayName;
                        }
                    }

                    // The frozen column count is copied from AppSystemCofig only when it differs
                    // from the grid's current value.
                    if (GridList.FrozenColumnCount != AppSystemCofig.FrozenColumnCount)
                        GridList.FrozenColumnCount = AppSystemCofig.FrozenColumnCount;
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("搜索词表格保存自定义列异常", ex);
            }
        }
        #endregion

        #region 显示流量

        void OnCancelRankClick(object sender, RoutedEventArgs e)
        {
            // isCancelPending is set only when a rank task is active. The manager's IsCancel flag
            // and CancleRankTask are called in every case.
            if (isRankTaskActive) isCancelPending = true;
            
            BidShowRankManager.IsCancel = true;
            BidShowRankManager.CancleRankTask();
          
            // Passing null to ShowRank_TaskChange runs the same task-change handling with no task
            // attached after the cancel request.
            ShowRank_TaskChange(null);
        }

        #endregion

        #region chang按钮选择状态;修改右上角选择的个数

        void OnPrimaryAction(object sender, RoutedEventArgs e)
        {
            // These three handlers only forward the same sender and arguments to other select
            // handlers of this control.
            OnPrimarySelectClick(sender, e);
            
        }

        void OnSecondaryAction(object sender, RoutedEventArgs e)
        {
            this.OnSelectDeviceTypeClick(sender, e);
        }

        void OnTertiaryAction(object sender, RoutedEventArgs e)
        {
            OnTertiarySelectClick(sender, e);
        }

        #endregion

        #region 查看设置规则备份
        private void OpenKeywordRulesBackupDetail(object sender, RoutedEventArgs e)
        {
            // Both detail windows, for rules and for tabs, open for the whole DbKey without
            // reading the selection.
            KeywordRulesBackupDetail win = new KeywordRulesBackupDetail(DbKey);
            win.Owner = SetMainManager.MainForm;
            win.ShowDialog();
        }

        private void OpenKeywordRulesBackup(object sender, RoutedEventArgs e)
        {
            List<long> Ids = new List<long>();
            // Creating a rules backup needs selected keyword IDs; with no selection the handler
            // returns, and this handler has no try/catch.
            if (!GetSelectIds(out Ids))
            {
                return;
            }
            KeywordRulesBackup win = new KeywordRulesBackup(DbKey, Ids);
            win.Owner = SetMainManager.MainForm;
            win.ShowDialog();
        }
        #endregion

        #region 查看设置词性备份
        private void OpenKeywordTabsBackupDetail(object sender, RoutedEventArgs e)
        {
            KeywordTabsBackupDetail win = new KeywordTabsBackupDetail(DbKey);
            win.Owner = SetMainManager.MainForm;
            win.ShowDialog();
        }

        private void OpenKeywordTabsBackup(object sender, RoutedEventArgs e)
        {
            List<long> Ids = new List<long>();
            // Same flow as OpenKeywordRulesBackup, but it opens the tabs backup window. It also
            // has no try/catch.
            if (!GetSelectIds(out Ids))
            {
                return;
            }
            KeywordTabsBackup win = new KeywordTabsBackup(DbKey, Ids);
            win.Owner = SetMainManager.MainForm;
            win.ShowDialog();

        }

        private void OpenImportRule(object sender, RoutedEventArgs e)
        {
            try
            {
                // Import needs no selection; any exception while opening is logged and reported in
                // a message box.
                ImportRule win = new ImportRule(DbKey);
                win.Owner = System.Windows.Application.Current.MainWindow;
                win.ShowDialog();
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("搜索词管理导入异常", ex);
                MessageDialog.Show("导入异常", "提示");
            }
        }

        private void ExportKeywords2(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Forms.SaveFileDialog fileDialog;
                List<long> Ids = new List<long>();
                // The selection is checked before the save dialog appears, so an empty selection
                // never prompts for a file name.
                if (!GetSelectIds(out Ids))
                {
                    return;
                }

                fileDialog = new System.Windows.Forms.SaveFileDialog();
                fileDialog.AddExtension = true;
                fileDialog.RestoreDirectory = true;
                fileDialog.Title = "请选择要导出文件";
                fileDialog.Filter = "Excel files(.xlsx)|*.xlsx";
                // The suggested name contains a 14-digit local timestamp from the yyyyMMddHHmmss
                // format. AddExtension lets the .xlsx filter add its extension.
                fileDialog.FileName = $"搜索词-{System.DateTime.Now.ToString("yyyyMMddHHmmss")}(旧版样式导出，最多100个文件)";
                System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.No;
                // Dispatcher.Invoke runs the WinForms dialog on the control's UI thread. result
                // keeps its initial No value unless the dialog sets it.
                this.Dispatcher.Invoke(new Action(() => { result = fileDialog.ShowDialog(); }));
                // Any result other than OK, including Cancel, ends the export without writing a
                // file.
                if (!(result == System.Windows.Forms.DialogResult.OK))
                {
                    return;
                }
                string filename = fileDialog.FileName;

                // The tracking click is recorded only when Export returns true.
                if (BidExportProcess.Export(DbKey, Ids, filename))
                    TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.ResourceOptimization_OneClickOps_Keyword, 2002000, "资源优化-关键词级别-工具栏-导出（旧）", "");

                var mbr = MessageDialog.Show("导出成功，是否打开文件？", "提示", MessageBoxButton.YesNo);
                if (mbr == MessageBoxResult.Yes)
                {
                    // UseShellExecute = true makes the operating system open the file with the
                    // application registered for .xlsx.
                    Process.Start(new ProcessStartInfo(filename) { UseShellExecute = true });
                }
            }
            catch (Pro.Bidding.ImportExport.ImportException ex)
            {
                // ImportException is caught before the general handler, so its message is shown to
                // the user as is and is not logged.
                MessageDialog.Show(ex.Message, "提示");
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("关键词列表导出EXCEL文件失败", ex);
                MessageDialog.Show("导出EXCEL文件失败", "提示");
            }
        }
        #endregion
    }
}
