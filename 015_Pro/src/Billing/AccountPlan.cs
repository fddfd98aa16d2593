namespace Billing
{
    /// <summary>
    /// 时钟类型
    /// </summary>
    enum AccountPlan
    {
        /// <summary>
        /// 账户监控rpc时钟，周期执行。
        /// </summary>
        Account,
        /// <summary>
        /// 计划监控rpc时钟。周期执行。
        /// </summary>
        Plan
    }
}
