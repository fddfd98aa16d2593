/*
 * Chooses which rule applies outside the periods of a time-interval rule; Close and Open alias the
 * two choices, 0 and 1.
 */
using System;

namespace Pro.BidShenma.BidManager.Enum
{
    public enum EOutOfTimeInterval
    {
        UseDefaultRule,
        UserTimeIntervalRule,
        /// <summary>分时规则的时段以外用默认规则（“时段外关闭分时”勾选时）。</summary>
        Close = UseDefaultRule,
        /// <summary>时段以外也用分时规则。</summary>
        Open = UserTimeIntervalRule
    }
}
