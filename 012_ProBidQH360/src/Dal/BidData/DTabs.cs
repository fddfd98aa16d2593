/*
 * Builds SQLite commands for the Tabs table without running them: a parameterized insert of one
 * tab's name, ID type and color, and a query for the row ID that insert created. The second
 * command must run after the first on the same connection, because last_insert_rowid() reports the
 * latest successful insert made through that connection.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using Pro.BidQH360.Model.BidData;
using Pro.BidSqlite;

namespace Pro.BidQH360.Dal.BidData
{
	public class DTabs : DTabsBase
    {
        public virtual ICommand GetInsertNewTabCommand(DbConnection connection, MTabs model)
        {
            string sql = string.Empty;
            List<SQLiteParameter> list = new List<SQLiteParameter>();
            // Only TabName, IDType and TabColor are inserted, so every other column takes its
            // default or generated value, including the row ID that GetLastInsertTabCommand reads
            // back.
            sql = "insert into Tabs(" + MTabs.GetColumnString(Model.BidData.ColumnName.ETabs.TabName) + "," + MTabs.GetColumnString(Model.BidData.ColumnName.ETabs.IDType) + "," + MTabs.GetColumnString(Model.BidData.ColumnName.ETabs.TabColor) + ") values" + "(@" + MTabs.GetColumnString(Model.BidData.ColumnName.ETabs.TabName) + ",@" + MTabs.GetColumnString(Model.BidData.ColumnName.ETabs.IDType) + ",@" + MTabs.GetColumnString(Model.BidData.ColumnName.ETabs.TabColor) + ");";
            SQLiteParameter item = new SQLiteParameter
            {
                ParameterName = MTabs.GetColumnString(Model.BidData.ColumnName.ETabs.TabName),
                Value = model.TabName
            };
            list.Add(item);
            // IDType is stored as its integer value, which fits the INT column that X_03_1205 adds
            // when it is missing.
            item = new SQLiteParameter
            {
                ParameterName = MTabs.GetColumnString(Model.BidData.ColumnName.ETabs.IDType),
                Value = (int)model.IDType
            };
            list.Add(item);
            item = new SQLiteParameter
            {
                ParameterName = MTabs.GetColumnString(Model.BidData.ColumnName.ETabs.TabColor),
                Value = model.TabColor
            };
            list.Add(item);
            ICommand command = new ICommand
            {
                Connection = connection,
                SqlText = sql,
                Parameters = list.ToArray()
            };
            return command;
        }

        public virtual ICommand GetLastInsertTabCommand(DbConnection connection)
        {
            string sql = string.Empty;
            // SQLite returns 0 here if this connection has not yet made a successful insert.
            sql = "SELECT last_insert_rowid() as NewID;";
            ICommand command = new ICommand
            {
                Connection = connection,
                SqlText = sql
            };
            return command;
        }
	}
}
