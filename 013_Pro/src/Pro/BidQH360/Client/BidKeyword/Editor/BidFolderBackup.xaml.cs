/*
 * A popup that backs up one or more bid folders. It is opened either for a single folder, whose
 * backup name can be edited, or for a selection, whose names are shown read-only. Opening it and
 * toggling the sync-rules radio buttons run InitAsync, which computes the backup file size on a
 * worker thread. Save validates the input and checks for name clashes with existing cloud files.
 * It then rewrites the local folder rows, and the rule rows keyed by each folder's uuid, to the
 * chosen name or uuid before calling FolderBackupHelper.BackupFolders.
 */
using Jwsem.MainSDK.V2.MyModels.File;
using Pro.BidQH360.AccountManager.Backup;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Client.ExControls.Windows;
using Pro.BidQH360.Common;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Pro.BidQH360.Client.BidKeyword.Editor
{
    /// <summary>
    /// 备份
    /// </summary>
    public partial class BidFolderBackup : PopupWindow
    {
        #region 字段

        //单个备份的
        bool IsCreateFolder = false;

        /// <summary>
        /// Folders the window was opened for; Save and InitAsync both read this list.
        /// </summary>
        List<BidFolderItemEx> folderlist = new List<BidFolderItemEx>();
        List<long> noInTask = new List<long>();
        //全选的备份
        bool IsSelectedAll = false;
        /// <summary>
        /// Set from the constructor's isAllClick flag; chooses the multi-folder branch in
        /// Button_Save_Click.
        /// </summary>
        bool IsAllEdit;

        #endregion

        #region 属性

        /// <summary>
        /// Database key passed to every BBidFolder and rules call; it is assigned before InitAsync
        /// runs.
        /// </summary>
        DBKey key = null;
        #endregion

        #region 构造函数

        public BidFolderBackup()
        {
            InitializeComponent();
        }
        public BidFolderBackup(DBKey key, List<BidFolderItemEx> folderExs, bool isAllClick)
        {
            InitializeComponent();
            this.folderlist = folderExs;
            // Shows the number of folders that will be backed up.
            this.Label_keyword_num.Content = folderExs.Count.ToString();
            this.Button_Save.Click += Button_Save_Click;
            this.Button_Cancle.Click += Button_Cancle_Click;
            IsAllEdit = isAllClick;
            if (isAllClick)
            {

                this.TextBox_BackupName.Visibility = Visibility.Collapsed;
                this.TextBlock_BackupName.Visibility = Visibility.Visible;
                string all = "";
                foreach (var item in folderExs)
                    all += item.Header + "、";
                // Drops the trailing separator, so headers "A" and "B" become "A、B、" and then
                // "A、B". An empty list leaves the text empty.
                all = all.Length > 0 ? all.Remove(all.Length - 1) : all;
                this.TextBlock_BackupName.ToolTip = this.TextBlock_BackupName.Text = all;
            }
            else
            {
                // Single mode pre-fills the name from the first folder's header. With no folders
                // the box starts empty.
                this.TextBox_BackupName.Text = folderExs.Count > 0 ? folderExs[0].Header : "";
                this.TextBox_BackupName.TextChanged += TextBox_BackupName_TextChanged;
            }
            this.key = key;
            InitAsync(folderExs);
            // Both radio buttons share one handler, so each toggle reruns InitAsync and the size
            // is recomputed with the new sync-rules choice.
            RadioButton_SyncRules_Yes.Checked += RadioButton_SyncRules_Yes_Checked;
            RadioButton_SyncRules_No.Checked += RadioButton_SyncRules_Yes_Checked;
        }

        public BidFolderBackup(DBKey key, string backupuuid)
        {
            InitializeComponent();
            IsCreateFolder = true;

            this.Title = "备份组";

            // This constructor sets no folder list, so the display panel is hidden and folderlist
            // stays empty.
            this.StackPanel_Display.Visibility = Visibility.Collapsed;

            this.Button_Save.Click += Button_Save_Click;
            this.Button_Cancle.Click += Button_Cancle_Click;

            this.key = key;

        }

        private void TextBox_BackupName_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Clears the previous validation message as soon as the user edits the name. The
            // handler is attached only in single mode.
            this.Lable_ErrorTs.Content = "";

        }

        #endregion

        #region 方法

        /// <summary>
        /// 返回
        /// </summary>
        private void Button_Cancle_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 保存
        /// </summary>
        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Dictionary<string, MBidFolder> dic = new Dictionary<string, MBidFolder>();
                if (!IsAllEdit)
                {
                    TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.FolderShareModeClick, 3008000L, "", "");
                    string BackupName = this.TextBox_BackupName.Text.Trim();
                    // The name is trimmed first, so a name of only spaces counts as empty.
                    if (BackupName.Length <= 0)
                    {
                        this.Lable_ErrorTs.Content = "请输入名称";
                        return;
                    }

                    if (BackupName.Length > 40)
                    {
                        this.Lable_ErrorTs.Content = "名称不能大于" + 40.ToString() + "个字符";
                        return;
                    }

                    // Only the first folder is used in single mode. A missing folder or a null
                    // QuickSearch value aborts with an error.
                    BidFolderItemEx folderEx = folderlist.Count > 0 ? folderlist[0] : null;
                    if (folderEx == null || folderEx.QuickSearch.Value == null)
                    {
                        this.Lable_ErrorTs.Content = "无法读取此组";
                        BidQH360ClientLog.BidKeyword.Print.Error("BidFolderBackup任务错误");
                        return;
                    }

                    // A non-empty uuid returned for this name is treated as a clash with another
                    // local folder.
                    if (!string.IsNullOrEmpty(BBidFolder.GetMFolderuuidMemoryByName(key, BackupName, folderEx.QuickSearch.Value.ToString())))
                    {
                        this.Lable_ErrorTs.Content = "此名称已存在";
                        return;
                    }

                    var m = BBidFolder.GetMForder(key, folderEx.QuickSearch.Value.ToString());
                    // Replaces the loaded folder with a fresh object carrying only its Folderuuid.
                    // Name and Pinyin are filled in below only when the name changes.
                    m = new MBidFolder() { Folderuuid = m.Folderuuid };
                    // The key keeps the local uuid even if m.Folderuuid is changed below. For
                    // local uuid A and cloud file F with replace chosen, the entry becomes A to F,
                    // and the loop rewrites rows from A to F.
                    dic[m.Folderuuid] = m;
                    if (SetMainManager.HaveFileWithDc(FolderBackupHelper.YunType, folderEx.QuickSearch.Value.ToString(), BackupName, out string findFid))
                    {
                        if (RadioButton_Replace_Yes.IsChecked == true)
                            m.Folderuuid = findFid;
                        else
                        {
                            this.Lable_ErrorTs.Content = "该菜单名称已存在，请更改名称或进行覆盖！";
                            return;
                        }
                    }
                    if (folderEx.Header != BackupName)
                    {
                        m.Name = BackupName;
                        m.Pinyin = Pro.Common.Tools.PinYinConverter.GetFirst(BackupName);
                    }
                }
                else
                {
                    TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.FolderShareModeClick, 3006000L, "", "");
                    dic = SetMainManager.CheckFileWithDc(FolderBackupHelper.YunType, folderlist);
                    // In multi mode, any entry returned by CheckFileWithDc is a clash. Without the
                    // replace option nothing is written.
                    if (RadioButton_Replace_Yes.IsChecked != true && dic.Count > 0)
                    {
                        this.Lable_ErrorTs.Content = "与和云文件名重复，请进行重命名或进行覆盖操作";
                        return;
                    }
                }
                if (dic.Count > 0)
                {

                    foreach (var item in dic)
                    {
                        // The cloud file's description is updated only when a new name was set and
                        // the cloud file exists.
                        if (!string.IsNullOrEmpty(item.Value.Name))
                        {
                            if (SetMainManager.HaveFile(FolderBackupHelper.YunType, item.Key, true))
                                APIServiceV2.UpdateSoftDataDesc(new FileSoftDataDescriptEdit_Req
                                {
                                    fid = item.Key,
                                    dc = item.Value.Name
                                });
                        }
                        if (!string.IsNullOrEmpty(item.Value.Folderuuid))
                        {
                            // Rule rows whose Folderuuid is the local uuid are moved to the new
                            // Folderuuid, so they follow the folder.
                            BBidKeywordRulesBase.Update(key, new MBidKeywordRules() { Folderuuid = item.Value.Folderuuid }, new List<SqlWhere>() { new SqlWhere() { ColumnName = EBidKeywordRules.Folderuuid.ToString(), Search = SearchSign.Equal, Value = item.Key }, });
                        }
                        // Updates the row whose Folderuuid is the local uuid. A failed update stops the
                        // loop, and earlier entries stay written.
                        if (!BBidFolderBase.Update(key, item.Value, new List<SqlWhere>() { new SqlWhere { ColumnName = EBidFolder.Folderuuid.ToString(), Search = SearchSign.Equal, Value = item.Key }, }))
                        {
                            this.Lable_ErrorTs.Content = "保存失败";
                            return;
                        }
                        // Written once for every entry that updated successfully.
                        BidQH360Log.Common.Print.Error("[" + item.Value.Name + "]重复，已自动改名");
                    }
                    // The memory cache is reset after the database writes so the folder view below
                    // is rebuilt from the updated rows.
                    BBidFolder.ResetMFolderMemory(key);

                    FolderSearchManager.ResetFolderView(SetMainManager.mCenter.ListView_BiddingFolder, dic);

                }
                foreach (var item in folderlist)
                {
                    // Folders without a clash get an identity entry, so every folder in the list
                    // is still included in the backup.
                    if (!dic.ContainsKey(item.QuickSearch.Value.ToString()))
                    {
                        dic[item.QuickSearch.Value.ToString()] = new MBidFolder() { Folderuuid = item.QuickSearch.Value.ToString(), };
                    }
                }
                // Loads folders by the target uuids, which are the new ones where a mapping
                // changed, and passes the sync-rules choice and the mode flag.
                FolderBackupHelper.BackupFolders(key, BBidFolder.GetFoldersByID(key, dic.Select(a => a.Value.Folderuuid).ToList())
                    , RadioButton_SyncRules_Yes.IsChecked == true, IsAllEdit);
                // The dialog closes only here. Validation failures return early and leave their
                // message in Lable_ErrorTs.
                this.DialogResult = true;
            }
            catch (Exception ee)
            {
                // Exceptions are only logged, and the window stays open with no message.
                BidQH360ClientLog.BidKeyword.Print.Error("BidFolderBackup备份错误", ee);

            }
        }

        #endregion

        #region 方法

        private void InitAsync(List<BidFolderItemEx> ex)
        {
            List<string> uuids = new List<string>();
            // An empty list shows a message and returns before the wait image appears.
            if (ex.Count <= 0)
            { this.Lable_ErrorTs.Content = "没有菜单可备份"; return; }
            this.Image_Wait.Visibility = Visibility.Visible;
            this.Label_FileSize.Content = "文件大小：正在计算";
            foreach (var item in ex)
                uuids.Add(item.QuickSearch.Value.ToString());
            // Read at call time, so a rerun from the radio handler uses the newly checked option.
            bool isSyncRules = RadioButton_SyncRules_Yes.IsChecked == true;
            var folders = BBidFolder.GetFoldersByID(key, uuids);
            // Collects only the folders for which AddCreateFileTask returns true. These are the
            // ones passed to GenAndCheckFile.
            List<MBidFolder> noInTask = new List<MBidFolder>();
            foreach (var item in folders)
            {
                item.IsSyncRule = isSyncRules;
                if (SetMainManager.AddCreateFileTask(item.Folderuuid)) noInTask.Add(item);
            }
            // File generation runs off the UI thread. Results are marshalled back through
            // InvokeHelper because the labels belong to the main form thread.
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(a =>
            {
                try
                {
                    var resultData = FolderBackupHelper.GenAndCheckFile(key, noInTask);
                    InvokeHelper.Invoke(SetMainManager.MainForm, () =>
                    {
                        if (!resultData.IsSuccess)
                        {
                            // On failure the size label shows 0.
                            Label_FileSize.Content = $"文件大小：{0}";
                            this.Lable_ErrorTs.Content = "组获取错误，请稍候重试！";
                        }
                        else
                            Label_FileSize.Content = $"文件大小：{resultData.FileSize.ToString("N0")}";
                    });
                }
                catch (Exception ee)
                {
                    BidQH360ClientLog.BidKeyword.Print.Error("CreateFileFaildGetSize", ee);

                }
                finally
                {
                    // Runs on success, failure or exception, so the wait image is always hidden.
                    InvokeHelper.Invoke(SetMainManager.MainForm, () =>
                    {
                        Image_Wait.Visibility = Visibility.Collapsed;

                    });
                }
            }));


        }


        private void RadioButton_SyncRules_Yes_Checked(object sender, RoutedEventArgs e)
        {

            InitAsync(folderlist);
        }

        #endregion
    }
}
