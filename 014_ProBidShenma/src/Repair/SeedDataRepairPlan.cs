/*
 * Builds a repair plan whose only possible repair is one statement, added when a single count
 * query on the SQLite database reports no rows. BuildRepairPlan always follows it with a version
 * statement carrying the table name and the current time.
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
    internal class SeedDataRepairPlan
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
            // With an empty table the plan has two entries, the repair statement then the version
            // statement; otherwise it has one.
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

            //没有数据
            cmd.SqlText = XiaoluEncoding.GetString(60484);
            long v_row = 0;
            object obj = db.ExecuteScalar(myCon, cmd);
            if (obj != null) v_row = Convert.ToInt64(obj.ToString());
            // Any positive count means no repair is needed, so the plan is just the version
            // statement. A null or zero result falls through to the one-statement list.
            if (v_row > 0)
                return new List<string>();

            List<string> list = new List<string>();
            list.Add(XiaoluEncoding.GetString(60662));
            return list;
        }
    }
}
