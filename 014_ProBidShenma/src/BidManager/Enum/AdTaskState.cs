/*
 * States of an ad task; none is -1, below Start at 0.
 */
using System;

namespace Pro.BidShenma.BidManager.Enum
{
    public enum AdTaskState
    {
        none = -1,
        Start = 0,
        Fail = 1,
        Finish = 2,
        Pause = 3
    }
}
