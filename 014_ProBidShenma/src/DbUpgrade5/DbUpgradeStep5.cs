namespace DbUpgrade5
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;
    using System.Runtime.CompilerServices;
    using Pro.Bidding.SQLite;
    using Pro.BidSqlite;

    internal class DbUpgradeStep5
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<string> GetUpgradeStatements(DBKey key, string name)
        {
            List<string> statements = new List<string>();
            string sql;
            List<string> changes = CollectChanges(key);
            if (changes != null && changes.Count > 0)
                statements.AddRange(changes);
            // Quote doubling keeps the name a valid literal, and a null name becomes an empty
            // string.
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
            ICommand.SqlText = "PRAGMA table_info ('_old_ad_infomation')";
            // A null result throws with the SQL in the message. A missing table gives zero rows,
            // so all five ALTERs are queued.
            DataTable DataTable = DBSqliteManager.ExecuteDataTable(SQLiteConnection, ICommand);
            if (DataTable == null)
                throw new Exception(string.Format("执行表达式{0}出现错误！返回的结果为null, 检查一下此表达式是否能够正常执行", ICommand.SqlText));

            List<string> list = new List<string>();
            // furl is text; apktotaldownloaded, apkdownloaded and wordHasReadPercent are double;
            // isCloudSentDownloadConfirm is INT.
            if (!HasColumn(DataTable, "furl"))
                list.Add("ALTER TABLE \"_old_ad_infomation\"  add furl   nvarchar(256);");

            if (!HasColumn(DataTable, "apktotaldownloaded"))
                list.Add("ALTER TABLE \"_old_ad_infomation\"  add apktotaldownloaded   double;");

            if (!HasColumn(DataTable, "apkdownloaded"))
                list.Add("ALTER TABLE \"_old_ad_infomation\"  add apkdownloaded   double;");

            if (!HasColumn(DataTable, "wordHasReadPercent"))
                list.Add("ALTER TABLE \"_old_ad_infomation\"  add wordHasReadPercent   double;");

            if (!HasColumn(DataTable, "isCloudSentDownloadConfirm"))
                list.Add("ALTER TABLE \"_old_ad_infomation\"  add isCloudSentDownloadConfirm   INT;");

            return list;
        }

        /// <summary>
        /// The match is ordinal and ignores case, so an existing FURL column suppresses the furl
        /// ALTER. An empty table returns false.
        /// </summary>
        private static bool HasColumn(DataTable table, string column)
        {
            foreach (DataRow row in table.Rows)
                if (string.Equals(Convert.ToString(row["name"]), column, StringComparison.OrdinalIgnoreCase))
                    return true;
            return false;
        }
    }
}
