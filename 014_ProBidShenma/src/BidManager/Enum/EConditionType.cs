/*
 * Kinds of query condition; Filter shares Where's value, 1.
 */
using System;

namespace Pro.BidShenma.BidManager.Enum
{
    public enum EConditionType
    {
        None,
        Where,
        Group,
        /// <summary>列头筛选（条件为一组 where）。</summary>
        Filter = Where
    }
}
