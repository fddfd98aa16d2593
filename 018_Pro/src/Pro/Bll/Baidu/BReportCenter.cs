/*
 * Downloads region-level report rows for one account from the QH360 reporting API and collects
 * them in memory. The constructor gets the account's auth header, and _Init builds the API client
 * from it; _Init must run before any download. _downRegionDetail takes a DownItem, has ReportCount
 * fill in its page total, then has Regions fetch every page into the shared regionList. The API
 * calls sit inside try blocks that log exceptions rather than rethrow them. The file also defines
 * a region report row type and a lookup of export column headers.
 */
using Pro.Bll.QH360;
using Pro.Error.QH360Error;
using Pro.API.QH360.Model.CommonModel;
using Pro.Log;
using Pro.Model;
using Pro.Model.Enum;
using Pro.Model.QH360;
using Pro.ProjectInterfaces;
using QH = Pro.PromotePlatformQH360;
using System;
using System.Collections.Generic;

namespace Pro.Bll.Baidu
{
    public partial class BReportCenter
    {
        ISettingItem ReportUser;
        Pro.API.IAuthHeader WebAuthHeader;
        Pro.API.QH360.APIReport WebAPI;
        List<Pro.API.QH360.Model.MReportQueryword> querywordList;
        /// <summary>
        /// Rows from every page of every download are appended here; nothing in this class clears
        /// the list.
        /// </summary>
        List<Pro.API.QH360.Model.MReportRegion> regionList;
        public BReportCenter(ISettingItem user)
        {
            querywordList = new List<Pro.API.QH360.Model.MReportQueryword>();
            regionList = new List<Pro.API.QH360.Model.MReportRegion>();
            ReportUser = user;
            WebAuthHeader = QH.QH360Logon.GetAuthHeaderByUserID(user.AccountID);
        }

        /// <summary>
        /// Returns true when dt is earlier than 90 days before the current local time, so a date 91
        /// days back gives true and one 89 days back gives false.
        /// </summary>
        private bool ValidateDate(DateTime dt)
        {
            DateTime min = DateTime.Now.AddDays(-90);
            if (dt < min)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns true only for a dt later than the current local time.
        /// </summary>
        private bool ValidateDate2(DateTime dt)
        {
            DateTime Max = DateTime.Now;
            if (dt > Max)
            {
                return true;
            }
            return false;
        }
        private void _Init(DateTime startDate, DateTime endDate, Pro.API.QH360.MyEnum.Level Level, DataType DataBaseDataType)
        {
            // Regions and ReportCount call through WebAPI, so they need this client before they
            // run.
            WebAPI = new Pro.API.QH360.APIReport(WebAuthHeader);

        }

        private void _downRegionDetail(object item)
        {
            if (item != null)
            {
                DownItem _idv = item as DownItem;
                ReportCount(ref _idv);
                // A count of zero or less, or a count call that failed and left the total unset,
                // ends the download with no page requests.
                if (_idv.TotalPage <= 0)
                {
                    return;
                }
                Regions(_idv);
            }
        }

        /// <summary>
        /// The item is updated in place. Its totals change only when the API reports the 正常 status,
        /// and a thrown exception is logged and leaves the item as it was.
        /// </summary>
        private void ReportCount(ref DownItem _iv)
        {
            Pro.API.QH360.Model.Result _res = null;
            try
            {
                int _total = 0;
                int _totalPage = 0;
                switch (_iv.Type)
                {
                    case ReportItemType.Regions:
                        _res = WebAPI.regionCount(_iv.StartDate, _iv.EndDate, _iv.Level.ToString(), _iv.IdList, _iv.Region, out _total, out _totalPage);
                        break;
                }
                if (_res.Status == Pro.API.QH360.MyEnum.ResultStatus.正常)
                {
                    _iv.TotalNumber = _total;
                    _iv.TotalPage = _totalPage;
                }
            }
            catch (Exception _ex)
            {
                MyLog.Bll.Print.Error(LogMsg.QH360报告报表下载失败, _ex);
            }
        }

        private void Regions(DownItem iv)
        {
            try
            {
                // Pages are 1-based and inclusive, so a TotalPage of 3 requests pages 1, 2 and 3.
                for (int i = 1; i <= iv.TotalPage; i++)
                {
                    Pro.API.QH360.Model.Result _res = null;
                    List<Pro.API.QH360.Model.MReportRegion> _reList = null;
                    switch (iv.Type)
                    {
                        case ReportItemType.Regions:
                            _res = WebAPI.region(iv.StartDate, iv.EndDate, iv.Level.ToString(), iv.IdList, iv.Region, i, out _reList);
                            break;
                    }

                    // A page's rows are appended only when Failures is null. A non-empty Failures
                    // array logs just its first error code, and an empty array neither logs nor
                    // appends.
                    if (_res.Failures != null)
                    {
                        if (_res.Failures.Length > 0)
                        {

                            string _msg = LogMsg.下载QH360地域失败失败 + QH360HeaderError.GetErrorMessage(_res.Failures[0].code.ToString()) + "; ErrorCode=" + _res.Failures[0].code.ToString();
                            MyLog.QH360.Print.Error(_msg);
                        }
                    }
                    else
                    {
                        if (_reList != null)
                        {
                            regionList.AddRange(_reList);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MyLog.Bll.Print.Error(LogMsg.下载地域记录错误, ex);
            }
        }
    }

    /// <summary>
    /// A daily report row that also carries the region's id and name.
    /// </summary>
    public class MRegionReport : Pro.Model.QH360.MReportDay
    {
        public string RegionId { get; set; }
        public string RegionName { get; set; }
    }
    public class ReportColumn
    {
        Dictionary<ExportColumns, string> columns;
        /// <summary>
        /// Returns an empty string for a value that has no entry. All thirteen enum members are
        /// mapped below, so that only happens for values outside the enum.
        /// </summary>
        public string GetColumnName(ExportColumns col)
        {
            if (columns.ContainsKey(col))
            {
                return columns[col];
            }
            return string.Empty;
        }
        public ReportColumn()
        {
            columns = new Dictionary<ExportColumns, string>()
            {
                { ExportColumns.accountName,"账户名"},
                { ExportColumns.planName,"计划名称"},
                { ExportColumns.groupName,"单元名称"},
                { ExportColumns.ideaTitle,"创意标题"},
                { ExportColumns.keyword,"关键词"},
                { ExportColumns.sublink,"附加链接"},
                { ExportColumns.queryword,"搜索词"},
                { ExportColumns.region,"地域"},
                { ExportColumns.impression,"展现"},
                { ExportColumns.click,"点击"},
                { ExportColumns.rctr,"点击率"},
                { ExportColumns.cost,"消费(元)"},
                { ExportColumns.rcpc,"平均点击价格"},                
            };
        }
        /// <summary>
        /// The order of these members does not need to match the dictionary order, since headers
        /// are looked up by key.
        /// </summary>
        public enum ExportColumns
        {
            accountName,
            impression,
            click,
            rctr,
            cost,
            rcpc,
            region,
            planName,
            groupName,
            ideaTitle,
            keyword,
            sublink,
            queryword
        }
    }

}
