namespace Pro.BidSogou.DBFactory.Model.Config
{
    /// <summary>
    /// 哪些竞价异常要提醒（密码错误、令牌失效、预算或余额不足、配额不足、出价超过警戒价）。
    /// </summary>
    public class AlarmSettings
    {
        public bool PasswordError { get; set; }
        public bool TokenError { get; set; }
        public bool BudgetInsufficient { get; set; }
        public bool BalanceInsufficient { get; set; }
        public bool PlanBudgetInsufficient { get; set; }
        public bool QuotaInsufficient { get; set; }
        public bool AboveAlarmPrice { get; set; }
    }
}
