/*
 * Builds SQLite commands over the GroupReport, Group and Plan tables for per-group report rows. It
 * covers an insert command for one report model, a lookup of the newest createDate, and four
 * queries that count or list groups with no impressions, or with impressions but no clicks, for
 * one date range and device. Each query method builds SQL text and named parameters, wraps them
 * with the caller's connection in an ICommand, and passes it to GetSQLiteDataReader with a
 * callback that reads the rows. The count and list methods catch any exception, log it, and return
 * 0 or an empty list, so the caller cannot tell a failure from "no groups".
 */
using ColumnName = Pro.GallaLor.DalModel.Baidu.ColumnName;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Text;
using Pro.GallaLor.Bll;
using Pro.GallaLor.DalModel.Baidu;
using Pro.GallaLor.Interface;
using Pro.GallaLor.Common;
using Pro.GallaLor.Log;
using Pro.GallaLor.Model;
using Pro.BidSqlite;

namespace Pro.GallaLor.Dal
{
    /// <summary>
    /// GetSQLiteDataReader, which every query method here calls unqualified, comes from the
    /// DParentInterface base; callers own the connection and pass it into each method.
    /// </summary>
    public class DGroupReport : DParentInterface, IGroupReport
    {
      

        /// <summary>
        /// Builds one INSERT for a GroupReport row but does not run it; the caller executes the
        /// returned ICommand. The column list and the VALUES placeholders are both generated from
        /// the same EGroupReport names, so adding a column means adding it to the column list, the
        /// VALUES list in the same position, and the parameter list below.
        /// </summary>
        public ICommand GetInsertCommand(DbConnection connection, MGroupReport model)
        {
            string sql = string.Empty;
            List<SQLiteParameter> lSQLiteParameter = new List<SQLiteParameter>();
            sql = "INSERT INTO [GroupReport] (" +
                ColumnName.EGroupReport.Reportuuid.ToString() + "," +   ColumnName.EGroupReport.AccountID.ToString() + "," +      ColumnName.EGroupReport.AccountName.ToString() + "," +       ColumnName.EGroupReport.PlanID.ToString() + "," +
                ColumnName.EGroupReport.PlanName.ToString() + "," +   ColumnName.EGroupReport.GroupID.ToString() + "," +   ColumnName.EGroupReport.GroupName.ToString() + "," +    ColumnName.EGroupReport.Device.ToString() + "," +  
                ColumnName.EGroupReport.Impression.ToString() + "," +   ColumnName.EGroupReport.Click.ToString() + "," +     ColumnName.EGroupReport.Cost.ToString() + "," +     ColumnName.EGroupReport.Ctr.ToString() + "," +    
                ColumnName.EGroupReport.Cpc.ToString() + "," +   ColumnName.EGroupReport.Cpm.ToString() + "," +  ColumnName.EGroupReport.Conversion.ToString() + "," +     ColumnName.EGroupReport.ReportDate.ToString() + "," +      
                 ColumnName.EGroupReport.CreateDate.ToString() +
                ") VALUES (@" + ColumnName.EGroupReport.Reportuuid.ToString() + ",@" + ColumnName.EGroupReport.AccountID.ToString() + ",@" + ColumnName.EGroupReport.AccountName.ToString() + ",@" + ColumnName.EGroupReport.PlanID.ToString() + ",@" +
                ColumnName.EGroupReport.PlanName.ToString() + ",@" + ColumnName.EGroupReport.GroupID.ToString() + ",@" + ColumnName.EGroupReport.GroupName.ToString() + ",@" + ColumnName.EGroupReport.Device.ToString() + ",@" +
                ColumnName.EGroupReport.Impression.ToString() + ",@" + ColumnName.EGroupReport.Click.ToString() + ",@" + ColumnName.EGroupReport.Cost.ToString() + ",@" + ColumnName.EGroupReport.Ctr.ToString() + ",@" +
                 ColumnName.EGroupReport.Cpc.ToString() + ",@" + ColumnName.EGroupReport.Cpm.ToString() + ",@" + ColumnName.EGroupReport.Conversion.ToString() + ",@" + ColumnName.EGroupReport.ReportDate.ToString() + ",@" +
                  ColumnName.EGroupReport.CreateDate.ToString() + ")";

            // Each parameter name repeats the enum text used after "@" in the VALUES list.
            // Parameters are matched by name, so their order here need not follow the column
            // order.
            lSQLiteParameter.Add(new SQLiteParameter() { ParameterName = ColumnName.EGroupReport.Reportuuid.ToString(), Value = model.Reportuuid });
            lSQLiteParameter.Add(new SQLiteParameter() { ParameterName = ColumnName.EGroupReport.AccountID.ToString(), Value = model.AccountID });
            lSQLiteParameter.Add(new SQLiteParameter() { ParameterName = ColumnName.EGroupReport.AccountName.ToString(), Value = model.AccountName });
            lSQLiteParameter.Add(new SQLiteParameter() { ParameterName = ColumnName.EGroupReport.PlanID.ToString(), Value = model.PlanID });
            lSQLiteParameter.Add(new SQLiteParameter() { ParameterName = ColumnName.EGroupReport.PlanName.ToString(), Value = model.PlanName });
            lSQLiteParameter.Add(new SQLiteParameter() { ParameterName = ColumnName.EGroupReport.GroupID.ToString(), Value = model.GroupID });
            lSQLiteParameter.Add(new SQLiteParameter() { ParameterName = ColumnName.EGroupReport.GroupName.ToString(), Value = model.GroupName});
            lSQLiteParameter.Add(new SQLiteParameter() { ParameterName = ColumnName.EGroupReport.Device.ToString(), Value = model.Device });
            lSQLiteParameter.Add(new SQLiteParameter() { ParameterName = ColumnName.EGroupReport.Impression.ToString(), Value = model.Impression });
            lSQLiteParameter.Add(new SQLiteParameter() { ParameterName = ColumnName.EGroupReport.Click.ToString(), Value = model.Click });
            lSQLiteParameter.Add(new SQLiteParameter() { ParameterName = ColumnName.EGroupReport.Cost.ToString(), Value = model.Cost });
            lSQLiteParameter.Add(new SQLiteParameter() { ParameterName = ColumnName.EGroupReport.Ctr.ToString(), Value = model.Ctr });
            lSQLiteParameter.Add(new SQLiteParameter() { ParameterName = ColumnName.EGroupReport.Cpc.ToString(), Value = model.Cpc });
            lSQLiteParameter.Add(new SQLiteParameter() { ParameterName = ColumnName.EGroupReport.Cpm.ToString(), Value = model.Cpm });
            lSQLiteParameter.Add(new SQLiteParameter() { ParameterName = ColumnName.EGroupReport.Conversion.ToString(), Value = model.Conversion });
            lSQLiteParameter.Add(new SQLiteParameter() { ParameterName = ColumnName.EGroupReport.ReportDate.ToString(), Value = model.ReportDate });
            lSQLiteParameter.Add(new SQLiteParameter() { ParameterName = ColumnName.EGroupReport.CreateDate.ToString(), Value = model.CreateDate });

            // The connection is only stored on the command; this method never opens or uses it.
            return new ICommand() { Connection = connection, SqlText = sql, Parameters = lSQLiteParameter.ToArray() };
        }
      
