/*
 * Produces, without running them, the SQL statements for one database upgrade step. UpdateTable
 * reads the database to find which ExpertQueueInfo columns and DbFlag entry are missing.
 * ExecuteUpdateCodes then adds a statement that records the version change. The schema statements
 * come first and the version update comes last, so running the list in order changes the schema
 * before the version is marked.
 */
using Pro.Bidding.SQLite;
using System;
using System.Collections.Generic;
using System.Data;

namespace Pro.BidQH360.Script
{
    internal class X_02_1206
    {
        internal static List<string> ExecuteUpdateCodes(DBKey key, string msg)
        {
            List<string> effectedTables = new List<string>();

            List<string> update = UpdateTable(key);
            if (update != null && update.Count > 0)
                effectedTables.AddRange(update);

            // msg fills both the version and sLastBuildDt and goes unquoted into iVersionAfter and
            // the WHERE clause, so it must be numeric; for msg "12", the row with iVersionBefore
            // 12 gets iVersionAfter 12 and has "→12" appended to sMemo.
            string sql = string.Format("UPDATE Src_CD_DbVersion SET iVersionAfter={0}, sLastBuildDt='{1}',sMemo=sMemo||'→{0}',lastUpdateDt='{2}' WHERE (iVersionBefore={0});",
                msg,
                msg,
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

            effectedTables.Add(sql);
            return effectedTables;
        }

        /// <summary>
        /// 检查表字段及分包信息版本标记
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        static List<string> UpdateTable(DBKey key)
        {
            System.Data.SQLite.SQLiteConnection connection = ManagerConnection.GetSQLiteConnection(key);
            Pro.BidSqlite.DBSqliteManager manager = new Pro.BidSqlite.DBSqliteManager();
            List<string> sqlList = new List<string>();

            Pro.BidSqlite.ICommand c = new Pro.BidSqlite.ICommand();
            c.Connection = connection;

            //1  搜索搜索  
            c.SqlText = "select * from  ExpertQueueInfo";
            // All rows are fetched only to learn the column set. A null result is treated as a
            // missing table and stops the whole step with an exception.
            DataTable dt1 = manager.ExecuteDataTable(connection, c);
            if (dt1 == null)
                throw new Exception("相应数据库的表不存在");

            // Columns are checked on ExpertQueueInfo, the table the ALTER statements target.
            if (!dt1.Columns.Contains("LockIptNum"))
                sqlList.Add(@"ALTER TABLE ExpertQueueInfo ADD LockIptNum  INT DEFAULT 0;");

            if (!dt1.Columns.Contains("IptNumFlag"))
                sqlList.Add(@"ALTER TABLE ExpertQueueInfo ADD IptNumFlag VARCHAR(1) DEFAULT 'N';");

            c.SqlText = "SELECT Count(1) AS Count FROM DbFlag where sFlagName = '12分包信息 version'";
            long num3 = 0;
            object obj3 = manager.ExecuteScalar(connection, c);
            // Count(1) returns a single row, so a null result and a zero count both leave num3 at
            // 0.
            if (obj3 != null)
                num3 = Convert.ToInt64(obj3.ToString());
            if (num3 <= 0)
            {
                sqlList.Add(@"vxdfsdfsdfsdfsdfdsf");
            }

            List<string> effectedTables = new List<string>();

            // When nothing is missing, an empty list is returned, not null; ExecuteUpdateCodes
            // accepts either.
            if(sqlList.Count>0)
                effectedTables.AddRange(sqlList);

            return effectedTables;
        }
    }
}
