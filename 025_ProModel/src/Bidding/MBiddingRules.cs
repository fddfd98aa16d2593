using System;
using System.Collections.Generic;
using System.ComponentModel;
using Pro.Model.Bidding.Enum;

namespace Pro.Model.Bidding
{
    /// <summary>
    /// The rule a keyword is bid by: the rank range it aims at, its price limits, region and schedule.
    /// </summary>
    public class MBiddingRules
    {
        public string Biddinguuid { get; set; }
        public string Rulesuuid { get; set; }
        public double BidStepSize { get; set; }
        public double Step { get; set; }
        public int RivalType { get; set; }
        public string RivalUrl { get; set; }
        public string SeoDomains { get; set; }
        public int SeoPosition { get; set; }
        public int SeoStrategy { get; set; }
        public DateTime CreateTime { get; set; }
        public DateTime UpdateTime { get; set; }
        public EBiddingRulesType Type { get; set; }
        public EBiddingRulesStrategy Strategy { get; set; }
        public int AdRankBegin { get; set; }
        public int AdRankEnd { get; set; }
        public int RankType { get; set; }
        public double MinBid { get; set; }
        public double MaxBid { get; set; }
        public double VirtualHeight { get; set; }
        public long VirtualHeightType { get; set; }
        public string Region { get; set; }
        public int RegionType { get; set; }
        public int ScheduleInterval { get; set; }
    }
}