        /// <summary>
        /// 最后一次报告日期
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public DateTime GetLastReportDateTime(DbConnection connection)
        {
            // A new DateTime is DateTime.MinValue (0001-01-01 00:00). It is returned unchanged
            // when GroupReport is empty.
            DateTime dt = new DateTime();
            MySqlString strSql = new MySqlString();
            // The query takes no parameters, so this list stays empty.
            List<SQLiteParameter> lSQLiteParameter = new List<SQLiteParameter>();
            // Reads createDate, the time a row was written, not ReportDate.
            strSql.Append("SELECT ");
            strSql.Append("  createDate ");
            // Newest createDate first, so LIMIT 1 returns the latest one.
            strSql.Append(" FROM [GroupReport] ORDER BY createDate DESC  LIMIT 1 ");
         
            ICommand cmd = new ICommand();
            cmd.Connection = connection;
            cmd.SqlText = strSql.ToString();
            cmd.Parameters = lSQLiteParameter.ToArray();

            GetSQLiteDataReader(cmd, reader =>
            {
                while (reader.Read())
                {
                    // The value is read as text and parsed with DateTime.TryParse under the
                    // current culture. If parsing fails, TryParse sets dt to MinValue, so an
                    // unparsable value looks the same as an empty table.
                    string report = reader.GetString(0); 
                    DateTime.TryParse(report, out dt); 
                }
            });

            return dt;
        }
        /// <summary>
        /// 没有展现的推广组
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="report"></param>
        /// <returns></returns>
        public int GetSumNoImpressionGroup(DbConnection connection, CreateReportType report)
        {
            // Counts Group rows whose GroupID has no GroupReport row with Impression>0 inside the
            // range for the device. Groups with no report rows at all are counted too. Example:
            // group A has two rows, both Impression 0, so it is counted; group B has one row with
            // Impression 5, so it is not.
            int sum = 0;
            try
            {
                MySqlString strSql = new MySqlString();
                List<SQLiteParameter> lSQLiteParameter = new List<SQLiteParameter>();
                strSql.Append("SELECT ");
                strSql.Append("  count([Group].GroupID) as count ");
                // The range filter and device filter sit inside the subquery. Report rows outside
                // the range, or for another device, cannot exclude a group.
                strSql.Append(" FROM [Group] where  [Group].GroupID not IN (select DISTINCT [GroupReport].GroupID from [GroupReport] where Impression>0 ");
                strSql.Append(" and ReportDate >= @start");
                strSql.Append(" and ReportDate <= @end");
                strSql.Append(" and Device = @device )");
                // start and end are cut to their date and sent as yyyy-MM-dd text, so any time of
                // day is dropped. Both ends are inclusive, so start = end covers a single day.
                lSQLiteParameter.Add(new SQLiteParameter() { ParameterName = "start", Value = report.start.Date.ToString("yyyy-MM-dd") });
                lSQLiteParameter.Add(new SQLiteParameter() { ParameterName = "end", Value = report.end.Date.ToString("yyyy-MM-dd") });
                // The device enum is sent as its integer value in string form, and it is compared
                // with the Device column.
                lSQLiteParameter.Add(new SQLiteParameter() { ParameterName = "device", Value = ((int) report.device).ToString() });

                ICommand cmd = new ICommand();
                cmd.Connection = connection;
                cmd.SqlText = strSql.ToString();
                cmd.Parameters = lSQLiteParameter.ToArray();

                GetSQLiteDataReader(cmd, reader =>
                {
                    while (reader.Read())
                    {
                        sum = reader.GetInt32(0); // count
                    }
                });
            }
            catch (Exception ex)
            {
                // Any failure, including a bad connection or bad SQL, is logged and turned into 0.
                MyLog.GallaLor.Print.Error("GetSumOfflineGroup", ex);
                sum = 0;
            }
            return sum;
        }

