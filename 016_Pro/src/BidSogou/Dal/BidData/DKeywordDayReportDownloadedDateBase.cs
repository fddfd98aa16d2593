using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using Pro.BidSqlite;
using Pro.BidSogou.DBFactory;
using Pro.Bidding.Enum;
using Pro.BidSogou.Enum;
using Pro.BidSogou.BidManager.Enum;
using MKeywordDayReportDownloadedDate = Pro.BidSogou.Model.BidData.MKeywordDayReportDownloadedDate;
using EKeywordDayReportDownloadedDate = Pro.BidSogou.Model.BidData.ColumnName.EKeywordDayReportDownloadedDate;

namespace Pro.BidSogou.Dal.BidData
{
    // 这些代码是机械性输出的 请不要修改
    /// <summary>
    /// 表：KeywordDayReportDownloadedDate 数据访问基类。列名即 ColumnName 枚举的成员名，值一律以参数传入；每个方法先确认本库的搜狗表已建（SogouSchema）。
    /// </summary>
    public class DKeywordDayReportDownloadedDateBase : DBSqliteManager
    {
        /// <summary>
        /// 查询列：columns 为空时取全部列。
        /// </summary>
        protected void getColumnsStr(EKeywordDayReportDownloadedDate[] columns, MySqlString sb)
        {
            if (columns == null || columns.Length == 0)
                sb.Append(" * ");
            else
            {
                foreach (EKeywordDayReportDownloadedDate column in columns)
                    sb.Append(" [" + column + "] ,");
                sb.RemoveLast(" ,");
            }
        }

        /// <summary>
        /// 获取一个 Insert 的Command（全部列）
        /// </summary>
        public virtual ICommand GetInsertCommand(DbConnection connection, MKeywordDayReportDownloadedDate model)
        {
            SogouSchema.Ensure(connection);
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            string sqlText = "insert into [KeywordDayReportDownloadedDate]([ReportDate]) values (@ReportDate)";
            paramList.Add(new SQLiteParameter() { ParameterName = "ReportDate", Value = model.ReportDate });
            return new ICommand() { Connection = connection, SqlText = sqlText, Parameters = paramList.ToArray() };
        }

        /// <summary>
        /// 查询并返回List；只读取所选的列，DBNull 的列保持新对象的初值。
        /// </summary>
        public List<MKeywordDayReportDownloadedDate> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EKeywordDayReportDownloadedDate[] columns)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append(" select ");
            getColumnsStr(columns, sqlText);
            sqlText.Append(" from [KeywordDayReportDownloadedDate] ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));
            HashSet<EKeywordDayReportDownloadedDate> selected = new HashSet<EKeywordDayReportDownloadedDate>();
            foreach (EKeywordDayReportDownloadedDate name in (columns == null || columns.Length == 0) ? (EKeywordDayReportDownloadedDate[])System.Enum.GetValues(typeof(EKeywordDayReportDownloadedDate)) : columns)
                selected.Add(name);
            List<MKeywordDayReportDownloadedDate> list = new List<MKeywordDayReportDownloadedDate>();
            GetDataReader(connection, new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() }, reader =>
            {
                while (reader.Read())
                {
                    MKeywordDayReportDownloadedDate model = new MKeywordDayReportDownloadedDate();
                    object obj = null;
                    if (selected.Contains(EKeywordDayReportDownloadedDate.ReportDate))
                    {
                        obj = reader["ReportDate"];
                        if (obj != DBNull.Value) model.SetReportDate(Convert.ToDateTime(obj));
                    }
                    list.Add(model);
                }
            });
            return list;
        }

    }
}
