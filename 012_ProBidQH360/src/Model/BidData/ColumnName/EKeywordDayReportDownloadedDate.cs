/*
 * Single column holding a date whose keyword day report was downloaded.
 */
using Pro.Common;

namespace Pro.BidQH360.Model.BidData.ColumnName
{
    public enum EKeywordDayReportDownloadedDate
    {
        #region 注意:请不要减少以下枚举项
        /// <summary>
        /// 日期
        /// </summary>
        ReportDate
        #endregion
    };
}
