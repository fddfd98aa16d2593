namespace Pro.BidSogou.Dal.BidData
{
    /// <summary>
    /// 关键词标签 数据访问类；查询与写入都来自 DTabsBase。
    /// </summary>
    public class DTabs : DTabsBase
    {
    }
}
