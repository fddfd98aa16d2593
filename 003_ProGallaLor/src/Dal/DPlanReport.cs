/*
 * Builds and runs SQLite commands over the PlanReport and Plan tables. GetInsertCommand only
 * assembles an insert command for one plan report row. The other methods run a query through
 * GetSQLiteDataReader from the base class, whose callback writes into a local that the method then
 * returns. The four plan queries share one filter taken from CreateReportType: report rows between
 * the start and end dates, inclusive, on the given device. Each count method has a list method
 * with the same condition, and those four log errors and return 0 or an empty list.
 */
using ColumnName = Pro.GallaLor.DalModel.Baidu.ColumnName;
using Pro.Common;
using Pro.GallaLor.Bll;
using Pro.GallaLor.Common;
using Pro.GallaLor.DalModel.Baidu;
using Pro.GallaLor.Interface;
using Pro.GallaLor.Log;
using Pro.GallaLor.Model;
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
    public class DPlanReport : DParentInterface, IPlanReport
    {
        public ICommand GetInsertCommand(DbConnection connection, MPlanReport model)
        {
            string sql = string.Empty;
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            // Fifteen columns: the account report's set plus PlanID and PlanName. The column list
            // and the placeholders must name the same members in the same order, and each
            // placeholder needs a parameter of the same name below.
            sql = "INSERT INTO [PlanReport] (" + ColumnName.EPlanReport.Reportuuid + "," + ColumnName.EPlanReport.AccountID + "," + ColumnName.EPlanReport.AccountName + "," + ColumnName.EPlanReport.PlanID + "," + ColumnName.EPlanReport.PlanName +
                           "," + ColumnName.EPlanReport.Device + "," + ColumnName.EPlanReport.Impression + "," + ColumnName.EPlanReport.Click + "," + ColumnName.EPlanReport.Cost + "," + ColumnName.EPlanReport.Ctr + "," + ColumnName.EPlanReport.Cpc + "," + ColumnName.EPlanReport.Cpm + "," + ColumnName.EPlanReport.Conversion + "," + ColumnName.EPlanReport.ReportDate + "," + ColumnName.EPlanReport.CreateDate +
                           ") VALUES (" +
                           "@" + ColumnName.EPlanReport.Reportuuid + ",@" + ColumnName.EPlanReport.AccountID + ",@" + ColumnName.EPlanReport.AccountName + ",@" + ColumnName.EPlanReport.PlanID + ",@" + ColumnName.EPlanReport.PlanName + ",@" +
                           ColumnName.EPlanReport.Device + ",@" +
                           ColumnName.EPlanReport.Impression + ",@" + ColumnName.EPlanReport.Click + ",@" +
                           ColumnName.EPlanReport.Cost + ",@" + ColumnName.EPlanReport.Ctr + ",@" + ColumnName.EPlanReport.Cpc + ",@" + ColumnName.EPlanReport.Cpm + ",@" + ColumnName.EPlanReport.Conversion + ",@" + ColumnName.EPlanReport.ReportDate + ",@" + ColumnName.EPlanReport.CreateDate +
                           ")";

            // Parameters are matched to placeholders by name, and the name is the enum member's
            // text after "@".
            parameters.Add(new SQLiteParameter { ParameterName = ColumnName.EPlanReport.Reportuuid.ToString(), Value = model.Reportuuid });
            parameters.Add(new SQLiteParameter { ParameterName = ColumnName.EPlanReport.AccountID.ToString(), Value = model.AccountID });
            parameters.Add(new SQLiteParameter { ParameterName = ColumnName.EPlanReport.AccountName.ToString(), Value = model.AccountName });
            parameters.Add(new SQLiteParameter { ParameterName = ColumnName.EPlanReport.PlanID.ToString(), Value = model.PlanID });
            parameters.Add(new SQLiteParameter { ParameterName = ColumnName.EPlanReport.PlanName.ToString(), Value = model.PlanName });
            parameters.Add(new SQLiteParameter { ParameterName = ColumnName.EPlanReport.Device.ToString(), Value = model.Device });
            parameters.Add(new SQLiteParameter { ParameterName = ColumnName.EPlanReport.Impression.ToString(), Value = model.Impression });
            parameters.Add(new SQLiteParameter { ParameterName = ColumnName.EPlanReport.Click.ToString(), Value = model.Click });
            parameters.Add(new SQLiteParameter { ParameterName = ColumnName.EPlanReport.Cost.ToString(), Value = model.Cost });
            parameters.Add(new SQLiteParameter { ParameterName = ColumnName.EPlanReport.Ctr.ToString(), Value = model.Ctr });
            parameters.Add(new SQLiteParameter { ParameterName = ColumnName.EPlanReport.Cpc.ToString(), Value = model.Cpc });
            parameters.Add(new SQLiteParameter { ParameterName = ColumnName.EPlanReport.Cpm.ToString(), Value = model.Cpm });
            parameters.Add(new SQLiteParameter { ParameterName = ColumnName.EPlanReport.Conversion.ToString(), Value = model.Conversion });
            parameters.Add(new SQLiteParameter { ParameterName = ColumnName.EPlanReport.ReportDate.ToString(), Value = model.ReportDate });
            parameters.Add(new SQLiteParameter { ParameterName = ColumnName.EPlanReport.CreateDate.ToString(), Value = model.CreateDate });

            // Only the command is returned; nothing is executed here.
            return new ICommand
            {
                Connection = connection,
                SqlText = sql,
                Parameters = parameters.ToArray()
            };
        }
        /// <summary>
        /// 上次报表日期
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public DateTime GetLastReportDateTime(DbConnection connection)
        {
            // new DateTime() is DateTime.MinValue, which the method returns when the table is
            // empty or the text does not parse.
            DateTime dt = new DateTime();
            MySqlString sql = new MySqlString();
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            #region sqlText

            sql.Append("SELECT ");
            sql.Append("  createDate ");
            // Rows are ordered newest createDate first, so LIMIT 1 returns the latest
            // createDate.
            sql.Append(" FROM [PlanReport] ORDER BY createDate DESC  LIMIT 1 ");
            #endregion

            ICommand cmd = new ICommand();
            cmd.Connection = connection;
            cmd.SqlText = sql.ToString();
            cmd.Parameters = parameters.ToArray();
            // The lambda captures dt, so its assignment inside the callback is what the method
            // returns.
            GetSQLiteDataReader(cmd, new IDbDataReaderCallBack((reader) =>
            {

                while (reader.Read())
                {
                    // The createDate column is read as text and parsed with the current culture.
                    // LIMIT 1 gives at most one row, so at most one parse happens.
                    string findt = reader.GetString(0);
                    DateTime.TryParse(findt, out dt);
                }
            }));

            return dt;
        }
        /// <summary>
        /// 统计没有展现的计划数
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="report"></param>
        /// <returns></returns>
        public int GetSumNoImpressionPlan(DbConnection connection, CreateReportType report)
        {
            // Also reset to 0 in the catch, so any failure yields 0.
            int sum = 0;
            try
            {

                MySqlString sql = new MySqlString();
                List<SQLiteParameter> parameters = new List<SQLiteParameter>();
                #region sqlText

                sql.Append("SELECT ");
                sql.Append("  count([Plan].PlanID) as count ");
                // The subquery collects every plan that had impressions in range on the device,
                // and the outer query counts the plans in [Plan] outside that set. For example,
                // plans 1, 2 and 3, where only plan 1 has a row with Impression 5 in range, give a
                // count of 2. Plans with no report rows at all are counted too. If the subquery
                // returned a NULL PlanID, NOT IN would be true for no plan and the count would be
                // 0.
                sql.Append(" FROM [Plan] where  [Plan].PlanID not IN (select DISTINCT [PlanReport].PlanID from [PlanReport] where Impression>0 ");
              
                // .Date drops the time of day, and the yyyy-MM-dd text is compared with ReportDate
                // as strings. Both bounds are inclusive for values stored as a bare yyyy-MM-dd. A
                // ReportDate stored with a time part on the end day sorts after the end string and
                // falls outside the range.
                sql.Append(" and ReportDate >= '" + report.start.Date.ToString("yyyy-MM-dd") + "'");
                sql.Append(" and ReportDate <= '" + report.end.Date.ToString("yyyy-MM-dd") + "'");
                // The device enum is written into the text as its integer value, inside quotes.
                sql.Append(" and Device = '" + (int) report.device + "' )");


                #endregion

                ICommand cmd = new ICommand();
                cmd.Connection = connection;
                cmd.SqlText = sql.ToString();
                cmd.Parameters = parameters.ToArray();
                GetSQLiteDataReader(cmd, new IDbDataReaderCallBack((reader) =>
                {

                    while (reader.Read())
                    {
                        // count returns exactly one row, so this runs once.
                        sum = reader.GetInt32(0);

                    }
                }));
            }
            catch (Exception exc)
            {
                // Logged under the method name; the 0 returned then looks the same as a real zero
                // count.
                MyLog.GallaLor.Print.Error("GetSumNoImpressionPlan", exc);
                sum = 0;
            }

            return sum;


        }
        /// <summary>
        /// 统计有展现没有点击的计划数
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="report"></param>
        /// <returns></returns>
        public int GetSumNoClickPlan(DbConnection connection, CreateReportType report)
        {
            // Counts plans with at least one row in range that has impressions and no row in
            // range with Click>0, so the test is per plan total, not per row.
            int sum = 0;
            try
            {

                MySqlString sql = new MySqlString();
                List<SQLiteParameter> parameters = new List<SQLiteParameter>();
                #region sqlText

                sql.Append("SELECT ");
                sql.Append("  count([Plan].PlanID) as count ");
                sql.Append(" FROM [Plan] where  [Plan].PlanID IN (select DISTINCT [PlanReport].PlanID from [PlanReport] where Impression>0 ");

                sql.Append(" and ReportDate >= '" + report.start.Date.ToString("yyyy-MM-dd") + "'");
                sql.Append(" and ReportDate <= '" + report.end.Date.ToString("yyyy-MM-dd") + "'");
                // WHERE filters rows before grouping, so sum(Click) adds only the clicks on rows
                // with Impression>0 in range on the device. For example, plan 7 with rows
                // (Impression 10, Click 0) and (Impression 4, Click 0) sums to 0 and is counted.
                // Plan 8 with (Impression 3, Click 1) sums to 1 and is not. A PlanID present only
                // in PlanReport and not in [Plan] is never counted.
                sql.Append(" and Device = '" + (int)report.device + "' group by [PlanReport].PlanID having sum(Click)<=0 )");


                #endregion

                ICommand cmd = new ICommand();
                cmd.Connection = connection;
                cmd.SqlText = sql.ToString();
                cmd.Parameters = parameters.ToArray();
                GetSQLiteDataReader(cmd, new IDbDataReaderCallBack((reader) =>
                {

                    while (reader.Read())
                    {
                        // The aggregate returns one row.
                        sum = reader.GetInt32(0);

                    }
                }));
            }
            catch (Exception exc)
            {
                MyLog.GallaLor.Print.Error("GetSumNoClickPlan", exc);
                sum = 0;
            }

            return sum;


        }
        /// <summary>
        /// 展开没有展现的计划
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="report"></param>
        /// <returns></returns>
        public List<MReportData> GetListNoImpressionPlan(DbConnection connection, CreateReportType report)
        {
            // Filled by the reader callback and cleared on error.
            var Plans = new List<MReportData>();
            try
            {

                MySqlString sql = new MySqlString();
                List<SQLiteParameter> parameters = new List<SQLiteParameter>();
                #region sqlText

                sql.Append("SELECT ");
                sql.Append(" PlanID,PlanName");

                // This is the same set that GetSumNoImpressionPlan counts, so for the same report
                // and data the list length matches that count.
                sql.Append(" FROM [Plan] where  [Plan].PlanID NOT IN (select DISTINCT [PlanReport].PlanID from [PlanReport] where Impression>0 ");

                sql.Append(" and ReportDate >= '" + report.start.Date.ToString("yyyy-MM-dd") + "'");
                sql.Append(" and ReportDate <= '" + report.end.Date.ToString("yyyy-MM-dd")+"'");
                sql.Append(" and Device = '" + (int) report.device + "' )");


                #endregion

                ICommand cmd = new ICommand();
                cmd.Connection = connection;
                cmd.SqlText = sql.ToString();
                cmd.Parameters = parameters.ToArray();
                GetSQLiteDataReader(cmd, new IDbDataReaderCallBack((reader) =>
                {

                    while (reader.Read())
                    {

                        var item = new MReportData();
                        // Columns are read by name, so the select list must keep the names that
                        // ColumnName.EPlan gives for PlanID and PlanName.
                        item.PlanID = MyConvert.ToLong(reader[ColumnName.EPlan.PlanID.ToString()]);
                        item.PlanName = reader[ColumnName.EPlan.PlanName.ToString()].ToString();
                        // Each row carries the report's DataDesc label and an Impression of 0,
                        // since these plans had none in range.
                        item.DateDesc = report.DataDesc;
                        item.Impression = 0;
                        Plans.Add(item);

                    }
                }));
            }
            catch (Exception exc)
            {
                // Clearing drops any rows added before the failure, so callers get either the full
                // list or nothing.
                Plans.Clear();
                MyLog.GallaLor.Print.Error("GetListNoImpressionPlan", exc);
            }

            return Plans;
        }
        /// <summary>
        /// 展开没有点击的计划
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="report"></param>
        /// <returns></returns>
        public List<MReportData> GetListNoClickPlan(DbConnection connection, CreateReportType report)
        {
            // Lists the plans counted by GetSumNoClickPlan, with the same per-plan rule and the
            // same empty-on-error behaviour.
            var Plans = new List<MReportData>();
            try
            {

                MySqlString sql = new MySqlString();
                List<SQLiteParameter> parameters = new List<SQLiteParameter>();
                #region sqlText

                sql.Append("SELECT ");
                sql.Append("[Plan]. PlanID,[Plan].PlanName");

                sql.Append(" FROM [Plan] where  [Plan].PlanID  IN (select DISTINCT [PlanReport].PlanID from [PlanReport] where [PlanReport].Impression>0  ");

                sql.Append(" and [PlanReport].ReportDate >= '" + report.start.Date.ToString("yyyy-MM-dd") + "'");
                sql.Append(" and [PlanReport].ReportDate <= '" + report.end.Date.ToString("yyyy-MM-dd") + "'");
                // The grouping rule is the one in GetSumNoClickPlan, so for the same report and
                // data this list matches that count.
                sql.Append(" and [PlanReport].Device = '" + (int)report.device + "' group by [PlanReport].PlanID having sum([PlanReport].Click)<=0)");


                #endregion

                ICommand cmd = new ICommand();
                cmd.Connection = connection;
                cmd.SqlText = sql.ToString();
                cmd.Parameters = parameters.ToArray();
                GetSQLiteDataReader(cmd, new IDbDataReaderCallBack((reader) =>
                {

                    while (reader.Read())
                    {

                        var item = new MReportData();
                        item.PlanID =
                            MyConvert.ToLong(reader[
                                ColumnName.EPlan.PlanID.ToString()]);
                        item.PlanName =
                            reader[
                                ColumnName.EPlan.PlanName.ToString()].ToString();
                        item.DateDesc = report.DataDesc;
                        // Click is set to 0 because these plans summed no clicks on their rows
                        // with impressions.
                        item.Click = 0;
                        Plans.Add(item);

                    }
                }));
            }
            catch (Exception exc)
            {
                Plans.Clear();
                // Logged under the method name after the list has been emptied.
                MyLog.GallaLor.Print.Error("GetListNoClickPlan", exc);
            }

            return Plans;

        }
    }
}
