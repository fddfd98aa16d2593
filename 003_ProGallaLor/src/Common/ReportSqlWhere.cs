/*
 * Builds the standard conditions for an account report: ReportDate from the start date to the end
 * date, both ends inclusive, and Device equal to the chosen device, all joined with AND. Passed to
 * MySQLTools.GetWhere, the three conditions bind parameters named after their columns plus _0, _1
 * and _2.
 */
using ColumnName = Pro.GallaLor.DalModel.Baidu.ColumnName;
using System.Collections.Generic;
using Pro.GallaLor.DalModel;
using Pro.GallaLor.MyEnum;
using Pro.GallaLor.Bll;
using Pro.GallaLor.DalModel.Baidu;
using Pro.BidSqlite;

namespace Pro.GallaLor.Common
{
    /// <summary>
    /// where拓展类
    /// </summary>
    public class ReportSqlWhere
    {
        public static List<SqlWhere> GetSqlWhere(CreateReportType reportType)
        {
            List<SqlWhere> wheres = new List<SqlWhere>();
            // ReportDate>=? and ReportDate<=?
            SqlWhere whereReportDateStart = new SqlWhere();
            whereReportDateStart.ColumnName = ColumnName.EAccountReport.ReportDate.ToString();
            whereReportDateStart.Search = SearchSign.GreaterEqual;
            // Both bounds use Date, the midnight of each day. The first condition's Connection
            // stays at its default because GetWhere never reads it for the first item.
            whereReportDateStart.Value = reportType.start.Date;

            SqlWhere whereReportDateEnd = new SqlWhere();
            whereReportDateEnd.ColumnName = ColumnName.EAccountReport.ReportDate.ToString();
            whereReportDateEnd.Search = SearchSign.LesserEqual;
            whereReportDateEnd.Value = reportType.end.Date;
            whereReportDateEnd.Connection = ConnectionSign.And;

            wheres.Add(whereReportDateStart);
            wheres.Add(whereReportDateEnd);

            // Device=?
            SqlWhere whereDevice = new SqlWhere();
            whereDevice.ColumnName = ColumnName.EAccountReport.Device.ToString();
            whereDevice.Search = SearchSign.Equal;
            whereDevice.Value = reportType.device;
            whereDevice.Connection = ConnectionSign.And;

            wheres.Add(whereDevice);

            return wheres;
        }
    }
}
