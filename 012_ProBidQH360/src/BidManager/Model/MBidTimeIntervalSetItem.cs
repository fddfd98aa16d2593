using System;
using System.Collections.Generic;
using Pro.BidQH360.BidManager.Enum;
using Pro.BidQH360.Model.BidData;

namespace Pro.BidQH360.BidManager.Model
{
    /// <summary>
    /// Scheduling rules for the current delivery period, from StartDate to EndDate.
    /// OutOfTimeInterval decides how times outside the rules are handled. IntervalRules has no
    /// initializer, so it is null until set.
    /// </summary>
    public class MBidTimeIntervalSetItem
    {
        /// <summary>
        /// 超时间隔处理方式   
        /// </summary>
        public EOutOfTimeInterval OutOfTimeInterval { get; set; }

        /// <summary>
        /// 调度间隔 1 秒
        /// </summary>
        public int ScheduleInterval { get; set; }

        /// <summary>
        /// 投放当前时段开始日期
        /// </summary>
        public DateTime StartDate { get; set; }

        /// <summary>
        /// 投放当前时段结束日期
        /// </summary>
        public DateTime EndDate { get; set; }

        /// <summary>
        /// 分时间段设定规则
        /// </summary>
        public List<MBidTimeIntervalRules> IntervalRules { get; set; }
    }
}
