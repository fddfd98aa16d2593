using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using Pro.BidSqlite;
using Pro.BidSogou.DBFactory;
using Pro.Bidding.Enum;
using Pro.BidSogou.Enum;
using Pro.BidSogou.BidManager.Enum;
using MKeywordDayReport = Pro.BidSogou.Model.BidReport.MKeywordDayReport;
using EKeywordDayReport = Pro.BidSogou.Model.BidReport.ColumnName.EKeywordDayReport;

namespace Pro.BidSogou.Dal.BidReport
{
    // 这些代码是机械性输出的 请不要修改
    /// <summary>
    /// 表：KeywordDayReport 数据访问基类。列名即 ColumnName 枚举的成员名，值一律以参数传入；每个方法先确认本库的搜狗表已建（SogouSchema）。
    /// </summary>
    public class DKeywordDayReportBase : DBSqliteManager
    {
        /// <summary>
        /// 查询列：columns 为空时取全部列。
        /// </summary>
        protected void getColumnsStr(EKeywordDayReport[] columns, MySqlString sb)
        {
            if (columns == null || columns.Length == 0)
                sb.Append(" * ");
            else
            {
                foreach (EKeywordDayReport column in columns)
                    sb.Append(" [" + column + "] ,");
                sb.RemoveLast(" ,");
            }
        }

        /// <summary>
        /// 查询并返回List；只读取所选的列，DBNull 的列保持新对象的初值。
        /// </summary>
        public List<MKeywordDayReport> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EKeywordDayReport[] columns)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append(" select ");
            getColumnsStr(columns, sqlText);
            sqlText.Append(" from [KeywordDayReport] ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));
            HashSet<EKeywordDayReport> selected = new HashSet<EKeywordDayReport>();
            foreach (EKeywordDayReport name in (columns == null || columns.Length == 0) ? (EKeywordDayReport[])System.Enum.GetValues(typeof(EKeywordDayReport)) : columns)
                selected.Add(name);
            List<MKeywordDayReport> list = new List<MKeywordDayReport>();
            GetDataReader(connection, new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() }, reader =>
            {
                while (reader.Read())
                {
                    MKeywordDayReport model = new MKeywordDayReport();
                    object obj = null;
                    if (selected.Contains(EKeywordDayReport.AccountID))
                    {
                        obj = reader["AccountID"];
                        if (obj != DBNull.Value) model.SetAccountID(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EKeywordDayReport.RType))
                    {
                        obj = reader["RType"];
                        if (obj != DBNull.Value) model.SetRType(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EKeywordDayReport.RDateTime))
                    {
                        obj = reader["RDateTime"];
                        if (obj != DBNull.Value) model.SetRDateTime(Convert.ToDateTime(obj));
                    }
                    if (selected.Contains(EKeywordDayReport.PlanID))
                    {
                        obj = reader["PlanID"];
                        if (obj != DBNull.Value) model.SetPlanID(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EKeywordDayReport.GroupID))
                    {
                        obj = reader["GroupID"];
                        if (obj != DBNull.Value) model.SetGroupID(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EKeywordDayReport.KeywordID))
                    {
                        obj = reader["KeywordID"];
                        if (obj != DBNull.Value) model.SetKeywordID(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EKeywordDayReport.RCost))
                    {
                        obj = reader["RCost"];
                        if (obj != DBNull.Value) model.SetRCost(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EKeywordDayReport.RCpc))
                    {
                        obj = reader["RCpc"];
                        if (obj != DBNull.Value) model.SetRCpc(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EKeywordDayReport.RClick))
                    {
                        obj = reader["RClick"];
                        if (obj != DBNull.Value) model.SetRClick(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EKeywordDayReport.RImpression))
                    {
                        obj = reader["RImpression"];
                        if (obj != DBNull.Value) model.SetRImpression(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EKeywordDayReport.RCtr))
                    {
                        obj = reader["RCtr"];
                        if (obj != DBNull.Value) model.SetRCtr(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EKeywordDayReport.DeviceType))
                    {
                        obj = reader["DeviceType"];
                        if (obj != DBNull.Value) model.SetDeviceType(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EKeywordDayReport.AvgRank))
                    {
                        obj = reader["AvgRank"];
                        if (obj != DBNull.Value) model.SetAvgRank(Convert.ToDouble(obj));
                    }
                    list.Add(model);
                }
            });
            return list;
        }

    }
}
