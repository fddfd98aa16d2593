namespace Pro.BidSogou.Dal.BidData
{
    /// <summary>
    /// 竞价排名记忆 数据访问类；查询与写入都来自 DBidRankMemoryBase。
    /// </summary>
    public class DBidRankMemory : DBidRankMemoryBase
    {
    }
}
