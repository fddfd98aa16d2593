/*
 * Column names linking a tab relation ID to a tab.
 */
using Pro.Common;

namespace Pro.BidQH360.Model.BidData.ColumnName
{
    public enum ETabRelation
    {
        #region 注意:请不要减少以下枚举项

        TabRelationID,

        TabID

        #endregion
    }
}
