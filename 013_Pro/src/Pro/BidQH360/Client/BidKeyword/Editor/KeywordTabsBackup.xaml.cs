/*
 * A popup that either saves the rules of the selected keywords as a new named backup or renames an
 * existing backup. In create mode, the constructor gives the backup a new id and queues a worker
 * job. That job checks that the keywords still have rules, registers a file-generation task,
 * builds the backup file and posts the file size or an error back to the main form. Save checks
 * the name and then inserts the rule details. It then queues an upload job that marks the id in
 * the shared BackupStatusDic while uploading and reloads the backup list afterwards. In rename
 * mode, Save updates the remote description first and the local row second.
 */
using Jwsem.MainSDK.V2.MyModels.File;
using Pro.Bidding.SQLite;
using Pro.BidQH360.AccountManager.Backup;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.BidManager.Enum;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Client.ExControls.Windows;
using Pro.BidQH360.Common;
using Pro.BidQH360.Model.BidData;
using Pro.BidSqlite;
using Pro.Common;
using Pro.Common.Tools;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using ColumnName = Pro.BidQH360.Model.BidData.ColumnName;
using Tools = Pro.Common.Tools;

namespace Pro.BidQH360.Client.BidKeyword.Editor
{
    /// <summary>
    /// Groups backup header records with their detail rows; both lists start empty rather than
    /// null.
    /// </summary>
    public class PriceBackupItem
    {
        public List<MKPriceBackup> ThisPriceBackup { set; get; } = new List<MKPriceBackup>();
        public List<MKPriceBackupDetail> PriceBackupItems { set; get; } = new List<MKPriceBackupDetail>();
    }
    /// <summary>
    /// KeywordTabsBackup.xaml 的交互逻辑
    /// </summary>
    public partial class KeywordTabsBackup : PopupWindow
    {
        /// <summary>
        /// True only after the rename constructor; it sends Save down the rename-only branch.
        /// </summary>
        private bool ModifyBkProperty = false;
        /// <summary>
        /// Id of the backup being renamed; it stays empty in create mode, which uses
        /// mKTabBackup.Backupuuid instead.
        /// </summary>
        private string backupuuid = string.Empty;
        /// <summary>
        /// Filled by AddRange, so it holds its own copy of the caller's ids.
        /// </summary>
        private List<long> selectedKeyords = new List<long>();
        private bool Is_GenAndHanding = false;
        /// <summary>
        /// Set on the UI thread when generation reports failure; Save then returns without doing
        /// anything.
        /// </summary>
        private bool isFileExits = false;

        private DBKey key = null;
        /// <summary>
        /// The backup being created, shared by the constructor, the generation worker, Save and the
        /// upload job.
        /// </summary>
        private MKTabBackup mKTabBackup = new MKTabBackup();

        public KeywordTabsBackup(DBKey key, List<long> selectedKeyords)
        {
            InitializeComponent();
            this.Label_keyword_num.Content = selectedKeyords.Count;
            this.Button_Save.Click += Button_Save_Click;
            this.Button_Cancle.Click += Button_Cancle_Click;
            this.TextBox_BackupName.TextChanged += TextBox_BackupName_TextChanged;

            this.key = key;
            this.selectedKeyords.AddRange(selectedKeyords);
            // One id per dialog: the generation task, the inserted details and the upload status
            // entry all use it.
            mKTabBackup.Backupuuid = MyTools.NewGuid();
            mKTabBackup.CreateTime = mKTabBackup.UpdateTime = DateTime.Now;
            //先创建文件
            Init_CreateFile();
        }

        /// <summary>
        /// Starts no generation job, so isFileExits stays false and Save only ever reaches the
        /// rename branch.
        /// </summary>
        public KeywordTabsBackup(DBKey key,string backupuuid)
        {
            InitializeComponent();
            this.ModifyBkProperty = true;
            this.Title = "修改备份名称";
            this.StackPanel_Display.Visibility = Visibility.Collapsed;
            this.StackPanel_Cal.Visibility = Visibility.Collapsed;
            this.Button_Save.Click += Button_Save_Click;
            this.Button_Cancle.Click += Button_Cancle_Click;
            this.TextBox_BackupName.TextChanged += TextBox_BackupName_TextChanged;

            this.backupuuid = backupuuid;
            this.key = key;
        }

