/*
 * Popup that lists an account's online bid folders, lets the user tick some, and hands the ticked
 * ones to the folder backup helper for download. The constructor creates the cancel token and load
 * status, then Init wires events and starts the online list load, whose completion callback
 * toggles the network-error panel. Submit checks the load state and the selection, sets Max from
 * the folder count and opens a modal progress window that is given this selector, while the public
 * SyncData() gathers the ticked folders and starts the sync.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pro.BidShenma.AccountManager.Backup;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.BidManager.Enum;
using Pro.BidShenma.Client.BidKeyword;
using Pro.BidShenma.Client.BidKeyword.Editor;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Client.ExControls.Windows;
using Pro.BidShenma.Model.BidData;
using Pro.Bidding.SQLite;

namespace Pro.BidShenma.Client.Download
{
    /// <summary>
    /// 逻辑交互
    /// </summary>
    public partial class BidFolderCloudDownloadSelector : PopupWindow
    {
        public DBKey dbKey;
        public MCancel mCancel;
        public int Max { get; set; }
        public int Min { get; set; }
        public ListLoadStatus LoadStatus { get; set; }
        /// <summary>
        /// This and TaskFinish are handed unchanged to the helper's sync, so their values at the
        /// moment SyncData() runs are what the sync receives.
        /// </summary>
        public Action<string, string, string, string, bool, bool> SetMessageMethod;
        public Action<bool> TaskFinish;
        public BidFolderCloudDownloadSelector(DBKey key)
        {
            // The cancel token and load status exist before InitializeComponent and Init, because
            // Init passes LoadStatus to the list load.
            mCancel = new MCancel();
            LoadStatus = new ListLoadStatus();
            InitializeComponent();

            dbKey = key;
            Init();
        }
        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // 事件注册
            Button_Submit.Click += Button_Submit_Click;
            Button_Cancel.Click += Button_Cancel_Click;
            ListView_BiddingFolder.MouseLeftButtonUp += ListView_BiddingFolder_MouseLeftButtonUp;
            TextBox_TreeView_Search.SetSearchInfo(TextBox_TreeView_SearchChanged);

            // 加载数据
            ListView_BiddingFolder.ItemsSource = FolderBackupHelper.GetOnlineBidFolderItems(dbKey, LoadStatus, OnloadFinish);
            // An account that can't download keeps Submit disabled and gets the switch-account
            // warning.
            Button_Submit.IsEnabled = BAccount.IsDownloadAccount(dbKey);
            if (!Button_Submit.IsEnabled)
                Label_Warning.Content = "不支持该操作，请切换账号！";
        }
        /// <summary>
        /// 确定
        /// </summary>
        private void Button_Submit_Click(object sender, RoutedEventArgs e)
        {
            List<MBidFolder> MFolders;
            // The checks run in order: failed load, timed-out load, a ticked folder that fails the
            // colour check in SyncData, then an empty selection, and each shows its own warning
            // and stops.
            if (LoadStatus.LoadStatus == EBackupStatus.Fail)
            {
                Label_Warning.Content = "获取列表失败，请刷新后重试！";
                Label_Warning.Visibility = Visibility.Visible;
                return;
            }
            else if (LoadStatus.LoadStatus == EBackupStatus.Timeout)
            {
                Label_Warning.Content = "网络不佳，获取列表失败，请刷新后重试！";
                Label_Warning.Visibility = Visibility.Visible;
                return;
            }
            else if (!SyncData(out MFolders))
            {
                Label_Warning.Content = "多次操作，请刷新后重试！";
                Label_Warning.Visibility = Visibility.Visible;
                return;
            }
            else if (MFolders.Count <= 0)
            {
                Label_Warning.Content = "请先选择文件夹！";
                Label_Warning.Visibility = Visibility.Visible;
                return;
            }
            DialogResult = true;
            // The progress range is eight steps per folder plus one, so 3 folders give 25.
            Max = MFolders.Count * 8 + 1;

            // The progress window receives this selector and opens modally under the main form.
            var downP = new BidFolderCloudDownloadProgress(this);
            downP.Owner = SetMainManager.MainForm;
            downP.ShowDialog();
        }
        /// <summary>
        /// 取消
        /// </summary>
        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        /// <summary>
        /// 文件夹选择
        /// </summary>
        private void ListView_BiddingFolder_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            FolderBackupHelper.BidFolderSelected(ListView_BiddingFolder);
        }
        /// <summary>
        /// 文件夹搜索
        /// </summary>
        private void TextBox_TreeView_SearchChanged(string text)
        {
            FolderSearchManager.SearchFolder(text, ListView_BiddingFolder);
        }
        /// <summary>
        /// 符合条件的全选
        /// </summary>
        private void CheckBox_All_Checked(object sender, RoutedEventArgs e)
        {
            var CallCheckBox = sender as CheckBox;
            // The header row's checkbox carries the marker tag, and its state is copied to every
            // row.
            if ("ListCheckBoxHeaderId" == CallCheckBox.Tag.ToString())
            {
                var isCheck = CallCheckBox.IsChecked;
                foreach (BidFolderItemEx bidFolder in ListView_BiddingFolder.ItemsSource)
                {
                    if (isCheck == true)
                        bidFolder.IsCheck = true;
                    else
                        bidFolder.IsCheck = false;
                }
            }
            else
            {
                var bidHeaderFolder = new BidFolderItemEx();
                // This counts unticked folders: it starts from all rows minus the header row and
                // subtracts each ticked one.
                var selectCount = ListView_BiddingFolder.Items.Count - 1;
                foreach (BidFolderItemEx bidFolder in ListView_BiddingFolder.ItemsSource)
                {
                    if (bidFolder.Header == "ListCheckBoxHeaderId")
                        bidHeaderFolder = bidFolder;
                    else if (bidFolder.IsCheck == true)
                        --selectCount;
                }
                // The header becomes ticked when no folder is left unticked, unticked when none is
                // ticked, and indeterminate otherwise; for example, 1 header and 4 folders with 2
                // ticked leaves 2, which gives null.
                if (selectCount == 0)
                    bidHeaderFolder.IsCheck = true;
                else if (selectCount == ListView_BiddingFolder.Items.Count - 1)
                    bidHeaderFolder.IsCheck = false;
                else
                    bidHeaderFolder.IsCheck = null;
            }
        }

        /// <summary>
        /// 调用下载操作
        /// </summary>
        public void SyncData()
        {
            // Only a selection that passes the colour check starts the sync, and NeedReload is set
            // first.
            if (SyncData(out List<MBidFolder> MFolders))
            {
                FolderBackupHelper.NeedReload = true;
                // Cover mode is on only when the replace radio button is checked, and a null state
                // counts as off.
                var IsCover = RadioBtn_Replace.IsChecked == true;
                FolderBackupHelper.SyncData(dbKey, IsCover, MFolders,SetMessageMethod,TaskFinish, mCancel, true);
            }
            else
            {
                Label_Warning.Content = "多次操作，请刷新后重试！";
                Label_Warning.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// 获取选中的文件夹
        /// </summary>
        private bool SyncData(out List<MBidFolder> MFolders)
        {

            var bidData = ListView_BiddingFolder.ItemsSource
                as System.Collections.ObjectModel.ObservableCollection<BidFolderItemEx>;
            MFolders = new List<MBidFolder>();
            foreach (var item in bidData)
            {
                if (item.IsCheck == true && item.Folderuuid != null
                    && item.Header != "ListCheckBoxHeaderId")
                {
                    // A single ticked row with a non-default header colour fails the whole gather
                    // and leaves MFolders partly filled.
                    if (item.HeaderColor != BidFolderItemEx.DefaultBrush)
                        return false;
                    // Local folder data is looked up by the row's QuickSearch value, and when none
                    // exists a minimal folder with just the uuid and name is sent.
                    var mBidFolder = BBidFolder.GetMForder(dbKey, item.QuickSearch.Value.ToString());//获取文件夹数据信息
                    if (mBidFolder == null)
                        mBidFolder = new MBidFolder { Folderuuid = item.Folderuuid, Name = item.Header };
                    MFolders.Add(mBidFolder);
                }
            }
            return true;
        }

        private void OnloadFinish(bool isError)
        {
            // The panel switch runs on the main form's dispatcher, so the callback can come from
            // any thread, and Invoke blocks until it finishes.
            SetMainManager.MainForm.Dispatcher.Invoke(() =>
            {
                if (isError)
                {
                    StackPanel_NetWorkErr.Visibility = Visibility.Visible;
                    StackPanel_Option.Visibility = Visibility.Collapsed;
                }
                else
                {
                    StackPanel_NetWorkErr.Visibility = Visibility.Collapsed;
                    StackPanel_Option.Visibility = Visibility.Visible;
                }
            });
        }
    }
}
