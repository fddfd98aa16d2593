/*
 * Per-keyword price backup fields, Backupuuid 0 to UpdateTime 15. They hold PC and mobile prices,
 * price ratios, and account, plan and group names.
 */
namespace Pro.BidSogou.Model.BidData.ColumnName
{
    public enum EKPriceBackupDetail
    {
        Backupuuid,
        KeywordID,
        AccountID,
        PlanID,
        GroupID,
        Keyword,
        PCPrice,
        MBPrice,
        PriceRatioType,
        PriceRatio,
        AccountName,
        PlanName,
        GroupName,
        Pinyin,
        CreateTime,
        UpdateTime
    }
}
