using AccountLevels;

namespace KeywordBidSync
{
    /// <summary>
    /// 修改预算任务的参数：预算值与修改的层级（账户或推广计划）。
    /// BidPriceUpdater 在启动任务时写入，在任务里按层级读出。
    /// </summary>
    internal class BidBudgetInfo
    {
        private double budget;
        private AccountLevel level;

        /// <summary>设置预算值。</summary>
        internal void SetBudget(double value)
        {
            budget = value;
        }

        /// <summary>预算值。</summary>
        internal double GetBudget()
        {
            return budget;
        }

        /// <summary>设置修改的层级。</summary>
        internal void SetLevel(AccountLevel value)
        {
            level = value;
        }

        /// <summary>修改的层级。</summary>
        internal AccountLevel GetLevel()
        {
            return level;
        }
    }
}
