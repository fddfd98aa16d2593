namespace DbUpgrade4
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;
    using System.Runtime.CompilerServices;
    using Pro.Bidding.SQLite;
    using Pro.BidSqlite;

    internal class DbUpgradeStep4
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
            ICommand.SqlText = string.Format("select count(*) from __migration where sql = '{0}'", "modify new table");
            long num = 0L;
            // A null scalar counts as 0. Any count of 0 or less queues the rename of ad_infomation
            // to _old_ad_infomation.
            object obj = DBSqliteManager.ExecuteScalar(SQLiteConnection, ICommand);
            if (obj != null)
                num = Convert.ToInt64(obj.ToString());

            if (num <= 0)
                list.Add("ALTER TABLE ad_infomation RENAME TO _old_ad_infomation;");

            ICommand.SqlText = string.Format("select count(*) from __migration where sql = '{0}'", "modify MIGRATE_ad_infomation table field1");
            num = 0L;
            obj = DBSqliteManager.ExecuteScalar(SQLiteConnection, ICommand);
            if (obj != null)
                num = Convert.ToInt64(obj.ToString());

            if (num <= 0)
            {
                // The marker row queued next carries the exact sql text this guard looks for, so
                // once both statements run, later calls skip the rename.
                list.Add("ALTER TABLE CX_infomation RENAME TO MIGRATE_ad_infomation;");
                list.Add("INSERT INTO __migration(name,sql,time) VALUES('fe21e45c-9dd6-400d-ba15-4d05c72efd59','modify MIGRATE_ad_infomation table field1','2021-03-22 11:54:30');");
            }

            ICommand.SqlText = "PRAGMA table_info ('_old_ad_infomation')";
            // This reads _old_ad_infomation as it is now, even if the rename above is queued in
            // this same batch. If the table does not exist yet, the result is empty and all three
            // columns below are queued.
            DataTable DataTable = DBSqliteManager.ExecuteDataTable(SQLiteConnection, ICommand);
            if (DataTable == null)
                throw new Exception(string.Format("执行表达式{0}出现错误！返回的结果为null, 检查一下此表达式是否能够正常执行", ICommand.SqlText));

            if (DataTable.Select("name = 'sourceKey'").Length == 0)
                list.Add("ALTER TABLE \"_old_ad_infomation\"  add sourceKey   nvarchar(256);");

            // maxduration is added here as nvarchar(256) and mime as int.
            if (DataTable.Select("name = 'maxduration'").Length == 0)
                list.Add("ALTER TABLE \"_old_ad_infomation\"  add maxduration   nvarchar(256);");

            if (DataTable.Select("name = 'mime'").Length == 0)
                list.Add("ALTER TABLE \"_old_ad_infomation\"  add mime   int;");

            // This guard looks for a __migration row whose sql column equals the insert text.
            // Nothing here writes such a row, so the insert is queued on every call that finds
            // none.
            ICommand.SqlText = "select count(*) from __migration where sql = 'INSERT INTO wx_share_config(mode, url, appId, timestamp, nonceStr, signature, button, type, cancel, soundType) VALUES (\"WINDOW\",\"wx/weixin.html\",\"SHUICHUAN_TEST_WEIXIN_JS_APPID\",\"SHUICHUAN_TEST_WEIXIN_JS_TIMESTAMP\",\"SHUICHUAN_TEST_WEIXIN_JS_NONCESTR\",\"SHUICHUAN_TEST_WEIXIN_JS_SIGNATURE\",\"{}\",\"{}\",\"{}\",1);'";
            num = 0L;
            obj = DBSqliteManager.ExecuteScalar(SQLiteConnection, ICommand);
            if (obj != null)
                num = Convert.ToInt64(obj.ToString());

            if (num <= 0)
                list.Add("INSERT INTO wx_share_config(mode, url, appId, timestamp, nonceStr, signature, button, type, cancel, soundType) VALUES (\"WINDOW\",\"wx/weixin.html\",\"SHUICHUAN_TEST_WEIXIN_JS_APPID\",\"SHUICHUAN_TEST_WEIXIN_JS_TIMESTAMP\",\"SHUICHUAN_TEST_WEIXIN_JS_NONCESTR\",\"SHUICHUAN_TEST_WEIXIN_JS_SIGNATURE\",\"{}\",\"{}\",\"{}\",1);");

            // Both this query and the next one run before anything is executed, so they return the
            // same count. The rename and its 'init' marker row are therefore queued together or
            // not at all.
            ICommand.SqlText = "select count(*) from __migration where name = '41e16f01-2478-4772-b6d5-74f85c0c0bcf'";
            num = 0L;
            obj = DBSqliteManager.ExecuteScalar(SQLiteConnection, ICommand);
            if (obj != null)
                num = Convert.ToInt64(obj.ToString());

            if (num <= 0)
                list.Add("ALTER TABLE _old_ad_infomation_extra RENAME TO MIGRATE_ad_infomation_extra;");

            ICommand.SqlText = "select count(*) from __migration where name = '41e16f01-2478-4772-b6d5-74f85c0c0bcf'";
            num = 0L;
            obj = DBSqliteManager.ExecuteScalar(SQLiteConnection, ICommand);
            if (obj != null)
                num = Convert.ToInt64(obj.ToString());

            if (num <= 0)
                list.Add("INSERT INTO __migration(name,sql,time) values('41e16f01-2478-4772-b6d5-74f85c0c0bcf','init',strftime('%Y-%m-%d %H:%M:%S',datetime(CURRENT_TIMESTAMP, 'localtime')));");

            // The guard matches the ALTER statement's own text in the sql column.
            ICommand.SqlText = "select count(*) from __migration where sql = 'ALTER TABLE \"MIGRATE_ad_infomation_extra\"  add moveAdType   int;'";
            num = 0L;
            obj = DBSqliteManager.ExecuteScalar(SQLiteConnection, ICommand);
            if (obj != null)
                num = Convert.ToInt64(obj.ToString());

            if (num <= 0)
                list.Add("ALTER TABLE \"MIGRATE_ad_infomation_extra\"  add moveAdType   int;");

            // These two identical queries pair the marker row with the ad_infomation_extra_info
            // insert. The marker is queued first, so it precedes the data row in the batch.
            ICommand.SqlText = "select count(*) from __migration where name = '80ed01ab-c55a-41e5-ab82-a5a59a9f4a99'";
            num = 0L;
            obj = DBSqliteManager.ExecuteScalar(SQLiteConnection, ICommand);
            if (obj != null)
                num = Convert.ToInt64(obj.ToString());

            if (num <= 0)
                list.Add("INSERT INTO __migration(name,sql,time) VALUES('80ed01ab-c55a-41e5-ab82-a5a59a9f4a99','INSERT INTO ad_infomation_extra_info(ad_id, extra_key, extra_value) VALUES(\"1\", \"videoLock\", \"true\")',strftime('%Y-%m-%d %H:%M:%S',datetime(CURRENT_TIMESTAMP, 'localtime')));");

            ICommand.SqlText = "select count(*) from __migration where name = '80ed01ab-c55a-41e5-ab82-a5a59a9f4a99'";
            num = 0L;
            obj = DBSqliteManager.ExecuteScalar(SQLiteConnection, ICommand);
            if (obj != null)
                num = Convert.ToInt64(obj.ToString());

            if (num <= 0)
                list.Add("INSERT INTO ad_infomation_extra_info(ad_id, extra_key, extra_value) VALUES(\"1\", \"videoLock\", \"true\")");

            return list;
        }
    }
}
