/*
 * Builds a query that lists backup detail rows with their keyword IDs, joined to the keyword
 * table, with caller-supplied filters, grouping, sorting and paging. GetSelectBidKeyCommand only
 * assembles the SQL text and parameters into an ICommand for the given connection; nothing is
 * executed.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Pro.BidShenma.BidManager.Enum;
using Pro.BidShenma.Model.BidData;
using Pro.BidSqlite;
using ColumnName = Pro.BidShenma.Model.BidData.ColumnName;

namespace Pro.BidShenma.Dal.BidData
{
    public class DKRulesBackupDetail : DKRulesBackupDetailBase
    {
        /// <summary>
        /// 返回查询命令
        /// <param name="connection">打开后的数据库连接</param>
        /// <param name="wheres">筛选条件(不需要添加 “WHERE”子句)</param>
        /// <param name="sorts">排序(不需要添加 “ORDER BY”子句)</param>
        /// <param name="group">分组(不需要添加 “GROUP BY”子句)</param>
        /// <param name="limit">分页(不需要添加 “LIMIT”子句,填0代表无效)</param>
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ICommand GetSelectBidKeyCommand(
            DbConnection connection,
            List<SqlWhere> wheres,
            List<SqlSort> sorts,
            SqlGroup group,
            SqlLimit limit)
        {
            MySqlString mySqlString = new MySqlString();
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            // The inner join uses the same column name on both tables, so a detail row is dropped
            // when its keyword has no row in the keyword table.
            mySqlString.Append("SELECT " + (this.GetGroupColumn() + "," + MKRulesBackupBase.GKRulesBackupDetailNmae + "." + ColumnName.EKRulesBackupDetail.KeywordID) + " FROM " + this.GetGroupName() + " INNER JOIN " + MTabelName.EBKeyword.GetString() + " ON " + MTabelName.EBKeyword.GetString() + "." + ColumnName.EKRulesBackupDetail.KeywordID + " = " + MKRulesBackupBase.GKRulesBackupDetailNmae + "." + ColumnName.EKRulesBackupDetail.KeywordID + " ");
            // Clauses are appended in the order SQL requires, WHERE, GROUP BY, ORDER BY, LIMIT;
            // only the filters add parameters.
            MySQLTools.GetWhere(wheres, ref mySqlString, ref parameters);
            mySqlString.Append(MySQLTools.GroupToString(group));
            mySqlString.Append(MySQLTools.SortToString(sorts));
            mySqlString.Append(MySQLTools.LimitToString(limit));
            return new ICommand()
            {
                Connection = connection,
                SqlText = mySqlString.ToString(),
                Parameters = parameters.ToArray()
            };
        }
    }
}
