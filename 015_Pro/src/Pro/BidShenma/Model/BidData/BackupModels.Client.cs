using System.Collections.Generic;
using Pro.BidShenma.AccountManager.Enum;
using Pro.BidShenma.BidManager.Enum;

namespace Pro.BidShenma.Model.BidData
{
    /// <summary>
    /// 文件夹在竞价客户端中的云备份状态：备份状态、是否已与云端同步、同步时要做的操作，以及恢复时是否带上关键词规则、是否与本地合并。
    /// </summary>
    public partial class MBidFolder
    {
        public EBackupStatus BackupStatus { get; set; }

        public bool IsSync { get; set; }

        public EBackupOpera EOpera { get; set; }

        /// <summary>备份时带上文件夹中关键词的规则。</summary>
        public bool IsSyncRule { get; set; }

        /// <summary>恢复时与本地的文件夹合并（否则以云端为准）。</summary>
        public bool IsMerge { get; set; }
    }

    /// <summary>
    /// 价格备份在客户端中的同步操作，以及恢复前暂存的备份明细与选中的关键词。
    /// </summary>
    public partial class MKPriceBackup
    {
        public EBackupOpera EOpera { get; set; }

        public List<MKPriceBackupDetail> TempPriceBackupDetails { get; set; }

        public List<long> SelKeywordIds { get; set; }
    }

    /// <summary>
    /// 价格备份明细在列表中的勾选。
    /// </summary>
    public partial class MKPriceBackupDetail
    {
        public bool IsSelected { get; set; }

        /// <summary>一份各列都相同的副本。</summary>
        public MKPriceBackupDetail Copy()
        {
            return new MKPriceBackupDetail
            {
                Backupuuid = Backupuuid,
                KeywordID = KeywordID,
                AccountID = AccountID,
                PlanID = PlanID,
                GroupID = GroupID,
                Keyword = Keyword,
                PCPrice = PCPrice,
                MBPrice = MBPrice,
                PriceRatioType = PriceRatioType,
                PriceRatio = PriceRatio,
                AccountName = AccountName,
                PlanName = PlanName,
                GroupName = GroupName,
                Pinyin = Pinyin,
                CreateTime = CreateTime,
                UpdateTime = UpdateTime,
                IsSelected = IsSelected
            };
        }
    }

    /// <summary>
    /// 关键词规则的分时规则（文件夹备份中随规则一起保存）。
    /// </summary>
    public partial class MBidKeywordRules
    {
        public List<MBidTimeIntervalRules> TimeIntervalRules { get; set; }
    }
}
