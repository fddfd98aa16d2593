/*
 * A dialog for choosing the folder that reports are downloaded to: the desktop, a per-account
 * folder on the largest drive, or a folder picked in a browser dialog. FolderPath and the text box
 * mirror each other, and saving reads the trimmed text box. Saving creates the folder, then closes
 * at once if there is nothing to move. Otherwise a background worker copies the download history's
 * reports from OldPath into the new folder before closing. ReturnResult tells the caller whether
 * the choice was accepted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Forms;
using Pro.ProjectInterfaces;
using Pro.ProReportCenterQH360.Common;
using Pro.ProReportCenterQH360.Model;
using ComputerHelper = Pro.Common.ComputerHelper;

namespace Pro.ProReportCenterQH360.Control
{
    /// <summary>
    /// SetFolder.xaml 的交互逻辑
    /// </summary>
    public partial class SetFolder : FixedWindow
    {
        #region 属性
        /// <summary>
        /// Set to true on a save that closes directly or when the copy worker finishes, and false
        /// on Cancel. It stays false if the window is closed any other way.
        /// </summary>
        public bool ReturnResult;
        private ISettingItem mUser;
        public string OldPath
        {
            get { return _oldPath; }
            set { _oldPath = value; }
        }
        private string _oldPath;
        public string FolderPath
        {
            get { return _folderPath; }
            set 
            { 
                // The setter pushes the value into the text box. TextChanged then writes the
                // trimmed text back to _folderPath rather than through this setter, which avoids
                // an endless update loop.
                _folderPath = value;
                PathToTextBox();
            }
        }
        private string _folderPath;
        BackgroundWorker backgroundWorker = new BackgroundWorker();
        #endregion
        public SetFolder(ISettingItem user, string oldPath)
        {
            InitializeComponent();
            OldPath = oldPath;
            mUser = user;
            Button_Save.Click += new RoutedEventHandler(Button_Save_Click);
            Button_Cancle.Click += new RoutedEventHandler(Button_Cancle_Click);
            Button_Scan.Click += new RoutedEventHandler(Button_Scan_Click);
            RadioButton_DT.Checked += new RoutedEventHandler(RadioButton_DT_Checked);
            RadioButton_Dj.Checked += new RoutedEventHandler(RadioButton_Dj_Checked);
            TextBox_FolderAddress.TextChanged += new TextChangedEventHandler(TextBox_FolderAddress_TextChanged);
            Closed += new EventHandler(SetFolder_Closed);
            backgroundWorker.WorkerSupportsCancellation = true;
            backgroundWorker.DoWork += backgroundWorker_DoWork;
            backgroundWorker.ProgressChanged += backgroundWorker_ProgressChanged;
            backgroundWorker.RunWorkerCompleted += backgroundWorker_RunWorkerCompleted;
            backgroundWorker.WorkerReportsProgress = true;
            // With no old path, the text box keeps whatever the XAML gives it.
            if (!string.IsNullOrEmpty(OldPath))
            {
                FolderPath = OldPath;
            }
        }

        private void SetFolder_Closed(object sender, EventArgs e)
        {
            // Requests cancellation only when a copy is still running as the window closes.
            if(backgroundWorker.IsBusy)
            {
                backgroundWorker.CancelAsync();
            }
        }

        private void TextBox_FolderAddress_TextChanged(object sender, TextChangedEventArgs e)
        {
            // This keeps FolderPath equal to the trimmed text, which DoWork later reads as the
            // copy target.
            _folderPath = TextBox_FolderAddress.Text.Trim();
        }

        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            copystatus.Content = "同步中...";
        }

        /// <summary>
        /// Runs whether the copy happened or DoWork returned early, so reaching this point always
        /// counts as a successful save.
        /// </summary>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ReturnResult = true;
            Close();
        }

        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Shows the "syncing" label on the UI thread before the pause and the copy begin.
            backgroundWorker.ReportProgress(0);
            Thread.Sleep(1000);
            // The comparison ignores case, so "D:\Reports" and "d:\reports" skip the copy. A
            // trailing backslash still makes two paths differ.
            if (string.IsNullOrEmpty(OldPath) || FolderPath.ToLower().Equals(OldPath.ToLower()))
            {
                return;
            }
            if (!Directory.Exists(FolderPath))
            {
                Directory.CreateDirectory(FolderPath);
            }
            // Only reports in the download history are copied, each named "<fileName>.csv" (an
            // analysis report "<fileName>.xlsx"); other files in the old folder stay behind.
            List<MReportItem> historyList = new DownLoadReport(mUser).GetHistoryRecord();

            foreach (MReportItem item in historyList)
            {
                // For example, old path "D:\Old", fileName "sales" and Extension ".csv" give
                // "D:\Old\sales.csv". The target is built the same way under FolderPath.
                string copySource = Path.Combine(OldPath, item.fileName) + item.Extension;
                string copyTarget =  Path.Combine(FolderPath, item.fileName) + item.Extension;
                try
                {
                    if (File.Exists(copySource))
                    {
                        // With overwrite false, an existing target throws. The catch below then
                        // skips that report and the loop moves on to the next one.
                        File.Copy(copySource, copyTarget, false);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        private void Button_Copy_Click(object sender, RoutedEventArgs e)
        {
            backgroundWorker.RunWorkerAsync();

        }

        private void RadioButton_Dj_Checked(object sender, RoutedEventArgs e)
        {
            // Falls back to the process's current directory when no drive is reported.
            string disk = ComputerHelper.GetLargestDriver();
            if (string.IsNullOrEmpty(disk))
            {
                disk = System.Environment.CurrentDirectory;
            }
            if (mUser != null)
            {
                // With a user, reports go to <drive>\MiredorDownload\Report\<AccountID>, giving
                // each account its own folder.
                string mDownLoadPathForObvira = Path.Combine(disk, "MiredorDownload");
                string mDirPath = Path.Combine(mDownLoadPathForObvira, "Report");
                string mPath = Path.Combine(mDirPath, mUser.AccountID);
                FolderPath = mPath;
            }
            else
            {
                // Without a user, the folder is the drive or directory itself, with no per-account
                // subfolder.
                FolderPath = disk;
            }
        }

        private void RadioButton_DT_Checked(object sender, RoutedEventArgs e)
        {
            FolderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);
        }

        private void Button_Scan_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
            dialog.Description = "请选择文件路径";
            if (System.Windows.Forms.DialogResult.OK == dialog.ShowDialog())
            {
                FolderPath = dialog.SelectedPath;
            }
            else
            {
                // Dismissing the browser dialog clears the path instead of keeping the previous
                // one.
                FolderPath = string.Empty;
            }
        }

        private void Button_Cancle_Click(object sender, RoutedEventArgs e)
        {
            ReturnResult = false;
            Close();
        }

        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            // Uses the text box rather than FolderPath, so typed edits count.
            string folder = TextBox_FolderAddress.Text.Trim();
            if (string.IsNullOrEmpty(folder))
            {
                TextBox_FolderAddress.Focus();
                return;
            }
            // 创建目录
            try
            {
                // If the folder can't be created, for example because of invalid characters or
                // denied access, focus returns to the box and the window stays open.
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
            }
            catch (Exception)
            {
                TextBox_FolderAddress.Focus();
                return;
            }

            // With no previous folder, or with the same folder again, there is nothing to copy, so
            // the window closes as accepted.
            if (string.IsNullOrEmpty(OldPath) || folder.ToLower().Equals(OldPath.ToLower()))
            {
                ReturnResult = true;
                Close();
                return;
            }
            // Disabling Save prevents a second RunWorkerAsync while the worker is busy, which
            // would throw.
            Button_Save.IsEnabled = false;
            backgroundWorker.RunWorkerAsync();
        }

        private void PathToTextBox()
        {
            TextBox_FolderAddress.Text = FolderPath;
        }
    }
}
