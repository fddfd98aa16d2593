/*
 * Rule backup header fields, Backupuuid 0 to UpdateTime 6; pinyin is lowercase here, unlike
 * EKPriceBackup.
 */
namespace Pro.BidSogou.Model.BidData.ColumnName
{
    public enum EKRulesBackup
    {
        Backupuuid,
        BackupName,
        Descript,
        pinyin,
        BackupStatus,
        CreateTime,
        UpdateTime

    }
}
