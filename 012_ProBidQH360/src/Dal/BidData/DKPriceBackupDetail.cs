using System.Collections.Generic;
using System.Data.Common;
using Pro.BidSqlite;

namespace Pro.BidQH360.Dal.BidData
{
    /// <summary>
    /// 关键词出价备份明细
    /// </summary>
    public class DKPriceBackupDetail : DKPriceBackupDetailBase
    {
        /// <summary>
        /// The backed-up keyword rows matching the conditions, for the backup detail list; each
        /// row's index key (uuid) is its keyword id.
        /// </summary>
        public ICommand GetSelectBidKeyCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit)
        {
            return GetSelectCommand(connection, wheres, sorts, group, limit, "`KeywordID` as `uuid`, *");
        }
    }
}
