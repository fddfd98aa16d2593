namespace Pro.BidQH360.Dal.BidData
{
    /// <summary>
    /// 竞价关键词
    /// </summary>
    public class DBidKeyword : DBidKeywordBase
    {
    }
}