        /// <summary>
        /// 有展现没有点击
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="report"></param>
        /// <returns></returns>
        public int GetSumNoClickGroup(DbConnection connection, CreateReportType report)
        {
            // Counts groups that had impressions in the range for the device but whose summed
            // clicks are zero or less.
            int sum = 0;
            try
            {
                MySqlString strSql = new MySqlString();
                List<SQLiteParameter> lSQLiteParameter = new List<SQLiteParameter>();
                strSql.Append("SELECT ");
                strSql.Append("  count([Group].GroupID) as count ");
                // A group counts here when it has impressions in the range and no clicks in its
                // rows there, so a group with clicks on one day and none on another is not counted.
                strSql.Append(" FROM [Group] where  [Group].GroupID IN (select DISTINCT [GroupReport].GroupID from [GroupReport] where Impression>0 ");
                strSql.Append(" and ReportDate >= @start");
                strSql.Append(" and ReportDate <= @end");
                // The GROUP BY and HAVING run only over rows that already passed Impression>0. A
                // row with Impression 0 and Click 3 is left out of the sum. Example: a group with
                // rows (Impression 10, Click 0) and (Impression 0, Click 3) sums to 0 clicks and
                // is counted.
                strSql.Append(" and Device = @device group by [GroupReport].GroupID having sum(Click)<=0 )");
                lSQLiteParameter.Add(new SQLiteParameter() { ParameterName = "start", Value = report.start.Date.ToString("yyyy-MM-dd") });
                lSQLiteParameter.Add(new SQLiteParameter() { ParameterName = "end", Value = report.end.Date.ToString("yyyy-MM-dd") });
                lSQLiteParameter.Add(new SQLiteParameter() { ParameterName = "device", Value = ((int) report.device).ToString() });
                
                ICommand cmd = new ICommand();
                cmd.Connection = connection;
                cmd.SqlText = strSql.ToString();
                cmd.Parameters = lSQLiteParameter.ToArray();

                GetSQLiteDataReader(cmd, reader =>
                {
                    while (reader.Read())
                    {
                        sum = reader.GetInt32(0); // count
                    }
                });
            }
            catch (Exception ex)
            {
                // Errors are logged under this method's name, and 0 is returned in their place.
                MyLog.GallaLor.Print.Error("GetSumNoClickGroup", ex);
                sum = 0;
            }
            return sum;
        }

