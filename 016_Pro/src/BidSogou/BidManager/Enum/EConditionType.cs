/*
 * Names three condition kinds, with None first so a zero value means None.
 */
using System;

namespace Pro.BidSogou.BidManager.Enum
{
    public enum EConditionType
    {
        None,
        Where,
        Group
    }
}
