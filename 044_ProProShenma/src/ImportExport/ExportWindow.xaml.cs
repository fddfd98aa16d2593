/*
 * Exports the campaigns and units chosen in an account tree to a CSV file. The Loaded handler adds
 * the account root node, and the submit handler checks that something is selected, picks a column
 * set from the checkboxes, asks for a target path, then starts a background thread. That thread
 * reads the shared fields treeRoot, exportColumns, dbKey and _filePath to build an export model,
 * turn it into a table and write the CSV under a progress display. Afterwards it asks whether to
 * continue and closes the window if the answer is No.
 */
using Microsoft.Win32;
using Pro.Bll;
using Pro.Bll.ImportExport;
using Pro.Bll.ImportExport.Shenma;
using Pro.Bll.Shenma;
using Pro.Common;
using MelriRio;
using MelriRio.Progress;
using ProgressHandler = MelriRio.Progress.ProgressHandler;
using Pro.Error;
using Pro.Model;
using Pro.Model.Enum;
using Pro.Model.TreeModels;
using Pro.ProjectInterfaces;
using Pro.ProShenma.Tree.View;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Pro.Model.Common;

namespace Pro.ProShenma.ImportExport
{
    /// <summary>
    /// ExportWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ExportWindow
    {
        private DataTable _mydt = new DataTable();
        private ExportTreeModel treeRoot;
        private string _filePath = "";
        private DBKey dbKey;
        private List<ColumnItem> exportColumns;
        private ISettingItem _user = new ISettingItem();
        /// <summary>
        /// 导出构造函数
        /// </summary>
        public ExportWindow(ISettingItem user)
        {
            InitializeComponent();
            _user = user;
            // The account key tags data as Shenma; both the tree root and the export model are
            // built with it.
            dbKey = new DBKey()
            {
                Key = user.AccountID.ToString(),
                Type = Pro.Model.DBType.Shenma
            };
            // With this checked by default, submit uses the full column set unless the user
            // changes the choice.
            Export_All_CheckBox.IsChecked = true;
            this.Loaded += ExportWindow_Loaded;
        }
        /// <summary>
        /// 构建树节点
        /// </summary>
        public void ExportWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The root node stands for the account, and BAccount.GetAccountChildrenByExport
            // supplies its children. Submit reads treeRoot, so it depends on this handler having
            // run.
            ExportTreeModel ttt = new ExportTreeModel(
                dbKey,
                null,
                TreeItemType.AccountType, _user.AccountName, _user.AccountUuid,
                BAccount.GetAccountChildrenByExport, null);
            this.Export_TreeView.MyTreeView.Items.Add(ttt);
            treeRoot = ttt;
        }
        /// <summary>
        /// 确定按钮事件
        /// </summary>
        private void Export_Submit_Command_Click(object sender, RoutedEventArgs e)
        {
            // Only an explicit false stops the export here.
            if (treeRoot.CheckState == false)
            {
                MessageDialog.Show("请选择要导出的推广计划和推广单元", "提示信息", MessageBoxButton.OK);
                return;
            }
            exportColumns = new List<ColumnItem>();
            // The framework-only choice wins over the all-columns choice, and the base columns are
            // used when neither is checked.
            if (Export_Only_CheckBox.IsChecked.Value)
            {
                exportColumns = ShenmaExportColumnsAdapter.ExportFrameworkColumns;
            }
            else if (Export_All_CheckBox.IsChecked.Value)
            {
                exportColumns = ShenmaExportColumnsAdapter.ExportAllColumns;
            }
            else
            {
                exportColumns = ShenmaExportColumnsAdapter.ExportBaseColumns;
            }
            // The suggested name joins the account name and a 12-digit timestamp with an
            // underscore.
            SaveFileDialog s = new SaveFileDialog()
            {
                FileName = _user.AccountName + "_" + DateTime.Now.ToString("yyMMddHHmmss"),
                DefaultExt = ".csv",
                Filter = "csv|*.csv"
            };
            if (s.ShowDialog(this) == true)
            {
                _filePath = s.FileName;
                // The path and columns are stored in fields first, because the thread reads them
                // from there. As a background thread, it does not keep the process alive.
                new System.Threading.Thread(this.ExportAction) { IsBackground = true }.Start();
            }
        }

        private void ExportAction()
        {
            Action action = () => {
                ExportModel model = ImportExportHelper.GetExportModel(treeRoot, dbKey);
                _mydt = ExportAdapter.ExportForTable(exportColumns, model, DataType.ShenmaKeyword, ShenmaGlobal.CurrentDBKey);
                ImportExportHelper.DataTableExportToCSV(_filePath, _mydt);
            };
            ProgressHandler.UnRealProgress ui = new ProgressHandler.UnRealProgress("正在导出物料中...", action);
            ui.Progress();
            // This dialog runs on the worker thread once the progress call returns, so Close is
            // sent through the dispatcher to the window's UI thread.
            if (MessageBoxResult.No == MessageDialog.Show("操作完成，是否继续？", "导出", MessageBoxButton.YesNo))
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    this.Close();
                }), null);
            }
        }
        /// <summary>
        /// 取消按钮事件
        /// </summary>
        private void Export_Cancel_Command_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
