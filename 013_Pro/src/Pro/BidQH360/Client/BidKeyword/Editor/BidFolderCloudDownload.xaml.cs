/*
 * Dialog that lets the user choose a merge option and then opens a modal progress window built
 * from this instance. SyncData hands the folder, the key, the caller-set callbacks and the shared
 * cancel object to FolderBackupHelper.SyncData as a one-item list. mCancel exists from
 * construction, so every holder of this window shares the same cancel object.
 */
using Pro.BidQH360.AccountManager.Backup;
using Pro.BidQH360.Client.Download;
using Pro.BidQH360.Model.BidData;
using Pro.Bidding.SQLite;
using System;
using System.Windows;
using System.Windows.Controls;
using log4net;
using Pro.BidQH360.Client.ExControls.Windows;
using Pro.Common;

namespace Pro.BidQH360.Client.BidKeyword.Editor
{
    /// <summary>
    /// BidFolderCloudDownload.xaml 的交互逻辑
    /// </summary>
    public partial class BidFolderCloudDownload : PopupWindow
    {
        public double Multiple { get; set; }
        private DBKey key { get; set; }
        private MBidFolder mFolder;
        public MCancel mCancel;
        public int Max = 0;
        public int Min = 0;
        /// <summary>
        /// Forwarded unchanged to FolderBackupHelper.SyncData, so the caller should assign it and
        /// TaskFinish before SyncData runs.
        /// </summary>
        public Action<string, string, string, string, bool, bool> SetMessageMethod;
        public Action<bool> TaskFinish;
        public BidFolderCloudDownload(DBKey key, MBidFolder mFolder)
        {
            mCancel = new MCancel();
            InitializeComponent();
            this.key = key;
            this.mFolder = mFolder;
            this.Btn_Sure.Click += Btn_Sure_Click;
            this.Btn_Cancle.Click += Btn_Cancle_Click;
        }

        public void SyncData()
        {
            // IsChecked is a nullable bool, so an unset radio button counts as not merging.
            mFolder.IsMerge = RadioButton_Merge.IsChecked == true ? true : false;
            FolderBackupHelper.SyncData(key, new System.Collections.Generic.List<MBidFolder>() { mFolder }, SetMessageMethod, TaskFinish, mCancel, false);
        }

        private void Btn_Sure_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            if (mFolder == null || key == null)
            {
                base.Close();
            }
            // Set before the progress window is created, so it sees Max as 9 through this
            // instance.
            Max = 9;
            BidFolderCloudDownloadProgress mBidFolderCloudDownloadProgress = new BidFolderCloudDownloadProgress(this);
            mBidFolderCloudDownloadProgress.Owner = SetMainManager.MainForm;
            mBidFolderCloudDownloadProgress.ShowDialog();
        }

        private void Btn_Cancle_Click(object sender, RoutedEventArgs e)
        {
            base.Close();
        }
    }
}
