using System;
using System.Collections.Generic;

namespace Pro.API.QH360.Model
{
    /// <summary>
    /// The answer of one API call: Failures is null when the call succeeded.
    /// </summary>
    public class Result
    {
        public Pro.API.QH360.MyEnum.ResultStatus Status { get; set; }
        public int ResultCode { get; set; }
        public Failure[] Failures { get; set; }
        /// <summary>
        /// API calls the account has left.
        /// </summary>
        public long QuotaRemain { get; set; }
    }

    public class Failure
    {
        public long code { get; set; }
        public string message { get; set; }

        public override string ToString()
        {
            return code + ":" + message;
        }
    }

    /// <summary>
    /// An error body of the 360 API (JSON).
    /// </summary>
    public class ApiResult
    {
        public Failure[] failures { get; set; }
    }

    public class MAccountInfo
    {
        public long uid { get; set; }
        public string userName { get; set; }
        public double balance { get; set; }
    }

    /// <summary>
    /// A plan (campaign) as the API lists it.
    /// </summary>
    public class QH360MCampaign
    {
        public long id { get; set; }
        public string name { get; set; }
    }

    /// <summary>
    /// One day of an account report.
    /// </summary>
    public class MReportApiAccount
    {
        public DateTime date { get; set; }
        /// <summary>
        /// The device the row counts ("computer", "mobile"); empty for the total over all devices.
        /// </summary>
        public string type { get; set; }
        public long views { get; set; }
        public long clicks { get; set; }
        public double totalCost { get; set; }
    }

    /// <summary>
    /// One row of a region report: a day's figures in one province.
    /// </summary>
    public class MReportRegion
    {
        public DateTime date { get; set; }
        public string province { get; set; }
        public long views { get; set; }
        public long clicks { get; set; }
        public double totalCost { get; set; }
    }

    /// <summary>
    /// One row of a search-word report.
    /// </summary>
    public class MReportQueryword
    {
    }

    #region 凤舞（附加创意）内容
    public class FW_Windows
    {
        public string title { get; set; }
        public string description { get; set; }
        public string url { get; set; }
        /// <summary>
        /// The picture, base64.
        /// </summary>
        public string image { get; set; }
    }

    public class FW_Guides
    {
        public string title { get; set; }
        public List<FW_Links> links { get; set; }
    }

    public class FW_Lists
    {
    }

    public class FW_Links
    {
        public string text { get; set; }
        public string url { get; set; }
    }
    #endregion
}

namespace Pro.API.QH360.Model.CommonModel
{
    /// <summary>
    /// Kinds of report a download item fetches.
    /// </summary>
    public enum ReportItemType
    {
        Regions
    }

    /// <summary>
    /// One report download: what, when, at which level, and the counts the API reported for it.
    /// </summary>
    public class DownItem
    {
        public ReportItemType Type { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public Pro.API.QH360.MyEnum.Level Level { get; set; }
        public long[] IdList { get; set; }
        public string Region { get; set; }
        public int TotalNumber { get; set; }
        public int TotalPage { get; set; }
    }
}
