/*
 * Columns of a backed-up tab relation: backup uuid, relation ID and tab ID.
 */
namespace Pro.BidShenma.Model.BidData.ColumnName
{
    public enum EKTabRelationBackupDetail
    {
        Backupuuid,
        TabRelationID,
        TabID
    }
}
