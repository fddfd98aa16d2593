namespace Pro.BidSogou.Dal.BidData
{
    /// <summary>
    /// 推广计划 数据访问类；查询与写入都来自 DPlanBase。
    /// </summary>
    public class DPlan : DPlanBase
    {
    }
}
