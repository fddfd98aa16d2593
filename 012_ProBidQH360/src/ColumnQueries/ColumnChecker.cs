/*
 * Builds a list of strings for a table. GetMissingColumnSql queries the database over its SQLite
 * connection and adds one fixed entry when the result lacks a certain column. GetSqlStatements
 * then appends one statement formatted from the table name and the current time.
 */
using Pro.BidQH360.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ColumnQueries {
    class ColumnChecker {
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static List<string> GetSqlStatements(Pro.Bidding.SQLite.DBKey dbKey, string tableName) {
            var statements = new List<string>();

            // Missing-column entries come before the formatted statement.
            List<string> missing = GetMissingColumnSql(dbKey);
            if (missing != null && missing.Count > 0) statements.AddRange(missing);

            // tableName fills both the first and second format arguments, and the formatted
            // current time fills the third.
            string statement = String.Format(qRZhsY4FxLRkEe5KaX.TextLookup.Lun66qF14M(46430), tableName, tableName, DateTime.Now.ToString(qRZhsY4FxLRkEe5KaX.TextLookup.Lun66qF14M(46704)));
            statements.Add(statement);
            return statements;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static List<string> GetMissingColumnSql(Pro.Bidding.SQLite.DBKey dbKey) {
            System.Data.SQLite.SQLiteConnection connection = Pro.Bidding.SQLite.ManagerConnection.GetSQLiteConnection(dbKey);

            var worker = new Pro.BidSqlite.DBSqliteManager();
            var command = new Pro.BidSqlite.ICommand();
            command.Connection = connection;
            command.SqlText = qRZhsY4FxLRkEe5KaX.TextLookup.Lun66qF14M(46746);
            var dt = worker.ExecuteDataTable(connection, command);
            // A null result throws, so callers get an exception rather than a partial list.
            if (dt == null) throw new Exception(qRZhsY4FxLRkEe5KaX.TextLookup.Lun66qF14M(46822));

            var columns = new List<string>();
            // Only one column name is checked, so this list holds zero or one entry.
            if (!dt.Columns.Contains(qRZhsY4FxLRkEe5KaX.TextLookup.Lun66qF14M(46892)))
                columns.Add(qRZhsY4FxLRkEe5KaX.TextLookup.Lun66qF14M(46922));
            return columns;
        }
    }
}
