/*
 * A dialog for choosing the folder where report PDFs are stored. The path can be the desktop, a
 * per-account folder under a drive chosen by ComputerHelper, a browsed folder, or typed text. On
 * save, the folder is created if needed. If an earlier folder was given and differs from the new
 * one, ignoring case, a BackgroundWorker copies the existing report PDFs across, then the dialog
 * closes. The caller reads ReturnResult to learn whether the dialog ended through save or cancel.
 */
using Pro.Common.Utils;
using Pro.ProReportCenter.Common;
using Pro.ProReportCenter.Model;
using Pro.ProjectInterfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

namespace Pro.ProReportCenter.Control
{
    /// <summary>
    /// SetFolder.xaml 的交互逻辑
    /// </summary>
    public partial class SetFolder : FixedWindow
    {
        /// <summary>
        /// Set to true after a save that needs no copying or after the copy worker completes, and
        /// to false on cancel.
        /// </summary>
        public bool ReturnResult = false;
        private ISettingItem user = null;
        private BackgroundWorker worker = new BackgroundWorker();
        private string oldPath = string.Empty;
        public string OldPath
        {
            get
            {
                return oldPath;
            }

            set
            {
                oldPath = value;
            }
        }

        private string folderPath = string.Empty;
        public string FolderPath
        {
            get
            {
                return folderPath;
            }

            // Writing the property also pushes the value into the text box, while typing in the
            // text box only updates the backing field.
            set
            {
                folderPath = value;
                SetTextBox();
            }
        }

        /// <summary>
        /// When oldPath is null or empty, the text box starts blank and a later save skips copying.
        /// </summary>
        public SetFolder(ISettingItem user, string oldPath)
        {
            this.InitializeComponent();
            OldPath = oldPath;
            this.user = user;
            this.Button_Save.Click += Button_Save_Click;
            this.Button_Cancle.Click += Button_Cancle_Click;
            this.Button_Scan.Click += Button_Scan_Click;
            this.RadioButton_DT.Checked += RadioButton_DT_Checked;
            this.RadioButton_Dj.Checked += RadioButton_Dj_Checked;
            this.TextBox_FolderAddress.TextChanged += TextBox_FolderAddress_TextChanged;
            this.Closed += SetFolder_Closed;
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += Worker_DoWork;
            worker.ProgressChanged += Worker_ProgressChanged;
            worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
            worker.WorkerReportsProgress = true;
            if (!string.IsNullOrEmpty(this.OldPath))
            {
                this.FolderPath = OldPath;
            }
        }

        private void SetFolder_Closed(object sender, EventArgs e)
        {
            if (worker.IsBusy)
            {
                worker.CancelAsync();
            }
        }

        private void TextBox_FolderAddress_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Assigns the field, not FolderPath, so setting the text from SetTextBox does not
            // trigger another text update.
            folderPath = TextBox_FolderAddress.Text.Trim();
        }

        private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            copystatus.Content = "重新生成中,请稍后...";
        }

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ReturnResult = true;
            Close();
        }

        /// <summary>
        /// Runs on the worker thread; the one-second pause after reporting progress leaves the
        /// status message on screen before any copying starts.
        /// </summary>
        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            worker.ReportProgress(0);
            Thread.Sleep(1000);
            // No copying happens when there is no earlier folder or the paths match ignoring case,
            // e.g. "D:\Rep" and "d:\rep".
            if (string.IsNullOrEmpty(oldPath) || FolderPath.ToLower().Equals(oldPath.ToLower()))
            {
                return;
            }
            if (!Directory.Exists(this.FolderPath))
            {
                Directory.CreateDirectory(this.FolderPath);
            }
            // Each history record's fileName is stored without an extension, so ".pdf" is appended
            // when building both paths.
            List<MReportItem> reportList = new DownLoadReport(this.user).GetHistoryRecord();
            foreach (var report in reportList)
            {
                // With OldPath "C:\A" and fileName "r1", this gives "C:\A\r1.pdf".
                string oldFileName = Path.Combine(OldPath, report.fileName) + ".pdf";
                string newFileName = Path.Combine(this.FolderPath, report.fileName) + ".pdf";
                try
                {
                    if (File.Exists(oldFileName))
                    {
                        // With overwrite false, an existing target file raises an exception that
                        // is swallowed, so that file is skipped and the loop continues with the
                        // rest.
                        File.Copy(oldFileName, newFileName, false);
                    }
                }
                catch (Exception)
                {

                }
            }          
        }

        private void Button_Save_Info_Change(object sender, RoutedEventArgs e)
        {
            worker.RunWorkerAsync();
        }

        private void RadioButton_Dj_Checked(object sender, RoutedEventArgs e)
        {
            // Falls back to the current working directory when no drive is returned.
            string bootDir = ComputerHelper.GetLargestDriver();
            if (string.IsNullOrEmpty(bootDir))
            {
                bootDir = Environment.CurrentDirectory;
            }
            if (this.user != null)
            {
                // Builds <drive>\ProReport\ProCommander\<AccountID>; without a user, the drive
                // root alone is used.
                string folderPath1 = System.IO.Path.Combine(bootDir, "ProReport");
                string folderPath2 = System.IO.Path.Combine(folderPath1, "ProCommander");
                string folderPath3 = System.IO.Path.Combine(folderPath2, this.user.AccountID);
                FolderPath = folderPath3;
            }
            else
            {
                FolderPath = bootDir;
            }
        }

        private void RadioButton_DT_Checked(object sender, RoutedEventArgs e)
        {
            FolderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);
        }
        private void Button_Scan_Click(object sender, RoutedEventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.Description = "请选择新存储路径";
            // Dismissing the browser clears the path instead of keeping the previous one.
            if (System.Windows.Forms.DialogResult.OK == fbd.ShowDialog())
            {
                FolderPath = fbd.SelectedPath;
            }
            else
            {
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
            // The text box, not FolderPath, is the source here, so typed edits are what gets
            // saved.
            string tmpPath = this.TextBox_FolderAddress.Text.Trim();
            if (string.IsNullOrEmpty(tmpPath))
            {
                this.TextBox_FolderAddress.Focus();
                return;
            }
            try
            {
                // A path that cannot be created leaves the dialog open with focus on the text box.
                if (!Directory.Exists(tmpPath))
                {
                    Directory.CreateDirectory(tmpPath);
                }
            }
            catch (Exception)
            {
                this.TextBox_FolderAddress.Focus();
                return;
            }
            // Same comparison as in Worker_DoWork, so the dialog closes at once in exactly the
            // cases where the worker would copy nothing.
            if (string.IsNullOrEmpty(this.OldPath) || tmpPath.ToLower().Equals(this.OldPath.ToLower()))
            {
                ReturnResult = true;
                this.Close();
            }
            else
            {
                // Disabling the button stops a second click from calling RunWorkerAsync while the
                // worker is busy, which BackgroundWorker rejects with an exception.
                Button_Save.IsEnabled = false;
                worker.RunWorkerAsync();
            }
        }

        private void SetTextBox()
        {     
            // Only the FolderPath setter calls this.
            TextBox_FolderAddress.Text = FolderPath;        
        }
    }
}
