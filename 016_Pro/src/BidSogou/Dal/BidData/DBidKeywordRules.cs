using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using Pro.BidSqlite;
using Pro.BidSogou.DBFactory;
using Pro.BidSogou.Model.BidData;

namespace Pro.BidSogou.Dal.BidData
{
    /// <summary>
    /// 关键词出价规则数据访问类；查询与写入来自 DBidKeywordRulesBase。
    /// </summary>
    public class DBidKeywordRules : DBidKeywordRulesBase
    {
        private const string RulesTable = "[m_BidKeywordRules]";

        /// <summary>
        /// 给新下载的关键词写一条默认规则（已有规则的关键词不动），默认出价地域为其计划的默认地域。
        /// </summary>
        public ICommand InitRule(DbConnection connection, long keywordId, int defaultRegion)
        {
            MBidKeywordRules rule = new MBidKeywordRules().SetDefault();
            rule.KeyWordID = keywordId;
            rule.DefaultRegion = defaultRegion;
            ICommand command = GetInsertCommand(connection, rule);
            command.SqlText = "insert or ignore" + command.SqlText.Substring("insert".Length);
            return command;
        }

        /// <summary>
        /// 条件选中的规则行：规则表的全部列，column 为调用方另要的一列（为空或 * 时不另加）。
        /// </summary>
        public ICommand GetBidRuleSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            string extra = string.IsNullOrWhiteSpace(column) || column.Trim() == "*" ? string.Empty : ", " + column;
            return Select(connection, "m_BidKeywordRules.*" + extra, wheres, sorts, group, limit);
        }

        /// <summary>
        /// 条件选中的规则有几条（单值）。
        /// </summary>
        public ICommand GetHaveRuleCount(DbConnection connection, List<SqlWhere> wheres)
        {
            return Select(connection, "count(*)", wheres, null, null, null);
        }

        /// <summary>
        /// 条件选中的规则的整行。
        /// </summary>
        public ICommand GetHaveRule(DbConnection connection, List<SqlWhere> wheres)
        {
            return Select(connection, "*", wheres, null, null, null);
        }

        /// <summary>
        /// 规则的关键词、竞价方式和是否在时段之外——按方式分组够用，不读整行。
        /// </summary>
        public ICommand GetWaysRuleCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            return Select(connection, "[KeyWordID],[Ways],[OutOfTimeInterval]", wheres, null, null, null);
        }

        /// <summary>
        /// 条件选中的规则所属的关键词（每个一次）。
        /// </summary>
        public ICommand GetKeywordIdCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            return Select(connection, "distinct [KeyWordID]", wheres, null, null, null);
        }

        private static ICommand Select(DbConnection connection, string columns, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append("select " + columns + " from " + RulesTable + " m_BidKeywordRules ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));
            return new ICommand { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() };
        }
    }
}
