namespace Pro.BidShenma.Model.BidData.ColumnName
{
    /// <summary>
    /// Columns of the KPriceBackupDetail table; each name is the column name.
    /// </summary>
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
