/*
 * Imports bidding data from a CSV file the user picks. Submit checks that the file opens, turns
 * the mode checkboxes into an ImportType, builds an ImportBidOperat with the account map,
 * subscribes to its events, starts parsing and hides the window. The progress events drive a modal
 * bar: begin creates it sized to the total row count, each change moves it, and completion closes
 * it, notifies ProgressCompleted subscribers, writes a result CSV and shows the counts in an
 * ImportDialog. An abort closes the bar if there is one, shows the message and logs the exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Forms;
using Pro.Bll.ImportExport.Bidding;
using MelriRio;
using MelriRio.Component;
using MelriRio.Controls;
using MelriRio.Progress;
using Pro.Model;
using Pro.Model.Enum;
using static Pro.Model.Enum.BaseEnum;
using Pro.ProjectInterfaces;
using Pro.Bll.ImportExport;
using MelriRio.Progress.ProgressHandler;
using System.Windows.Interop;
using Pro.Log;
using Pro.Common;
using Pro.Common.Extensions;

namespace Pro.ProBiddingAd.QH360
{
    /// <summary>
    /// ImportWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ImportWindow
    {
        /// <summary>
        /// Set to true once an import completes and to false on cancel; other paths leave it
        /// unchanged.
        /// </summary>
        public bool ReturnResult;
        ImportBidOperat importOperat;
        MyLoadProgressBar myProgresssBar;
        public string SelectPlanUuid { get; set; }

        public string SelectGroupUuid { get; set; }

        /// <summary>
        /// 价格中简单的type SimplePrice的时候需要前端传 DateType来保证数据类型
        /// 默认为0 代表Price类型 为 3代表关键词类型
        /// </summary>
        public DataType DataType
        {
            get { return dataType; }
            set { dataType = value; }
        }

        public event EventHandler ProgressCompleted;

        private DBKey dbKey = new DBKey { Type = DBType.Bidding };
        private string filePath = string.Empty;
        private string resultFilePath = string.Empty;
        private DBType sourceType;
        private DBType targetType;
        private ImportType importType;
        private ISettingItem CurrentUser;

        /// <summary>
        /// Keeps the value set through DataType unless the folder checkbox switches it to Folder on
        /// submit.
        /// </summary>
        private DataType dataType;

        /// <summary>
        /// Passed unchanged to ImportBidOperat; this window does not read it.
        /// </summary>
        private Dictionary<string, Int64> accountDictionary;

        /// <summary>
        /// 导入窗口
        /// </summary>
        public ImportWindow(Dictionary<string, Int64> accountDictionary)
        {
            InitializeComponent();
            // Add-and-edit is the default mode until the user changes the checkboxes.
            this.Import_AddEdit_CheckBox.IsChecked = true;
            this.accountDictionary = accountDictionary;
        }

        /// <summary>
        /// 完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void importOperat_ProgressCompleted(object sender, EventArgs e)
        {

            myProgresssBar.Colse();

            List<string> cvsHeaders = importOperat.CvsHeaders;
            List<List<string>> liCsvData = importOperat.LiCsvData;

            // The counts come from the operation. For example, 10 rows with 7 successes give 3
            // failures.
            int _maxCount = importOperat.TotalCount;
            int successCount = importOperat.SuccessCount;
            int failCount = _maxCount - successCount;

            // Raising the event, exporting the CSV and showing the result dialog run synchronously
            // on the window's UI thread through the Dispatcher.
            this.Dispatcher.Invoke(new Action(() =>
                {
                    // Subscribers are told only when at least one row succeeded. They receive the
                    // operation's AddBidFolder as the sender and null event args.
                    if (successCount > 0 && ProgressCompleted != null)
                    {
                        ProgressCompleted(importOperat.AddBidFolder, null);
                    }

                    // The headers and rows kept by the operation are written to a CSV, and its
                    // path is handed to ImportDialog.
                    resultFilePath = ImportAdapter.ExportToCSV(cvsHeaders, liCsvData);
                    ReturnResult = true;
                    ImportDialog importDialog = new ImportDialog(resultFilePath);
                    importDialog.SetCount(_maxCount, successCount, failCount);
                    importDialog.Owner = System.Windows.Application.Current.MainWindow;
                    importDialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    importDialog.ShowDialog();
                }));
        }

        void importOperat_ProgressChanged(object sender, EventArgs e)
        {
            myProgresssBar.CurrentValue = importOperat.CurruntValue;
        }

        void importOperat_ProgressBegin(object sender, EventArgs e)
        {
            myProgresssBar = new MyLoadProgressBar();
            myProgresssBar.MinValue = 0;
            // The bar's range is 0 to the operation's TotalCount; ProgressChanged copies
            // CurruntValue into it.
            myProgresssBar.MaxValue = importOperat.TotalCount;
            myProgresssBar.ContextTitle = "正在导入中";
            // ShowDialog is modal, so this handler does not return until the bar window closes.
            myProgresssBar.ShowDialog();
        }

        /// <summary>
        /// 确定导入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Import_Submit_Command_Click(object sender, RoutedEventArgs e)
        {
            var path = this.Import_FilePath_TextBox.Text;
            try
            {
                // Opening for read checks that the file exists and is not locked. OpenRead does
                // not change the file. An empty path throws, and its message is shown.
                using (var fileStream = File.OpenRead(path))
                {
                    fileStream.Close();
                }
            }
            catch (Exception ex)
            {
                MessageDialog.Show(ex.Message, "提示信息", MessageBoxButton.OK);
                return;
            }

            // The checkboxes are read in priority order AddEdit, Add, Edit; if none is checked,
            // the import covers All.
            this.importType = ImportType.All;

            if (this.Import_AddEdit_CheckBox.IsChecked.Value)
            {
                this.importType = ImportType.AddEdit;
            }
            else if (this.Import_Add_CheckBox.IsChecked.Value)
            {
                this.importType = ImportType.Add;
            }
            else if (this.Import_Edit_CheckBox.IsChecked.Value)
            {
                this.importType = ImportType.Edit;
            }


            this.sourceType = DBType.Bidding;
            this.targetType = DBType.Bidding;
            this.filePath = path;

            if (this.ImportCheckBox_ContainFolder.IsChecked.Value)
            {
                dataType = DataType.Folder;
            }

            this.importOperat = new ImportBidOperat(filePath, sourceType, dbKey.Type.GetAttachBinderDataValue(),
                targetType, importType, dataType, this.dbKey, this.accountDictionary);

            // Handlers are attached before StartParsing so that no begin, progress or abort event
            // raised by it is missed.
            this.importOperat.ExceptionAbortEvent += importOperat_ExceptionAbortEvent;

            this.importOperat.ProgressBegin += importOperat_ProgressBegin;
            this.importOperat.ProgressChanged += importOperat_ProgressChanged;
            this.importOperat.ProgressCompleted += importOperat_ProgressCompleted;

            this.importOperat.StartParsing();
            // The window is hidden, not closed, so its fields and handlers stay in use for the
            // later progress events.
            this.Hide();
        }

        void importOperat_ExceptionAbortEvent(Exception arg1, string arg2)
        {
            // The bar is null if the abort happens before ProgressBegin has run.
            if (this.myProgresssBar != null)
            {
                this.myProgresssBar.Colse();
            }
            // arg2 is the text shown to the user, and arg1 is the exception written to the log.
            MelriRio.MessageDialog.Show(arg2, "导入提示");
            MyLog.Bll.Print.Error(arg1);
        }

        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Import_Cancel_Command_Click(object sender, RoutedEventArgs e)
        {
            this.ReturnResult = false;
            this.Close();
        }

        /// <summary>
        /// 浏览路径
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Import_FilePath_Button_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
            openFileDialog.Multiselect = false;
            openFileDialog.DefaultExt = ".csv";
            openFileDialog.Filter = "csv file|*.csv";
            openFileDialog.RestoreDirectory = true;
            var result = openFileDialog.ShowDialog();
            // GetValueOrDefault is true only when the user confirmed a file; cancelling leaves the
            // current path unchanged.
            if (result.GetValueOrDefault() && result != null)
            {
                this.Import_FilePath_TextBox.Text = openFileDialog.FileName;
            }
        }
    }
}
