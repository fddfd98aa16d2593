/*
 * Names the columns of a tab backup row, from Backupuuid at 0 to UpdateTime at 6, with no gaps.
 */
namespace Pro.BidShenma.Model.BidData.ColumnName
{
    public enum EKTabBackup
    {
        /// <summary>
        /// UUID
        /// </summary>
        Backupuuid,
        /// <summary>
        /// 备份名称
        /// </summary>
        BackupName,
        Descript,
        Pinyin,

        BackupStatus,

        CreateTime,
        UpdateTime
    }
}
