using System;
using System.Collections.Generic;
using System.ComponentModel;
using Pro.Model.Bidding.Enum;

namespace Pro.Model.Bidding
{
    /// <summary>
    /// A bidding row together with its rule and folder, as the bidding grid reads it.
    /// </summary>
    public class MBiddingAll
    {
        public string Biddinguuid { get; set; }
        public long AccountId { get; set; }
        public long KeywordId { get; set; }
        public EBiddingWays Ways { get; set; }
        public double MobilePrice { get; set; }
        public double CurrentPrice { get; set; }
        public EPostionType CurrentPostion { get; set; }
        public int CurrentRank { get; set; }
        public double InitPrice { get; set; }
        public double InitMobilePrice { get; set; }
        public string BRRegion { get; set; }
        public EBiddingRulesType Type { get; set; }
        public double MinBid { get; set; }
        public double MaxBid { get; set; }
        public int AdRankBegin { get; set; }
        public int AdRankEnd { get; set; }
        public string Keyword { get; set; }
        public string Campaign { get; set; }
        public string AdGroupName { get; set; }
        public EBiddingPause BiddingPause { get; set; }
        public EBiddingStatus BiddingStatus { get; set; }
        public string FolderName { get; set; }
        public ECompleteStatus CompleteStatus { get; set; }
        public double PriceRatio { get; set; }
        public string Folderuuid { get; set; }
        public ECompleteStatus Status { get; set; }
        public string PreAdUrl { get; set; }
        public string BidUrl { get; set; }
        public string LastAdUrl { get; set; }
    }
}
