/*
 * Handles the keyword view's tool-menu actions. Each handler reads the current selection (tree
 * nodes or keyword ids), checks it, and then either opens a modal editor owned by the main window
 * or starts a keyword service. Most handlers first send a click-tracking event with a module code
 * and a numeric code, and return quietly when the selection helper reports nothing. CurrentDbKey
 * is passed to every dialog and service so they all work on the same account data. Column
 * configuration works on GridList directly, and export writes the selected keywords to a file
 * chosen by the user.
 */
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Client.BidKeyword.Editor;
using Pro.BidShenma.Client.BidSystem;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Client.ExControls.Windows;
using Pro.BidShenma.BidManager.Enum;
using Pro.BidShenma.Model.BidData;
using Pro.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Pro.BidShenma.BidManager;
using Pro.BidShenma.Common;
using BidKeywordPause;
using ShenmaEnum = Pro.Model.Enum.ShenmaEnum;
using BidTaskCommands;
using Pro.Bidding.ImportExport;

namespace Pro.BidShenma.Client.BidKeyword
{
    /// <summary>
    /// 关键词
    /// </summary>

    public partial class BidKeywordSet : UserControl
    {
        #region 工具菜单


        #region 操作

        #region 计划预算调整
        /// <summary>
        /// Opens the plan budget editor for the ids returned by GetSelectedTreeIds(false). Unlike
        /// most handlers here it has no try/catch, so an exception from the selection helper or the
        /// dialog reaches the caller.
        /// </summary>
        private void OpenPlanBudgetEdit(object sender, RoutedEventArgs e)
        {
            TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.source_account, 1007000L, "操作-计划预算调整", "");
            var ids = GetSelectedTreeIds(false);
            // A null or empty selection ends the handler without opening anything.
            if (ids == null || ids.Count == 0) return;

            var dialog = new PlanBudgetEdit(CurrentDbKey, ids);
            dialog.Owner = System.Windows.Application.Current.MainWindow;
            // ShowDialog blocks this handler until the editor is closed.
            dialog.ShowDialog();
        }
        #endregion

        private void OnPlaceholderClick(object sender, RoutedEventArgs e)
        {

            try
            {
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        #region 账户地域推广
        /// <summary>
        /// Same flow as the plan budget handler, but any exception is caught and logged instead of
        /// propagating.
        /// </summary>
        private void OpenAccountRegionEdit(object sender, RoutedEventArgs e)
        {
            try
            {
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.source_account, 1008000L, "操作-账户地域推广", "");
                var ids = GetSelectedTreeIds(false);
                if (ids == null || ids.Count == 0) return;
                var dialog = new AccountRegionEdit(CurrentDbKey, ids);
                dialog.Owner = Application.Current.MainWindow;
                dialog.ShowDialog();
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }
        #endregion

        #region 匹配方式编辑
        /// <summary>
        /// Sends no tracking event. On failure it logs the error and also shows a fixed error text
        /// to the user.
        /// </summary>
        private void OpenKeywordMathTypeEdit(object sender, RoutedEventArgs e)
        {
            try
            {
                List<long> ids = new List<long>();
                // The out parameter replaces the list created above. A false result ends the
                // handler before any dialog exists.
                if (!TryGetSelectedKeywordIds(out ids)) return;
                KeywordMathTypeEdit dialog = new KeywordMathTypeEdit(CurrentDbKey, ids);
                dialog.Owner = System.Windows.Application.Current.MainWindow;
                dialog.ShowDialog();
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("btnMatchTypeEdit_Click error:", ex);
                MessageDialog.Show("btnMatchTypeEdit_Click error:", "提示");
            }
        }
        #endregion

        #region 暂停 && 上线

        /// <summary>
        /// Submits ShenmaEnum.PauseStatus.Pause for the selected keywords through
        /// KeywordPauseService, which runs with progress.
        /// </summary>
        private void SetPauseStatusActive(object sender, RoutedEventArgs e)
        {
            try
            {
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.source_keyword, 4002000L, "操作-暂停-工具菜单", "");
                // The account key is converted to long and validated before the selection is read.
                // An invalid account stops the action before any keyword ids are collected.
                if (!BidGetAccountInf.ValidAccount(CurrentDbKey.Key.ToLong())) return;
                List<long> ids = new List<long>();
                if (!TryGetSelectedKeywordIds(out ids)) return;
                KeywordPauseService directSubmit = new KeywordPauseService();
                directSubmit.RunKeywordPauseWithProgress(CurrentDbKey, ids, ShenmaEnum.PauseStatus.Pause);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("关键词暂停上线失败", ex);
            }
        }

        /// <summary>
        /// Mirror of the previous handler: it submits PauseStatus.Normal. The two differ only in
        /// tracking code, status value and log text.
        /// </summary>
        private void SetPauseStatusPaused(object sender, RoutedEventArgs e)
        {
            try
            {
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.source_keyword, 4003000L, "操作-上线-工具菜单", "");
                if (!BidGetAccountInf.ValidAccount(CurrentDbKey.Key.ToLong())) return;
                List<long> ids = new List<long>();
                if (!TryGetSelectedKeywordIds(out ids)) return;
                KeywordPauseService directSubmit = new KeywordPauseService();
                directSubmit.RunKeywordPauseWithProgress(CurrentDbKey, ids, ShenmaEnum.PauseStatus.Normal);

            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("关键词创恢复上线失败", ex);
            }
        }

