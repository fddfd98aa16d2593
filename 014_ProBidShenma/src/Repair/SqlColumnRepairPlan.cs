/*
 * Builds the longest repair plan here for a SQLite database. It runs a row-count check and fifteen
 * expected-column checks against one schema query, then appends two statements unconditionally.
 * BuildRepairPlan puts the collected statements, in check order, before a version statement
 * formatted with the table name and the current time. The plan therefore holds between three and
 * nineteen entries.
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
    internal class SqlColumnRepairPlan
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
            // The connection comes from ManagerConnection for the given key and is shared by every
            // query in this method through cmd.
            var myCon = ManagerConnection.GetSQLiteConnection(key);
            DBSqliteManager db = new DBSqliteManager();
            List<string> list = new List<string>();
            ICommand cmd = new ICommand();
            cmd.Connection = myCon;

            //没有数据
            cmd.SqlText = XiaoluEncoding.GetString(48274);
            long v_row = 0;
            object obj = db.ExecuteScalar(myCon, cmd);
            if (obj != null) v_row = Convert.ToInt64(obj.ToString());
            // A null scalar or a count of zero adds the statement; for example, a result of "5"
            // becomes 5 and skips it.
            if (v_row <= 0)
                list.Add(XiaoluEncoding.GetString(64848));

            // This is the same schema query as ConfigDataRepairPlan's column check. A null table
            // throws before any column is tested and drops the row-count statement already
            // collected.
            cmd.SqlText = XiaoluEncoding.GetString(43546);
            var dt = db.ExecuteDataTable(myCon, cmd);
            if (dt == null)
                throw new Exception(XiaoluEncoding.GetString(66002));
            // Each test is independent, so a table lacking three of these columns yields three
            // statements, in this fixed order.
            if (!dt.Columns.Contains(XiaoluEncoding.GetString(1626)))
                list.Add(XiaoluEncoding.GetString(66098));
            if (!dt.Columns.Contains(XiaoluEncoding.GetString(1654)))
                list.Add(XiaoluEncoding.GetString(66222));
            if (!dt.Columns.Contains(XiaoluEncoding.GetString(1688)))
                list.Add(XiaoluEncoding.GetString(66352));
            if (!dt.Columns.Contains(XiaoluEncoding.GetString(1708)))
                list.Add(XiaoluEncoding.GetString(66468));
            if (!dt.Columns.Contains(XiaoluEncoding.GetString(1734)))
                list.Add(XiaoluEncoding.GetString(66590));
            if (!dt.Columns.Contains(XiaoluEncoding.GetString(1752)))
                list.Add(XiaoluEncoding.GetString(66704));
            if (!dt.Columns.Contains(XiaoluEncoding.GetString(1776)))
                list.Add(XiaoluEncoding.GetString(66824));
            if (!dt.Columns.Contains(XiaoluEncoding.GetString(1812)))
                list.Add(XiaoluEncoding.GetString(66954));
            if (!dt.Columns.Contains(XiaoluEncoding.GetString(1854)))
                list.Add(XiaoluEncoding.GetString(67090));
            if (!dt.Columns.Contains(XiaoluEncoding.GetString(1882)))
                list.Add(XiaoluEncoding.GetString(67212));
            if (!dt.Columns.Contains(XiaoluEncoding.GetString(1916)))
                list.Add(XiaoluEncoding.GetString(67340));
            if (!dt.Columns.Contains(XiaoluEncoding.GetString(1942)))
                list.Add(XiaoluEncoding.GetString(67460));
            if (!dt.Columns.Contains(XiaoluEncoding.GetString(1974)))
                list.Add(XiaoluEncoding.GetString(67586));
            if (!dt.Columns.Contains(XiaoluEncoding.GetString(1984)))
                list.Add(XiaoluEncoding.GetString(67690));
            if (!dt.Columns.Contains(XiaoluEncoding.GetString(1994)))
                list.Add(XiaoluEncoding.GetString(67794));
            // These two are added whatever the checks found, so in the plan they always follow
            // every column statement and precede the version statement.
            list.Add(XiaoluEncoding.GetString(67898));
            list.Add(XiaoluEncoding.GetString(67940));
            return list;
        }
    }
}