        private void TextBox_BackupName_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Any edit to the name clears the previous error message.
            this.Lable_ErrorTs.Content = string.Empty;
        }

        private void Button_Cancle_Click(object sender, RoutedEventArgs e)
        {

            this.Close();
        }

        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            if (this.isFileExits)
                return;
            // Trimming makes whitespace-only names count as empty; "  ab " is checked as 2
            // characters.
            var n = this.TextBox_BackupName.Text.Trim();
            if(n.Length <= 0)
            {
                this.Lable_ErrorTs.Content = "请输入备份名称";
                this.TextBox_BackupName.Focus();
                return;
            }
            // The limit applies after trimming: 40 characters pass and 41 are rejected.
            if(n.Length>40)
            {
                this.Lable_ErrorTs.Content = $"备份名称不能大于{40}个字符";
                this.TextBox_BackupName.Focus();
                return;
            }
            if (this.ModifyBkProperty)
            {
                //这里仅修改备份名称
                var item = new Model.BidData.MKTabBackup();
                item.BackupName = n;
                item.Pinyin = Tools.PinYinConverter.GetFirst(n);
                // The item carries only the name, pinyin and id, and the Backupuuid filter below
                // limits the update to that row.
                item.SetBackupuuid(this.backupuuid);

                var descRep = new FileSoftDataDescriptEdit_Req { fid = this.backupuuid, dc = n };
                var reslut = APIServiceV2.UpdateSoftDataDesc(descRep);
                // The local row is updated only after the remote description update reports
                // success.
                if (reslut.status == Jwsem.MainSDK.V2.MyEnums.ResutStatus.succ)
                {
                    if (Bll.BidData.BKTabBackupBase.Update(key, item, new List<SqlWhere>()
                    {
                        new SqlWhere(){ ColumnName=nameof(ColumnName.EKTabBackup.Backupuuid),Value=item.Backupuuid, Search = SearchSign.Equal
                        }
                    }))
                    {
                        // Setting DialogResult closes a window that was opened with ShowDialog.
                        this.DialogResult = true;
                    }
                    else
                    {
                        this.Lable_ErrorTs.Content = EStringResource.Language.StrExEditorKeywordRetentionteFailed;
                    }
                }
                else
                {
                    this.Lable_ErrorTs.Content = EStringResource.Language.StrExEditorKeywordRetentionteFailed;
                }

                return;
            }

            TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.Bid, (long)EBidActionCodeV2.SRetentionConfirm, "出价保留确认", "");
            mKTabBackup.BackupName = n;
            mKTabBackup.Pinyin = Tools.PinYinConverter.GetFirst(n);
            mKTabBackup.Descript = "";

            // Counts the selected keywords that still have rules; a count of zero stops the save
            // with an error.
            var needhandkeywordcount = BBidKeywordRules.HaveTabs(key, this.selectedKeyords);
            if (!(needhandkeywordcount > 0))
            {
                this.Lable_ErrorTs.Content = EStringResource.Language.StrExEditorKeywordRetentionSelectedEmpty2;
                this.Lable_ErrorTs.Visibility = Visibility.Visible;
                return;
            }

            // The upload is queued only after the rule details are inserted locally; it runs on
            // the thread pool, so the dialog can close at once.
            if (BKTabBackup.InsertRulesBackupDetails(key, mKTabBackup, this.selectedKeyords))
            {
                System.Threading.ThreadPool.QueueUserWorkItem(PutSoftData_Callback);
                OperatorLog.SetDisplayLog($"共有{needhandkeywordcount.ToString()}个词，将备份为 {n} 成功");
                this.DialogResult = true;
                this.Close();
            }
            else
            {
                this.Lable_ErrorTs.Content = EStringResource.Language.StrExEditorKeywordRetentionFailed;
                this.Lable_ErrorTs.Visibility = this.Visibility;
            }
        }

        private void Init_CreateFile()
        {
            // Generation runs off the UI thread; every control update is posted back through
            // InvokeHelper on the main form.
            System.Threading.ThreadPool.QueueUserWorkItem(DoGenAndCheckFile);
        }

        private void DoGenAndCheckFile(object state)
        {
            try
            {
                // Set at the start of the worker.
                this.Is_GenAndHanding = true;

                //检查是否有出价词被删除
                var cont = BBidKeywordRules.HaveTabs(key, this.selectedKeyords);
                //无出价词被保留，则显示错误
                if (!(cont > 0))
                {
                    InvokeHelper.Invoke(SetMainManager.MainForm, 
                                     GenAndHandingError);
                    return;
                }

                //判断是否正在生成相同  备份的文件，如果正在生成 或者已存在相同的备份生成任务  则直接返回
                if (!SetMainManager.AddCreateFileTask(mKTabBackup.Backupuuid)) return;
                
                //需要备份关键词
                mKTabBackup.SelKeywordIds = this.selectedKeyords;
                //统一在这里调用备份生成线程
                var genResult = KeywordTabsBackupHelper.GenAndCheckFile(
                    key,new List<MKTabBackup> { mKTabBackup });
                // The controls belong to the UI thread, so the generation result is read inside
                // this posted delegate.
                InvokeHelper.Invoke(SetMainManager.MainForm, () =>
                {
                    if (!genResult.IsSuccess)
                    {
                        //处理错误
                        this.Image_Wait.Visibility = Visibility.Collapsed;
                        // The literal 0.0 formats as "0", so the label reads 文件大小：0MB.
                        Label_FileSize.Content = $"文件大小：{0.0}MB";
                        Lable_ErrorTs.Content = "抱歉备份文件过大，软件无法支持，" +
                        "请查询《备份知识》或<a href = \"https://q.360.cn/aiseminar/msgCenter\">" +
                        "联系360推广客服</a>咨询解决方法！";
                        Lable_ErrorTs.Visibility = Visibility.Visible;
                        // Blocks any later Save click for this dialog.
                        isFileExits = true;
                    }
                    else
                    {
                        FileResultCallBack2(genResult.FileSize,
                            genResult.ResCapacity, genResult.SumCapacity);
                    }
                });
                // Cleared once the result has been handed to the UI thread.
                Is_GenAndHanding = false;
            }
            catch (Exception ex)
            {
                // Exceptions are only logged here; no control is changed.
                BidQH360ClientLog.BidKeyword.Print.Error($"修改备份文件结果时出现错误", ex);
            }
        }
        
        /// <summary>
        /// Runs on the UI thread when none of the selected keywords still have rules.
        /// </summary>
        private void GenAndHandingError()
        {
            this.Image_Wait.Visibility = Visibility.Collapsed;
            this.Label_FileSize.Content = $"文件大小：{0.0}MB";
            this.Lable_ErrorTs.Content = "所备份的关键词均已失效，备份失败";
            this.Lable_ErrorTs.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Of its three arguments, only filesize is displayed. With "#.##", 1.234 shows as "1.23",
        /// 0.5 as ".5" and 0 as an empty string.
        /// </summary>
        private void FileResultCallBack2(double filesize,double ResCapacity,double sumCapacity)
        {
            InvokeHelper.Invoke(SetMainManager.MainForm,()=> 
            {
                this.Image_Wait.Visibility = Visibility.Collapsed;
                Label_FileSize.Content = $"文件大小：{filesize.ToString("#.##")}MB";
            });

        }
        /// <summary>
        /// Runs on the thread pool after a successful insert.
        /// </summary>
        private void PutSoftData_Callback(object state)
        {
            // The ContainsKey check keeps Add from throwing when the id is already present. The
            // Generating status stays in place while PutSoftData runs.
            if (!KeywordTabsBackupHelper.BackupStatusDic.ContainsKey(mKTabBackup.Backupuuid))
                KeywordTabsBackupHelper.BackupStatusDic.Add(mKTabBackup.Backupuuid, EBackupStatus.Generating);
            KeywordTabsBackupHelper.PutSoftData(key, mKTabBackup);
            // The entry is removed once PutSoftData returns, so the status is visible only during
            // the upload.
            if (KeywordTabsBackupHelper.BackupStatusDic.ContainsKey(mKTabBackup.Backupuuid))
                KeywordTabsBackupHelper.BackupStatusDic.Remove(mKTabBackup.Backupuuid);
            InvokeHelper.Invoke(SetMainManager.MainForm, () =>
            {
                // 重新加载左侧备份列表。
                KeywordTabsBackupHelper.LoadLeftData?.Invoke(null);
            });
        }
    }
}
