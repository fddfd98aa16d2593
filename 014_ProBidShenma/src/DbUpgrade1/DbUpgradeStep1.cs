/*
 * Builds, without running any of it, the SQL for one schema upgrade of a SQLite database.
 * GetUpgradeStatements calls CollectChanges, which reads the column lists of ad_infomation and
 * _old_ad_infomation and queues an ALTER TABLE for each rule that applies. It then appends a
 * statement recording the step in __migration and returns the list, in that order, for the caller
 * to execute.
 */
namespace DbUpgrade1
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;
    using System.Runtime.CompilerServices;
    using Pro.Bidding.SQLite;
    using Pro.BidSqlite;

    internal class DbUpgradeStep1
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<string> GetUpgradeStatements(DBKey key, string name)
        {
            List<string> statements = new List<string>();
            string sql;
            List<string> changes = CollectChanges(key);
            if (changes != null && changes.Count > 0)
                statements.AddRange(changes);
            // Doubling single quotes keeps the name a valid SQL literal, so it's becomes it''s; a
            // null name is stored as an empty string.
            string safeName = (name ?? string.Empty).Replace("'", "''");
            // The one name fills both the name and sql columns, stamped with local time as
            // yyyy-MM-dd HH:mm:ss, inside its own BEGIN/COMMIT.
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
            ICommand.SqlText = string.Format("PRAGMA table_info ('{0}')", "ad_infomation");
            DataTable DataTable = DBSqliteManager.ExecuteDataTable(SQLiteConnection, ICommand);
            if (DataTable == null)
                throw new Exception(string.Format("执行表达式{0}出现错误！返回的结果为null, 检查一下此表达式是否能够正常执行", ICommand.SqlText));

            if (DataTable.Select("name = 'sourceKey'").Length == 0)
                list.Add("ALTER TABLE \"ad_infomation\"  add sourceKey   nvarchar(256);");

            ICommand.SqlText = string.Format("PRAGMA table_info ('{0}')", "_old_ad_infomation");
            DataTable = DBSqliteManager.ExecuteDataTable(SQLiteConnection, ICommand);
            if (DataTable == null)
                throw new Exception(string.Format("执行表达式{0}出现错误！返回的结果为null, 检查一下此表达式是否能够正常执行", ICommand.SqlText));

            // This test is reversed: it is the presence of BidPriceMin in _old_ad_infomation that
            // queues mime on ad_infomation, and the presence of FileSize likewise queues
            // maxduration.
            if (DataTable.Select("name = 'BidPriceMin'").Length > 0)
                list.Add("ALTER TABLE \"ad_infomation\"  add mime   double;");

            if (DataTable.Select("name = 'FileSize'").Length > 0)
                list.Add("ALTER TABLE \"ad_infomation\"  add maxduration  double;");

            ICommand.SqlText = string.Format("PRAGMA table_info ('{0}')", "ad_infomation");
            DataTable = DBSqliteManager.ExecuteDataTable(SQLiteConnection, ICommand);
            if (DataTable == null)
                throw new Exception(string.Format("执行表达式{0}出现错误！返回的结果为null, 检查一下此表达式是否能够正常执行", ICommand.SqlText));

            // This method never runs what it queues, so each re-read sees the same columns, and
            // the Contains check lets furl be queued at most once across both blocks.
            if (DataTable.Select("name = 'furl'").Length == 0 && !list.Contains("ALTER TABLE \"ad_infomation\"  add furl   nvarchar(256);"))
                list.Add("ALTER TABLE \"ad_infomation\"  add furl   nvarchar(256);");

            ICommand.SqlText = string.Format("PRAGMA table_info ('{0}')", "ad_infomation");
            DataTable = DBSqliteManager.ExecuteDataTable(SQLiteConnection, ICommand);
            if (DataTable == null)
                throw new Exception(string.Format("执行表达式{0}出现错误！返回的结果为null, 检查一下此表达式是否能够正常执行", ICommand.SqlText));

            if (DataTable.Select("name = 'furl'").Length == 0 && !list.Contains("ALTER TABLE \"ad_infomation\"  add furl   nvarchar(256);"))
                list.Add("ALTER TABLE \"ad_infomation\"  add furl   nvarchar(256);");

            return list;
        }
    }
}
