/*
 * Imports a CSV file of bidding keywords, optionally with folders, and shows the result. Submit
 * checks that the file can be opened, reads the import mode and data type from the check boxes,
 * hands them to an ImportBidOperat, subscribes to its events, starts parsing and hides this
 * window. The progress events create, advance and close a progress bar. On completion the window
 * raises its own ProgressCompleted if any row succeeded, writes a result CSV and shows it in an
 * ImportDialog, while an abort closes the bar, shows the message and logs the exception.
 */
using Pro.Bll.ImportExport;
using Pro.Bll.ImportExport.Bidding;
using Pro.Common;
using Pro.Common.Extensions;
using MelriRio;
using Pro.Log;
using Pro.Model;
using Pro.Model.Enum;
using static Pro.Model.Enum.BaseEnum;
using Pro.ProjectInterfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using OpenFileDialog = Microsoft.Win32.OpenFileDialog;

namespace Pro.ProBiddingAd.Baidu
{
	/// <summary>
	/// ImportWindow.xaml 的交互逻辑
	/// </summary>
	public partial class ImportWindow  : FixedWindow
	{
        /// <summary>
        /// Stays false until the completion handler runs, and Cancel sets it back to false.
        /// </summary>
        public bool ReturnResult = false;
        private ImportBidOperat importOperat;
        private MelriRio.Progress.ProgressHandler.MyLoadProgressBar myProgresssBar;
        /// <summary>
        /// Only its Type is set. ImportBidOperat receives that Bidding type directly and through
        /// GetAttachBinderDataValue.
        /// </summary>
        private DBKey dbKey = new DBKey()
        {
            Type = DBType.Bidding
        };
        DBType sourceType;
        DBType targetType;
        ImportType importType;
        private string filePath = string.Empty;
        private string resultFilePath = string.Empty;
        /// <summary>
        /// Stays BidKeyword unless the contain-folder box is checked at submit.
        /// </summary>
        private DataType dataType = DataType.BidKeyword;
        public string SelectPlanUuid { get; set; }

        public string SelectGroupUuid { get; set; }

        private ISettingItem CurrentUser;
        /// <summary>
        /// Passed unchanged to ImportBidOperat.
        /// </summary>
        private Dictionary<string, long> accountDictionary;

        /// <summary>
        /// Raised with importOperat.AddBidFolder as sender and null args, and only when at least
        /// one row succeeded.
        /// </summary>
        public event EventHandler ProgressCompleted;

        public ImportWindow(Dictionary<string, long > accountDictionary)
        {
            this.InitializeComponent();
            this.Import_AddEdit_CheckBox.IsChecked = true;
            this.accountDictionary = accountDictionary;
        }

        /// <summary>
        /// 导入进度完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void importOperat_ProgressCompleted(object sender, EventArgs e)
        {
            // The bar is closed before the counts are read.
            this.myProgresssBar.Colse();
            List<string> cvsHeaders = this.importOperat.CvsHeaders;//导入时可扩展列
            List<List<string>> liCsvData = this.importOperat.LiCsvData;

            int _maxCount = this.importOperat.TotalCount;//总条数
            int successCount = this.importOperat.SuccessCount;//计算成功条数
            // Computed from the other two counts: 120 total rows with 100 successes gives 20
            // failures.
            int failCount = _maxCount - successCount;
            // Invoke runs the block on the window's dispatcher thread and waits for it to finish,
            // including the modal ImportDialog, before returning to the caller.
            this.Dispatcher.Invoke(new Action(delegate()
            {
                if (successCount > 0 && this.ProgressCompleted != null)
                {
                    this.ProgressCompleted(this.importOperat.AddBidFolder, null);
                }
                // The result file is written even when every row failed, and its path is passed to
                // ImportDialog.
                this.resultFilePath = ImportAdapter.ExportToCSV(cvsHeaders, liCsvData);
                ReturnResult = true;
                ImportDialog dialog = new ImportDialog(this.resultFilePath);
                dialog.SetCount(_maxCount,successCount,failCount);
                // Owned by the main window, since this window is hidden by then.
                dialog.Owner = Application.Current.MainWindow;
                dialog.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
                dialog.ShowDialog();
            }));
        }

