/*
 * Builds, without running them, the SQL statements needed to bring a SQLite database's schema up
 * to date, ending with one version statement. CheckSchema runs eight scalar queries and one layout
 * query on a single reused command. Each scalar result that is null or not positive adds its
 * statement, and the second check adds two in a fixed order. Each column name missing from the
 * layout adds one more. BuildFullReport puts these statements first and the version statement
 * last. A null layout result throws instead of returning a partial list.
 */
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace SqliteSchemaCheckFull
{
    /// <summary>
    /// 检查报表数据库表结构
    /// </summary>
    internal class FullSchemaChecker
    {
        /// <summary>
        /// 检查报表数据库表结构
        /// </summary>
        /// <returns>返回需要执行的语句列表</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static List<string> BuildFullReport(DBKey dbKey, string name)
        {
            List<string> statements = new List<string>();
            // Schema statements are placed ahead of the version statement, so they run first when
            // the list is executed in order.
            List<string> pending = CheckSchema(dbKey);
            if (pending != null && pending.Count > 0)
                statements.AddRange(pending);

            // Same version template as the other checkers: name twice, then the current time
            // formatted by a second template.
            string versionSql = string.Format(StringResources.StringTable.vCqy3xTJ4d(41494)
                , name
                , name
                , DateTime.Now.ToString(StringResources.StringTable.vCqy3xTJ4d(14424))
                );
            // Always last, so the list is never empty.
            statements.Add(versionSql);

            return statements;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static List<string> CheckSchema(DBKey dbKey)
        {
            SQLiteConnection sQLiteConnection = ManagerConnection.GetSQLiteConnection(dbKey);
            DBSqliteManager dBSqliteManager = new DBSqliteManager();
            List<string> statements = new List<string>();
            // One command serves every check below; only SqlText changes between queries.
            ICommand select = new ICommand
            {
                Connection = sQLiteConnection,
                SqlText = StringResources.StringTable.vCqy3xTJ4d(51844)
            };
            // Starts at 0 so a null scalar counts as not positive and adds the statement.
            long @long = 0L;
            object obj = dBSqliteManager.ExecuteScalar(sQLiteConnection, select);
            if (obj != null)
            {
                // A non-numeric result throws from Convert.ToInt64 and reaches the caller,
                // discarding all collected statements.
                @long = System.Convert.ToInt64(obj.ToString());
            }
            if (!(@long > 0L))
            {
                statements.Add(StringResources.StringTable.vCqy3xTJ4d(51994));
            }

            select.SqlText = StringResources.StringTable.vCqy3xTJ4d(52236);
            // Reset before each query so a null result is not judged by the previous check's
            // value.
            @long = 0L;
            obj = dBSqliteManager.ExecuteScalar(sQLiteConnection, select);
            if (obj != null)
            {
                @long = System.Convert.ToInt64(obj.ToString());
            }
            if (!(@long > 0L))
            {
                // These two statements are added together and keep this order in the result.
                statements.Add(StringResources.StringTable.vCqy3xTJ4d(52400));
                statements.Add(StringResources.StringTable.vCqy3xTJ4d(52674));
            }

            select.SqlText = StringResources.StringTable.vCqy3xTJ4d(48798);
            // Only the result's column names matter here, not its rows.
            DataTable table = dBSqliteManager.ExecuteDataTable(sQLiteConnection, select);
            if (table == null)
            {
                // Throwing here loses the statements already collected by the first two checks.
                throw new Exception(StringResources.StringTable.vCqy3xTJ4d(52756));
            }
            // Each missing column name adds one statement, in the order checked.
            if (!table.Columns.Contains(StringResources.StringTable.vCqy3xTJ4d(52862)))
            {
                statements.Add(StringResources.StringTable.vCqy3xTJ4d(52886));
            }
            if (!table.Columns.Contains(StringResources.StringTable.vCqy3xTJ4d(4050)))
            {
                statements.Add(StringResources.StringTable.vCqy3xTJ4d(53008));
            }
            if (!table.Columns.Contains(StringResources.StringTable.vCqy3xTJ4d(53126)))
            {
                statements.Add(StringResources.StringTable.vCqy3xTJ4d(53142));
            }

            // This block and the four after it repeat the reset, query, convert and test pattern,
            // each adding one statement when its result is not positive.
            select.SqlText = StringResources.StringTable.vCqy3xTJ4d(53256);
            @long = 0L;
            obj = dBSqliteManager.ExecuteScalar(sQLiteConnection, select);
            if (obj != null)
            {
                @long = System.Convert.ToInt64(obj.ToString());
            }
            if (!(@long > 0L))
            {
                statements.Add(StringResources.StringTable.vCqy3xTJ4d(53434));
            }
            
            select.SqlText = StringResources.StringTable.vCqy3xTJ4d(54952);
            @long = 0L;
            obj = dBSqliteManager.ExecuteScalar(sQLiteConnection, select);
            if (obj != null)
            {
                @long = System.Convert.ToInt64(obj.ToString());
            }
            if (!(@long > 0L))
            {
                statements.Add(StringResources.StringTable.vCqy3xTJ4d(55118));
            }

            select.SqlText = StringResources.StringTable.vCqy3xTJ4d(55494);
            @long = 0L;
            obj = dBSqliteManager.ExecuteScalar(sQLiteConnection, select);
            if (obj != null)
            {
                @long = System.Convert.ToInt64(obj.ToString());
            }
            if (!(@long > 0L))
            {
                statements.Add(StringResources.StringTable.vCqy3xTJ4d(55656));
            }

            select.SqlText = StringResources.StringTable.vCqy3xTJ4d(56038);
            @long = 0L;
            obj = dBSqliteManager.ExecuteScalar(sQLiteConnection, select);
            if (obj != null)
            {
                @long = System.Convert.ToInt64(obj.ToString());
            }
            if (!(@long > 0L))
            {
                statements.Add(StringResources.StringTable.vCqy3xTJ4d(56212));
            }
            
            select.SqlText = StringResources.StringTable.vCqy3xTJ4d(56556);
            @long = 0L;
            obj = dBSqliteManager.ExecuteScalar(sQLiteConnection, select);
            if (obj != null)
            {
                @long = System.Convert.ToInt64(obj.ToString());
            }
            if (!(@long > 0L))
            {
                statements.Add(StringResources.StringTable.vCqy3xTJ4d(56746));
            }

            select.SqlText = StringResources.StringTable.vCqy3xTJ4d(56960);
            @long = 0L;
            obj = dBSqliteManager.ExecuteScalar(sQLiteConnection, select);
            if (obj != null)
            {
                @long = System.Convert.ToInt64(obj.ToString());
            }
            if (!(@long > 0L))
            {
                statements.Add(StringResources.StringTable.vCqy3xTJ4d(57142));
            }

            // Holds zero to twelve statements: up to nine from the scalar checks and up to three
            // from the column checks.
            return statements;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public FullSchemaChecker()
        {
            
        }
    }
}
