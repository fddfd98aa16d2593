/*
 * Query helper over the tab backup detail table. It adds a lookup by backup uuid to the inherited
 * base operations.
 */
using ColumnName = Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidQH360.Model.BidData;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;
using System.Collections.Generic;

namespace Pro.BidQH360.Bll.BidData
{
    public class BKTabBackupDetail : BKTabBackupDetailBase
    {
        /// <summary>
        /// Returns every detail row whose Backupuuid equals uuid, with no other filter.
        /// </summary>
        public static List<MKTabBackupDetail> GetTabDetailByBackupuuid(DBKey key, string uuid)
        {
            return BKTabBackupDetailBase.GetList(key,
                new List<SqlWhere>()
                    {
                        new SqlWhere()
                        {
                            ColumnName = ColumnName.EKTabBackupDetail.Backupuuid.ToString(),
                            Search = SearchSign.EQUAL,
                            Value = uuid,
                        }
                    });
        }
    }
}
