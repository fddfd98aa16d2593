/*
 * Queues ALTERs adding mime and maxduration to ad_infomation where either column is missing, and
 * ends the list with a __migration record for this step. Nothing is executed here; the caller runs
 * the returned statements in order.
 */
namespace DbUpgrade7
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;
    using System.Runtime.CompilerServices;
    using Pro.Bidding.SQLite;
    using Pro.BidSqlite;

    internal class DbUpgradeStep7
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<string> GetUpgradeStatements(DBKey key, string name)
        {
            List<string> statements = new List<string>();
            string sql;
            List<string> changes = CollectChanges(key);
            if (changes != null && changes.Count > 0)
                statements.AddRange(changes);
            // Quotes are doubled so the name stays a valid SQL literal, and a null name is written
            // as an empty string.
            string safeName = (name ?? string.Empty).Replace("'", "''");
            // The step name goes into both the name and sql columns, with local time as yyyy-MM-dd
            // HH:mm:ss.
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
            // The columns are looked up in ad_infomation, which the ALTER statements below
            // target.
            ICommand.SqlText = "PRAGMA table_info ('ad_infomation')";
            DataTable DataTable = DBSqliteManager.ExecuteDataTable(SQLiteConnection, ICommand);
            // A null result throws with the failing SQL text. Zero rows, for example when the
            // table does not exist, queue both ALTERs.
            if (DataTable == null)
                throw new Exception(string.Format("执行表达式{0}出现错误！返回的结果为null, 检查一下此表达式是否能够正常执行", ICommand.SqlText));

            List<string> list = new List<string>();
            // mime is added as int and maxduration as nvarchar(256), each independently and only
            // when absent.
            if (DataTable.Select("name = 'mime'").Length == 0)
                list.Add("ALTER TABLE \"ad_infomation\"  add mime   int;");

            if (DataTable.Select("name = 'maxduration'").Length == 0)
                list.Add("ALTER TABLE \"ad_infomation\"  add maxduration   nvarchar(256);");

            return list;
        }
    }
}
