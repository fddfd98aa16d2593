using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Pro.Bidding.Model;
using Pro.Bll.Bidding;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.Model.ProConfig;

namespace Pro.ProBiddingAd.Common
{
    /// <summary>
    /// What a platform's bid instance offers the bid engine: checks of the account, plan, group
    /// and keyword, the shown addresses of the group's ideas, the rank of an ad on the search
    /// page, and the price change.
    /// </summary>
    public interface InterfaceBidding
    {
        ECompleteStatus GetVerifyAccount(long accountid);

        List<string> GetIdeaUrls(long accountid, long groupid, bool ismobile, MSecondUrl mSecondUrl);

        ECompleteStatus GetVerifyCampaign(long accountid, long campaignid, ref double ratioprice, ref int plantform);

        ECompleteStatus GetVerifyAdGroup(long accountid, long adgroupid, out double price, ref double groupratio, ref int plantform);

        ECompleteStatus GetVerifyKeyword(long accountid, long keywordid, EBiddingWays way, out double price, out int status, out int qualityscope, out string visitPcUrl, out string visitMobileUrl);

        MADPostion GetADPostionSearchEngine(string keyword, List<string> ideaurls, List<string> rivalsurls);

        MADPostion GetADPostionSearchEngineMobile(string keyword, List<string> ideaurls, List<string> rivalsurls);

        MADPostion GetADPostionWebManager(long accountid, long groupid, long keywordid, string keyword, List<string> ideaurls, List<string> rivalsurls, string region);

        MADPostion GetADPostionWebManagerMobile(long accountid, long groupid, long keywordid, string keyword, List<string> ideaurls, List<string> rivalsurls, string region, int platform);

        MADPostion GetADPostionMiredorService(string keyword, List<string> ideaurls, List<string> rivalsurls, string region);

        ECompleteStatus UpdateKeywodPrice(long accountid, long keywordid, ref double price, ref int status, ref int qualityscope, bool isMobileBid);

        MResultOpt GetResultOpt(MADPostion adpostion, long accountid, string serviceid, double historyprice, int keywordstatus, int qualityscope, EMemoryType memorytype);
    }

    /// <summary>
    /// Where a bid service keeps what it learnt of a keyword.
    /// </summary>
    public enum EMemoryType
    {
        None,
        Memory,
        DataBase
    }

    /// <summary>
    /// A price a bid service proposes for a rank it found.
    /// </summary>
    public class MResultOpt
    {
        public double Price { get; set; }
        public MADPostion Postion { get; set; }
    }

    public delegate void BidAnalyticHandler(BidAnalyticEvent e);

    /// <summary>
    /// One bid round of a keyword: checks the account, plan, group and keyword, then looks up the
    /// ad's rank and moves the price step by step towards the rule's rank range, never above the
    /// rule's highest nor below its lowest price. Each rank found is reported through
    /// UpdateBidInfo_Event.
    /// </summary>
    public class BidTemplate
    {
        /// <summary>
        /// Most price changes in one round; a round that uses them up ends StopMaxNumber.
        /// </summary>
        public static int MaxSteps = 20;

        public delegate void DelegateUpdateBidInfo(MUpdateInfo info);

        /// <summary>
        /// A line for the bidding log of the screens: its text and kind (4 = shown to the user).
        /// </summary>
        public static event Action<string, byte> DisplayBiddingLog_Event;

        public static void DisplayBiddingLog(string text, byte kind)
        {
            Action<string, byte> handler = DisplayBiddingLog_Event;
            if (handler != null) handler(text, kind);
        }

        /// <summary>
        /// What a round reports to the screens after each rank lookup.
        /// </summary>
        public class MUpdateInfo
        {
            public long KeywordId { get; set; }
            public string Taskuuid { get; set; }
            public MADPostion AdPostion { get; set; }
            public int KeywordStatus { get; set; }
            public bool IsIniBid { get; set; }
            public ECompleteStatus Status { get; set; }
            public double Price { get; set; }
            public double InitPrice { get; set; }
            public double MobilePrice { get; set; }
            public double MobileRatio { get; set; }
            public double InitMobilePrice { get; set; }
            /// <summary>Whether the round bid the mobile price.</summary>
            public bool isMobileBidModel { get; set; }
        }

        public BidTemplate(DBType network, InterfaceBidding instance, MBidSleep bidSleep)
        {
            Network = network;
            Instance = instance;
            BidSleep = bidSleep ?? new MBidSleep();
            MinInterval = 0.01;
        }

