/*
 * Produces a repair plan for a SQLite database. CollectFixes runs one schema query and yields a
 * single statement when an expected column is absent from its result. BuildRepairPlan then appends
 * a version statement stamped with the current time.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using TBO2CNQcJ1fTlmLpFWX;
using System.Windows;

namespace Pro.BidShenma.Repair
{
    internal class ColumnRepairPlan
    {
        /// <summary>
        /// 一键修复SQL计划
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<string> BuildRepairPlan(DBKey key, string tname)
        {
            List<string> list = new List<string>();
            string sql;

            //修复字段
            List<string> l_col = CollectFixes(key);
            if (l_col != null && l_col.Count > 0)
                list.AddRange(l_col);

            //修复版本
            sql = string.Format(XiaoluEncoding.GetString(43272),
                tname,
                tname,
                DateTime.Now.ToString(XiaoluEncoding.GetString(14530)));
            list.Add(sql);

            return list;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static List<string> CollectFixes(DBKey key)
        {
            var myCon = ManagerConnection.GetSQLiteConnection(key);
            DBSqliteManager db = new DBSqliteManager();
            ICommand cmd = new ICommand();
            cmd.Connection = myCon;
            cmd.SqlText = XiaoluEncoding.GetString(50576);

            //判断是否存在
            var dt = db.ExecuteDataTable(myCon, cmd);
            if (dt == null)
                throw new Exception(XiaoluEncoding.GetString(60252));
            List<string> list = new List<string>();
            if (!dt.Columns.Contains(XiaoluEncoding.GetString(60324)))
                list.Add(XiaoluEncoding.GetString(60352));
            // The list is empty when the column exists, so the plan then holds only the version
            // statement.
            return list;
        }
    }
}
