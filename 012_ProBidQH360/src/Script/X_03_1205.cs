/*
 * Produces, without running them, the SQL statements for an upgrade step that checks the Tabs,
 * TabRelation, ParentTabRelation and ChildTabRelation tables. UpdateTable reads each table's
 * columns. It queues ALTER statements for a missing IDType or State column, and UPDATE statements
 * that replace NULLs in the relation-type columns already present. ExecuteUpdateCodes then appends
 * the version record as the last statement. If any of the four tables reads as null, an exception
 * is thrown before any list is returned.
 */
using Pro.Bidding.SQLite;
using System;
using System.Collections.Generic;
using System.Data;

namespace Pro.BidQH360.Script
{
    internal class X_03_1205
    {
        internal static List<string> ExecuteUpdateCodes(DBKey key, string msg)
        {
            List<string> effectedTables = new List<string>();

            List<string> update = UpdateTable(key);
            if (update != null && update.Count > 0)
                effectedTables.AddRange(update);

            // As in X_02_1206, msg serves as both the new version and the build marker; msg "13"
            // sets iVersionAfter 13 on the row with iVersionBefore 13 and appends "→13" to sMemo.
            string sql = string.Format("UPDATE Src_CD_DbVersion SET iVersionAfter={0}, sLastBuildDt='{1}',sMemo=sMemo||'→{0}',lastUpdateDt='{2}' WHERE (iVersionBefore={0});",
                msg,
                msg,
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

            effectedTables.Add(sql);
            return effectedTables;
        }

        /// <summary>
        /// 检查标签及标签关系表并补充缺少的字段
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
            c.SqlText = "select * from  Tabs";
            // Only the column list of dt1 is used; its rows are never read.
            DataTable dt1 = manager.ExecuteDataTable(connection, c);
            if (dt1 == null)
                throw new Exception("相应数据库的表不存在");

            // Rows that already exist in Tabs read IDType 0 after the ALTER, through the column
            // default.
            if (!dt1.Columns.Contains("IDType"))
                sqlList.Add(@"ALTER TABLE Tabs ADD IDType INT default 0;");
            //2  搜索搜索  
            c.SqlText = "select * from  TabRelation";
            DataTable dt2 = manager.ExecuteDataTable(connection, c);
            if (dt2 == null)
                throw new Exception("相应数据库的表不存在");

            if (!dt2.Columns.Contains("State"))
                sqlList.Add(@"ALTER TABLE TabRelation ADD State INT default 0;");
            // These updates are queued only when the column already exists, because this step
            // never adds TabRelationType or RelationType. Each one turns NULL into -1 and leaves
            // values that are already set unchanged.
            if (dt2.Columns.Contains("TabRelationType"))
                sqlList.Add(@"UPDATE TabRelation SET TabRelationType = -1 WHERE TabRelationType IS NULL;");
            if (dt2.Columns.Contains("RelationType"))
                sqlList.Add(@"UPDATE TabRelation SET RelationType = -1 WHERE RelationType IS NULL;");

            //3  搜索搜索  
            c.SqlText = "select * from  ParentTabRelation";
            // All queries share one command object, so each SqlText assignment has to come before
            // its own ExecuteDataTable call.
            DataTable dt3 = manager.ExecuteDataTable(connection, c);
            if (dt3 == null)
                throw new Exception("相应数据库的表不存在");

            if (!dt3.Columns.Contains("State"))
                sqlList.Add(@"ALTER TABLE ParentTabRelation ADD State INT default 0;");

            //4  搜素节点关系 
            c.SqlText = "select * from  ChildTabRelation";
            DataTable dt5 = manager.ExecuteDataTable(connection, c);
            if (dt5 == null)
                throw new Exception("相应数据库的表不存在");

            if (!dt5.Columns.Contains("State"))
                sqlList.Add(@"ALTER TABLE ChildTabRelation ADD State INT default 0;");

            List<string> effectedTables = new List<string>();

            // Statements keep the order of the checks, Tabs first, so running the list in order
            // alters Tabs before TabRelation and then the parent and child tables.
            if(sqlList.Count>0)
                effectedTables.AddRange(sqlList);

            return effectedTables;
        }
    }
}
