namespace Pro.ProBiddingAd.BaseSetManager
{
    /// <summary>
    /// Looks up the rank of a keyword on its platform's search page.
    /// </summary>
    public interface IBiddingRank
    {
        void GetRank(SetKeywordModule keywordModule);
    }

    /// <summary>
    /// A keyword whose rank is looked up, and where the result is written.
    /// </summary>
    public class SetKeywordModule
    {
        public Pro.Model.DBKey DBkey { get; set; }
        public long AccountId { get; set; }
        public long GroupId { get; set; }
        public long KeywordId { get; set; }
        public string Keyworduuid { get; set; }
        public string Keyword { get; set; }
        public string VisitUrl { get; set; }
        public bool IsMobile { get; set; }
        public string Region { get; set; }

        /// <summary>
        /// What the lookup found: its state, area, rank, the page it saved and the ads around.
        /// </summary>
        public Pro.Model.Bidding.RankSate State { get; set; }
        public Pro.Model.Bidding.EPostionType PostionType { get; set; }
        public int Rank { get; set; }
        public string DisplayValue { get; set; }
        public string SnapShotPath { get; set; }
        public string MobileSnapShotPath { get; set; }
        public string PreAdUrl { get; set; }
        public string LastAdUrl { get; set; }

        /// <summary>
        /// The platform's look-up that SetKeywordTask(module) runs for this keyword.
        /// </summary>
        public IBiddingRank BiddingRank { get; set; }
    }
}

namespace Pro.ProBiddingAd.BaseSetManager
{
    /// <summary>
    /// Hands a keyword's looked-up rank to the screens.
    /// </summary>
    public delegate void FindRankHandler(SetKeywordModule keywordModule);

    /// <summary>
    /// Where the rank look-ups report: every screen that shows ranks listens to RankHandlerEvent.
    /// </summary>
    public static class SetKeywordDictionary
    {
        public static event FindRankHandler RankHandlerEvent;

        public static void Report(SetKeywordModule module)
        {
            FindRankHandler handler = RankHandlerEvent;
            if (handler != null) handler(module);
        }
    }

    /// <summary>
    /// Looks up the ranks of keywords one after another on a worker thread (the platform's
    /// IBiddingRank does the look-up) and reports each through SetKeywordDictionary.
    /// </summary>
    public static class BiddingShowRankManager
    {
        private static readonly object QueueLock = new object();

        /// <summary>
        /// Looks up the rank of one keyword with its own BiddingRank (the Sogou rank screens hand each keyword in so).
        /// </summary>
        public static void SetKeywordTask(SetKeywordModule module)
        {
            if (module == null || module.BiddingRank == null) return;
            System.Threading.ThreadPool.QueueUserWorkItem(o =>
            {
                lock (QueueLock)
                {
                    SetKeywordDictionary.Report(module);
                    module.BiddingRank.GetRank(module);
                    SetKeywordDictionary.Report(module);
                }
            });
        }

        public static void SetKeywordTask(Pro.Model.DBKey accountKey, string region, IBiddingRank ranker, bool? isMobileChoice, System.Collections.Generic.List<string> keywordIds)
        {
            if (ranker == null || keywordIds == null || keywordIds.Count == 0) return;
            // false ranks PC, true mobile, null (查看全部排名) both: a PC and a mobile lookup per keyword.
            bool[] devices = isMobileChoice == null ? new[] { false, true } : new[] { isMobileChoice.Value };
            long accountId;
            long.TryParse(accountKey == null ? null : accountKey.Key, out accountId);
            System.Collections.Generic.List<SetKeywordModule> modules = new System.Collections.Generic.List<SetKeywordModule>();
            if (accountKey != null && accountKey.Type == Pro.Model.DBType.Shenma)
            {
                foreach (Pro.Model.Shenma.VKeyWord k in Pro.Bll.Shenma.BKeyWord.GetBiddingList(accountKey, keywordIds))
                {
                    foreach (bool isMobile in devices) modules.Add(new SetKeywordModule { DBkey = accountKey, AccountId = accountId, GroupId = k.GroupID, KeywordId = k.KeyWordID, Keyworduuid = k.KeyWorduuid, Keyword = k.KeyWord, VisitUrl = k.Url, IsMobile = isMobile, Region = region });
                }
            }
            else
            {
                foreach (Pro.Model.Sogou.VKeyWord k in Pro.Bll.Sogou.BKeyword.GetBiddingList(accountKey, keywordIds))
                {
                    foreach (bool isMobile in devices) modules.Add(new SetKeywordModule { DBkey = accountKey, AccountId = accountId, GroupId = k.GroupID, KeywordId = k.KeyWordID, Keyworduuid = k.KeyWorduuid, Keyword = k.KeyWord, VisitUrl = k.Url, IsMobile = isMobile, Region = region });
                }
            }
            System.Threading.ThreadPool.QueueUserWorkItem(o =>
            {
                lock (QueueLock)
                {
                    foreach (SetKeywordModule module in modules)
                    {
                        module.State = Pro.Model.Bidding.RankSate.GetRanking;
                        SetKeywordDictionary.Report(module);
                        ranker.GetRank(module);
                        SetKeywordDictionary.Report(module);
                    }
                }
            });
        }
    }
}
