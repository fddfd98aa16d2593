namespace Subscriptions
{
    /// <summary>
    /// 枚举：账户或推广计划
    /// </summary>
    internal enum AccountPlanKind
    {
        /// <summary>账户</summary>
        Account = 0,
        /// <summary>推广计划</summary>
        Plan = 1
    }
}
