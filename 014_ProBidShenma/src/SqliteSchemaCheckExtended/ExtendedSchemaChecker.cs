/*
 * Builds, without running them, the SQL statements that bring a SQLite database's schema in line
 * with what this code expects, followed by one version statement. CheckSchema runs one scalar
 * query and two layout queries over a single command. It adds a statement for a scalar result that
 * is not positive and for each column name absent from a layout. BuildExtendedReport places those
 * statements first and the version statement last. A null layout result throws, so the caller gets
 * no list at all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Data;

using Pro.BidSqlite;

namespace SqliteSchemaCheckExtended
{
  /// <summary>
  /// 检查报表数据库表结构
  /// </summary>
    internal class ExtendedSchemaChecker
    {
        /// <summary>
        /// 检查报表数据库表结构
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<string> BuildExtendedReport(Pro.Bidding.SQLite.DBKey dbKey, string name)
        {
            List<string> statements = new List<string>();
            // Pending schema statements come first, so they run before the version record when the
            // caller executes the list in order.
            List<string> pending = CheckSchema(dbKey);
            if (pending != null && pending.Count > 0)
                statements.AddRange(pending);

            // The template receives name twice and the current time, formatted by a second
            // template string.
            string versionSql = string.Format(StringResources.StringTable.vCqy3xTJ4d(41494)
                , name
                , name
                , DateTime.Now.ToString(StringResources.StringTable.vCqy3xTJ4d(14424))
                );
            // Always appended, so the returned list has at least one entry.
            statements.Add(versionSql);

            return statements;
        }
        /// <summary>
        /// 检查表及字段，返回需要执行的语句
        /// </summary>
        /// <returns>返回需要执行的语句列表</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
	  private static List<string> CheckSchema(Pro.Bidding.SQLite.DBKey key)
	  {
		    System.Data.SQLite.SQLiteConnection sQLiteConnection = Pro.Bidding.SQLite.ManagerConnection.GetSQLiteConnection(key);
		    DBSqliteManager dBSqliteManager = new DBSqliteManager();
        List<string> statements = new List<string>();
        // One command object is reused; each later check only replaces SqlText.
        ICommand select = new ICommand{
			    Connection = sQLiteConnection,
			    SqlText = StringResources.StringTable.vCqy3xTJ4d(61152)
		    };

        // A null scalar leaves 0, which counts as not positive and adds the statement below.
        long result = 0L;
        object obj = dBSqliteManager.ExecuteScalar(sQLiteConnection, select);
        if (obj != null)
        {
            // Converted through its string form; a value that is not an integer throws, and the
            // exception reaches the caller.
            result = System.Convert.ToInt64(obj.ToString());
        }
        if (result <= 0)
        {
            statements.Add(StringResources.StringTable.vCqy3xTJ4d(61334));
        }

        select.SqlText = StringResources.StringTable.vCqy3xTJ4d(48798);
        // Only the column set of the result is inspected, so the check works even when the table
        // has no rows.
        DataTable schemaTable = dBSqliteManager.ExecuteDataTable(sQLiteConnection, select);
		    if (schemaTable == null)
		    {
			    // Throwing here discards any statement already collected from the scalar check.
			    throw new Exception(StringResources.StringTable.vCqy3xTJ4d(62386));
		    }

        // The same column name is checked again against the second layout at the end; each missing
        // column adds its own statement in this order.
        if (!schemaTable.Columns.Contains(StringResources.StringTable.vCqy3xTJ4d(62492)))
        {
            statements.Add(StringResources.StringTable.vCqy3xTJ4d(62530));
        }
        if (!schemaTable.Columns.Contains(StringResources.StringTable.vCqy3xTJ4d(62666)))
        {
            statements.Add(StringResources.StringTable.vCqy3xTJ4d(62686));
        }

        select.SqlText = StringResources.StringTable.vCqy3xTJ4d(49732);
        // Replaces the first layout result, so the checks below see only the second query's
        // columns.
        schemaTable = dBSqliteManager.ExecuteDataTable(sQLiteConnection, select);
        if (schemaTable == null)
        {
            throw new Exception(StringResources.StringTable.vCqy3xTJ4d(62386));
        }

        if (!schemaTable.Columns.Contains(StringResources.StringTable.vCqy3xTJ4d(37996)))
        {
            statements.Add(StringResources.StringTable.vCqy3xTJ4d(62804));
        }
        if (!schemaTable.Columns.Contains(StringResources.StringTable.vCqy3xTJ4d(62492)))
        {
            statements.Add(StringResources.StringTable.vCqy3xTJ4d(62928));
        }

        // Holds zero to five statements, in the order the checks ran.
        return statements;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExtendedSchemaChecker()
        {
            
        }
    }
}
