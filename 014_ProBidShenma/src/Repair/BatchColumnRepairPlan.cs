/*
 * Builds an ordered list of SQL statements that repair a SQLite database reached through a DBKey.
 * BuildRepairPlan asks CollectFixes for repair statements, then appends a version statement
 * stamped with the current time. CollectFixes gets those statements by probing the database with
 * one row-count query and two schema queries. The list is only returned, and nothing here runs it.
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
    internal class BatchColumnRepairPlan
    {
        /// <summary>
        /// 一键修复SQL计划
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<string> BuildRepairPlan(DBKey key, string tname)
        {
            // Repair statements come first and the version statement last, so the list always
            // holds at least one entry even when every check passes.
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

        /// <summary>
        /// One command object is reused, with only SqlText changed between queries. A null or
        /// non-positive count adds one statement, and each expected column absent from a result
        /// table adds its own.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static List<string> CollectFixes(DBKey key)
        {
            var myCon = ManagerConnection.GetSQLiteConnection(key);
            DBSqliteManager db = new DBSqliteManager();
            List<string> list = new List<string>();
            ICommand cmd = new ICommand();
            cmd.Connection = myCon;

            //没有数据
            cmd.SqlText = XiaoluEncoding.GetString(62930);
            long v_row = 0;
            object myObj = db.ExecuteScalar(myCon, cmd);
            // A null scalar leaves the count at 0, which is treated as empty; a non-numeric result
            // makes Convert.ToInt64 throw.
            if (myObj != null) v_row = Convert.ToInt64(myObj.ToString());
            if (v_row <= 0)
                list.Add(XiaoluEncoding.GetString(63112));

            cmd.SqlText = XiaoluEncoding.GetString(50576);
            var dt = db.ExecuteDataTable(myCon, cmd);
            if (dt == null)
                throw new Exception(XiaoluEncoding.GetString(64164));
            if (!dt.Columns.Contains(XiaoluEncoding.GetString(64270)))
                list.Add(XiaoluEncoding.GetString(64308));
            if (!dt.Columns.Contains(XiaoluEncoding.GetString(64444)))
                list.Add(XiaoluEncoding.GetString(64464));

            cmd.SqlText = XiaoluEncoding.GetString(51510);
            dt = db.ExecuteDataTable(myCon, cmd);
            if (dt == null)
                throw new Exception(XiaoluEncoding.GetString(64164));
            if (!dt.Columns.Contains(XiaoluEncoding.GetString(39774)))
                list.Add(XiaoluEncoding.GetString(64582));
            if (!dt.Columns.Contains(XiaoluEncoding.GetString(64270)))
                list.Add(XiaoluEncoding.GetString(64706));

            return list;
        }
    }
}
