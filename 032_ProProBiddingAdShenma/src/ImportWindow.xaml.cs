/*
 * Starts a bidding CSV import and reports its outcome. On submit the chosen file is test-opened,
 * and an ImportBidOperat is built with Bidding as both source and target plus the account
 * dictionary. Its events are hooked, parsing starts and the window hides. The operation's
 * ProgressBegin shows a progress bar sized to TotalCount, and ProgressChanged moves it.
 * ProgressCompleted closes the bar, raises this window's ProgressCompleted when anything
 * succeeded, writes a result CSV and shows the counts in an ImportDialog. An abort event closes
 * the bar, shows the message and logs the exception.
 */
using Microsoft.Win32;
using Pro.Bll.ImportExport;
using Pro.Bll.ImportExport.Bidding;
using Pro.Common;
using Pro.Common.Extensions;
using MelriRio;
using MelriRio.Progress.ProgressHandler;
using Pro.Log;
using Pro.Model;
using Pro.Model.Enum;
using static Pro.Model.Enum.BaseEnum;
using Pro.ProjectInterfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;

namespace Pro.ProBiddingAd.Shenma
{
    public partial class ImportWindow : FixedWindow
    {
        /// <summary>
        /// Set to true when the import completes and false on cancel.
        /// </summary>
        public bool ReturnResult;
        private ImportBidOperat importOperat;
        private MyLoadProgressBar myProgresssBar;
        private DBType sourceType;
        private DBType targetType;
        private ImportType importType;
        private Dictionary<string, long> accountDictionary;

        public string SelectPlanUuid { get; set; }

        public string SelectGroupUuid { get; set; }

        /// <summary>
        /// Raised with importOperat.AddBidFolder as sender and null args, and only when at least
        /// one row succeeded.
        /// </summary>
        public event EventHandler ProgressCompleted;

        private DBKey dbKey = new DBKey() { Type = DBType.Bidding };
        private string filePath = string.Empty;
        private string resultFilePath = string.Empty;
        /// <summary>
        /// Switched to BiddingFolder on submit when the folder box is checked.
        /// </summary>
        private DataType dataType = DataType.Bidding;

        public ImportWindow(Dictionary<string, long> accountDictionary)
        {
            InitializeComponent();
            // AddEdit is preselected, so importType is AddEdit unless the user changes the boxes.
            Import_AddEdit_CheckBox.IsChecked = true;
            this.accountDictionary = accountDictionary;
        }

        private void importOperat_ProgressCompleted(object sender, EventArgs e)
        {
            myProgresssBar.Colse();
            List<string> cvsHeaders = importOperat.CvsHeaders;
            List<List<string>> liCsvData = importOperat.LiCsvData;
            int _maxCount = importOperat.TotalCount;
            int successCount = importOperat.SuccessCount;
            // For example, TotalCount 10 with SuccessCount 7 gives 3 failures.
            int failCount = _maxCount - successCount;
            // Dispatcher.Invoke runs the block on the UI thread, where the event is raised and the
            // result dialog is created.
            Dispatcher.Invoke(new Action(() =>
            {
                EventHandler handler = ProgressCompleted;
                if (successCount > 0 && handler != null)
                {
                    handler(importOperat.AddBidFolder, null);
                }
                resultFilePath = ImportAdapter.ExportToCSV(cvsHeaders, liCsvData);
                ReturnResult = true;
                ImportDialog dialog = new ImportDialog(resultFilePath);
                dialog.SetCount(_maxCount, successCount, failCount);
                // The dialog is owned by the main window because this window was hidden when the
                // import started.
                dialog.Owner = Application.Current.MainWindow;
                dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                dialog.ShowDialog();
            }));
        }

        private void importOperat_ProgressChanged(object sender, EventArgs e)
        {
            myProgresssBar.CurrentValue = importOperat.CurruntValue;
        }

        private void importOperat_ProgressBegin(object sender, EventArgs e)
        {
            myProgresssBar = new MyLoadProgressBar();
            myProgresssBar.MinValue = 0;
            myProgresssBar.MaxValue = importOperat.TotalCount;
            myProgresssBar.ContextTitle = "正在导入中";
            myProgresssBar.ShowDialog();
        }

        private void Import_Submit_Command_Click(object sender, RoutedEventArgs e)
        {
            string path = Import_FilePath_TextBox.Text;
            try
            {
                // Opening for read checks that the file exists and is not locked by another
                // program; File.OpenRead does not change the file. Any error is shown and the
                // import never starts.
                using (FileStream stream = File.OpenRead(path))
                {
                    stream.Close();
                }
            }
            catch (Exception ex)
            {
                MessageDialog.Show(ex.Message, "提示信息", MessageBoxButton.OK);
                return;
            }
            importType = ImportType.None;
            // The order of these checks sets precedence: AddEdit wins over Add, Add wins over
            // Edit, and if no box is checked the type stays None.
            if (Import_AddEdit_CheckBox.IsChecked.Value)
            {
                importType = ImportType.AddEdit;
            }
            else if (Import_Add_CheckBox.IsChecked.Value)
            {
                importType = ImportType.Add;
            }
            else if (Import_Edit_CheckBox.IsChecked.Value)
            {
                importType = ImportType.Edit;
            }
            sourceType = DBType.Bidding;
            targetType = DBType.Bidding;
            filePath = path;
            if (ImportCheckBox_ContainFolder.IsChecked.Value)
            {
                dataType = DataType.BiddingFolder;
            }
            // The third argument is the attached binder value of the Bidding type, read from
            // dbKey.
            importOperat = new ImportBidOperat(filePath, sourceType, EnumExtensions.GetAttachBinderDataValue(dbKey.Type), targetType, importType, dataType, dbKey, accountDictionary);
            // All handlers are attached before StartParsing, so no progress or abort event goes
            // unhandled.
            importOperat.ExceptionAbortEvent += importOperat_ExceptionAbortEvent;
            importOperat.ProgressBegin += importOperat_ProgressBegin;
            importOperat.ProgressChanged += importOperat_ProgressChanged;
            importOperat.ProgressCompleted += importOperat_ProgressCompleted;
            importOperat.StartParsing();
            // Hide keeps the window alive, so its fields and event handlers are still in place
            // when the completion handler runs.
            Hide();
        }

        private void importOperat_ExceptionAbortEvent(Exception arg1, string arg2)
        {
            // The bar exists only after ProgressBegin, so an abort that comes earlier has no bar
            // to close.
            if (myProgresssBar != null)
            {
                myProgresssBar.Colse();
            }
            MessageDialog.Show(arg2, "导入提示");
            MyLog.Bll.Print.Error(arg1);
        }

        private void Import_Cancel_Command_Click(object sender, RoutedEventArgs e)
        {
            ReturnResult = false;
            Close();
        }

        private void Import_FilePath_Button_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Multiselect = false;
            // The filter limits the picker to .csv files, which is the format ImportBidOperat is
            // given to parse.
            dialog.DefaultExt = ".csv";
            dialog.Filter = "csv file|*.csv";
            dialog.RestoreDirectory = true;
            if (dialog.ShowDialog() == true)
            {
                Import_FilePath_TextBox.Text = dialog.FileName;
            }
        }
    }
}
