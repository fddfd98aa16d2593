/*
 * Builds a repair plan for a SQLite database from three count queries and one schema query. Each
 * count query adds a statement when it returns null or zero. The schema query's result must
 * contain two expected columns, and each one absent adds its own statement. BuildRepairPlan places
 * those statements, in check order, ahead of a version statement formatted with the table name and
 * the current time.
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
    internal class ConfigDataRepairPlan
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
            List<string> list = new List<string>();
            ICommand cmd = new ICommand();
            cmd.Connection = myCon;

            //没有数据
            cmd.SqlText = XiaoluEncoding.GetString(61264);
            long v_row = 0;
            Object obj = db.ExecuteScalar(myCon, cmd);
            // For example, a scalar of "0" gives v_row 0 and adds the statement, while "3" gives 3
            // and adds nothing.
            if (obj != null) v_row = Convert.ToInt64(obj.ToString());
            if (v_row <= 0)
                list.Add(XiaoluEncoding.GetString(61426));

            //没有数据
            cmd.SqlText = XiaoluEncoding.GetString(61960);
            // This reset is needed because v_row still holds the previous count; without it a null
            // result here would reuse that count and skip the statement.
            v_row = 0;
            obj = db.ExecuteScalar(myCon, cmd);
            if (obj != null) v_row = Convert.ToInt64(obj.ToString());
            if (v_row <= 0)
                list.Add(XiaoluEncoding.GetString(62130));

            // A null table throws and discards any statements already collected. Otherwise each
            // expected column absent from dt.Columns adds its own statement.
            cmd.SqlText = XiaoluEncoding.GetString(43546);
            var dt = db.ExecuteDataTable(myCon, cmd);
            if (dt == null)
                throw new Exception(XiaoluEncoding.GetString(62266));
            if (!dt.Columns.Contains(XiaoluEncoding.GetString(1594)))
                list.Add(XiaoluEncoding.GetString(62370));
            if (!dt.Columns.Contains(XiaoluEncoding.GetString(1606)))
                list.Add(XiaoluEncoding.GetString(62478));

            //没有数据
            cmd.SqlText = XiaoluEncoding.GetString(62592);
            v_row = 0;
            obj = db.ExecuteScalar(myCon, cmd);
            if (obj != null) v_row = Convert.ToInt64(obj.ToString());
            if (v_row <= 0)
                list.Add(XiaoluEncoding.GetString(62782));

            return list;
        }
    }
}
