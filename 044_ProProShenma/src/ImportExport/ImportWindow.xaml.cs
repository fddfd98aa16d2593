/*
 * Runs the CSV import dialog: the user picks a file, a source platform and an add/edit mode, and
 * an ImportOperat does the parsing and import. The submit handler creates the ImportOperat,
 * subscribes to its begin, change, completion and abort events, starts parsing and hides the
 * window. The begin event opens a progress bar sized to TotalCount and the change event moves it.
 * Completion closes the bar, writes a result CSV, refreshes the main window and shows a summary
 * dialog. ReturnResult becomes true on completion and false on cancel.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using Pro.ProjectInterfaces;
using Pro.ProShenma.CommonClass;
using Pro.Bll.ImportExport;
using System.Collections.Generic;
using MelriRio.Progress.ProgressHandler;
using static Pro.Model.Enum.BaseEnum;
using Pro.Model.Shenma;
using Pro.Model;
using Pro.Bll.Shenma;
using Pro.ProShenma.Manager;
using System.Linq;
using Pro.Log;
using MelriRio;
using Pro.Model.Enum;
using System;

namespace Pro.ProShenma.ImportExport
{
    /// <summary>
    /// ImportWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ImportWindow : FixedWindow
    {
        public string SelectPlanUuid { get; set; }
        public string SelectGroupUuid { get; set; }

        /// <summary>
        /// 是否成功进行了导入
        /// </summary>
        public bool ReturnResult;


        /// <summary>
        /// Created anew on each submit; the progress handlers and FreshTreeView read its counters
        /// and collections, so they need a submit to have run first.
        /// </summary>
        private ImportOperat importOperat;
        private string filePath = string.Empty;
        private string resultFilePath = string.Empty;
        private MyLoadProgressBar myProgresssBar;
        private DBType sourceType;
        private DBType targetType;
        private ImportType importType;
        private ISettingItem CurrentUser;
        /// <summary>
        /// Built once from the account ID with type WLP and passed to the import and to every tree
        /// update.
        /// </summary>
        private DBKey dbKey;

        public DataType DataType { get; set; }

        public ImportWindow(ISettingItem user, string selectPlanUuid = "", string selectGroupUuid = "")
        {
            SelectPlanUuid = selectPlanUuid;
            SelectGroupUuid = selectGroupUuid;
            CurrentUser = user;
            // Depends only on the user, so it is ready before any submit uses it.
            this.dbKey = new DBKey() { Key = user.AccountID.ToString(), Type = DBType.WLP };
            InitializeComponent();

            // The selected entry's Work becomes sourceType and its Name is passed on to
            // ImportOperat.
            List<NetType> sources = new List<NetType>
            {
                new NetType{Name="卧龙平台",Work =DBType.WLP},
                new NetType{Name="百度平台",Work =DBType.BaiduSem},
                new NetType{Name="360平台",Work =DBType.S360},
            };
            Import_NetWork_ComboBox.ItemsSource = sources;
            Import_NetWork_ComboBox.SelectedIndex = 0;

            // Submit tests this box first, so add-or-edit wins whenever it is checked together
            // with another mode.
            Import_AddEdit_CheckBox.IsChecked = true;
        }

        /// <summary>
        /// 刷新树
        /// </summary>
        private void FreshTreeView()
        {
            Dictionary<string, object> addPlans = importOperat.AddPlan;
            List<string> editPlans = importOperat.EditPlan;
            Dictionary<string, object> addGroups = importOperat.AddGroup;
            Dictionary<string, string> editGroupAndPlan = importOperat.EditGroupAndPlan;

            // The as-cast skips entries whose value is not an MPlan; the group loop below does the
            // same with MGroup.
            foreach (var uuid in addPlans.Keys)
            {
                var plan = addPlans[uuid] as MPlan;
                if (plan != null)
                {
                    TreeViewManager.AddPlan(dbKey, plan, BPlan.GetPlanChildren, BPlan.SetPlanFlag);
                }
            }

            foreach (var uuid in addGroups.Keys)
            {
                var group = addGroups[uuid] as MGroup;
                if (group != null)
                {
                    TreeViewManager.AddGroup(dbKey, group, BGroup.GetGroupChildren, BGroup.SetGroupFlag, false);
                }
            }

            // Plans that are the parent of an edited group are removed from the EditPlan list, so
            // they are flagged only through the group-and-plan batch call.
            List<string> allPlanUuid = editGroupAndPlan.Select(a => a.Value).ToList();
            editPlans.RemoveAll(a => allPlanUuid.Contains(a));
            TreeViewManager.AsyncSetBatchItemFlag(dbKey, editPlans);

            // The group-and-plan batch update runs only when at least one group was edited.
            if (editGroupAndPlan.Count > 0)
            {
                TreeViewManager.AsyncSetBatchItemFlag(dbKey, editGroupAndPlan);
            }
        }


        /// <summary>
        /// 此处处理完成的逻辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void importOperat_ProgressCompleted(object sender, System.EventArgs e)
        {
            // ProgressBegin showed the bar with ShowDialog, so closing it here ends that modal
            // loop before the result dialog opens.
            myProgresssBar.Colse();

            List<string> headerList = importOperat.CvsHeaders;
            List<List<string>> allData = importOperat.LiCsvData;
            int _maxCount = importOperat.TotalCount;
            int successCount = importOperat.SuccessCount;
            // For example, 100 rows with 95 successes give a fail count of 5.
            int failCount = _maxCount - successCount;

            // Invoke runs the export and UI updates on the UI thread, whatever thread raised the
            // event.
            Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        resultFilePath = ImportAdapter.ExportToCSV(headerList, allData);
                        ReturnResult = true;

                        MainManager.Main.InitReportDateComboBoxSource(null);
                        MainManager.FreshDisplay(new DBKey() { Key = CurrentUser.AccountID.ToString(), Type = DBType.WLP });

                        ImportDialog importDialog = new ImportDialog(resultFilePath);

                        importDialog.SetCount(_maxCount, successCount, failCount);
                        importDialog.Owner = Application.Current.MainWindow;
                        importDialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                        // The summary dialog is owned by the main window, because this window is
                        // hidden by then.
                        importDialog.ShowDialog();
                    }));
        }

        /// <summary>
        /// 这里是用来处理更新滚动条的逻辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void importOperat_ProgressChanged(object sender, System.EventArgs e)
        {
            // Ranges from MinValue 0 to MaxValue TotalCount, both set in ProgressBegin.
            myProgresssBar.CurrentValue = importOperat.CurruntValue;
        }
        /// <summary>
        /// 这里是用来处理打开滚动条窗体的逻辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void importOperat_ProgressBegin(object sender, System.EventArgs e)
        {
            // A new bar for each import; ShowDialog blocks here until the completion or abort
            // handler calls Colse.
            myProgresssBar = new MyLoadProgressBar();
            myProgresssBar.MinValue = 0;
            myProgresssBar.MaxValue = importOperat.TotalCount;
            myProgresssBar.ContextTitle = "正在导入中";
            myProgresssBar.ShowDialog();
        }



        private void Import_Submit_Command_Click(object sender, RoutedEventArgs e)
        {
            string filePath = this.Import_FilePath_TextBox.Text;

            try
            {//是否被打开
                // Opening with write access throws if the file is missing or locked by another
                // program; the error is shown and submit stops before any import state changes.
                using (var file = System.IO.File.Open(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Write)) { file.Close(); }
            }
            catch (Exception ex)
            {
                MessageDialog.Show(ex.Message, "提示信息", MessageBoxButton.OK);
                return;
            }

            // Stays NONE when no mode box is checked.
            this.importType = ImportType.NONE;
            if (Import_AddEdit_CheckBox.IsChecked == true)
            {
                this.importType = ImportType.AddOrEdit;
            }
            else if (Import_Add_CheckBox.IsChecked == true)
            {
                this.importType = ImportType.OnlyAdd;
            }
            else if (Import_Edit_CheckBox.IsChecked == true)
            {
                this.importType = ImportType.OnlyEdit;
            }
            var curSource = Import_NetWork_ComboBox.SelectedItem as Pro.ProShenma.CommonClass.NetType;
            this.sourceType = curSource.Work;
            this.targetType = DBType.WLP;
            this.filePath = filePath;

            // Set on the static helper before ImportOperat is built.
            ImportDBTools.DbKey = dbKey; //dbkey 供导入用
            importOperat = new ImportOperat(this.filePath, this.sourceType, curSource.Name, this.targetType, importType, DataType, dbKey, SelectPlanUuid, SelectGroupUuid, Describe2Enum.Extend);
            importOperat.ExceptionAbortEvent += new Action<Exception, string>(importOperat_ExceptionAbortEvent);
            importOperat.ProgressBegin += this.importOperat_ProgressBegin;
            importOperat.ProgressChanged += this.importOperat_ProgressChanged;
            importOperat.ProgressCompleted += this.importOperat_ProgressCompleted;
            importOperat.Province_city = RegionList.Province_City;
            // The window is hidden rather than closed, so the event handlers can still set
            // ReturnResult for the caller to read.
            importOperat.StartParsing();
            this.Hide();
        }

        private void importOperat_ExceptionAbortEvent(Exception arg1, string arg2)
        {
            // An abort can arrive before ProgressBegin has created the bar, hence the null check.
            if (myProgresssBar != null)
            {
                myProgresssBar.Colse();
            }
            MessageDialog.Show(arg2, "导入提示");
            MyLog.Bll.Print.Error(arg1);
        }

        private void Import_Cancel_Command_Click(object sender, RoutedEventArgs e)
        {
            // Signals to the caller that no import took place.
            this.ReturnResult = false;
            this.Close();
        }

        private void Import_FilePath_Button_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog itemFilte = new OpenFileDialog();

            // Only a single .csv file can be chosen, and the text box changes only when the user
            // confirms.
            itemFilte.Multiselect = false;
            itemFilte.DefaultExt = ".csv";
            itemFilte.Filter = "csv file|*.csv";
            itemFilte.RestoreDirectory = true;

            var result = itemFilte.ShowDialog();
            if (result == true)
            {
                this.Import_FilePath_TextBox.Text = itemFilte.FileName;
            }
        }
    }
}
