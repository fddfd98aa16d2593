using System.Collections.Generic;
using System.Linq;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;

namespace Pro.BidShenma.Bll.BidData
{
    /// <summary>
    /// 推广单元
    /// </summary>
    public class BGroup : BGroupBase
    {
        /// <summary>
        /// 取一个单元; null when it is not there or the read fails.
        /// </summary>
        public static MGroup GetMGroupByID(DBKey key, long groupId)
        {
            return GetList(key, new List<SqlWhere>()
            {
                new SqlWhere() { ColumnName = EGroup.GroupID.ToString(), Search = SearchSign.Equal, Value = groupId }
            }, null, null, null)?.FirstOrDefault();
        }
    }
}
