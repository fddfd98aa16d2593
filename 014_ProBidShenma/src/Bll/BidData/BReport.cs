
namespace Pro.BidShenma.Bll.BidData
{
    /// <summary>
    /// 账户报告实体
    /// </summary>
    public class BReport : BReportBase
    {

    }
    /// <summary>
    /// 账户每天的报告实体
    /// </summary>
    public class BReportDay : BReportDayBase
    {

    }
}