        #endregion

        #region 替换关键词
        private void OpenKeywordReplace(object sender, RoutedEventArgs e)
        {
            try
            {
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.source_keyword, 4004000L, "操作-关键词替换", "");
                List<long> ids = new List<long>();
                if (!TryGetSelectedKeywordIds(out ids)) return;

                // Caps this dialog at 1000 keywords. For example, 1000 selected ids open the
                // editor, while 1001 show a message pointing to the automatic replace task and
                // return.
                if (ids.Count > 1000)
                {
                    MessageDialog.Show("替换数量超过1000个，请改用替换关键词自动任务的功能。", "提示");
                    return;
                }

                var dialog = new KeywordReplace(CurrentDbKey, ids);
                // This dialog is owned by SetMainManager.MainForm, not
                // Application.Current.MainWindow as in several other handlers.
                dialog.Owner = SetMainManager.MainForm;
                dialog.ShowDialog();
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("替换关键词失败：", ex);
            }

        }
        #endregion
        #region 历史价格

        /// <summary>
        /// Starts a price-backup bid task for the selected keywords instead of opening a dialog.
        /// </summary>
        private void SaveKeywordPriceHistory(object sender, RoutedEventArgs e)
        {
            try
            {
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.source_keyword, 5002000L, "操作-创建历史-关键词-工具菜单", "");
                List<long> ids = new List<long>();
                // Here the selection is read before the account is validated, the reverse of the
                // pause handlers. An empty selection therefore exits without any account check.
                if (!TryGetSelectedKeywordIds(out ids)) return;

                if (!BidGetAccountInf.ValidAccount(CurrentDbKey.Key.ToLong())) return;

                KeywordBidSync.BidPriceUpdater priceUpdater = new KeywordBidSync.BidPriceUpdater(CurrentDbKey, ids);
                BidTaskCommands.BidCommandArgs commandArgs = new BidTaskCommands.BidCommandArgs();
                // The task kind must be set on the args before StartBidTask so the updater runs a
                // PriceBackup task. The empty string is passed through unchanged.
                commandArgs.SetTaskKind(BidModuleCode.BidTaskKind.PriceBackup);
                priceUpdater.StartBidTask(commandArgs, "");
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("操作-创建历史-关键词-工具菜单", ex);
            }
        }
        #endregion
        #region 修改价格

        /// <summary>
        /// Opens the price editor for the selected ids. It sends no tracking event and only logs
        /// failures.
        /// </summary>
        private void OpenKeywordPriceEdit(object sender, RoutedEventArgs e)
        {
            try
            {
                List<long> ids = new List<long>();
                if (!TryGetSelectedKeywordIds(out ids)) return;
                KeywordPriceEdit dialog = new KeywordPriceEdit(CurrentDbKey, ids);
                dialog.Owner = System.Windows.Application.Current.MainWindow;
                dialog.ShowDialog();
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        #endregion
        #region 降价比修改
        private void OpenKeywordPriceRatioEdit(object sender, RoutedEventArgs e)
        {
            try
            {
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.source_keyword, 8002000L, "操作-关键词降价比设置", "");
                List<long> ids = new List<long>();
                if (!TryGetSelectedKeywordIds(out ids)) return;

                // The ratio editor opens only when BBidKeyword.GetPlanCount returns true for the
                // selection. Otherwise the message is shown and the handler returns.
                if (!BBidKeyword.GetPlanCount(CurrentDbKey, ids))
                {
                    MessageDialog.Show("关键词已经在同一个组下。", "提示", MessageBoxButton.OK);
                    return;
                }

                // Only the first selected id is loaded. The dialog is seeded with that keyword's
                // account, plan, group, ratio and names, so other selected keywords do not affect
                // its initial values.
                MBidKeyword mKeyword = BBidKeyword.GetMKeyword(CurrentDbKey, ids[0]);
                if (mKeyword == null)
                {
                    MessageDialog.Show("关键词信息为空。", "提示", MessageBoxButton.OK);
                    return;
                }

                KeywordPriceRatioEdit dialog = new KeywordPriceRatioEdit(CurrentDbKey, mKeyword.AccountID, mKeyword.PlanID,
                    mKeyword.GroupID, mKeyword.PriceRatio, mKeyword.PriceRatioType, mKeyword.GroupName, mKeyword.PlanName);
                dialog.Owner = System.Windows.Application.Current.MainWindow;
                dialog.ShowDialog();
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }
        #endregion
        #region 选择列
        /// <summary>
        /// Lets the user show, hide, reorder and resize grid columns. Each ColumnItem keeps a
        /// reference to its DataGridColumn, so edits made in the dialog are written back to the
        /// same column objects.
        /// </summary>
        private void ConfigureColumns(object sender, RoutedEventArgs e)
        {
            try
            {
                int i = 0;
                List<ColumnItem> list = new List<ColumnItem>();
                foreach (DataGridColumn Column in GridList.Columns)
                {
                    i++;
                    // The header type must be exactly string. Columns with non-string headers, or
                    // an empty header string, are left out of the list, so this dialog can never
                    // change them.
                    if (Column.Header.GetType() == typeof(System.String))
                    {
                        string header = Column.Header.ToString();
                        if (!string.IsNullOrEmpty(header))
                        {
                            // ColumnWidth takes only the numeric part of the column's
                            // DataGridLength.
                            ColumnItem ci = new ColumnItem { IsShow = Column.Visibility == Visibility.Visible ? true : false, ColumnName = Column.SortMemberPath, DisplayName = header, ColumnWidth = Column.Width.Value, Column = Column, Index = Column.DisplayIndex };
                            list.Add(ci);
                        }

                    }

                }
                // Sorting by DisplayIndex lists columns in on-screen order. A column declared
                // first but displayed third appears third in the dialog.
                List<ColumnItem> listNew = list.OrderBy(p => p.Index).ToList();
                ObservableCollection<ColumnItem> ocList = new ObservableCollection<ColumnItem>();
                foreach (ColumnItem ci in listNew)
                    ocList.Add(ci);

                // The dialog receives the collection by ref and edits the ColumnItem objects in
                // it. The loop below reads those objects back.
                SystemColumnOption kc = new SystemColumnOption(ref ocList);
                kc.Owner = Application.Current.MainWindow;
                kc.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
                // Changes are applied only when the dialog returns true. Cancelling leaves the
                // grid as it was.
                if ((bool)kc.ShowDialog())
                {
                    foreach (ColumnItem ci in ocList)
                    {
                        // When BBidKeyword.IsShowReport is false, columns whose names are in
                        // SystemColumnOption._remShowCol keep their current visibility, order,
                        // width and header, whatever the dialog set.
                        if (!BBidKeyword.IsShowReport && SystemColumnOption._remShowCol.Contains(ci.ColumnName))
                            continue;

                        ci.Column.Visibility = ci.IsShow == true ? Visibility.Visible : Visibility.Collapsed;
                        ci.Column.DisplayIndex = ci.Index;
                        ci.Column.Width = ci.ColumnWidth;
                        ci.Column.Header = ci.DisplayName;
                    }
                    // After reordering, the grid's frozen column count is reset to the configured
                    // value if it differs.
                    if (GridList.FrozenColumnCount != Pro.Bidding.Common.AppSystemCofig.FrozenColumnCount)
                        this.GridList.FrozenColumnCount = Pro.Bidding.Common.AppSystemCofig.FrozenColumnCount;
                }
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("选择列出错：", ex);

            }
        }
        #endregion

        #region 排名

        /// <summary>
        /// Requests cancellation of the rank task. cancelRequested is set only while
        /// IsRankTaskRunning is true, but BidShowRankManager is told to cancel in every case.
        /// ShowRank_TaskChange is then called with null.
        /// </summary>
        private void CancelRankTask(object sender, RoutedEventArgs e)
        {
            if (IsRankTaskRunning)
            {
                cancelRequested = true;
            }
            BidShowRankManager.IsCancel = true;
            BidShowRankManager.CancleRankTask();
            ShowRank_TaskChange(null);
        }

        /// <summary>
        /// Forwards the click unchanged to RankPc.
        /// </summary>
        private void OnPrimaryCommandClick(object sender, RoutedEventArgs e)
        {
            RankPc(sender, e);
        }

        /// <summary>
        /// Forwards the click unchanged to RankMobile.
        /// </summary>
        private void OnSecondaryCommandClick(object sender, RoutedEventArgs e)
        {
            RankMobile(sender, e);
        }

        /// <summary>
        /// Forwards the click unchanged to RankAuto.
        /// </summary>
        private void OnTertiaryCommandClick(object sender, RoutedEventArgs e)
        {
            RankAuto(sender, e);
        }
        #endregion

        #region 标签备份
        /// <summary>
        /// Needs no selection: the tabs backup detail dialog is opened for CurrentDbKey alone.
        /// There is no try/catch, so exceptions propagate.
        /// </summary>
        private void OpenKeywordTabsBackupDetail(object sender, RoutedEventArgs e)
        {
            var dialog = new Editor.KeywordTabsBackupDetail(CurrentDbKey);
            dialog.Owner = SetMainManager.MainForm;
            dialog.ShowDialog();
        }

        /// <summary>
        /// Opens the tabs backup dialog for the selected keyword ids. It returns early when the
        /// selection helper fails.
        /// </summary>
        private void OpenKeywordTabsBackup(object sender, RoutedEventArgs e)
        {
            List<long> ids = new List<long>();
            if (!TryGetSelectedKeywordIds(out ids)) return;
            var dialog = new Editor.KeywordTabsBackup(CurrentDbKey, ids);
            dialog.Owner = SetMainManager.MainForm;
            dialog.ShowDialog();

        }
        #endregion

        #endregion



        #region 历史价格备份

        /// <summary>
        /// Opens the price backup dialog for the selected keywords after sending its tracking
        /// event.
        /// </summary>
        private void OpenKeywordPriceBackup(object sender, RoutedEventArgs e)
        {
            try
            {
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.source_keyword, 5004000L, "操作-关键词--历史价格-工具菜单", "");
                List<long> ids = new List<long>();
                if (!TryGetSelectedKeywordIds(out ids)) return;
                KeywordPriceBackup dialog = new KeywordPriceBackup(CurrentDbKey, ids);
                dialog.Owner = SetMainManager.MainForm;
                dialog.ShowDialog();
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("操作-关键词--历史价格-工具菜单", ex);
            }
        }

        /// <summary>
        /// Opens the price backup detail dialog for the whole CurrentDbKey, with no selection
        /// required.
        /// </summary>
        private void OpenKeywordPriceBackupDetail(object sender, RoutedEventArgs e)
        {
            try
            {
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.source_keyword, 5003000L, "操作-关键词-历史价格-工具菜单", "");
                KeywordPriceBackupDetail dialog = new KeywordPriceBackupDetail(CurrentDbKey);
                dialog.Owner = SetMainManager.MainForm;
                dialog.ShowDialog();
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("操作-关键词-历史价格-工具菜单", ex);
            }
        }

        #endregion
        #region 规则

        #region 规则相关
        /// <summary>
        /// Opens the rules backup detail dialog for CurrentDbKey, with no selection and no
        /// exception handling.
        /// </summary>
        private void OpenKeywordRulesBackupDetail(object sender, RoutedEventArgs e)
        {
            var dialog = new KeywordRulesBackupDetail(CurrentDbKey);
            dialog.Owner = SetMainManager.MainForm;
            dialog.ShowDialog();
        }

        /// <summary>
        /// Opens the rules backup dialog for the selected keyword ids. It returns when nothing is
        /// selected.
        /// </summary>
        private void OpenKeywordRulesBackup(object sender, RoutedEventArgs e)
        {
            List<long> ids = new List<long>();
            if (!TryGetSelectedKeywordIds(out ids)) return;
            var dialog = new KeywordRulesBackup(CurrentDbKey, ids);
            dialog.Owner = SetMainManager.MainForm;
            dialog.ShowDialog();
        }

        /// <summary>
        /// Opens the rule import dialog. On failure it logs the exception and shows a generic
        /// message.
        /// </summary>
        private void OpenImportRule(object sender, RoutedEventArgs e)
        {
            try
            {
                var dialog = new ImportRule(CurrentDbKey);
                dialog.Owner = Application.Current.MainWindow;
                dialog.ShowDialog();
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("导出规则出错：", ex);
                MessageDialog.Show("导出规则出错：未知错误内容", "提示");
            }
        }

        #endregion

        #region 导出

        /// <summary>
        /// Exports the selected keywords to a user-chosen Excel file, then offers to open the file.
        /// </summary>
        private void ExportKeywords(object sender, RoutedEventArgs e)
        {
            try
            {
                // Left unassigned because the out parameter always assigns it.
                List<long> ids;
                if (!TryGetSelectedKeywordIds(out ids)) return;

                var saveDlg = new System.Windows.Forms.SaveFileDialog();
                saveDlg.AddExtension = true;
                saveDlg.RestoreDirectory = true;
                saveDlg.Title = @"抓取报表保存位置";
                saveDlg.Filter = @"Excel文件(*.xls;*.xlsx)|*.xls;*.xlsx";
                // The default name embeds today's date in yyyyMMdd form and ends in .xls. The
                // filter still allows .xlsx.
                saveDlg.FileName = @"抓取报表导出-" + System.DateTime.Now.ToString("yyyyMMdd") + ".xls";

                // Any result other than OK, such as cancelling the dialog, ends the export with
                // nothing written.
                if (saveDlg.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

                string movePath = saveDlg.FileName;

                // The tracking event and the "view file" prompt happen only when Export returns
                // true. A false result ends silently.
                if (BidExportProcess.Export(CurrentDbKey, ids, movePath))
                {
                    TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.source_keyword, 2002000L, "操作-实际导出报表", "");
                    if (MessageDialog.Show("文件导出完成，是否要查看？", "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        // UseShellExecute opens the file with whatever application the system
                        // associates with its extension.
                        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(movePath) { UseShellExecute = true });
                    }
                }
            }
            catch (ImportException iex)
            {
                // An ImportException message is shown to the user as-is and is not logged.
                MessageDialog.Show(iex.Message, "提示");
            }
            catch (Exception ex)
            {
                // Every other exception is logged, and the user sees a generic message suggesting
                // the Excel file may be open.
                BidShenmaClientLog.BidKeyword.Print.Error("导出错误！", ex);
                MessageDialog.Show("导出失败，请检查Excel文件是否被打开！", "提示");
            }

        }
        #endregion

        #endregion

        #endregion
    }
}
