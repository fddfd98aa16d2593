using System;

namespace Pro.BidShenma.BidManager.Enum
{
    /// <summary>
    /// What bidding does outside the set time intervals: fall back to the default rule, or keep the
    /// interval rule.
    /// </summary>
    public enum EOutOfTimeInterval
    {
        UseDefaultRule,
        UserTimeIntervalRule
    }
}
