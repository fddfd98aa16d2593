/*
 * Tab table column names: id, name, type and colour.
 */
using Pro.Common;

namespace Pro.BidQH360.Model.BidData.ColumnName
{
    public enum ETabs
    {
        #region 注意:请不要减少以下枚举项

        TabID,

        TabName,

        IDType,

        TabColor

        #endregion
    }
}
