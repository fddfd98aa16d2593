/*
 * Runs report exports for one account and lists that account's earlier exports. The constructor
 * builds a QH360 DBKey from the account ID, and GetHistoryRecord uses that key for its database
 * read. DownLoadExportFile makes sure the target path ends in .zip and that any existing file at
 * that path can be opened, then passes the work through DoInBLL to BReportCenter.DownReport.
 * Failures come back as false, not as exceptions.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using Pro.API.QH360;
using Pro.Bll.QH360;
using Pro.Common;
using Pro.Common.Extensions;
using Pro.Log;
using Pro.Model;
using static Pro.Model.Enum.QH360Enum;
using Pro.Model.QH360;
using Pro.ProjectInterfaces;
using Pro.ProReportCenter.Model;

namespace Pro.ProReportCenter.Common
{
    public class DownLoadReport
    {
        private ISettingItem user;
        /// <summary>
        /// Built once in the constructor from the account ID; GetHistoryRecord reads through this
        /// key.
        /// </summary>
        private DBKey key;
        public MainControl reportControl;

        private MReportItem mReportItem;

        public MReportItem ReportItem
        {
            get { return mReportItem; }
            set { mReportItem = value; }
        }

        public DownLoadReport(ISettingItem user)
        {
            this.user = user;
            key = new DBKey() { Key = this.user.AccountID.ToString(), Type = Pro.Model.DBType.QH360 };
        }

        /// <summary>
        /// 执行导出任务
        /// </summary>
        /// <param name="path">导出路径</param>
        /// <param name="type">报表类型</param>
        /// <param name="level">成本级别</param>
        /// <param name="timeStart">开始时间</param>
        /// <param name="timeEnd">结束时间</param>
        /// <param name="isRegion">区域/大区</param>
        /// <param name="isDaily">按日/不按日</param>
        public bool DownLoadExportFile(string path, ReportItemType type, MyEnum.Level level,
            DateTime timeStart, DateTime timeEnd, bool isRegion, bool isDaily)
        {
            try
            {
                // Appends the extension unless the path already ends in .zip in any case: "Q1"
                // becomes "Q1.zip", while "q1.ZIP" is left as it is.
                if (!path.ToLower().EndsWith(".zip"))
                {
                    path = path + ".zip";
                }

                // Opening an existing file for reading serves as a probe: if another program holds
                // it, OpenRead throws and the method returns false before the export starts. Any
                // exception in this block, including one from a null path, is logged with the same
                // file-in-use message.
                if (File.Exists(path))
                {
                    using (var fs = File.OpenRead(path))
                    {
                        fs.Close();
                    }
                }
            }
            catch (Exception)
            {
                MyLog.QH360.Print.Error(message: "下载全景报表失败：该文件被其他程序占用");
                return false;
            }

            try
            {
                // Exceptions from the export are turned into false here without being logged.
                var isSuccess = DoInBLL(user, path, timeStart, timeEnd, type, level, isDaily, isRegion);
                return isSuccess;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private bool DoInBLL(ISettingItem user, string path, DateTime timeStart, DateTime timeEnd,
            ReportItemType type, MyEnum.Level level, bool isDaily, bool isRegion)
        {
            // A new BReportCenter is created for each call. DownReport takes the path after the
            // dates and the level before the type, so the arguments are reordered here.
            BReportCenter reportcenter = new BReportCenter(user);
            bool isSuccess = reportcenter.DownReport(timeStart, timeEnd, path, level, type, isDaily, isRegion);
            return isSuccess;
        }

        /// <summary>
        /// 从Report表中获取历史记录
        /// </summary>
        /// <returns></returns>
        public List<MReportItem> GetHistoryRecord()
        {
            var returnList = new List<MReportItem>();
            // Filter: AccountUuid equals this user's AccountUuid; sort: LastModify ascending, so
            // the oldest record comes first.
            var sqlWhereList = new SqlWhere();
            sqlWhereList.ColumnName = EReport.AccountUuid.ToString(); ;
            sqlWhereList.Connection = ConnectionSign.并且;
            sqlWhereList.Search = SearchSign.等于;
            sqlWhereList.Value = user.AccountUuid;
            var sqlSort = new List<SqlSort>();
            var sort = new SqlSort();
            sort.ColumnName = EReport.LastModify.ToString();
            sort.Order = Order.ASC;
            sqlSort.Add(sort);
            // The callback reads every returned row and turns each one into one MReportItem.
            BReport.GetDataReader(key, new List<SqlWhere>() { sqlWhereList }, sqlSort, null, null,
                delegate (DbDataReader reader)
                {
                    while (reader.Read())
                    {
                        var fileName = reader[EReport.FilePath.ToString()].ToString();
                        MReportItem item = new MReportItem();
                        item.reportUuid = reader[EReport.ReportUuid.ToString()].ToString();
                        item.accountName = user.AccountName;
                        item.startDate = (DateTime)reader[EReport.StartTime.ToString()];
                        item.endDate = (DateTime)reader[EReport.EndTime.ToString()];
                        // ReportType is stored as a number and cast to ReportItemType. IsOn is
                        // also numeric: any nonzero value such as 1 makes isDaily true, and 0
                        // makes it false.
                        item.SearchType = (ReportItemType)Convert.ToInt16(reader[EReport.ReportType.ToString()]);
                        item.name = reader[EReport.Name.ToString()].ToString();
                        item.isDaily = Convert.ToBoolean(Convert.ToInt16(reader[EReport.IsOn.ToString()]));
                        item.lastModify = reader[EReport.LastModify.ToString()].ToString();
                        // Joins both dates in the current culture's short date format with "-"
                        // between them; accountName comes from the user, not from the row.
                        item.dateRange = item.startDate.ToShortDateString() + "-" + item.endDate.ToShortDateString();
                        // fileName and name both come from the Name column.
                        item.fileName = reader[EReport.Name.ToString()].ToString();
                        // The AgentOrDealer number is cast to Model.ReportEnum, and rDataType is
                        // derived from that enum value.
                        item.isRegion = (Model.ReportEnum)Convert.ToInt16(reader[EReport.AgentOrDealer.ToString()]);
                        item.rDataType = item.isRegion.GetAttachBinderData();
                        returnList.Add(item);
                    }
                });
            return returnList;
        }
    }
}
