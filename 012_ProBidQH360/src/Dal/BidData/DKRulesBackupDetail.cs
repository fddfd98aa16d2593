/*
 * Builds a SELECT over the keyword-rule backup detail table, with optional filtering, grouping,
 * sorting and limiting, returned as an ICommand without being run.
 */
using Pro.BidQH360.Model.BidData;
using Pro.BidSqlite;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;

namespace Pro.BidQH360.Dal.BidData
{
    public class DKRulesBackupDetail : DKRulesBackupDetailBase
    {
        public ICommand GetSelectBidKeyCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit)
        {
            MySqlString mySqlString = new MySqlString();
            List<SQLiteParameter> list = new List<SQLiteParameter>();
            // The table name is written here as a literal rather than taken from the base class.
            mySqlString.Append("SELECT * FROM BidKeywordRulesBakDetail");
            MySQLTools.GetWhere(wheres, ref mySqlString, ref list);
            // Group, sort and limit are appended after the WHERE in the order SQL requires: GROUP
            // BY, then ORDER BY, then LIMIT.
            mySqlString.Append(MySQLTools.GroupToString(group));
            mySqlString.Append(MySQLTools.SortToString(sorts));
            mySqlString.Append(MySQLTools.LimitToString(limit));
            ICommand iCommand = new ICommand();
            iCommand.Connection = connection;
            iCommand.SqlText = mySqlString.ToString();
            iCommand.Parameters = list.ToArray();
            return iCommand;
        }
    }
}
