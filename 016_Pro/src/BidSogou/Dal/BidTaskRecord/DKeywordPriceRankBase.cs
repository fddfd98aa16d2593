using Pro.BidSqlite;

namespace Pro.BidSogou.Dal.BidTaskRecord
{
    /// <summary>
    /// 表：KeywordPriceRank 数据访问基类（目前没有调用方使用的查询）。
    /// </summary>
    public class DKeywordPriceRankBase : DBSqliteManager
    {
    }
}
