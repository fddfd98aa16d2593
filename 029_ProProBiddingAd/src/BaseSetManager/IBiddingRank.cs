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
    }
}
