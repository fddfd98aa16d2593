/*
 * Queues an ALTER that adds containerId to ad_infomation when that column is missing, then a
 * __migration record for this step. The list is only returned; the caller executes it in order.
 */
namespace DbUpgrade6
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;
    using System.Runtime.CompilerServices;
    using Pro.Bidding.SQLite;
    using Pro.BidSqlite;

    internal class DbUpgradeStep6
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<string> GetUpgradeStatements(DBKey key, string name)
        {
            List<string> statements = new List<string>();
            string sql;
            List<string> changes = CollectChanges(key);
            if (changes != null && changes.Count > 0)
                statements.AddRange(changes);
            // Doubling quotes keeps the step name a valid SQL literal, and a null name is stored
            // as empty.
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
            ICommand ICommand = new ICommand();
            ICommand.Connection = SQLiteConnection;
            ICommand.SqlText = "PRAGMA table_info ('ad_infomation')";
            // A null result throws with the SQL in the message. An empty result, for example when
            // the table is missing, still queues the ALTER.
            DataTable DataTable = DBSqliteManager.ExecuteDataTable(SQLiteConnection, ICommand);
            if (DataTable == null)
                throw new Exception(string.Format("执行表达式{0}出现错误！返回的结果为null, 检查一下此表达式是否能够正常执行", ICommand.SqlText));

            List<string> list = new List<string>();
            if (DataTable.Select("name = 'containerId'").Length == 0)
                list.Add("ALTER TABLE \"ad_infomation\"  add containerId   nvarchar(256);");

            return list;
        }
    }
}
