/*
 * Queues the rename of ad_infomation to _old_ad_infomation when __migration shows no sign of it,
 * then appends a __migration record for this step. The statements are returned for the caller to
 * run.
 */
namespace DbUpgrade2
{
    using System;
    using System.Collections.Generic;
    using System.Data.SQLite;
    using System.Runtime.CompilerServices;
    using Pro.Bidding.SQLite;
    using Pro.BidSqlite;

    internal class DbUpgradeStep2
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<string> GetUpgradeStatements(DBKey key, string name)
        {
            List<string> statements = new List<string>();
            string sql;
            List<string> changes = CollectChanges(key);
            if (changes != null && changes.Count > 0)
                statements.AddRange(changes);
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
            // The guard counts __migration rows whose sql column holds exactly modify new table,
            // the column that GetUpgradeStatements fills with the step name.
            ICommand.SqlText = string.Format("select count(*) from __migration where sql = '{0}'", "modify new table");
            long result = 0L;
            // A null scalar leaves the count at 0, and the value is parsed from its string form,
            // so any count of 0 or less queues the rename.
            object obj = DBSqliteManager.ExecuteScalar(SQLiteConnection, ICommand);
            if (obj != null)
                result = Convert.ToInt64(obj.ToString());

            if (result <= 0)
                list.Add("ALTER TABLE ad_infomation RENAME TO _old_ad_infomation;");

            return list;
        }
    }
}
