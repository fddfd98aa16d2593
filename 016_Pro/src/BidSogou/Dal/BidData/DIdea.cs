namespace Pro.BidSogou.Dal.BidData
{
    /// <summary>
    /// 创意 数据访问类；查询与写入都来自 DIdeaBase。
    /// </summary>
    public class DIdea : DIdeaBase
    {
    }
}
