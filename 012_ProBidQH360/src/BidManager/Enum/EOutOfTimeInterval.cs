using System;

namespace Pro.BidQH360.BidManager.Enum
{
    /// <summary>
    /// Selects which rule applies outside the time-interval rules: 0 the default rule, 1 the
    /// interval rule.
    /// </summary>
    public enum EOutOfTimeInterval
    {
        /// <summary>
        /// 使用默认规则
        /// </summary>
        UseDefaultRule = 0,
        /// <summary>
        /// 使用时间段规则
        /// </summary>
        UserTimeIntervalRule = 1,
        /// <summary>
        /// Not chosen yet.
        /// </summary>
        不决策 = 2

    }
}
