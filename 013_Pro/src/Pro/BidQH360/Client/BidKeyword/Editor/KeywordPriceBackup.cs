using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Pro.Bidding.SQLite;
using Pro.BidQH360.BidManager.Enum;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Client.ExControls.Windows;
using Pro.BidQH360.Common;
using Pro.BidQH360.Model.BidData;
using Pro.Common;
using Pro.Common.Tools;

namespace Pro.BidQH360.Client.BidKeyword.Editor
{
    /// <summary>
    /// 创建出价备份：把选中关键词当前的出价存为一份价格备份（本地），再在后台上传到云备份（KeywordPriceBackupHelper.PutSoftData）。
    /// 备份名称默认为当前时间；确定且写入成功时 DialogResult 为 true。
    /// </summary>
    public class KeywordPriceBackup : PopupWindow
    {
        private readonly DBKey dbKey;
        private readonly List<long> keywordIds;
        private readonly TextBox TextBox_Name = new TextBox { Width = 280, Margin = new Thickness(0, 0, 0, 8) };
        private readonly Label Lable_ErrorTs = new Label { Foreground = System.Windows.Media.Brushes.Red };

        public KeywordPriceBackup(DBKey key, List<long> keywordIds)
        {
            dbKey = key;
            this.keywordIds = keywordIds ?? new List<long>();
            Title = "创建出价备份";
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            TextBox_Name.Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

            StackPanel panel = new StackPanel { Margin = new Thickness(16) };
            panel.Children.Add(new Label { Content = "备份 " + this.keywordIds.Count + " 个关键词的出价，备份名称：" });
            panel.Children.Add(TextBox_Name);
            panel.Children.Add(Lable_ErrorTs);
            panel.Children.Add(BidFolderEditor.OkCancelButtons(Save));
            Content = panel;
        }

        private void Save()
        {
            try
            {
                string name = (TextBox_Name.Text ?? string.Empty).Trim();
                if (name.Length == 0)
                {
                    Lable_ErrorTs.Content = "请输入备份名称";
                    return;
                }
                DateTime now = DateTime.Now;
                MKPriceBackup backup = new MKPriceBackup
                {
                    Backupuuid = MyTools.NewGuid(),
                    BackupName = name,
                    Pinyin = PinYinConverter.GetFirst(name),
                    Descript = string.Empty,
                    BackupStatus = EBackupStatus.StatusLocal,
                    CreateTime = now,
                    UpdateTime = now,
                    SelKeywordIds = keywordIds
                };
                List<MKPriceBackupDetail> details = BKPriceBackup.GetTempBackupDetails(dbKey, backup, keywordIds);
                if (details.Count == 0)
                {
                    Lable_ErrorTs.Content = "所选择的关键词没有出价，无法创建备份！";
                    return;
                }
                if (!BKPriceBackupBase.Insert(dbKey, backup) || !BKPriceBackupDetailBase.Insert(dbKey, details))
                {
                    Lable_ErrorTs.Content = "保存失败";
                    return;
                }
                backup.TempPriceBackupDetails = details;
                ThreadPool.QueueUserWorkItem(state =>
                {
                    if (!KeywordPriceBackupHelper.AddBackupTask(backup.Backupuuid, EBackupStatus.Create)) return;
                    KeywordPriceBackupHelper.PutSoftData(dbKey, backup);
                    KeywordPriceBackupHelper.RemoveBackupTask(backup.Backupuuid);
                });
                OperatorLog.SetDisplayLog($"共有{details.Count}个词，将备份为 {name} 成功");
                DialogResult = true;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("创建出价备份", ex);
            }
        }
    }
}
