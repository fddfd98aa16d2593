/*
 * Builds, but does not run, a command that reads price-backup rows with their detail rows and the
 * newest successful mobile feed price-log entry. Caller filters, grouping, sort and limit follow
 * the fixed query.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using Pro.BidSqlite;

namespace Pro.BidShenma.Dal.BidData
{
    public class DKPriceBackupDetail : DKPriceBackupDetailBase
    {
        #region 公共方法

        public ICommand GetSelectBidKeyCommand(System.Data.Common.DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group = null, SqlLimit limit = null)
        {
            var sqlstring = new MySqlString();


            var parameters = new List<SQLiteParameter>();

            // Both joins are left joins, so every backup row is kept; the c columns stay null
            // unless a log entry also matches the detail row's time. In SQLite, the bare columns
            // next to max(time) come from the newest row of each group.
            sqlstring.Append(@"SELECT a.*, b.pos,b.act_created_at,c.local_bid ,c.dev,c.ad_mark FROM k_price_backup a left join k_price_backup_detail b on a.targetId = b.id and a.campaignId=b.campaignId  left join (
SELECT id,campaignId,dev,ad_mark,keywordPackageType,keywordPackageId,pos,local_bid,max(time) time FROM k_price_log  where  dev ='mobile' and ad_mark='feed' and resultStatus='调整成功' group by id,campaignId,keywordPackageType,keywordPackageId
)  c on a.targetId = c.id and a.campaignId=c.campaignId and c.keywordPackageType=a.keywordPackageType  and c.keywordPackageId=a.keywordPackageId AND b.time = c.time");

            // Filters are appended first because SQL requires WHERE before GROUP BY, ORDER BY and
            // LIMIT.
            MySQLTools.GetWhere(wheres, ref sqlstring, ref parameters);

            sqlstring.Append(MySQLTools.GroupToString(group));

            sqlstring.Append(MySQLTools.SortToString(sorts));
            sqlstring.Append(MySQLTools.LimitToString(limit));

            var command = new ICommand
            {
                Connection = connection,
                SqlText = sqlstring.ToString(),
                Parameters = parameters.ToArray()
            };
            return command;
        }
        #endregion
    }
}
