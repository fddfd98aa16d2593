/*
 * Builds and runs SQLite commands against the AccountReport table. GetInsertCommand and
 * GetDeleteCommand only put together an ICommand from a connection, SQL text and parameters. The
 * query methods build their SQL with MySqlString and let MySQLTools.GetWhere append the filter and
 * its parameters. They then pass the command and a reader callback to GetSQLiteDataReader from the
 * base class. Each callback writes its result into a local captured by the lambda, which the
 * method returns, so a query that yields no rows leaves that local at its starting value.
 */
using ColumnName = Pro.GallaLor.DalModel.Baidu.ColumnName;
using Pro.Common;
using Pro.GallaLor.Bll;
using Pro.GallaLor.Common;
using Pro.GallaLor.DalModel.Baidu;
using Pro.GallaLor.Interface;
using Pro.GallaLor.Log;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using Pro.BidSqlite;

namespace Pro.GallaLor.Dal
{
    /// <summary>
    /// 数据操作SQLite类别
    /// </summary>
    public class DAccountReport : DParentInterface,IAccountReport
    {
        public ICommand GetInsertCommand(DbConnection connection, MAccountReport model)
        {
            string sql = string.Empty;
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            // The column list and the VALUES list name the same thirteen enum members in the same
            // order. Each placeholder is "@" plus the member's name, and the parameter added below
            // with that name supplies its value, so a new column must be added in all three
            // places.
            sql = "INSERT INTO [AccountReport] (" + ColumnName.EAccountReport.Reportuuid + "," + ColumnName.EAccountReport.AccountID + "," + ColumnName.EAccountReport.AccountName
                           + "," + ColumnName.EAccountReport.Device + "," + ColumnName.EAccountReport.Impression + "," + ColumnName.EAccountReport.Click + "," + ColumnName.EAccountReport.Cost + "," + ColumnName.EAccountReport.Ctr + "," + ColumnName.EAccountReport.Cpc + "," + ColumnName.EAccountReport.Cpm 
                           + "," + ColumnName.EAccountReport.Conversion + "," + ColumnName.EAccountReport.ReportDate + "," + ColumnName.EAccountReport.CreateDate +
                           ") VALUES (" +
                           "@" + ColumnName.EAccountReport.Reportuuid + ",@" + ColumnName.EAccountReport.AccountID + ",@" + ColumnName.EAccountReport.AccountName + ",@" +
                           ColumnName.EAccountReport.Device + ",@" +
                           ColumnName.EAccountReport.Impression + ",@" + ColumnName.EAccountReport.Click + ",@" +
                           ColumnName.EAccountReport.Cost + ",@" + ColumnName.EAccountReport.Ctr + ",@" + ColumnName.EAccountReport.Cpc + ",@" + ColumnName.EAccountReport.Cpm 
                           + ",@" + ColumnName.EAccountReport.Conversion + ",@" + ColumnName.EAccountReport.ReportDate + ",@" + ColumnName.EAccountReport.CreateDate +
                           ")";

            // Each parameter name is the enum member's name, matching the placeholder text after
            // "@". Values are bound as parameters rather than joined into the text, so quotes in
            // AccountName or other fields do not break the SQL.
            parameters.Add(new SQLiteParameter { ParameterName = ColumnName.EAccountReport.Reportuuid.ToString(), Value = model.Reportuuid });
            parameters.Add(new SQLiteParameter { ParameterName = ColumnName.EAccountReport.AccountID.ToString(), Value = model.AccountID });
            parameters.Add(new SQLiteParameter { ParameterName = ColumnName.EAccountReport.AccountName.ToString(), Value = model.AccountName });
            parameters.Add(new SQLiteParameter { ParameterName = ColumnName.EAccountReport.Device.ToString(), Value = model.Device });
            parameters.Add(new SQLiteParameter { ParameterName = ColumnName.EAccountReport.Impression.ToString(), Value = model.Impression });
            parameters.Add(new SQLiteParameter { ParameterName = ColumnName.EAccountReport.Click.ToString(), Value = model.Click });
            parameters.Add(new SQLiteParameter { ParameterName = ColumnName.EAccountReport.Cost.ToString(), Value = model.Cost });
            parameters.Add(new SQLiteParameter { ParameterName = ColumnName.EAccountReport.Ctr.ToString(), Value = model.Ctr });
            parameters.Add(new SQLiteParameter { ParameterName = ColumnName.EAccountReport.Cpc.ToString(), Value = model.Cpc });
            parameters.Add(new SQLiteParameter { ParameterName = ColumnName.EAccountReport.Cpm.ToString(), Value = model.Cpm });
            parameters.Add(new SQLiteParameter { ParameterName = ColumnName.EAccountReport.Conversion.ToString(), Value = model.Conversion });
            parameters.Add(new SQLiteParameter { ParameterName = ColumnName.EAccountReport.ReportDate.ToString(), Value = model.ReportDate });
            parameters.Add(new SQLiteParameter { ParameterName = ColumnName.EAccountReport.CreateDate.ToString(), Value = model.CreateDate });

            // The statement is not executed here; only the command object is returned.
            return new ICommand
            {
                Connection = connection,
                SqlText = sql,
                Parameters = parameters.ToArray()
            };
        }

