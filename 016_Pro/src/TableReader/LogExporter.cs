using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using System.Data;
using System.Data.SQLite;
using Pro.Bidding.SQLite;
using Pro.Common;

namespace TableReader
{
    class LogExporter
    {
        /// <summary>
        /// 添加指定数据库的搜狗的系统触发器
        /// </summary>
        internal static List<string> BuildTableReport(DBKey key, string sessionGuid)
        {
            List<string> list = new List<string>();


            List<string> columnsAdded = AddColumnsToResumeDetailTable(key);
            if (columnsAdded != null && columnsAdded.Count > 0)
                list.AddRange(columnsAdded);

            // The session guid fills two placeholders, and the current local time is in the
            // sortable "s" format.
            string sbTrigger = string.Format(MyResource.AddedWhenAddingTrigger, sessionGuid, sessionGuid, DateTime.Now.ToString("s"));

            // The message always comes last, so the list has at least one entry.
            list.Add(sbTrigger);
            return list;
        }

        /// <summary>
        /// 向ResumeDetail表中添加CreateTime字段
        /// </summary>
        private static List<string> AddColumnsToResumeDetailTable(DBKey key)
        {
            SQLiteConnection conn = ManagerConnection.GetSQLiteConnection(key);
            Pro.BidSqlite.DBSqliteManager sqlmanager = new Pro.BidSqlite.DBSqliteManager();
            Pro.BidSqlite.ICommand cm = new Pro.BidSqlite.ICommand();
            cm.Connection = conn;
            cm.SqlText = "PRAGMA table_info('ResumeDetail')";
            DataTable dt = sqlmanager.ExecuteDataTable(conn, cm);
            // Only a null result throws; a missing table yields no rows, so "CreateTime" is
            // reported.
            if (dt == null)
                throw new Exception("向ResumeDetail表中添加CreateTime字段时获取ResumeDetail表结构失败");

            List<string> columns_to_add = new List<string>();

            if (dt.Select("name = 'CreateTime'").Length == 0)
                columns_to_add.Add("CreateTime");

            return columns_to_add;
        }
    }
}