        public DBType Network { get; private set; }
        public InterfaceBidding Instance { get; private set; }
        public MBidSleep BidSleep { get; set; }

        /// <summary>
        /// Smallest price step.
        /// </summary>
        public double MinInterval { get; set; }

        public EBidMemory EBidMemoryState { get; set; }
        public MBidRankMemory BidRankMemory { get; set; }
        public DelegateUpdateBidInfo UpdateBidInfo_Event { get; set; }

        public MRunTask RunTask { get; private set; }
        public bool isMobileBid { get; private set; }
        public double OriginalPrice { get; private set; }
        public double Groupratio { get; set; }

        /// <summary>
        /// The first and the last rank of the round, the current one, and the one the round ends on.
        /// </summary>
        public MADPostion TheFirstADPostion { get; private set; }
        public MADPostion TheLastADPostion { get; private set; }
        public MADPostion CurrentADPostion { get; private set; }
        public MADPostion ReturnPostion { get; private set; }

        /// <summary>
        /// The next due bid round of the network's bidding database; null when none is due.
        /// </summary>
        public static MRunTask GetRunBidTask(DBType network)
        {
            return BTask.GetNextRunTask(new DBKey { Type = network });
        }

        /// <summary>
        /// Whether a rule of the way bids the mobile price: the mobile loop (Shenma's Time, Sogou's 循环点击) and the
        /// mobile once (Sogou's 单次出价, Shenma's 逐词移动出价: one value) the mobile editors store.
        /// </summary>
        public static bool IsMobileWay(EBiddingWays way)
        {
            return way == EBiddingWays.Time || way == EBiddingWays.单次出价;
        }

        /// <summary>
        /// Runs the round and tells how it ended.
        /// </summary>
        public ECompleteStatus RunBidTask(MRunTask task)
        {
            RunTask = task;
            MBidding bidding = task.Bidding;
            MBiddingRules rule = task.Rule ?? bidding.Rule;
            if (rule == null) return ECompleteStatus.InvalidParameterError;
            isMobileBid = IsMobileWay(bidding.Ways);

            ECompleteStatus status = Instance.GetVerifyAccount(bidding.AccountId);
            if (!Passed(status)) return status;
            double ratio = 0;
            int platform = 0;
            status = Instance.GetVerifyCampaign(bidding.AccountId, bidding.CampaignId, ref ratio, ref platform);
            if (!Passed(status)) return status;
            double groupPrice;
            // The plan's mobile rate, unless the group gives its own; where the plan check gives none (Shenma's, whose group
            // gives 1), the rule's PriceRatio, by which the editors compute the mobile bid; the task's MobileRatio, by which the
            // managers give a PC round's mobile bid.
            double groupRatio = ratio;
            status = Instance.GetVerifyAdGroup(bidding.AccountId, bidding.AdGroupId, out groupPrice, ref groupRatio, ref platform);
            task.MobileRatio = Groupratio = ratio == 0 && bidding.PriceRatio > 0 ? bidding.PriceRatio : groupRatio;
            if (!Passed(status)) return status;
            double price;
            int keywordStatus, quality;
            string pcUrl, mobileUrl;
            status = Instance.GetVerifyKeyword(bidding.AccountId, bidding.KeywordId, bidding.Ways, out price, out keywordStatus, out quality, out pcUrl, out mobileUrl);
            task.KeywordStatus = keywordStatus;
            task.KeywordUrl = isMobileBid ? mobileUrl : pcUrl;
            if (!Passed(status)) return status;
            OriginalPrice = Bid(price);

            List<string> urls = Instance.GetIdeaUrls(bidding.AccountId, bidding.AdGroupId, isMobileBid, null) ?? new List<string>();
            string own = HostOf(isMobileBid ? mobileUrl : pcUrl);
            if (!string.IsNullOrEmpty(own) && !urls.Contains(own)) urls.Add(own);

            for (int step = 0; step <= MaxSteps; step++)
            {
                MADPostion position = isMobileBid
                    ? Instance.GetADPostionWebManagerMobile(bidding.AccountId, bidding.AdGroupId, bidding.KeywordId, bidding.Keyword, urls, null, rule.Region, platform)
                    : Instance.GetADPostionWebManager(bidding.AccountId, bidding.AdGroupId, bidding.KeywordId, bidding.Keyword, urls, null, rule.Region)
                      ?? Instance.GetADPostionWebManagerMobile(bidding.AccountId, bidding.AdGroupId, bidding.KeywordId, bidding.Keyword, urls, null, rule.Region, platform);
                if (position == null) return ECompleteStatus.ServiceApiUnavailable;
                position.Price = Bid(price);
                CurrentADPostion = TheLastADPostion = ReturnPostion = position;
                if (TheFirstADPostion == null) TheFirstADPostion = position;
                Report(task, position, keywordStatus, price, step == 0);

                int rank = position.Postion == EPostionType.OutPutNum || position.Ranking <= 0 ? int.MaxValue : position.Ranking;
                if (rank >= rule.AdRankBegin && rank <= rule.AdRankEnd) return ECompleteStatus.BidSucced;

                double next = NextPrice(price, rank < rule.AdRankBegin, rule);
                if (next == price)
                {
                    // The price is at the rule's limit: a rank above the range is kept, one below
                    // it cannot be reached within the rule.
                    return rank < rule.AdRankBegin ? ECompleteStatus.BidSucced : ECompleteStatus.NormalEnd;
                }
                if (step == MaxSteps) break;
                status = Instance.UpdateKeywodPrice(bidding.AccountId, bidding.KeywordId, ref next, ref keywordStatus, ref quality, isMobileBid);
                if (!Passed(status)) return status;
                DisplayBiddingLog(string.Format("[{0:yyyy-MM-dd HH:mm:ss}]关键词“{1}”排名{2}，出价由{3:0.00}调整为{4:0.00}", DateTime.Now, bidding.Keyword,
                    rank == int.MaxValue ? "无" : rank.ToString(), price, next), 4);
                price = next;
                if (BidSleep.LocalSleep > 0) Thread.Sleep((int)BidSleep.LocalSleep);
            }
            return ECompleteStatus.StopMaxNumber;
        }

