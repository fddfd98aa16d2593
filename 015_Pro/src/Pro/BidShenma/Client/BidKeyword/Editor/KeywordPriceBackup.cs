using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using BidTaskCommands;
using KeywordBidSync;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Client.ExControls.Windows;
using Pro.BidShenma.Model.BidData;

namespace Pro.BidShenma.Client.BidKeyword.Editor
{
    /// <summary>
    /// 历史价格：从账户的价格备份中选一个，把选中关键词的出价恢复为备份中的价格（BidPriceUpdater 的恢复备份任务）。
    /// </summary>
    public class KeywordPriceBackup : PopupWindow
    {
        public KeywordPriceBackup(DBKey key, List<long> keywordIds)
        {
            List<MKPriceBackup> backups = (BKPriceBackup.GetList(key) ?? new List<MKPriceBackup>()).OrderByDescending(b => b.CreateTime).ToList();
            ListBox list = new ListBox
            {
                Height = 200,
                ItemsSource = backups.Select(b => new KeyValuePair<string, string>(b.Backupuuid, b.CreateTime.ToString("yyyy-MM-dd HH:mm") + "  " + b.BackupName)).ToList(),
                DisplayMemberPath = "Value",
                SelectedIndex = backups.Count > 0 ? 0 : -1
            };
            TextBlock error = null;
            error = DialogLayout.Build(this, "历史价格（" + keywordIds.Count + " 个关键词）", () =>
            {
                if (!(list.SelectedItem is KeyValuePair<string, string>))
                {
                    error.Text = backups.Count == 0 ? "还没有价格备份" : "请选择一个备份";
                    return false;
                }
                BidCommandArgs args = new BidCommandArgs { backupuuid = ((KeyValuePair<string, string>)list.SelectedItem).Key };
                args.SetTaskKind(BidModuleCode.BidTaskKind.BackupPrice);
                return new BidPriceUpdater(key, keywordIds).StartBidTask(args, "恢复历史价格");
            }, new TextBlock { Text = "选择要恢复的价格备份" }, list);
        }
    }
}
