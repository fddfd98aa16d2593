namespace DbUpgrade3
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;
    using System.Runtime.CompilerServices;
    using Pro.Bidding.SQLite;
    using Pro.BidSqlite;

    internal class DbUpgradeStep3
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<string> GetUpgradeStatements(DBKey key, string name)
        {
            List<string> statements = new List<string>();
            string sql;
            List<string> changes = CollectChanges(key);
            if (changes != null && changes.Count > 0)
                statements.AddRange(changes);
            // Quotes are doubled so the name stays a valid SQL literal (it's becomes it''s), and a
            // null name is stored as an empty string.
            string safeName = (name ?? string.Empty).Replace("'", "''");
            sql = string.Format("BEGIN; INSERT INTO __migration(name,sql,time) VALUES('{0}','{1}','{2}');COMMIT;", safeName, safeName, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            statements.Add(sql);
            return statements;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<string> CollectChanges(DBKey key)
        {
            SQLiteConnection SQLiteConnection = ManagerConnection.GetSQLiteConnection(key);
            DBSqliteManager DBSqliteManager = new DBSqliteManager();
            List<string> list = new List<string>();
            ICommand ICommand = new ICommand();
            ICommand.Connection = SQLiteConnection;
            ICommand.SqlText = string.Format("PRAGMA table_info ('{0}')", "_old_ad_infomation");
            // A null result throws with the SQL text in the message. A missing table instead
            // yields zero rows, which makes HasColumn false and queues both ALTERs.
            DataTable DataTable = DBSqliteManager.ExecuteDataTable(SQLiteConnection, ICommand);
            if (DataTable == null)
                throw new Exception(string.Format("执行表达式{0}出现错误！返回的结果为null, 检查一下此表达式是否能够正常执行", ICommand.SqlText));

            // BidPriceMin and FileSize are both added as double, each only when absent.
            if (!HasColumn(DataTable, "BidPriceMin"))
                list.Add("ALTER TABLE \"_old_ad_infomation\"  add BidPriceMin   double;");

            if (!HasColumn(DataTable, "FileSize"))
                list.Add("ALTER TABLE \"_old_ad_infomation\"  add FileSize  double;");

            ICommand.SqlText = string.Format("PRAGMA table_info ('{0}')", "ad_infomation");
            DataTable = DBSqliteManager.ExecuteDataTable(SQLiteConnection, ICommand);
            if (DataTable == null)
                throw new Exception(string.Format("执行表达式{0}出现错误！返回的结果为null, 检查一下此表达式是否能够正常执行", ICommand.SqlText));

            // This first furl check does no duplicate test because the list can't yet hold that
            // statement.
            if (!HasColumn(DataTable, "furl"))
                list.Add("ALTER TABLE \"ad_infomation\"  add furl   nvarchar(256);");

            // Queued statements have not run, so these re-reads return the same columns. When furl
            // is missing, the Contains test stops the blocks below from adding a second copy.
            ICommand.SqlText = string.Format("PRAGMA table_info ('{0}')", "ad_infomation");
            DataTable = DBSqliteManager.ExecuteDataTable(SQLiteConnection, ICommand);
            if (DataTable == null)
                throw new Exception(string.Format("执行表达式{0}出现错误！返回的结果为null, 检查一下此表达式是否能够正常执行", ICommand.SqlText));

            if (!HasColumn(DataTable, "furl") && !list.Contains("ALTER TABLE \"ad_infomation\"  add furl   nvarchar(256);"))
                list.Add("ALTER TABLE \"ad_infomation\"  add furl   nvarchar(256);");

            ICommand.SqlText = string.Format("PRAGMA table_info ('{0}')", "ad_infomation");
            DataTable = DBSqliteManager.ExecuteDataTable(SQLiteConnection, ICommand);
            if (DataTable == null)
                throw new Exception(string.Format("执行表达式{0}出现错误！返回的结果为null, 检查一下此表达式是否能够正常执行", ICommand.SqlText));

            if (!HasColumn(DataTable, "furl") && !list.Contains("ALTER TABLE \"ad_infomation\"  add furl   nvarchar(256);"))
                list.Add("ALTER TABLE \"ad_infomation\"  add furl   nvarchar(256);");

            return list;
        }

        private static bool HasColumn(DataTable table, string column)
        {
            foreach (DataRow row in table.Rows)
                if (string.Equals(Convert.ToString(row["name"]), column, StringComparison.OrdinalIgnoreCase))
                    return true;
            return false;
        }
    }
}
