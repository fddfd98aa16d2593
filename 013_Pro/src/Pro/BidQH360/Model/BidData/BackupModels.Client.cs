using System.Collections.Generic;
using Pro.BidQH360.AccountManager.Enum;
using Pro.BidQH360.BidManager.Enum;

namespace Pro.BidQH360.Model.BidData
{
    /// <summary>
    /// 文件夹在竞价客户端中的云备份状态：备份状态、是否已与云端同步、同步时要做的操作，以及恢复时是否带上关键词规则、是否与本地合并。
    /// </summary>
    public partial class MBidFolder
    {
        public EBackupStatus BackupStatus { get; set; }

        public bool? IsSync { get; set; }

        public EBackupOpera EOpera { get; set; }

        /// <summary>恢复时带上文件夹中关键词的规则。</summary>
        public bool IsSyncRule { get; set; }

        /// <summary>恢复时与本地的文件夹合并（否则以云端为准）。</summary>
        public bool IsMerge { get; set; }
    }

    /// <summary>
    /// 价格备份在客户端中的同步操作，以及恢复前暂存的备份明细。
    /// </summary>
    public partial class MKPriceBackup
    {
        public EBackupOpera EOpera { get; set; }

        public List<MKPriceBackupDetail> TempPriceBackupDetails { get; set; }
    }

    /// <summary>
    /// 价格备份明细在列表中的勾选。
    /// </summary>
    public partial class MKPriceBackupDetail
    {
        public bool IsSelected { get; set; }

        /// <summary>把 item 的各列抄到这一行上（列表换页时复用已显示的行）；勾选不抄。</summary>
        public void Copy(MKPriceBackupDetail item)
        {
            Backupuuid = item.Backupuuid;
            KeywordID = item.KeywordID;
            AccountID = item.AccountID;
            PlanID = item.PlanID;
            GroupID = item.GroupID;
            Keyword = item.Keyword;
            PCPrice = item.PCPrice;
            MBPrice = item.MBPrice;
            PriceRatioType = item.PriceRatioType;
            PriceRatio = item.PriceRatio;
            AccountName = item.AccountName;
            PlanName = item.PlanName;
            GroupName = item.GroupName;
            Pinyin = item.Pinyin;
            CreateTime = item.CreateTime;
            UpdateTime = item.UpdateTime;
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
