/*
 * Condition kinds; SearchCondition aliases Where, so both are 1.
 */
using System;

namespace Pro.BidQH360.BidManager.Enum
{
    public enum EConditionType
    {
        None = 0,
        Where = 1,
        Group = 2,
        /// <summary>筛选模板的条件（一组 where）。</summary>
        SearchCondition = Where,
    }
}
