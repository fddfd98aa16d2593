using System.Collections.Generic;
using System.Data.Common;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidSqlite;

namespace Pro.BidQH360.Dal.BidData
{
    /// <summary>
    /// The BidKeyword table's plain reads and writes (the update command is the class's own).
    /// </summary>
    public partial class DBidKeywordBase : ITableAccess<MBidKeyword, EBidKeyword>
    {
        public const string TableName = "BidKeyword";

        private static readonly DTableBase<MBidKeyword, EBidKeyword> table = new DTableBase<MBidKeyword, EBidKeyword>(TableName, EBidKeyword.KeywordID);

        public virtual ICommand GetInsertCommand(DbConnection connection, MBidKeyword model, EInsertPattern pattern = EInsertPattern.Insert)
        {
            return table.GetInsertCommand(connection, model, pattern);
        }

        public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            return table.GetDeleteCommand(connection, wheres);
        }

        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            return table.GetSelectCommand(connection, wheres, sorts, group, limit, column);
        }

        public List<MBidKeyword> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EBidKeyword[] columns)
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