        public ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            MySqlString sql = new MySqlString();
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            sql.Append("DELETE FROM [AccountReport] ");
            // GetWhere appends the WHERE text and its parameters through the ref arguments.
            // Whatever it appends is the only limit on which rows the DELETE removes.
            MySQLTools.GetWhere(wheres, ref sql, ref parameters);
            return new ICommand
            {
                Connection = connection,
                SqlText = sql.ToString(),
                Parameters = parameters.ToArray()
            };
        }
        /// <summary>
        /// 获取AccountReport的平均消耗
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="wheres"></param>
        /// <returns></returns>
        public double GetAvgCost(DbConnection connection, List<SqlWhere> wheres)
        {
            // Stays 0 when no row is read, or when an error occurs before the callback assigns it.
            double cost = 0;
            try
            {

                MySqlString sql = new MySqlString();
                List<SQLiteParameter> parameters = new List<SQLiteParameter>();
                #region sqlText

                sql.Append("SELECT ");
                // avg over the filtered rows gives a single row; when no row matches, SQL's avg
                // yields NULL rather than 0.
                sql.Append(" avg(Cost)");
                sql.Append(" FROM [AccountReport] ");
                MySQLTools.GetWhere(wheres, ref sql, ref parameters);
                #endregion

                ICommand cmd = new ICommand();
                cmd.Connection = connection;
                cmd.SqlText = sql.ToString();
                cmd.Parameters = parameters.ToArray();
                // The lambda captures cost, so the value set inside the callback is what the
                // method returns.
                GetSQLiteDataReader(cmd, new IDbDataReaderCallBack((reader) =>
                {

                    while (reader.Read())
                    {
                        var item = new MAccountReport();
                        // Column 0 is the average; the aggregate gives one row, so the loop body
                        // runs at most once.
                        cost = reader.GetDouble(0);
                    }
                }));



            }
            catch (Exception exc)
            {
                // Errors are logged and swallowed. The caller gets 0, or whatever was already
                // read, and cannot tell a failure from an empty result.
                MyLog.GallaLor.Print.Error("获取平均消耗出错", exc);
                return cost;
            }

            return cost;
        }

        /// <summary>
        /// 上次报表日期
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public DateTime GetLastReportDate(DbConnection connection)
        {
            // Returns DateTime.MinValue on an empty table or unparsable text, otherwise the
            // most recent createDate.
            DateTime dt = new DateTime();
            MySqlString sql = new MySqlString();
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            #region sqlText

            sql.Append("SELECT ");
            sql.Append("  createDate ");
            // ORDER BY sorts the stored createDate values, which are read back as text below. For
            // text, the first row is the latest in time only when every value is written in one
            // fixed-width, year-first form.
            sql.Append(" FROM [AccountReport]  ORDER BY createDate DESC  LIMIT 1 ");
            #endregion

            ICommand cmd = new ICommand();
            cmd.Connection = connection;
            cmd.SqlText = sql.ToString();
            cmd.Parameters = parameters.ToArray();
            GetSQLiteDataReader(cmd, new IDbDataReaderCallBack((reader) =>
            {

                while (reader.Read())
                {
                    // GetString expects the column to hold text; TryParse reads it using the
                    // current culture's date formats.
                    string findt = reader.GetString(0);
                    DateTime.TryParse(findt, out dt);
                }
            }));

            return dt;
        }
        /// <summary>
        /// 获取AccountReport的最大消耗
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="wheres"></param>
        /// <returns></returns>
        public double GetMaxCost(DbConnection connection, List<SqlWhere> wheres)
        {
            double cost = 0;

            MySqlString sql = new MySqlString();
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            #region sqlText

            sql.Append("SELECT ");
            sql.Append("  Cost ");
            sql.Append(" FROM [AccountReport]    ");
            // The filter must be appended before ORDER BY and LIMIT, because SQL requires those
            // clauses to follow WHERE.
            MySQLTools.GetWhere(wheres, ref sql, ref parameters);
            // Sorting descending and taking one row yields the largest Cost among the matching
            // rows; for costs 3.5, 12.0 and 7.2 the result is 12.0. With no match the loop never
            // runs and 0 is returned. Unlike GetAvgCost, this method has no catch, so errors reach
            // the caller.
            sql.Append(" ORDER BY Cost Desc  LIMIT 1");

            #endregion

            ICommand cmd = new ICommand();
            cmd.Connection = connection;
            cmd.SqlText = sql.ToString();
            cmd.Parameters = parameters.ToArray();
            GetSQLiteDataReader(cmd, new IDbDataReaderCallBack((reader) =>
            {

                while (reader.Read())
                {
                    cost = reader.GetDouble(0);

                }
            }));

            return cost;
        }
        /// <summary>
        /// 获取AccountReport的合计值
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="wheres"></param>
        /// <returns></returns>
        public int GetSumImpression(DbConnection connection, List<SqlWhere> wheres)
        {
            // Returned unchanged when no row is read.
            int sum = 0;

            MySqlString sql = new MySqlString();
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            #region sqlText

            sql.Append("SELECT ");
            // sum over no matching rows yields NULL, not 0.
            sql.Append("  sum(Impression) as imp ");
            sql.Append(" FROM [AccountReport]  ");
            MySQLTools.GetWhere(wheres, ref sql, ref parameters);
            #endregion

            ICommand cmd = new ICommand();
            cmd.Connection = connection;
            cmd.SqlText = sql.ToString();
            cmd.Parameters = parameters.ToArray();
            GetSQLiteDataReader(cmd, new IDbDataReaderCallBack((reader) =>
            {

                while (reader.Read())
                {
                    // GetValue returns whatever type SQLite gives back, so the value goes through
                    // its text form. int.TryParse accepts only whole-number text inside int range,
                    // so a NULL, a fractional total or one beyond int range leaves sum at 0.
                    var item = reader.GetValue(0);
                    int.TryParse(item.ToString(), out sum);

                }
            }));

            return sum;
        }
    }
}
