namespace Pro.BidShenma.Dal.BidData
{
    /// <summary>
    /// 转化报告已下载的日期. All data access comes from DConvReportDateBase.
    /// </summary>
    public class DConvReportDate : DConvReportDateBase
    {
    }
}
