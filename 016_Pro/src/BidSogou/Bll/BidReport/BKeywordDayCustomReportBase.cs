namespace Pro.BidSogou.Bll.BidReport
{
    /// <summary>
    /// 表：KeywordDayCustomReport 的业务层基类（目前没有调用方使用的方法）。
    /// </summary>
    public class BKeywordDayCustomReportBase
    {
    }
}
