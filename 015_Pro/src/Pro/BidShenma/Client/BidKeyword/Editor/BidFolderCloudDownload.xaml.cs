/*
 * Runs a data sync for one bid folder under a database key, and the user picks merge or overwrite
 * with a radio button. On confirm, the window opens a progress dialog and hands it this window.
 * SyncData then passes the key, the single folder, the merge flag, the shared cancel object and
 * the two callback fields to FolderBackupHelper.SyncData.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using System.Security.AccessControl;
using Pro.BidShenma.Client.ExControls.Windows;
using Pro.Bidding.SQLite;
using Pro.BidShenma.AccountManager.Backup;
using Pro.BidShenma.Client.Download;
using Pro.BidShenma.Model;
using Pro.BidShenma.Model.BidData;

namespace Pro.BidShenma.Client.BidKeyword.Editor
{
    /// <summary>
    /// BidFolderCloudDownload.xaml 的交互逻辑
    /// </summary>
    public partial class BidFolderCloudDownload : PopupWindow
    {
        private Pro.Bidding.SQLite.DBKey _key;
        private MBidFolder _mFolder;
        /// <summary>
        /// Passed to the sync call, so a cancel request set on this object can reach the running
        /// sync.
        /// </summary>
        public MCancel mCancel = new MCancel();

        private double _Multiple;
        public double Multiple
        {
            get { return _Multiple; }
            set { _Multiple = value; }
        }
        public int Max = 0;
        public int Min = 0;



        public BidFolderCloudDownload(Pro.Bidding.SQLite.DBKey key, MBidFolder mFolder)
        {
            InitializeComponent();

            _key = key;
            _mFolder = mFolder;

            this.Btn_Sure.Click += new RoutedEventHandler(Btn_Sure_Click);
            this.Btn_Cancle.Click += new RoutedEventHandler(Btn_Cancle_Click);
        }

        private void Btn_Sure_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;

            // With no folder or no key there is nothing to sync, so the window closes without
            // opening the progress dialog.
            if (_mFolder == null || _key == null)
            {
                this.Close();
                return;
            }
            this.Max = 9;
            BidFolderCloudDownloadProgress p = new BidFolderCloudDownloadProgress(this);
            p.Owner = SetMainManager.MainForm;
            p.ShowDialog();//覆盖该方案功能弹窗
        }
        public void SyncData()
        {
            // An unchecked or null state counts as overwrite; only an explicit check selects
            // merge.
            bool isMerge = RadioButton_Merge.IsChecked == true ? true : false;//该方案下的关键词的同步方式（默认覆盖）
            FolderBackupHelper.SyncData(_key, isMerge, new List<MBidFolder>() { _mFolder }, SetMessageMethod, TaskFinish, mCancel, false);//覆盖该方案
        }
        /// <summary>
        /// These are passed to the sync as they stand when SyncData is called, so any handler must
        /// be assigned before that call.
        /// </summary>
        public Action<string, string, string, string, bool, bool> SetMessageMethod;
        public Action<bool> TaskFinish;
        private void Btn_Cancle_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
