namespace Pro.BidSogou.Dal.BidData
{
    /// <summary>
    /// 关键词 数据访问类；查询与写入都来自 DBidKeywordBase。
    /// </summary>
    public class DBidKeyword : DBidKeywordBase
    {
    }
}
