namespace Pro.BidSogou.Dal.BidData
{
    /// <summary>
    /// 推广组 数据访问类；查询与写入都来自 DGroupBase。
    /// </summary>
    public class DGroup : DGroupBase
    {
    }
}
