/*
 * MBidRunTimeIntervalRule is a data holder for one keyword's bid rule: device, rank range, bid
 * limits, region, strategy, priority, date range, schedule interval and the current time window.
 * Apart from the two properties at the end, every member is a virtual auto-property with no logic.
 * RuleTimeIntervals carries the full list of windows, which GetBeginTime uses to pick the next run
 * time. CurrentTimeInterval builds a TimeInterval from IntervalStart and IntervalEnd.
 */
using Pro.Bidding.Common;
using Pro.Bidding.Enum;
using Pro.Common;
using System;

namespace Pro.Bidding.Model
{
    using BidEnum = Pro.Bidding.Enum.BidEnum;
    public class MBidRunTimeIntervalRule
    {
        public virtual long IntervalID
        {
            get;
            set;
        }

        public virtual long KeywordID
        {
            get;
            set;
        }

        public virtual BidEnum.EDeviceType Device
        {
            get;
            set;
        }

        public virtual int AdRankBegin
        {
            get;
            set;
        }

        public virtual int AdRankEnd
        {
            get;
            set;
        }
        public virtual int RankType
        {
            get;
            set;
        }

        public virtual decimal MaxBid
        {
            get;
            set;
        }

        public virtual BidEnum.EFixedBidType MaxBidType
        {
            get;
            set;
        }

        public virtual int IsEnableEstimate
        {
            get; set;
        } 

        public virtual BidEnum.ERegionType RegionType
        {
            get;
            set;
        }

        public virtual int Region
        {
            get;
            set;
        }
        public virtual int DefaultRegion
        {
            get;
            set;
        }

        public virtual decimal MinBid
        {
            get;
            set;
        }

        public virtual BidEnum.EBiddingWays Ways
        {
            get;
            set;
        }

        public virtual DateTime StartDate
        {
            get;
            set;
        }

        public virtual DateTime EndDate
        {
            get;
            set;
        }

        /// <summary>
        /// 分钟
        /// </summary>
        public virtual int ScheduleInterval
        {
            get;
            set;
        }

        public virtual BidEnum.EPriority Priority
        {
            get;
            set;
        }

        public virtual BidEnum.EBiddingRulesStrategy Strategy
        {
            get;
            set;
        }

        public virtual decimal RestorePrice
        {
            get;
            set;
        }

        /// <summary>
        /// IntervalStart and IntervalEnd are read by CurrentTimeInterval. There they pass through
        /// an int cast, so values outside the int range are truncated.
        /// </summary>
        public virtual long IntervalStart
        {
            get;
            set;
        }

        public virtual long IntervalEnd
        {
            get;
            set;
        }

        public virtual DateTime CreateTime
        {
            get;
            set;
        }

        public virtual DateTime UpdateTime
        {
            get;
            set;
        }


        /// <summary>
        /// 时间段列表
        /// </summary>
        public RuleTimeIntervals RuleTimeIntervals
        {
            // Unlike the other members, neither this property nor CurrentTimeInterval is virtual,
            // so a derived type cannot override them.
            get;
            set;
        }
        /// <summary>
        /// 每次改价的时间段
        /// </summary>
        public TimeInterval CurrentTimeInterval {
            // Each read builds a new TimeInterval, so changes made to the returned object never
            // reach IntervalStart or IntervalEnd. Its IntervalID is left at zero.
            get {
                return new TimeInterval() {
                    IntervalStart = (int)IntervalStart,
                    IntervalEnd = (int)IntervalEnd
                };

            }
        }
    }
}
