/*
 * Price backup header fields, from Backupuuid 0 through UpdateTime 6.
 */
namespace Pro.BidSogou.Model.BidData.ColumnName
{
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
