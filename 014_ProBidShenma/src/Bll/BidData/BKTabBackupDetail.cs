/*
 * Reads the tag rows stored for one backup: every BKTabBackupDetail row whose Backupuuid equals
 * the given uuid, with no sort or column limit.
 */
using Pro.BidSqlite;
using Pro.BidShenma.Model.BidData;
using Pro.Bidding.SQLite;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ColumnName = Pro.BidShenma.Model.BidData.ColumnName;

namespace Pro.BidShenma.Bll.BidData
{
    public class BKTabBackupDetail : BKTabBackupDetailBase
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<MKTabBackupDetail> GetTabDetailByBackupuuid(DBKey key, string uuid)
        {
            return BKTabBackupDetail.GetList(key, new List<SqlWhere>()
            {
                new SqlWhere( ){ ColumnName=ColumnName.EKTabBackupDetail.Backupuuid.ToString(), Search= SearchSign.Equal,Value=uuid}
            });

        }
    }
}
