namespace Pro.BidShenma.Model.BidData.ColumnName
{
    /// <summary>
    /// Columns of the KPriceBackup table; each name is the column name.
    /// </summary>
    public enum EKPriceBackup
    {
        Backupuuid,
        BackupName,
        Descript,
        Pinyin,
        BackupStatus,
        CreateTime,
        UpdateTime
    }
}
