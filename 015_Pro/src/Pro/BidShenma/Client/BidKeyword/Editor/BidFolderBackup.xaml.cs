/*
 * Backs up one or several keyword folders and can rename them or replace a cloud file that has the
 * same name. When the dialog opens, and again when the sync-rules choice changes, it loads the
 * chosen folders by uuid, generates their file on a thread-pool thread and shows the size in KB.
 * Saving builds a map from each folder's current uuid to the values to write. Each entry updates
 * the cloud description, the rules and the folder row matched by that uuid. Folders are then
 * reloaded under the mapped uuids and handed to the backup helper.
 */
using Pro.BidShenma.AccountManager.Backup;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Client.ExControls.Windows;
using Pro.BidShenma.Common;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;
using Pro.Common.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Pro.BidShenma.Client.BidKeyword.Editor
{
    public partial class BidFolderBackup : PopupWindow
    {
        private bool IsMyBackup = false;
        /// <summary>
        /// Folders the dialog works on; both regeneration and save read this list, and the loop
        /// after the updates covers every entry in it.
        /// </summary>
        private List<BidFolderItemEx> lisBidFolderExs = new List<BidFolderItemEx>();
        private List<long> LisCodeS = new List<long>();
        private bool IsBackupFolders = false;
        /// <summary>
        /// True when every folder is backed up at once: the name is shown read-only and save checks
        /// name clashes across all folders instead of validating a typed name.
        /// </summary>
        private bool IsAllClick = false;
        private DBKey key = null;
        public BidFolderBackup()
        {
            InitializeComponent();
        }

        public BidFolderBackup(DBKey key, List<BidFolderItemEx> folderExs, bool isAllClick)
        {
            InitializeComponent();
            this.lisBidFolderExs = folderExs;
            this.Label_keyword_num.Content = folderExs.Count.ToString();
            this.Button_Save.Click += Button_Save_Click;
            this.Button_Cancle.Click += Button_Cancle_Click;
            this.IsAllClick = isAllClick;
            if (isAllClick)
            {
                this.TextBox_BackupName.Visibility = Visibility.Hidden;
                this.TextBlock_BackupName.Visibility = Visibility.Visible;
                // Headers are joined with 、 and the trailing one is removed, e.g. A and B give
                // "A、B、" then "A、B"; an empty list leaves "".
                var names = "";
                foreach (var item in folderExs) names += item.Header + "、";
                names = names.Length > 0 ? names.Remove(names.Length - 1) : names;
                this.TextBlock_BackupName.ToolTip = this.TextBlock_BackupName.Text = names;
            }
            else
            {
                // An empty list leaves the name blank, so save stops at the empty-name check.
                this.TextBox_BackupName.Text = folderExs.Count > 0 ? folderExs[0].Header : "";
                this.TextBox_BackupName.TextChanged += TextBox_BackupName_TextChanged;
            }
            // The key must be set before the generation call below, which reads it for every
            // lookup.
            this.key = key;
            GenBackUpFileAndSetLable(folderExs);
            // Attached after the first generation, so each later change of the sync choice
            // regenerates the file with the new setting.
            this.RadioButton_SyncRules_Yes.Checked += RadioButton_SyncRuls_Click;
            this.RadioButton_SyncRules_No.Checked += RadioButton_SyncRuls_Click;
        }

        public BidFolderBackup(DBKey key, string backupuuid)
        {
            InitializeComponent();
            IsMyBackup = true;
            this.Title = "重置Excel";
            StackPanel_Display.Visibility = Visibility.Hidden;
            this.Button_Save.Click += Button_Save_Click;
            this.Button_Cancle.Click += Button_Cancle_Click;
            this.key = key;
        }

        private void TextBox_BackupName_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Any edit replaces an earlier error message with the length hint.
            Lable_ErrorTs.Content = $"关键词位需≤40字符位(20个汉字)";
        }

        private void Button_Cancle_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 开始备份
        /// </summary>
        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var md5Fids = new Dictionary<string, MBidFolder>();

                if (!IsAllClick)
                {
                    Pro.BidShenma.Common.TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.BidKeyword_词组, 3008000l, "关键词备份", "");
                    var fileName = this.TextBox_BackupName.Text.Trim();
                    if (!(fileName.Length > 0)) { Lable_ErrorTs.Content = "命名不能为空"; return; }
                    // The limit is on string Length, so one Chinese character counts as one
                    // position.
                    if (fileName.Length > 40) { Lable_ErrorTs.Content = "不符合命名要求， 重试：命名不能超过" + 40.ToString() + "字符"; return; }

                    var item = this.lisBidFolderExs.Count > 0 ? this.lisBidFolderExs[0] : null;
                    if (item == null || item.QuickSearch.Value == null)
                    {
                        Lable_ErrorTs.Content = "关键词id为空";
                        BidShenmaClientLog.BidKeyword.Print.Error("GenFilesFromFolders 关键词id为空");
                        return;
                    }
                    // Local check against folder names already held in memory for this folder's
                    // quick-search value.
                    if (!string.IsNullOrEmpty(
                        BBidFolder.GetMFolderuuidMemoryByName(key, fileName, item.QuickSearch.Value.ToString())))
                    {
                        Lable_ErrorTs.Content = $"文件名重复，可修改名称或使用‘替换’完成备份";
                        return;
                    }
                    var mFolder = BBidFolder.GetMForder(key, item.QuickSearch.Value.ToString());
                    // Only the uuid is carried over; Name and Pinyin are set just on rename, so an
                    // unchanged name skips the cloud description update below.
                    mFolder = new MBidFolder() { Folderuuid = mFolder.Folderuuid };
                    // Keyed by the current uuid. If the uuid is A and replace picks cloud id B,
                    // the entry becomes A → {Folderuuid = B}, and the loop below moves rules and
                    // the folder row from A to B.
                    md5Fids[mFolder.Folderuuid] = mFolder;
                    if (SetMainManager.HaveFileWithDc(FolderBackupHelper.YunType, item.QuickSearch.Value.ToString(), fileName, out var resultfid))
                    {
                        // When replacing, the key becomes the existing cloud file id. The rules
                        // and the local folder row whose Folderuuid equals that id are
                        // then pointed at this folder.
                        if (RadioButton_Replace_Yes.IsChecked == true) mFolder.Folderuuid = resultfid;
                        else{ Lable_ErrorTs.Content = $"文件名重复，可修改名称或使用‘替换’完成备份"; return; }
                    }
                    if (item.Header != fileName)
                    {
                        mFolder.Name = fileName;
                        mFolder.Pinyin = PinYinConverter.GetFirst(fileName);
                    }
                }
                else
                {
                    //所有文件夹生成Excel，先判断同名情况
                    Pro.BidShenma.Common.TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.BidKeyword_词组, 3006000l, "全部备份", "");
                    // Returns the folders whose names clash in the cloud; any entry without
                    // replace checked aborts the save.
                    md5Fids = SetMainManager.CheckFileWithDc(FolderBackupHelper.YunType, lisBidFolderExs);
                    if (RadioButton_Replace_Yes.IsChecked != true && md5Fids.Count > 0)
                    {
                        Lable_ErrorTs.Content = "关键词文件名重复，可使用‘替换’完成备份";
                        return;
                    }
                }

                if (md5Fids.Count > 0)
                {
                    foreach (var md5Fid in md5Fids)
                    {
                        if (!string.IsNullOrEmpty(md5Fid.Value.Name))
                        {
                            // The description is pushed only when a cloud file exists under the
                            // key.
                            if (SetMainManager.HaveFile(FolderBackupHelper.YunType, md5Fid.Key, true))
                                APIServiceV2.UpdateSoftDataDesc(new Jwsem.MainSDK.V2.MyModels.File.FileSoftDataDescriptEdit_Req()
                                { fid = md5Fid.Key, dc = md5Fid.Value.Name });
                        }
                        if (!string.IsNullOrEmpty(md5Fid.Value.Folderuuid))
                            BBidKeywordRulesBase.Update(key, new MBidKeywordRules() { Folderuuid = md5Fid.Value.Folderuuid }, new List<SqlWhere>()
                            { new SqlWhere() { ColumnName= EBidKeywordRules.Folderuuid.ToString(), Search = SearchSign.Equals, Value= md5Fid.Key } });

                        // A failed row update returns at once, leaving earlier entries already
                        // changed and the dialog open.
                        if (!BBidFolderBase.Update(key, md5Fid.Value, new List<SqlWhere>()
                        { new SqlWhere() { ColumnName= EBidFolder.Folderuuid.ToString(), Search = SearchSign.Equals, Value= md5Fid.Key } }))
                        {
                            Lable_ErrorTs.Content = $"更新本地数据失败";
                            return;
                        }
                        BidShenmaLog.Common.Print.Error($"HH 关键词文件重命名 {md5Fid.Value.Name}成功");
                    }
                    // Cached folders are reset so later name and uuid lookups see the rows just
                    // updated.
                    BBidFolder.ResetMFolderMemory(key);
                    FolderSearchManager.ResetFolderView(SetMainManager.mCenter.ListView_BiddingFolder, md5Fids);
                }
                // Folders without an entry map to themselves, e.g. C → {Folderuuid = C}, so every
                // selected folder is backed up.
                foreach (var item in this.lisBidFolderExs)  //补充未有关键词文件替换的替换数据
                    if(!md5Fids.ContainsKey(item.QuickSearch.Value.ToString()))
                        md5Fids[item.QuickSearch.Value.ToString()] = new MBidFolder() { Folderuuid = item.QuickSearch.Value.ToString() };
                // Lookups use the mapped uuids, so a replaced folder is fetched under its new
                // cloud id.
                var folders = BBidFolder.GetFoldersByID(key, md5Fids.Select(x => x.Value.Folderuuid).ToList());
                FolderBackupHelper.BackupFolders(key, folders, RadioButton_SyncRules_Yes.IsChecked == true, IsAllClick);

                // Reached only when every step passed; an exception is logged below and the dialog
                // stays open with no message.
                this.DialogResult = true;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error($"生成Excel文件失败：", ex);
            }
            return;

        }

        /// <summary>
        /// 生成关键词文件并设置标题
        /// </summary>
        /// <param name="folderExs"></param>
        private void GenBackUpFileAndSetLable(List<BidFolderItemEx> folderExs)
        {
            // With no folders nothing is generated and the wait image stays hidden.
            if (!(folderExs.Count > 0)) { Lable_ErrorTs.Content = "未选择关键词文件,生成关键词文件失败"; return; }
            Image_Wait.Visibility = Visibility.Visible;

            this.Label_FileSize.Content = $"正在生成...";
            List<string> uuids = new List<string>();
            folderExs.ForEach(x => uuids.Add(x.QuickSearch.Value.ToString()));
            // The sync choice is read here on the UI thread and stamped on each folder before the
            // worker runs.
            var isAllSync = RadioButton_SyncRules_Yes.IsChecked == true;

            var folders = BBidFolder.GetFoldersByID(key, uuids);
            var noInTask = new List<MBidFolder>();
            foreach (var item in folders)
            {
                item.IsSyncRule = isAllSync;
                // Only folders for which AddCreateFileTask returns true are passed to the
                // generator.
                if (SetMainManager.AddCreateFileTask(item.Folderuuid))
                    noInTask.Add(item);
            }
            ThreadPool.QueueUserWorkItem((s) =>
            {
                try
                {
                    var genResult = FolderBackupHelper.GenAndCheckFile(key, noInTask);
                    // UI controls are updated through the main form's thread, not from the pool
                    // thread.
                    InvokeHelper.Invoke(SetMainManager.MainForm, () =>
                    {
                        if (genResult.IsSuccess == false)
                        {
                            // The interpolated literal shows 共0KB on failure.
                            this.Label_FileSize.Content = $"共{0}KB";
                            this.Lable_ErrorTs.Content = "关键词导出失败,请稍后重新尝试!"; return;
                        }
                        else
                            this.Label_FileSize.Content = $"共{genResult.FileSize.ToString("#.##")}KB";
                    });
                }
                catch (Exception ex)
                {
                    BidShenmaClientLog.BidKeyword.Print.Error($"生成Excel文件失败：", ex);
                }
                finally
                {
                    // Runs whether generation succeeded, failed or threw, so the wait image is
                    // always hidden afterwards.
                    InvokeHelper.Invoke(SetMainManager.MainForm, () =>
                    {
                        Image_Wait.Visibility = Visibility.Hidden;
                    });
                }
            });

        }
        private void RadioButton_SyncRuls_Click(object sender, RoutedEventArgs e)
        {
            // Regenerates for the same folders so the file matches the newly checked sync option.
            GenBackUpFileAndSetLable(this.lisBidFolderExs);
        }
    }
}