        /// <summary>
        /// 有展现没有点击
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="report"></param>
        /// <returns></returns>
        public List<MReportData> GetListNoClickGroup(DbConnection connection, CreateReportType report)
        {
            // Uses the same no-click subquery as GetSumNoClickGroup, but joins Plan to add plan ID
            // and name. A group whose PlanID has no Plan row is dropped, so this list can be
            // shorter than that count.
            List<MReportData> Groups = new List<MReportData>();
            try
            {
                MySqlString strSql = new MySqlString();
                List<SQLiteParameter> lSQLiteParameter = new List<SQLiteParameter>();
                strSql.Append("SELECT ");
                strSql.Append("[Plan].PlanID,[Plan].PlanName, [Group].GroupID,[Group].GroupName");
                // The join is written as a comma join with its condition in WHERE. Removing
                // "[Group].PlanID = [Plan].PlanID" would pair every group with every plan.
                strSql.Append(" FROM [Group],[Plan] where [Group].PlanID = [Plan].PlanID  and  [Group].GroupID IN (select DISTINCT [GroupReport].GroupID from [GroupReport] where [GroupReport].Impression>0 ");
                strSql.Append(" and [GroupReport].ReportDate >= @start");
                strSql.Append(" and [GroupReport].ReportDate <= @end");
                strSql.Append(" and [GroupReport].Device = @device group by [GroupReport].GroupID having sum([GroupReport].Click)<=0)");
                lSQLiteParameter.Add(new SQLiteParameter() { ParameterName = "start", Value = report.start.Date.ToString("yyyy-MM-dd") });
                lSQLiteParameter.Add(new SQLiteParameter() { ParameterName = "end", Value = report.end.Date.ToString("yyyy-MM-dd") });
                lSQLiteParameter.Add(new SQLiteParameter() { ParameterName = "device", Value = ((int) report.device).ToString() });

                ICommand cmd = new ICommand();
                cmd.Connection = connection;
                cmd.SqlText = strSql.ToString();
                cmd.Parameters = lSQLiteParameter.ToArray();

                GetSQLiteDataReader(cmd, reader =>
                {
                    while (reader.Read())
                    {
                        MReportData g = new MReportData();
                        // Columns are read by name. The EPlan and EGroup names must match the
                        // unqualified column names in the SELECT list, or the lookup fails and the
                        // whole list is cleared.
                        g.PlanID = Pro.Common.MyConvert.ToLong(reader[ColumnName.EPlan.PlanID.ToString()]);
                        g.PlanName = reader[ColumnName.EPlan.PlanName.ToString()].ToString();
                        g.GroupID = Pro.Common.MyConvert.ToLong(reader[ColumnName.EGroup.GroupID.ToString()]);
                        g.GroupName = reader[ColumnName.EGroup.GroupName.ToString()].ToString();
                        // Every row gets the report's DataDesc text, so all rows from one call
                        // share the same period label.
                        g.DateDesc = report.DataDesc;
                        // Only Click is set, to state the zero this query selected for. The other
                        // metrics keep MReportData's defaults.
                        g.Click = 0;
                        Groups.Add(g);
                    }
                });
            }
            catch (Exception ex)
            {
                // Clearing drops any rows read before the failure, so callers get either the full
                // result or an empty list, never a partial one.
                Groups.Clear();
                MyLog.GallaLor.Print.Error("GetListNoClickGroup", ex);
            }
            return Groups;
        }

