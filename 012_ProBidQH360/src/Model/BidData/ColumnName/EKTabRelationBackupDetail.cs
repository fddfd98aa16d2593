/*
 * Column names linking a backed-up tab relation to its tab.
 */
using Pro.Common;

namespace Pro.BidQH360.Model.BidData.ColumnName
{
    public enum EKTabRelationBackupDetail
    {
        #region 注意:请不要减少以下枚举项
        //备份uuid
        Backupuuid,

        //标签关联ID
        TabRelationID,

        //标签ID
        TabID

        #endregion
    }
}
