using System;
using System.Collections.Generic;
using System.ComponentModel;
using Pro.Model.Bidding.Enum;

namespace Pro.Model.Bidding
{
    /// <summary>
    /// One keyword under bidding: its keyword, prices, bid way and the state of its last round.
    /// </summary>
    public partial class MBidding
    {
        public string Biddinguuid { get; set; }
        public MBiddingRules Rule { get; set; }
        public EBiddingWays Ways { get; set; }
        public long KeywordId { get; set; }
        public long AccountId { get; set; }
        public int Priority { get; set; }
        public string OptHours { get; set; }
        public double CurrentPrice { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public EBiddingPause BiddingPause { get; set; }
        public EEnableEstimate IsEnableEstimate { get; set; }
        public string Keyword { get; set; }
        public string FolderName { get; set; }
        public EBiddingStatus BiddingStatus { get; set; }
        public int KeywordStatus { get; set; }
        public long CampaignId { get; set; }
        public double MobilePrice { get; set; }
        public string ClientID { get; set; }
        public double PriceRatio { get; set; }
        public long AdGroupId { get; set; }
        public ECompleteStatus Status { get; set; }
        public int MatchType { get; set; }
        public bool IsRunAtOnce { get; set; }
        public DateTime UpdateTime { get; set; }
        public DateTime FinishDate { get; set; }
        public string AdGroupName { get; set; }
        public string Campaign { get; set; }
        public int QualityScope { get; set; }
        public string Visiturl { get; set; }
        public EPostionType CurrentPostion { get; set; }
        public int CurrentRank { get; set; }
        public ECompleteStatus CompleteStatus { get; set; }
        public string BidUrl { get; set; }
        public string PreAdUrl { get; set; }
        public string LastAdUrl { get; set; }
        public int OrgPostion { get; set; }
        public int OrgRank { get; set; }
        public bool IsCurrentPrice { get; set; }
        public DateTime CreateTime { get; set; }
        public bool KeywordPause { get; set; }
        public Pro.Model.DBType Network { get; set; }
        public string Region { get; set; }
        public string ServiceId { get; set; }
        public long MobileQuality { get; set; }
        public double InitPrice { get; set; }
        public double InitMobilePrice { get; set; }
        public bool IsCurrentPostion { get; set; }
        public bool IsCurrentRank { get; set; }
        public bool IsMatchType { get; set; }
        public bool IsMobilePrice { get; set; }
        public bool IsKeywordStatus { get; set; }
        // The plan and group (CampaignId, AdGroupId) under the column names the Sogou keyword page filters and sorts by.
        public long netid { get { return CampaignId; } set { CampaignId = value; } }
        public long groupId { get { return AdGroupId; } set { AdGroupId = value; } }
        // The account (AccountId) under the column its account node narrows by: written with the row, read from AccountId.
        public long subrangeid { get { return AccountId; } set { } }
        // The account and the running/paused state under the column names the Shenma page's single-node quick search filters by.
        public long BiddingId { get { return AccountId; } set { AccountId = value; } }
        public EBiddingPause PauseData { get { return BiddingPause; } set { BiddingPause = value; } }
        // The plan, the state and the way (CampaignId, BiddingStatus, Ways) under the column names the same quick search
        // filters by: written with the row (and the state by a pause or start); a row is read from CampaignId, BiddingStatus and Ways.
        public long PlanId { get { return CampaignId; } set { } }
        public EBiddingStatus BaiduBidStatus { get { return BiddingStatus; } set { } }
        public EBiddingWays ModuleKey { get { return Ways; } set { } }
        // The pause state and the way (BiddingPause, Ways) under the column names the Sogou keyword page's quick searches
        // filter by: written with the row (and pause by a pause or start, as PauseData); a row is read from BiddingPause and Ways.
        public EBiddingPause pause { get { return BiddingPause; } set { } }
        public EBiddingWays biddingWay { get { return Ways; } set { } }
    }
}
