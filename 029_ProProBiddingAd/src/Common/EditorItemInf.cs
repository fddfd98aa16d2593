using System;

namespace Pro.ProBiddingAd.Common
{
    /// <summary>
    /// A keyword chosen for bidding in the bidding editor: its account, plan, group, keyword and bidding row.
    /// </summary>
    public class EditorItemInf
    {
        public string Bidinguuid { get; set; }
        public string Serveruuid { get; set; }
        public string Keyworduuid { get; set; }
        public long KeywordId { get; set; }
        public string Keyword { get; set; }
        public long AccountId { get; set; }
        public long PlanID { get; set; }
        public long GroupId { get; set; }
        public string Folderuuid { get; set; }
    }
}
