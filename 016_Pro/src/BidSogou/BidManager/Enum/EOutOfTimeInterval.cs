/*
 * Two choices, UseDefaultRule 0 and UserTimeIntervalRule 1; an unset value is UseDefaultRule.
 */
using System;

namespace Pro.BidSogou.BidManager.Enum
{
    public enum EOutOfTimeInterval
    {
        UseDefaultRule,
        UserTimeIntervalRule
    }
}