        /// <summary>
        /// 没有点击，没有花费
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="report"></param>
        /// <returns></returns>
        public List<MReportData> GetListNoImpressionGroup(DbConnection connection, CreateReportType report)
        {
            // The list form of GetSumNoImpressionGroup. It selects groups with no Impression>0
            // report row in the range for the device, joined to their Plan to get plan ID and
            // name. As in GetListNoClickGroup, groups without a matching Plan row are left out.
            List<MReportData> Groups = new List<MReportData>();
            try
            {
                MySqlString strSql = new MySqlString();
                List<SQLiteParameter> lSQLiteParameter = new List<SQLiteParameter>();
                strSql.Append("SELECT ");
                strSql.Append(" [Plan].PlanID,[Plan].PlanName, [Group].GroupID,[Group].GroupName");
                // Groups that have no GroupReport rows at all pass the NOT IN test and appear in
                // the list.
                strSql.Append(" FROM [Group],[Plan] where [Plan].PlanID = [Group].PlanID and   [Group].GroupID not IN (select DISTINCT [GroupReport].GroupID from [GroupReport] where [GroupReport].Impression>0 ");
                strSql.Append(" and [GroupReport].ReportDate >= @start");
                strSql.Append(" and [GroupReport].ReportDate <= @end");
                strSql.Append(" and [GroupReport].Device = @device )");
                lSQLiteParameter.Add(new SQLiteParameter() { ParameterName = "start", Value = report.start.Date.ToString("yyyy-MM-dd") });
                lSQLiteParameter.Add(new SQLiteParameter() { ParameterName = "end", Value = report.end.Date.ToString("yyyy-MM-dd") });
                lSQLiteParameter.Add(new SQLiteParameter() { ParameterName = "device", Value = ((int) report.device).ToString() });
                
                ICommand cmd = new ICommand();
                cmd.Connection = connection;
                cmd.SqlText = strSql.ToString();
                cmd.Parameters = lSQLiteParameter.ToArray();

                GetSQLiteDataReader(cmd, reader =>
                {
                    while (reader.Read())
                    {
                        MReportData g = new MReportData();
                        g.PlanID = Pro.Common.MyConvert.ToLong(reader[ColumnName.EPlan.PlanID.ToString()]);
                        g.PlanName = reader[ColumnName.EPlan.PlanName.ToString()].ToString();
                        g.GroupID = Pro.Common.MyConvert.ToLong(reader[ColumnName.EGroup.GroupID.ToString()]);
                        g.GroupName = reader[ColumnName.EGroup.GroupName.ToString()].ToString();
                        g.DateDesc = report.DataDesc;
                        // Impression is set to 0 to match the filter. The other metrics keep their
                        // defaults.
                        g.Impression = 0;
                        Groups.Add(g);
                    }
                });
            }
            catch (Exception ex)
            {
                // As in GetListNoClickGroup, a failure returns an empty list rather than partial
                // results.
                Groups.Clear();
                MyLog.GallaLor.Print.Error("ListNoImpressionGroup", ex);
            }
            return Groups;
        }
    }

    
}
