namespace Pro.BidShenma.Dal.BidData
{
    /// <summary>
    /// 自定义报告. All data access comes from DCustomReportBase.
    /// </summary>
    public class DCustomReport : DCustomReportBase
    {
    }
}