        /// <summary>
        /// 导入进度改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void importOperat_ProgressChanged(object sender, EventArgs e)
        {
            // MaxValue was set to TotalCount in ProgressBegin, so this value runs from 0 up to the
            // total.
            this.myProgresssBar.CurrentValue = this.importOperat.CurruntValue;
        }

        /// <summary>
        /// 导入进度开始
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void importOperat_ProgressBegin(object sender, EventArgs e)
        {
            // Each import run creates a new bar, and the completion or abort handler closes it.
            this.myProgresssBar = new MelriRio.Progress.ProgressHandler.MyLoadProgressBar();
            this.myProgresssBar.MinValue = 0;
            this.myProgresssBar.MaxValue = this.importOperat.TotalCount;
            this.myProgresssBar.ContextTitle = "正在导入中";
            this.myProgresssBar.ShowDialog();
        }

        private void Import_Submit_Command_Click(object sender, RoutedEventArgs e)
        {
            string _importFile = this.Import_FilePath_TextBox.Text;
            try
            {
                // Opening for read and closing at once checks the file exists and is not held by
                // another program, without changing it. Any failure shows its message and stops
                // the import.
                using (FileStream fs = System.IO.File.OpenRead(_importFile))
                {
                    fs.Close();
                }
            }
            catch (Exception ex)
            {
                MessageDialog.Show(ex.Message, "提示信息",MessageBoxButton.OK);
                return;
            }
            // If no box is checked, default(ImportType) stays. When several are checked, AddEdit
            // wins over Add, and Add wins over Edit.
            this.importType = default(ImportType);
            if (this.Import_AddEdit_CheckBox.IsChecked.Value)
                this.importType = ImportType.AddEdit;
            else if (this.Import_Add_CheckBox.IsChecked.Value)
                this.importType = ImportType.Add;
            else if (this.Import_Edit_CheckBox.IsChecked.Value)
                this.importType = ImportType.Edit;
            this.sourceType = DBType.Bidding; 
            this.targetType = DBType.Bidding; 
            this.filePath = _importFile;
            if(this.ImportCheckBox_ContainFolder.IsChecked.Value)
            {
                this.dataType=DataType.Bidding;
            }
            this.importOperat = new ImportBidOperat(filePath, sourceType,
                                                    this.dbKey.Type.GetAttachBinderDataValue(),
                                                    targetType, importType, dataType,this.dbKey, this.accountDictionary);
            this.importOperat.ExceptionAbortEvent += new Action<Exception, string>(importOperat_ExceptionAbortEvent);
            this.importOperat.ProgressBegin += new EventHandler(importOperat_ProgressBegin);
            this.importOperat.ProgressChanged += new EventHandler(importOperat_ProgressChanged);
            this.importOperat.ProgressCompleted += new EventHandler(importOperat_ProgressCompleted);
            // The events are attached before parsing starts, so ProgressBegin is not missed.
            this.importOperat.StartParsing();
            // The window is hidden, not closed, because the completion and abort handlers still
            // use its fields and dispatcher.
            Hide();
        }

        void importOperat_ExceptionAbortEvent(Exception arg1, string arg2)
        {
            // The bar may not exist yet if the abort comes before ProgressBegin.
            if (this.myProgresssBar != null)
                this.myProgresssBar.Colse();
            MessageDialog.Show(arg2, "导入提示");
            MyLog.Bll.Print.Error(arg1);
        }

        private void Import_Cancel_Command_Click(object sender, RoutedEventArgs e)
        {
            ReturnResult = false;
            // Closes with ReturnResult false.
            this.Close();
        }

        private void Import_FilePath_Button_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Multiselect = false;
            // Only .csv files are offered. Submit reads the path from the text box, not from this
            // dialog.
            dialog.DefaultExt = ".csv";
            dialog.Filter = "csv file|*.csv";
            dialog.RestoreDirectory = true;

            if (dialog.ShowDialog() == true)
            {
                // The text is replaced only when the user confirms the dialog.
                this.Import_FilePath_TextBox.Text = dialog.FileName;
            }
        }
	}
}
