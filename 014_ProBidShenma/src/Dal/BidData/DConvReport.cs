namespace Pro.BidShenma.Dal.BidData
{
    /// <summary>
    /// 转化报告. All data access comes from DConvReportBase.
    /// </summary>
    public class DConvReport : DConvReportBase
    {
    }
}
