using System.Collections.Generic;

namespace Pro.Bidding.Model
{
    using BidEnum = Pro.Bidding.Enum.BidEnum;

    /// <summary>
    /// Where an ad shows on the result page at one price: the area (Postion), its rank there
    /// (1 is first, 0 unknown), the price, and what the page showed around it.
    /// </summary>
    public class MAdPostion
    {
        public BidEnum.EPostionType Postion { get; set; }

        public int Ranking { get; set; }

        /// <summary>
        /// Rank among the natural (not paid) results, where the platform reports it.
        /// </summary>
        public int RankingSEO { get; set; }

        /// <summary>
        /// The ad shows in one of the page's ad areas.
        /// </summary>
        public bool IsHavePostion => AreaOrder(Postion) != NotShown;

        public decimal Price { get; set; }

        public string Keyword { get; set; }

        /// <summary>
        /// The page (or the path of its snapshot) the position was read from.
        /// </summary>
        public string FileHtml { get; set; }

        public BidEnum.EPostionType RivalsPostion { get; set; }

        public int RivalsRanking { get; set; }

        public Dictionary<BidEnum.ECmpGroupBidType, MRivalsRank> RivalsRankDic { get; set; }

        public string BidUrl { get; set; }
        public string FirstAdUrl { get; set; }
        public string SecAdUrl { get; set; }
        public string ThdAdUrl { get; set; }
        public string FourAdUrl { get; set; }
        public string FifAdUrl { get; set; }
        public string PreAdUrl { get; set; }
        public string LastAdUrl { get; set; }

        public MAdPostion Copy()
        {
            MAdPostion copy = (MAdPostion)MemberwiseClone();
            if (RivalsRankDic != null) copy.RivalsRankDic = new Dictionary<BidEnum.ECmpGroupBidType, MRivalsRank>(RivalsRankDic);
            return copy;
        }

        /// <summary>
        /// Greater than 0 when this position is better than the other, 0 when equal, less than 0
        /// when worse. The area decides first (top, then left, right, bottom, then not shown);
        /// within one area the smaller rank is better, and an unknown rank (0) is worst. The main
        /// ad list of a page counts as top (360's left10, Sogou's AthwartLeft: the rule's ranks are
        /// ranks in it), the side lists as right (360's right20, Sogou's AthwartLeft_B and RightSide).
        /// </summary>
        public int ComparePostion(MAdPostion other)
        {
            if (other == null) return 1;
            int area = AreaOrder(other.Postion) - AreaOrder(Postion);
            if (area != 0) return area;
            if (AreaOrder(Postion) == NotShown) return 0;
            return RankOrder(other.Ranking) - RankOrder(Ranking);
        }

        private const int NotShown = 9;

        private static int AreaOrder(BidEnum.EPostionType postion)
        {
            switch (postion)
            {
                case BidEnum.EPostionType.Top:
                case BidEnum.EPostionType.left10:
                case BidEnum.EPostionType.AthwartLeft:
                    return 0;
                case BidEnum.EPostionType.Left:
                    return 1;
                case BidEnum.EPostionType.Right:
                case BidEnum.EPostionType.right20:
                case BidEnum.EPostionType.AthwartLeft_B:
                case BidEnum.EPostionType.RightSide:
                    return 2;
                case BidEnum.EPostionType.Down:
                    return 3;
                default:
                    return NotShown;
            }
        }

        private static int RankOrder(int ranking)
        {
            return ranking > 0 ? ranking : int.MaxValue / 2;
        }
    }
}
