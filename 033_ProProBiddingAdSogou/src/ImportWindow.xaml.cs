/*
 * Imports bidding data from a CSV file. The window reads the path and import mode, builds an
 * ImportBidOperat and hooks its events, starts parsing and hides itself. Begin and change events
 * drive a modal progress bar. The completion event closes the bar, raises ProgressCompleted when
 * any row succeeded, exports a result CSV and shows a summary dialog. An abort event closes the
 * bar and reports the error.
 */
using Pro.Bll.ImportExport.Bidding;
using Pro.Common;
using Pro.Common.Extensions;
using MelriRio;
using MelriRio.Progress.ProgressHandler;
using Pro.Model;
using Pro.Model.Enum;
using static Pro.Model.Enum.BaseEnum;
using Pro.ProjectInterfaces;
using System;
using System.Collections.Generic;
using System.Windows;
using Pro.Log;
using Pro.Bll.ImportExport;

namespace Pro.ProBiddingAd.Sogou
{
    public partial class ImportWindow : FixedWindow
    {
        /// <summary>
        /// Set to true when an import completes and false on cancel; callers read it after the
        /// window goes away.
        /// </summary>
        public bool ReturnResult = false;

        ImportBidOperat importOperat;
        MyLoadProgressBar myProgresssBar = null;

        DBType sourceType;
        DBType targetType;
        ImportType importType;
        ISettingItem CurrentUser;

        DBKey dbKey = new DBKey()
        {
            Type = DBType.SogouBidding
        };

        //文件路径
        string filePath = string.Empty;
        Pro.Model.Enum.DataType dataType;

        public string SelectPlanUuid{ get; set; }

        public string SelectGroupUuid { get; set; }

        public Pro.Model.Enum.DataType DataType
        {
            get { return dataType; }
            set { dataType = value; }
        }

        /// <summary>
        /// ProgressCompleted only forwards subscriptions to this private delegate, so the window
        /// alone decides when to raise it, here only when successCount is above 0.
        /// </summary>
        private event EventHandler progressCompletedHandler;
        public event EventHandler ProgressCompleted
        {
            add { this.progressCompletedHandler += value; }
            remove { this.progressCompletedHandler -= value; }

        }

        string resultFilePath = string.Empty;

        /// <summary>
        /// Passed unchanged to ImportBidOperat.
        /// </summary>
        private Dictionary<string,long> accountDictionary=null;

        public ImportWindow(Dictionary<string,long> accountDictionary)
        {
            this.InitializeComponent();
            Import_AddEdit_CheckBox.IsChecked = true;
            this.accountDictionary = accountDictionary;
        }

        private void importOperat_ProgressCompleted(object sender, EventArgs e)
        {
            // The bar is closed before the results are read.
            myProgresssBar.Colse();
            List<string> cvsHeaders = importOperat.CvsHeaders;
            List<List<string>> liCsvData = importOperat.LiCsvData;
            int _maxCount = importOperat.TotalCount;
            int successCount = importOperat.SuccessCount;
            // Failures are what remains of the total; for example, 10 rows with 7 successes give 3
            // failures.
            int failCount = _maxCount - successCount;
            // The result handling runs through the window's Dispatcher.
            this.Dispatcher.Invoke(new Action(() =>
            {
                //如果导入的有数据，就直接将导入的第三方账户插入到本地数据络
                if (successCount > 0 && progressCompletedHandler != null)
                {
                    // Subscribers receive the operation's AddBidFolder as the sender, with null
                    // event args.
                    progressCompletedHandler(importOperat.AddBidFolder, null);
                }
                resultFilePath = ImportAdapter.ExportToCSV(cvsHeaders, liCsvData);
                ReturnResult = true;
                ImportDialog msg = new ImportDialog(resultFilePath);
                msg.SetCount(_maxCount, successCount, failCount);
                msg.Owner = Application.Current.MainWindow;
                msg.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                msg.ShowDialog();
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
            // The bar's range matches the total row count, and CurrentValue follows CurruntValue
            // on each change event.
            myProgresssBar.MaxValue = importOperat.TotalCount;
            myProgresssBar.ContextTitle = "正在导入中";
            // ShowDialog keeps the bar modal until Colse is called on completion or abort.
            myProgresssBar.ShowDialog();
        }

        private void Import_Submit_Command_Click(object sender, RoutedEventArgs e)
        {
            var _filePath = Import_FilePath_TextBox.Text;
            try
            {
                // File.OpenRead fails on a locked, missing, invalid or empty path, and the
                // exception message is shown. The file is not changed.
                using (var fsr = System.IO.File.OpenRead(_filePath))
                {
                    fsr.Close();
                }
            }
            catch (Exception exp)
            {
                MessageDialog.Show(exp.Message, "提示信息", MessageBoxButton.OK);
                return;
            }


            //选择文件操作类型
            importType = ImportType.Auto;
            // The first checked box wins in this order; if none is checked, the mode stays Auto.
            if ((bool)Import_AddEdit_CheckBox.IsChecked)
            {
                importType = ImportType.AddEdit;
            }
            else if ((bool)Import_Add_CheckBox.IsChecked)
            {
                importType = ImportType.OnlyAdd;
            }
            else if ((bool)Import_Edit_CheckBox.IsChecked)
            {
                importType = ImportType.OnlyEdit;
            }
            //选择文件格式类型
            sourceType = DBType.SogouBidding;

            //选择导入操作类型
            targetType = DBType.SogouBidding;

            filePath = _filePath;

            // Only FolderFile is set here; otherwise dataType keeps whatever the DataType property
            // last set.
            if (ImportCheckBox_ContainFolder.IsChecked.Value)
            {
                this.dataType = Pro.Model.Enum.DataType.FolderFile;
            }


            // Source and target are both SogouBidding, and the import type name comes from dbKey's
            // binder value.
            importOperat = new ImportBidOperat(filePath, sourceType, dbKey.Type.GetAttachBinderDataValue(), targetType, importType, dataType, dbKey, accountDictionary);
            importOperat.ExceptionAbortEvent += new Action<Exception, string>(importOperat_ExceptionAbortEvent);
            importOperat.ProgressBegin += new EventHandler(importOperat_ProgressBegin);
            importOperat.ProgressChanged += new EventHandler(importOperat_ProgressChanged);
            importOperat.ProgressCompleted += new EventHandler(importOperat_ProgressCompleted);

            importOperat.StartParsing();

            // The window is hidden, not closed, because the later progress handlers still use its
            // fields and Dispatcher.
            this.Hide();
        }

        void importOperat_ExceptionAbortEvent(Exception arg1, string arg2)
        {
            if (myProgresssBar != null)
            {
                // The bar may not exist yet if the abort comes before ProgressBegin.
                myProgresssBar.Colse();
            }
            
            MessageDialog.Show(arg2, "导入提示");
            MyLog.Bll.Print.Error(arg1);
        }

        private void Import_Cancel_Command_Click(object sender, RoutedEventArgs e)
        {
            ReturnResult = false;
            this.Close();
        }

        /// <summary>
        /// 选择输入文件的路径
        /// </summary>
        private void Import_FilePath_Button_Click(object sender, RoutedEventArgs e)
        {
            //选择文件对话框
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.Multiselect = false;
            dlg.DefaultExt = ".csv";
            dlg.Filter = "csv file|*.csv";
            dlg.RestoreDirectory = true;

            bool? result = dlg.ShowDialog();
            // ShowDialog returns true only when a file was chosen, so a cancelled dialog leaves
            // the path unchanged.
            if (result == true && result != null)
            {
                Import_FilePath_TextBox.Text = dlg.FileName;
            }
        }
    }
}
