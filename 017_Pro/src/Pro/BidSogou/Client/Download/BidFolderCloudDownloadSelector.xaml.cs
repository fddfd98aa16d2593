/*
 * Shows a popup that lists bid folders stored online for the account identified by dbKey and lets
 * the user choose which ones to download into local data. Setup wires the handlers, starts loading
 * the folder list through FolderBackupHelper, and enables Submit only for download accounts. The
 * load callbacks update the wait image and the network-error panel through the main form. Submit
 * checks the selection, sets Max and opens a progress window that receives this instance. SyncData
 * then runs the sync with the replace choice, mCancel and the two callbacks assigned to this
 * window.
 */
using Pro.BidSogou.AccountManager.Backup;
using Pro.BidSogou.BidManager.Enum;
using Pro.BidSogou.Bll.BidData;
using Pro.BidSogou.Client.BidKeyword;
using Pro.BidSogou.Client.BidKeyword.Editor;
using Pro.BidSogou.Client.Common;
using Pro.BidSogou.Client.ExControls;
using Pro.BidSogou.Client.ExControls.Windows;
using Pro.BidSogou.Model.BidData;
using Pro.Bidding.SQLite;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Pro.BidSogou.Client.Download
{
    /// <summary>
    /// Interaction logic for BidFolderCloudDownloadSelector.xaml
    /// </summary>
    public partial class BidFolderCloudDownloadSelector : PopupWindow
    {
        public DBKey dbKey;
        /// <summary>
        /// Cancellation object handed to FolderBackupHelper.SyncData, so anything holding this
        /// window can cancel the running sync.
        /// </summary>
        public MCancel mCancel = new MCancel();
        /// <summary>
        /// Set on submit to eight steps per selected folder plus one, e.g. 3 folders give 3 * 8 + 1
        /// = 25.
        /// </summary>
        public int Max { get; set; }
        public int Min { get; set; }
        /// <summary>
        /// Forwarded unchanged to FolderBackupHelper.SyncData, so it must be assigned before
        /// SyncData runs.
        /// </summary>
        public Action<string, string, string, string, bool, bool> SetMessageMethod;
        public Action<bool> TaskFinish;
        public EBackupStatus LoadStatus { get; set; }
        public BidFolderCloudDownloadSelector(DBKey key)
        {
            InitializeComponent();
            dbKey = key;
            Init();
        }

        public void Init()
        {
            Button_Submit.Click += new RoutedEventHandler(Button_Submit_Click);
            Button_Cancel.Click += new RoutedEventHandler(Button_Cancel_Click);
            ListView_BiddingFolder.MouseLeftButtonUp += new MouseButtonEventHandler(ListView_BiddingFolder_MouseLeftButtonUp);
            Loaded += (a, b) =>
            {
                TextBox_TreeView_Search.SetSearchInfo(s =>
                {
                    FolderSearchManager.SearchFolder(s, ListView_BiddingFolder);
                });
            };
            Image_Wait.Visibility = System.Windows.Visibility.Visible;
            // GetCheckBidFolderItems casts ItemsSource to ObservableCollection<BidFolderItemEx>,
            // so the helper's result is expected to be that type.
            ListView_BiddingFolder.ItemsSource = FolderBackupHelper.GetOnlineBidFolderItems(this.dbKey, SetLoadStatus, SetDataError);
            Button_Submit.IsEnabled = BAccount.IsDownloadAccount(dbKey);
            if (!Button_Submit.IsEnabled)
                Label_Warning.Content = "非可下载账户,禁止操作";
        }
        private void Button_Submit_Click(object sender, RoutedEventArgs e)
        {
            List<MBidFolder> fs;
            // Returns false when any checked folder has a non-default header colour, which the
            // warning text treats as created and modified locally.
            if (!GetCheckBidFolderItems(out fs))
            {
                Label_Warning.Content = "您选择的推广组，在本地创建并修改过";
                Label_Warning.Visibility = Visibility.Visible;
                return;
            }
            if (!(fs.Count > 0))
            {
                Label_Warning.Content = "请选择需要下载的推广组";
                Label_Warning.Visibility = Visibility.Visible;
                return;
            }
            this.DialogResult = true;
            this.Max = fs.Count * 8 + 1;
            BidFolderCloudDownloadProgress selector = new BidFolderCloudDownloadProgress(this);
            selector.Owner = SetMainManager.MainForm;
            selector.ShowDialog();
        }
        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        private void ListView_BiddingFolder_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            FolderBackupHelper.BidFolderSelected(ListView_BiddingFolder);
        }
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            var checkbox = sender as CheckBox;
            // The Tag "全选" marks the select-all checkbox, which sets every row to its own state,
            // including the select-all row itself.
            if ("全选" == checkbox.Tag.ToString())
            {
                foreach (BidFolderItemEx item in ListView_BiddingFolder.ItemsSource)
                {
                    if (checkbox.IsChecked == true)
                        item.IsCheck = true;
                    else
                        item.IsCheck = false;
                }
            }
            else
            {
                var checkAll = new BidFolderItemEx();
                // Starts from the row count minus the one select-all row and subtracts one per
                // checked folder, so the count that remains is the number of unchecked folders.
                var count = ListView_BiddingFolder.Items.Count - 1;
                foreach (BidFolderItemEx item in ListView_BiddingFolder.ItemsSource)
                {
                    if (item.Header == "全选")
                        checkAll = item;
                    else if (item.IsCheck == true)
                        count--;
                }
                // With 4 folders and 3 checked, count is 1, so select-all becomes null (partly
                // checked). At 0 it becomes true, and at 4 it becomes false.
                if (count == 0)
                    checkAll.IsCheck = true;
                else if (count == ListView_BiddingFolder.Items.Count - 1)
                    checkAll.IsCheck = false;
                else
                    checkAll.IsCheck = null;
            }
        }

        public void SyncData()
        {
            List<MBidFolder> fs;
            if (GetCheckBidFolderItems(out fs))
            {
                // Set before the sync starts.
                FolderBackupHelper.NeedReload = true;

                // The Replace radio button picks between replacing and not replacing the local
                // data.
                FolderBackupHelper.SyncData(dbKey, RadioBtn_Replace.IsChecked == true, fs, SetMessageMethod, TaskFinish, mCancel, true);
            }
            else
            {
                Label_Warning.Content = "您选择的推广组，在本地创建并修改过";
                Label_Warning.Visibility = Visibility.Visible;
                return;
            }
        }

        bool GetCheckBidFolderItems(out List<MBidFolder> fs)
        {
            var t = ListView_BiddingFolder.ItemsSource as ObservableCollection<BidFolderItemEx>;
            fs = new List<MBidFolder>();
            foreach (var item in t)
            {
                // Skips the select-all row and rows without a folder uuid.
                if (item.IsCheck == true && item.Folderuuid != null && item.Header != "全选")
                {
                    // Stops at the first coloured row and returns false, leaving fs only partly
                    // filled, so callers must ignore fs on false.
                    if (item.HeaderColor != BidFolderItemEx.DefaultBrush)
                        return false;
                    // Uses the local folder found by the row's QuickSearch value. If there is
                    // none, it builds a minimal folder from the row's uuid and header.
                    var f = Pro.BidSogou.Bll.BidData.BBidFolder.GetMForder(dbKey, item.QuickSearch.Value.ToString()) ??
                        new MBidFolder { Folderuuid = item.Folderuuid, Name = item.Header };
                    fs.Add(f);
                }
            }
            return true;
        }
        private void SetDataError(bool a)
        {
            // Runs through the main form's Invoke because this is passed as a callback to the
            // online load.
            SetMainManager.MainForm.Invoke(() =>
            {
                if (a)
                {
                    this.StackPanel_NetWorkErr.Visibility = Visibility.Visible;
                    this.StackPanel_Option.Visibility = Visibility.Hidden;
                }
                else
                {
                    this.StackPanel_NetWorkErr.Visibility = Visibility.Hidden;
                    this.StackPanel_Option.Visibility = Visibility.Visible;
                }
            });
        }
        private void SetLoadStatus(EBackupStatus bStatus)
        {
            SetMainManager.MainForm.Invoke(() =>
            {
                // Only DataReady and Fail change the view. Any other status leaves the wait image
                // showing.
                if (bStatus == EBackupStatus.DataReady)
                    this.Image_Wait.Visibility = Visibility.Hidden;
                else if (bStatus == EBackupStatus.Fail)
                {
                    this.Image_Wait.Visibility = Visibility.Hidden;
                    SetDataError(true);
                }
            });
        }
    }
}
