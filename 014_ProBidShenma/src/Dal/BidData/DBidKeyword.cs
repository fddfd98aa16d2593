namespace Pro.BidShenma.Dal.BidData
{
    /// <summary>
    /// 竞价关键词. All data access comes from DBidKeywordBase.
    /// </summary>
    public class DBidKeyword : DBidKeywordBase
    {
    }
}
