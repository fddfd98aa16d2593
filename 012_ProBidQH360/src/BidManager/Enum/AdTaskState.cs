/*
 * Ad task states; none is -1, so it sits below Start = 0.
 */
using System;

namespace Pro.BidQH360.BidManager.Enum
{
    public enum AdTaskState
    {
        none = -1,
        Start = 0,
        Fail = 1,
        Finish = 2,
        Pause = 3,
        /// <summary>推广中的关键词出完一次价（出价统计的一项）。</summary>
        OnlinePromotion = 4,
    }
}
