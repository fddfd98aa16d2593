/*
 * A popup dialog that either creates a keyword rule backup from a set of selected keyword ids or
 * renames an existing backup by its id. In create mode, the constructor copies the ids and stamps
 * a new id and time. It then queues a thread-pool job that counts the keywords with rules,
 * generates the backup file and shows its size through the main form's dispatcher. Save checks the
 * name and the user's rights. In create mode it then inserts the detail rows and queues an upload
 * on another pool thread. In edit mode it changes the remote description first and updates the
 * local record only after that succeeds. backupInfo is shared between the UI thread and both pool
 * jobs.
 */
using Jwsem.MainSDK.V2.MyModels.File;
using Pro.BidShenma.AccountManager.Backup;
using Pro.BidShenma.BidManager.Enum;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Client.ExControls.Windows;
using Pro.BidShenma.Common;
using Pro.BidShenma.Model.BidData;
using Pro.Bidding.SQLite;
using Pro.Common;
using Pro.Common.Tools;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace Pro.BidShenma.Client.BidKeyword.Editor
{
    public partial class KeywordRulesBackup : PopupWindow
    {
        /// <summary>
        /// Set only by the edit constructor; it picks the branch taken in Button_Save_Click.
        /// </summary>
        private bool isUpdate = false;
        /// <summary>
        /// Filled only in edit mode; used both as the remote file id and as the local backup id.
        /// </summary>
        private string backupId = string.Empty;
        /// <summary>
        /// Filled by AddRange, so later changes to the caller's list do not reach this copy.
        /// </summary>
        private List<long> SelKeyowrds = new List<long>();
        /// <summary>
        /// Set to true only when file generation fails in CalcuRulesInfo; from then on every Save
        /// click returns at once.
        /// </summary>
        private bool isCreating = false;
        private DBKey DBKey = null;
        /// <summary>
        /// Used only in create mode; CalcuRulesInfo and PutSoftData read its Backupuuid from pool
        /// threads.
        /// </summary>
        private MKRulesBackup backupInfo = new MKRulesBackup();

        /// <summary>
        /// 创建
        /// </summary>
        public KeywordRulesBackup(DBKey key, List<long> selectedKeyords)
        {
            InitializeComponent();

            // Shows how many ids were passed in, not how many of them have rules; that count comes
            // later from the background job.
            this.Label_keyword_num.Content = selectedKeyords.Count;
            this.Button_Save.Click += Button_Save_Click;
            this.Button_Cancle.Click += Button_Cancle_Click;
            this.TextBox_BackupName.TextChanged += TextBox_BackupName_TextChanged;

            DBKey = key;
            SelKeyowrds.AddRange(selectedKeyords);

            backupInfo.Backupuuid = MyTools.NewGuid();
            // Both times are set to the same instant.
            backupInfo.CreateTime = backupInfo.UpdateTime = DateTime.Now;
            // Must come after SelKeyowrds and backupInfo are filled, because the queued job reads
            // both.
            LoadSumInfo();
        }

        /// <summary>
        /// 编辑
        /// </summary>
        public KeywordRulesBackup(DBKey key, string backupuuid)
        {
            InitializeComponent();
            isUpdate = true;
            this.Title = "编辑设置";
            // Edit mode never calls LoadSumInfo, so the size and calculation panels are hidden
            // rather than left waiting.
            this.StackPanel_Display.Visibility = Visibility.Collapsed;
            this.StackPanel_Cal.Visibility = Visibility.Collapsed;
            this.Button_Save.Click += Button_Save_Click;
            this.Button_Cancle.Click += Button_Cancle_Click;
            this.TextBox_BackupName.TextChanged += TextBox_BackupName_TextChanged;
            this.backupId = backupuuid;
            DBKey = key;
        }

        private void TextBox_BackupName_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Any edit clears the previous validation or failure message.
            this.Lable_ErrorTs.Content = string.Empty;
        }

        private void Button_Cancle_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            if (isCreating)
                return;

            //有效性验证
            string Backup_name = TextBox_BackupName.Text.Trim();
            // The name is trimmed first, so an all-space entry such as "   " becomes empty and is
            // rejected here.
            if (Backup_name.Length <= 0)
            {
                this.Lable_ErrorTs.Content = "请输入备份名称";
                this.TextBox_BackupName.Focus();
                return;
            }
            // Length counts UTF-16 characters, so a 41-character name fails even if it is short on
            // screen.
            if (Backup_name.Length > 40)
            {
                this.Lable_ErrorTs.Content = "备份名称不能超过" + 40 + "个字";
                this.TextBox_BackupName.Focus();
                return;
            }

            // When the rights check fails, Save returns without setting any message of its own.
            if (!Confirmations.RightChecker.CheckCbpRightAlt(true))
                return;

            if (isUpdate)
            {
                // A fresh object carries only the name, pinyin initials and id, so Update works
                // from just these fields.
                MKRulesBackup MKInfo = new MKRulesBackup();
                MKInfo.BackupName = Backup_name;
                MKInfo.pinyin = PinYinConverter.GetFirst(Backup_name);
                MKInfo.SetBackupuuid(backupId);

                FileSoftDataDescriptEdit_Req req = new FileSoftDataDescriptEdit_Req();
                req.fid = backupId;
                req.dc = Backup_name;
                // The local Update runs only when the remote call reports Success, so a failed
                // remote edit leaves the local record unchanged.
                var resulte= APIServiceV2.UpdateSoftDataDesc(req);
                if (resulte.status == Jwsem.MainSDK.V2.MyEnums.ResutStatus.Success)
                {
                    var result = BKRulesBackupBase.Update(this.DBKey, MKInfo);
                    if (result)
                        this.DialogResult = true;
                    else
                        this.Lable_ErrorTs.Content = "操作失败，请联系技术人员";
                }
                else
                {
                    this.Lable_ErrorTs.Content = "操作失败，请联系技术人员";
                }
            }
            else
            {
                // The returned task is not awaited, so the tracking call does not delay saving.
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.KeywordRule, (long)ClientClickPointV2.BackupRule, "备份规则", "");

                backupInfo.BackupName = Backup_name;
                backupInfo.pinyin = PinYinConverter.GetFirst(Backup_name);
                backupInfo.Descript = "";
                // The count is taken again here instead of reusing the background result; zero
                // keeps the dialog open and inserts nothing.
                long sumKwNum = BBidKeywordRules.HaveRuleCount(SelKeyowrds);
                if (sumKwNum <= 0)
                {
                    Lable_ErrorTs.Content = "所选关键词设置备份规则时竞价数字段不能同时为空";
                    Lable_ErrorTs.Visibility = Visibility.Visible;
                }
                else if (BKRulesBackup.InsertRulesBackupDetails(DBKey, backupInfo, SelKeyowrds))
                {
                    // The upload runs on a pool thread, and the dialog closes without waiting for
                    // it.
                    ThreadPool.QueueUserWorkItem(PutSoftData);
                    OperatorLog.SetDisplayLog("创建改价规则备份文件" + sumKwNum.ToString() + "个关键词数据导出成功@@" + Backup_name + "##iconFont ##wm-tips");
                    this.DialogResult = true;
                    this.Close();
                }
                else
                {
                    Lable_ErrorTs.Content = "创建改价规则备份失败";
                    Lable_ErrorTs.Visibility = this.Visibility;
                }
            }
        }

        private void LoadSumInfo()
        {
            // Keeps the constructor from blocking while rules are counted and the file is
            // generated.
            ThreadPool.QueueUserWorkItem(CalcuRulesInfo);
        }

        private void PutSoftData(object o)
        {
            // When the task cannot be registered, nothing is uploaded and the left list is not
            // refreshed.
            if (KeywordPriceBackupHelper.AddBackupTask(backupInfo.Backupuuid, EBackupStatus.Saving))
            {
                try
                {
                    //创建备份规则文件
                    KeywordRulesBackupHelper.PutSoftData(DBKey, backupInfo);
                }
                catch (Exception ex)
                {
                    BidShenmaClientLog.BidKeyword.Print.Error("上传快照文件线程异常", ex);
                }
                finally
                {
                    // The task entry is removed once the put returns or throws, so the id can be
                    // registered again later.
                    KeywordRulesBackupHelper.RemoveBackupTask(backupInfo.Backupuuid); // 移除执行状态
                }

                // Runs whether the put succeeded or threw, since the exception is caught above;
                // with no handler set, ?. skips the call.
                InvokeHelper.Invoke(SetMainManager.MainForm, () =>
                {
                    KeywordPriceBackupHelper.LoadLeftData?.Invoke(null);
                });
            }
        }

        private void CalcuRulesInfo(object o)
        {
            try
            {
                // Zero means none of the selected keywords has a rule, so the size is shown as 0
                // and no file is generated.
                long sumKwNum = BBidKeywordRules.HaveRuleCount(SelKeyowrds);
                if (sumKwNum <= 0)
                {
                    InvokeHelper.Invoke(SetMainManager.MainForm, () =>
                    {
                        Image_Wait.Visibility = Visibility.Collapsed;
                        Label_FileSize.Content = string.Format("下载时生成:{0} KB", 0);
                        Lable_ErrorTs.Content = "所选关键词设置备份规则时竞价数字段不能同时为空";
                        Lable_ErrorTs.Visibility = Visibility.Visible;
                    });
                }
                else
                {
                    // If the id is already registered as a create task, no file is generated and
                    // the wait image stays visible.
                    if (SetMainManager.AddCreateFileTask(backupInfo.Backupuuid))
                    {
                        // The ids are attached to backupInfo so that the generator gets them along
                        // with the backup record.
                        backupInfo.SelKeywordIds = SelKeyowrds;
                        // Generation runs on this pool thread; only the label updates below are
                        // sent to the UI thread.
                        var genResult = KeywordRulesBackupHelper.GenAndCheckFile(DBKey, new List<MKRulesBackup>() { backupInfo });
                        InvokeHelper.Invoke(SetMainManager.MainForm, () =>
                        {
                            if (!genResult.IsSuccess)
                            {
                                Image_Wait.Visibility = Visibility.Collapsed;
                                Label_FileSize.Content = string.Format("下载时生成:{0} KB", 0);
                                Lable_ErrorTs.Content = "文件保存失败，请联系技术人员";
                                Lable_ErrorTs.Visibility = Visibility.Visible;
                                // This blocks every later Save, so a backup whose file failed
                                // cannot be inserted.
                                isCreating = true;
                            }
                            else
                            {
                                SetResult(genResult.FileSize, genResult.ResCapacity, genResult.SumCapacity);
                            }
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                // After an exception the UI is not updated, so the wait image keeps showing.
                BidShenmaClientLog.BidKeyword.Print.Error("计算备份规则信息失败", ex);
            }
        }

        private void SetResult(double filesize, double resCapacity, double sumCapacity)
        {
            InvokeHelper.Invoke(SetMainManager.MainForm, () =>
            {
                Image_Wait.Visibility = Visibility.Collapsed;
                // The size is formatted with two decimals, so 3.5 becomes "3.50 KB" before it is
                // placed in the label text.
                Label_FileSize.Content = string.Format("下载时生成:{0} KB", filesize.ToString("#0.00 KB"));
            });
        }
    }
}
