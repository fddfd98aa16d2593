using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using System.Data;
using System.Data.SQLite;
using Pro.Bidding.SQLite;
using Pro.Common;

namespace ColumnReader
{
    class ColumnLogExporter
    {
        /// <summary>
        /// 添加指定数据库的系统触发器
        /// </summary>
        internal static List<string> BuildColumnReport(DBKey key, string sessionGuid)
        {
            List<string> list = new List<string>();


            List<string> columnsAdded = AddColumnsToResumeDetailTable(key);
            if (columnsAdded != null && columnsAdded.Count > 0)
                list.AddRange(columnsAdded);

            // The session guid fills two placeholders and the timestamp uses the sortable "s"
            // pattern (yyyy-MM-ddTHH:mm:ss, local time).
            string sbTrigger = string.Format(MyResource.AddedWhenAddingTrigger, sessionGuid, sessionGuid, DateTime.Now.ToString("s"));

            // Appended after any column names, so the list always ends with this message and is
            // never empty.
            list.Add(sbTrigger);
            return list;
        }

        /// <summary>
        /// 向ResumeDetail表中添加UserId和CreateTime字段
        /// </summary>
        private static List<string> AddColumnsToResumeDetailTable(DBKey key)
        {
            SQLiteConnection conn = ManagerConnection.GetSQLiteConnection(key);
            Pro.BidSqlite.DBSqliteManager sqlmanager = new Pro.BidSqlite.DBSqliteManager();
            Pro.BidSqlite.ICommand cm = new Pro.BidSqlite.ICommand();
            cm.Connection = conn;
            cm.SqlText = "PRAGMA table_info('ResumeDetail')";
            DataTable dt = sqlmanager.ExecuteDataTable(conn, cm);
            // A null result throws, but an empty result does not, so both names get returned.
            if (dt == null)
                throw new Exception("向ResumeDetail表中添加UserId和CreateTime字段时获取ResumeDetail表结构失败");

            List<string> columns_to_add = new List<string>();

            if (!dt.Rows.Cast<DataRow>().Any(r => string.Equals(Convert.ToString(r["name"]), "UserId", StringComparison.OrdinalIgnoreCase)))
                columns_to_add.Add("UserId");

            if (!dt.Rows.Cast<DataRow>().Any(r => string.Equals(Convert.ToString(r["name"]), "CreateTime", StringComparison.OrdinalIgnoreCase)))
                columns_to_add.Add("CreateTime");

            return columns_to_add;
        }
    }
}
