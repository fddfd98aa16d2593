using System.Collections.Generic;
using System.Data.Common;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidSqlite;

namespace Pro.BidQH360.Dal.BidData
{
    /// <summary>
    /// The BidKeywordRules table's plain reads and writes: one rule row per keyword.
    /// </summary>
    public partial class DBidKeywordRulesBase : ITableAccess<MBidKeywordRules, EBidKeywordRules>
    {
        private static readonly DTableBase<MBidKeywordRules, EBidKeywordRules> table =
            new DTableBase<MBidKeywordRules, EBidKeywordRules>(MBidKeywordRulesBase.TableName, EBidKeywordRules.KeyWordID);

        public virtual ICommand GetInsertCommand(DbConnection connection, MBidKeywordRules model, EInsertPattern pattern = EInsertPattern.Insert)
        {
            return table.GetInsertCommand(connection, model, pattern);
        }

        public virtual ICommand GetUpdateCommand(DbConnection connection, MBidKeywordRules model, List<SqlWhere> wheres)
        {
            return table.GetUpdateCommand(connection, model, wheres);
        }

        public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            return table.GetDeleteCommand(connection, wheres);
        }

        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            return table.GetSelectCommand(connection, wheres, sorts, group, limit, column);
        }

        public List<MBidKeywordRules> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EBidKeywordRules[] columns)
        {
            return table.GetList(connection, wheres, sorts, group, limit, columns);
        }

        public object ExecuteScalar(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string searchvalue)
        {
            return table.ExecuteScalar(connection, wheres, sorts, group, limit, searchvalue);
        }

        public string GetCreateTableSql()
        {
            return table.GetCreateTableSql();
        }
    }
}
