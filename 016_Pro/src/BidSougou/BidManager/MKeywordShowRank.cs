using Pro.Bidding.Enum;
using Pro.Bidding.Interface;

namespace Pro.BidSogou.BidManager
{
    /// <summary>
    /// 查看排名队列里的一个关键词：关键词及其计划、推广组、账户，查排名的地域和设备，以及查排名用的竞价实例。
    /// </summary>
    public class MKeywordShowRank
    {
        public long KeywordId { get; set; }
        public string Keyword { get; set; }
        public long AccountId { get; set; }
        public long PlanId { get; set; }
        public long GroupId { get; set; }
        public string Region { get; set; }
        public BidEnum.EDeviceType Device { get; set; }
        public string VisitUrl { get; set; }
        public IBidInterface BidRank { get; set; }

        /// <summary>
        /// 各字段相同的副本（同一个竞价实例）。
        /// </summary>
        public MKeywordShowRank Copy()
        {
            return (MKeywordShowRank)MemberwiseClone();
        }
    }
}