        /// <summary>
        /// The price of the next step: a tenth more (at least MinInterval) when the ad is below the
        /// range, a tenth less when it is above, kept within the rule's lowest and highest price.
        /// </summary>
        public double NextPrice(double price, bool rankAboveRange, MBiddingRules rule)
        {
            double step = Math.Max(MinInterval, Math.Round(price * 0.1, 2));
            double next = rankAboveRange ? price - step : price + step;
            if (rule.MaxBid > 0) next = Math.Min(next, rule.MaxBid);
            next = Math.Max(next, Math.Max(rule.MinBid, MinInterval));
            return Math.Round(next, 2);
        }

        /// <summary>
        /// Whether a check or a price change went through: the instances answer NormalEnd (the Shenma one
        /// CampaignStateOpen for an open plan), or OK / Enable (the Sogou one).
        /// </summary>
        private static bool Passed(ECompleteStatus status)
        {
            return status == ECompleteStatus.NormalEnd || status == ECompleteStatus.CampaignStateOpen || status == ECompleteStatus.OK || status == ECompleteStatus.Enable;
        }

        private void Report(MRunTask task, MADPostion position, int keywordStatus, double price, bool first)
        {
            DelegateUpdateBidInfo handler = UpdateBidInfo_Event;
            if (handler == null) return;
            handler(new MUpdateInfo
            {
                KeywordId = task.Bidding.KeywordId,
                Taskuuid = task.Task == null ? null : task.Task.Taskuuid,
                AdPostion = position,
                KeywordStatus = keywordStatus,
                IsIniBid = false,
                Status = first ? ECompleteStatus.开启 : ECompleteStatus.Waiting,
                isMobileBidModel = isMobileBid,
                Price = price,
                InitPrice = task.Bidding.InitPrice,
                InitMobilePrice = task.Bidding.InitMobilePrice,
                MobilePrice = isMobileBid ? position.Price : Math.Round(price * Groupratio, 2, MidpointRounding.AwayFromZero),
                MobileRatio = task.Bidding.PriceRatio
            });
        }

        /// <summary>
        /// The bid a position and OriginalPrice hold: the keyword's price, or in a mobile round its mobile bid (the price
        /// times Groupratio), which the managers divide by Groupratio back to the keyword's price.
        /// </summary>
        private double Bid(double price)
        {
            return isMobileBid ? Math.Round(price * Groupratio, 2, MidpointRounding.AwayFromZero) : price;
        }

        private static string HostOf(string url)
        {
            if (string.IsNullOrEmpty(url)) return null;
            string host = url.Trim();
            int scheme = host.IndexOf("://", StringComparison.Ordinal);
            if (scheme >= 0) host = host.Substring(scheme + 3);
            int slash = host.IndexOfAny(new[] { '/', '?', '#' });
            return (slash >= 0 ? host.Substring(0, slash) : host).ToLowerInvariant();
        }
    }
}
