/*
 * Builds the SQL statements for a SQLite database chosen by a DBKey. GetMissingColumnSqlList
 * queries that database and yields at most one extra statement when an expected column is absent.
 * BuildUpdateSqlList then appends one formatted statement carrying the name and the current local
 * time, so that statement is always last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Pro.Bidding.SQLite;

using System.Data.SQLite;

using System.Management;
using System.Runtime.CompilerServices;
using DatabaseLogging;
namespace DatabaseLogging
{
    internal class SqliteLogReader
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<string> BuildUpdateSqlList(
          Pro.Bidding.SQLite.DBKey dbKey,
          string name)
        {
            List<string> sqlList = new List<string>();
            List<string> strInsertSqlList = GetMissingColumnSqlList(dbKey);
            if (strInsertSqlList != null && strInsertSqlList.Count > 0) sqlList.AddRange(strInsertSqlList);
            // Doubling single quotes stops the name from closing a quoted SQL literal early, so
            // O'Neil becomes O''Neil. A null name stays null, and string.Format renders it as
            // empty.
            string safeName = name == null ? null : name.Replace("'", "''");
            string str = string.Format(StringTable.sDsk0jiijS(21972), safeName, safeName, DateTime.Now.ToString(StringTable.sDsk0jiijS(22246)));
            sqlList.Add(str);
            return sqlList;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<string> GetMissingColumnSqlList(
          DBKey dbKey)
        {
            SQLiteConnection sqLiteConnection = ManagerConnection.GetSQLiteConnection(dbKey);
            Pro.BidSqlite.DBSqliteManager dbSqliteManager = new Pro.BidSqlite.DBSqliteManager();
            Pro.BidSqlite.ICommand ic = new Pro.BidSqlite.ICommand();
            ic.Connection = sqLiteConnection;
            ic.SqlText = StringTable.sDsk0jiijS(22288);
            DataTable dataTable = dbSqliteManager.ExecuteDataTable((System.Data.Common.DbConnection)sqLiteConnection, ic);
            // A null table is treated as a failed query, and the build ends with an exception
            // instead of returning a list.
            if (dataTable == null)
                throw new Exception(StringTable.sDsk0jiijS(22364));
            List<string> stringList = new List<string>();
            // The extra statement is added only when this column is missing. Otherwise the list
            // comes back empty, not null.
            if (!dataTable.Columns.Contains(StringTable.sDsk0jiijS(22434)))
                stringList.Add(StringTable.sDsk0jiijS(22464));
            return stringList;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SqliteLogReader()
        {
            StartupState.Initialize();
        }
    }
}
