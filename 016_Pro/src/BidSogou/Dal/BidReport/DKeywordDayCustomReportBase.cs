using Pro.BidSqlite;

namespace Pro.BidSogou.Dal.BidReport
{
    /// <summary>
    /// 表：KeywordDayCustomReport 数据访问基类（目前没有调用方使用的查询）。
    /// </summary>
    public class DKeywordDayCustomReportBase : DBSqliteManager
    {
    }
}
