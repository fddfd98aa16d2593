/*
 * Column names for each backed-up tab, keyed by Backupuuid and then by TabID.
 */
using Pro.Common;

namespace Pro.BidQH360.Model.BidData.ColumnName
{
    public enum EKTabBackupDetail
    {
        #region 注意:请不要减少以下枚举项
        //备份uuid
        Backupuuid,

        //标签ID
        TabID,

        //标签名称
        TabName,

        //标签类型
        IDType,

        //标签颜色
        TabColor

        #endregion
    }
}
