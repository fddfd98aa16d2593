using BidTargets;

namespace Pro.BidQH360.Client.Common
{
    /// <summary>
    /// 关键词价格任务的种类（页面给出的模块与 BidUpdater 执行的操作）。
    /// </summary>
    internal enum BidModuleCode
    {
        None = 0,
        /// <summary>关键词页面提交的更新</summary>
        Keyword = 1,
        /// <summary>恢复未完成的任务</summary>
        RecoverTask = 2,
        /// <summary>统一设置价格</summary>
        SetPrice = 3,
        /// <summary>按比例调价</summary>
        AdjustByRatio = 4,
        /// <summary>按金额调价</summary>
        AdjustByAmount = 5,
        /// <summary>恢复初始价格</summary>
        Init = 6,
        /// <summary>恢复备份价格</summary>
        Backup = 7
    }

    /// <summary>
    /// 一次关键词价格任务的参数：种类、价格（比例或金额）、上下限、方向（0 提高，1 降低，BidUpdater 这样读）与备份 id。
    /// </summary>
    internal class BidTaskOptions
    {
        private BidModuleCode opType = BidModuleCode.None;
        private double priceRange;
        private double priceLimit;
        private int adjustDirection;

        /// <summary>恢复备份价格时的备份 id。</summary>
        public string backupuuid = string.Empty;

        public void SetModuleCode(BidModuleCode code)
        {
            opType = code;
        }

        public void SetPrice(double range, double limit = 0, int direction = 0)
        {
            priceRange = range;
            priceLimit = limit;
            adjustDirection = direction;
        }

        public BidModuleCode GetOpType()
        {
            return opType;
        }

        /// <summary>价格、比例或金额</summary>
        public double GetPriceRange()
        {
            return priceRange;
        }

        /// <summary>调价的上限（提高）或下限（降低）</summary>
        public double GetPriceLimit()
        {
            return priceLimit;
        }

        /// <summary>方向：0 提高，1 降低</summary>
        public int GetAdjustDirection()
        {
            return adjustDirection;
        }
    }

    /// <summary>
    /// 一次限额任务的参数：改账户还是计划的限额，限额多少。
    /// </summary>
    internal class BudgetSettings
    {
        private double budget;
        private ObjectKind budgetType = ObjectKind.Account;

        public void SetBudget(double value)
        {
            budget = value;
        }

        public double GetBudget()
        {
            return budget;
        }

        public void SetBudgetType(ObjectKind kind)
        {
            budgetType = kind;
        }

        public ObjectKind GetBudgetType()
        {
            return budgetType;
        }
    }
}
