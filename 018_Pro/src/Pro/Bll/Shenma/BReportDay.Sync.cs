using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using DataAccessLayer;
using Pro.BidSqlite;
using Pro.Common;
using Pro.Model.Enum;
using Pro.Model.Shenma;
using Pro.Model.ShenmaReport;
using Pro.ProjectInterfaces;

namespace Pro.Bll.Shenma
{
    public partial class BReportDay
    {
        /// <summary>
        /// What RebuildDayReports works on: the account database's open connection, the date ranges
        /// to rebuild (start → end), the account, the downloaded report files (a missing path skips
        /// that report) and their encoding, and the day the download ran. ReturnResult tells
        /// whether the rebuild was committed.
        /// </summary>
        private sealed partial class ReportSyncContext
        {
            public DbConnection connection;
            public Dictionary<DateTime, DateTime> DateTimeList = new Dictionary<DateTime, DateTime>();
            public ISettingItem currentUser;
            public Encoding aEnCoding = Encoding.UTF8;
            public DateTime CurrentTime = DateTime.Now;
            public string keywordpath;
            public string ideapath;
            public string sublinkpath;
            public string phonepath;
            public string apppath;
            public string advAppPath;
            public string advCssPath;
            public bool ReturnResult;
        }

        private sealed partial class ReportRebuildState
        {
            /// <summary>
            /// Saves image totals (rows with RDataType 23).
            /// </summary>
            public void SaveImageRows(DbDataReader reader)
            {
                SaveReportRows(reader, DataType.Images);
            }

            /// <summary>
            /// Saves phone totals (rows with RDataType 26).
            /// </summary>
            public void SavePhoneRows(DbDataReader reader)
            {
                SaveReportRows(reader, DataType.Phone);
            }

            /// <summary>
            /// Saves app totals (rows with RDataType 25).
            /// </summary>
            public void SaveAppRows(DbDataReader reader)
            {
                SaveReportRows(reader, DataType.APP);
            }

            private void SaveReportRows(DbDataReader reader, DataType type)
            {
                while (reader.Read())
                {
                    MyReportModel myModelReport = new MyReportModel();
                    myModelReport.MyID = MyConvert.ToLong(reader["MyID"]);
                    myModelReport.RCost = MyConvert.ToDouble(reader["RCost"]);
                    myModelReport.RCpc = MyConvert.ToDouble(reader["RCpc"]);
                    myModelReport.RClick = MyConvert.ToInt(reader["RClick"]);
                    myModelReport.RImpression = MyConvert.ToInt(reader["RImpression"]);
                    myModelReport.RCtr = myModelReport.RImpression == 0 ? 0 : (long)((decimal)myModelReport.RClick / myModelReport.RImpression * MyTools.CtrMultiples);
                    ICommand command = new ICommand();
                    command.Connection = connection;
                    command.SqlText = BReportDay.GetModelReportOther(type, myModelReport);
                    command.Parameters = BReportDay.GetModelReportOtherParameters(type, myModelReport);
                    DalRegistry.ShenmaReportDay.ExecuteNonQuery(command);
                }
            }
        }

        /// <summary>
        /// Every day of the ranges (start → end, both included), keyed by how many days before
        /// today it is; a report file's rows take their days out, the days left get zero rows.
        /// </summary>
        private static Dictionary<int, DateTime> GetPendingDays(Dictionary<DateTime, DateTime> ranges)
        {
            Dictionary<int, DateTime> days = new Dictionary<int, DateTime>();
            if (ranges == null) return days;
            DateTime today = DateTime.Now.Date;
            foreach (KeyValuePair<DateTime, DateTime> range in ranges)
            {
                for (DateTime day = range.Key.Date; day <= range.Value.Date; day = day.AddDays(1))
                {
                    days[(today - day).Days] = day;
                }
            }
            return days;
        }

        /// <summary>
        /// The first moment of the day as stored report dates read ("yyyy-MM-dd 00:00:00").
        /// </summary>
        internal static string getStartDatetimeToString(DateTime date)
        {
            return date.Date.ToString("yyyy-MM-dd 00:00:00");
        }

        /// <summary>
        /// The last second of the day ("yyyy-MM-dd 23:59:59").
        /// </summary>
        internal static string getEndDatetimeToString(DateTime date)
        {
            return date.Date.ToString("yyyy-MM-dd 23:59:59");
        }

        /// <summary>
        /// The app report: the idea report's column layout, with the app's id where the idea report
        /// has the idea's.
        /// </summary>
        private static void ReadAppReports(ISettingItem currentUser, string fileName, Encoding aEncoding, ReportCallBack callback)
        {
            ReadIdeaReports(currentUser, fileName, aEncoding, report =>
            {
                MReportDay row = report as MReportDay;
                if (row != null)
                {
                    row.APPID = row.IdeaID;
                    row.IdeaID = 0;
                }
                if (callback != null) callback(report);
            }, ShenmaEnum.ReportItemType.App);
        }
    }
}
