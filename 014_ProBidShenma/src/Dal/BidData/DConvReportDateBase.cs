using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Text;
using Pro.BidSqlite;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;

namespace Pro.BidShenma.Dal.BidData
{
    /// <summary>
    /// Builds the SQL commands of the ConvReportDate table and reads its rows.
    /// </summary>
    public class DConvReportDateBase : DBSqliteManager
    {
        public virtual ICommand GetInsertBySplicingCommand(DbConnection connection, List<MConvReportDate> models, EInsertPattern pattern = EInsertPattern.Insert)
        {
            // One statement carries the whole batch; the rows' values go in as one parameter (see JsonRows).
            List<object[]> rows = new List<object[]>();
            StringBuilder sb = new StringBuilder();
            sb.Append(MySQLTools.GetInsertPatternStr(pattern) + " INTO [" + MConvReportDate.TableName + "] (");
            sb.Append("[" + MConvReportDate.GetColumnString(EConvReportDate.ReportDate) + "]");
            sb.Append(")" + JsonRows.Select(1));
            foreach (MConvReportDate model in models)
            {
                rows.Add(new object[] { model.ReportDate });
            }
            return new ICommand() { Connection = connection, SqlText = sb.ToString(), Parameters = new SQLiteParameter[] { JsonRows.Parameter(rows) } };
        }

        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            MySqlString commandText = new MySqlString();
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            commandText.Append("Select " + column + " from [" + MConvReportDate.TableName + "]");
            MySQLTools.GetWhere(wheres, ref commandText, ref plist);
            commandText.Append(MySQLTools.GroupToString(group)); commandText.Append(MySQLTools.SortToString(sorts));
            commandText.Append(MySQLTools.LimitToString(limit));
            return new ICommand() { Connection = connection, SqlText = commandText.ToString(), Parameters = plist.ToArray() };
        }

        public List<MConvReportDate> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EConvReportDate[] columns)
        {
            StringBuilder names = new StringBuilder();
            // No column list selects every column.
            bool all = columns == null || columns.Length == 0;
            if (all) names.Append("*");
            else { foreach (EConvReportDate c in columns) names.Append("[" + MConvReportDate.GetColumnString(c) + "],"); names.Length--; }
            HashSet<EConvReportDate> read = new HashSet<EConvReportDate>(all ? (EConvReportDate[])System.Enum.GetValues(typeof(EConvReportDate)) : columns);
            List<MConvReportDate> list = new List<MConvReportDate>();
            GetDataReader(connection, GetSelectCommand(connection, wheres, sorts, group, limit, names.ToString()), delegate (DbDataReader reader)
            {
                while (reader.Read())
                {
                    MConvReportDate model = new MConvReportDate();
                    object o;
                    if (read.Contains(EConvReportDate.ReportDate) && (o = reader[MConvReportDate.GetColumnString(EConvReportDate.ReportDate)]) != DBNull.Value) model.SetReportDate(Convert.ToDateTime(o));
                    list.Add(model);
                }
            });
            return list;
        }

    }
}
