namespace Pro.BidSogou.Dal.BidData
{
    /// <summary>
    /// 分时段出价规则数据访问类；查询与写入都来自 DBidTimeIntervalRulesBase。
    /// </summary>
    public class DBidTimeIntervalRules : DBidTimeIntervalRulesBase
    {
    }
}
