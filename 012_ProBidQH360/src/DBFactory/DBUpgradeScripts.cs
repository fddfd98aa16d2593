/*
 * Builds the ordered list of SQL statements that upgrades a SQLite database, without executing any
 * of them. GetUpgradeSqls asks GetSchemaSqls which statements the database still needs, then
 * appends one statement stamping the given version. GetSchemaSqls decides by querying the live
 * database: one statement depends on a scalar count, fifteen depend on whether a named column
 * appears in a query result, and two are always added. The caller is expected to run the returned
 * statements in list order, with the version statement last.
 */
using System.Collections.Generic;

namespace Pro.BidQH360.DBFactory
{
    class DBUpgradeScripts
    {
        /// <summary>
        /// Returns the schema statements followed by exactly one version statement, so the list is
        /// never empty even when the schema needs no changes.
        /// </summary>
        internal static List<string> GetUpgradeSqls(global::Pro.Bidding.SQLite.DBKey dbKey, string version)
        {
            List<string> sqls = new List<string>();
            string versionSql;
            List<string> schemaSqls = GetSchemaSqls(dbKey);
            // The null check is defensive; GetSchemaSqls as written always returns a list holding
            // at least its two trailing statements.
            if (schemaSqls != null && schemaSqls.Count > 0) sqls.AddRange(schemaSqls);
            // The version argument fills two placeholders, and the third receives the current
            // local time formatted with the pattern string returned for key 16532.
            versionSql = string.Format(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(44056), version, version, global::System.DateTime.Now.ToString(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(16532)));
            sqls.Add(versionSql);
            return sqls;
        }
        /// <summary>
        /// Queries the database behind dbKey and collects only the statements its current state
        /// calls for, in a fixed order: the count-driven statement, then the column-driven ones,
        /// then two unconditional ones.
        /// </summary>
        private static List<string> GetSchemaSqls(global::Pro.Bidding.SQLite.DBKey dbKey)
        {
            global::System.Data.SQLite.SQLiteConnection connection = global::Pro.Bidding.SQLite.ManagerConnection.GetSQLiteConnection(dbKey);
            global::Pro.BidSqlite.DBSqliteManager manager = new global::Pro.BidSqlite.DBSqliteManager();
            List<string> sqls = new List<string>();
            global::Pro.BidSqlite.ICommand command = new global::Pro.BidSqlite.ICommand();
            command.Connection = connection;
            command.SqlText = ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(51154);
            long count = 0L;
            object result = manager.ExecuteScalar(connection, command);
            // A null scalar leaves count at 0, so that case adds the statement just like a result
            // of "0" does; a result such as "3" skips it. Text that is not an integer makes
            // Convert.ToInt64 throw.
            if (result != null) count = global::System.Convert.ToInt64(result.ToString());
            if (!(count > 0L)) sqls.Add(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(66678));
            command.SqlText = ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(44330);
            global::System.Data.DataTable table = manager.ExecuteDataTable(connection, command);
            // A null table stops the upgrade with an exception rather than treating every column
            // as missing.
            if (table == null) throw new global::System.Exception(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(67832));
            // Only the result's column set is inspected, not its rows. Each of the fifteen checks
            // adds its own statement only when its column is absent, so a database that already
            // has all fifteen gets none of them.
            if (!table.Columns.Contains(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(1626))) sqls.Add(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(67936));
            if (!table.Columns.Contains(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(1654))) sqls.Add(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(68060));
            if (!table.Columns.Contains(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(1688))) sqls.Add(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(68190));
            if (!table.Columns.Contains(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(1708))) sqls.Add(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(68306));
            if (!table.Columns.Contains(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(1734))) sqls.Add(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(68428));
            if (!table.Columns.Contains(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(1752))) sqls.Add(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(68542));
            if (!table.Columns.Contains(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(1776))) sqls.Add(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(68662));
            if (!table.Columns.Contains(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(1812))) sqls.Add(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(68792));
            if (!table.Columns.Contains(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(1854))) sqls.Add(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(68928));
            if (!table.Columns.Contains(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(1882))) sqls.Add(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(69050));
            if (!table.Columns.Contains(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(1916))) sqls.Add(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(69178));
            if (!table.Columns.Contains(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(1942))) sqls.Add(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(69298));
            if (!table.Columns.Contains(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(1974))) sqls.Add(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(69424));
            if (!table.Columns.Contains(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(1984))) sqls.Add(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(69528));
            if (!table.Columns.Contains(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(1994))) sqls.Add(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(69632));
            // These two statements are added on every call, whatever the checks above found.
            sqls.Add(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(69736));
            sqls.Add(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(69778));
            return sqls;
        }
    }
}
