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
        // The plan and group (CampaignId, AdGroupId) under the column names the Sogou keyword page filters and sorts by,
        // and the keyword (KeywordId) under the one its rule lookup reads when keywords are put in a bid folder.
        public long netid { get { return CampaignId; } set { CampaignId = value; } }
        public long groupId { get { return AdGroupId; } set { AdGroupId = value; } }
        public long SOGOU_KEYWORDID { get { return KeywordId; } set { KeywordId = value; } }
        // The keyword (KeywordId) under the column the 调价分析 pages' folder nodes filter by: written with the row.
        public long Id { get { return KeywordId; } set { } }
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
        // The round's status (CompleteStatus) under the columns the same page's 调价详情 leaves filter by (Exception on one
        // node, BiddingCompleteStatus on checked items), and the price under the column its quick-search grid sorts by:
        // written with the row (the price also by a price edit); a row is read from CompleteStatus and CurrentPrice.
        public ECompleteStatus Exception { get { return CompleteStatus; } set { } }
        public ECompleteStatus BiddingCompleteStatus { get { return CompleteStatus; } set { } }
        public double CurrentBidingPrice { get { return CurrentPrice; } set { } }
        // The pause state and the way (BiddingPause, Ways) under the column names the Sogou keyword page's quick searches
        // filter by: written with the row (and pause by a pause or start, as PauseData); a row is read from BiddingPause and Ways.
        public EBiddingPause pause { get { return BiddingPause; } set { } }
        public EBiddingWays biddingWay { get { return Ways; } set { } }
        // The prices and addresses the Sogou page's bidding and folder grids show from the row, under the columns their
        // sorts name: written with the row (the prices also by a price edit); a row is read from the MBidding names.
        public double onlinePrice { get { return CurrentPrice; } set { } }
        public double mobileOnlinePrice { get { return MobilePrice; } set { } }
        public double initialPrice { get { return InitPrice; } set { } }
        public double mobileInitialPrice { get { return InitMobilePrice; } set { } }
        public string preAcceptableUrl { get { return PreAdUrl; } set { } }
        public string acceptUrl { get { return BidUrl; } set { } }
        public string displayUrl { get { return LastAdUrl; } set { } }
        // The quality, the keyword's status and the mobile price ratio the rule keeps (QualityScope, KeywordStatus,
        // PriceRatio) under the columns the Shenma page's bidding and folder grids sort and search by: written with the
        // row; a row is read from the MBidding names.
        public int Quality { get { return QualityScope; } set { } }
        public int WordStatus { get { return KeywordStatus; } set { } }
        public int OnlineStatus { get { return KeywordStatus; } set { } }
        public double CurrentMobileRatio { get { return PriceRatio; } set { } }
        public double MobileRatio { get { return PriceRatio; } set { } }
        // The price changes (from a starting price, none without one) and the mobile quality the Sogou page's bidding and
        // folder grids show, under the columns their sorts name: written with the row (the changes also by a price edit).
        public double pricechangevalue { get { return InitPrice == 0 ? 0 : CurrentPrice - InitPrice; } set { } }
        public double mobilepricechangevalue { get { return InitMobilePrice == 0 ? 0 : MobilePrice - InitMobilePrice; } set { } }
        public long mobileSSQuality { get { return MobileQuality; } set { } }
        // The PC price's change and the rank's change from the first rank to the current one (up 1, down -1, same 0; a
        // later side of the page, 尾部 after 头部 or 右侧 after 左侧, or no rank is lower), and the keyword, under the columns the
        // 调价分析 pages' filters, sorts and search read: written with the row (by a round's end, the changes also by a price edit).
        public double PcPriceChange { get { return pricechangevalue; } set { } }
        public int PostionChange { get { return Math.Sign(RankOrder(OrgPostion, OrgRank).CompareTo(RankOrder((int)CurrentPostion, CurrentRank))); } set { } }
        public string KeywordBidding { get { return Keyword; } set { } }

        private static long RankOrder(int postion, int rank)
        {
            return rank <= 0 || rank == 999 || postion == (int)EPostionType.OutPutNum ? long.MaxValue : postion * 1000L + rank;
        }
    }
}
