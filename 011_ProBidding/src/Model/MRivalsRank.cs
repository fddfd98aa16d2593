using Pro.Bidding.Enum;

namespace Pro.Bidding.Model
{
    using BidEnum = Pro.Bidding.Enum.BidEnum;
    /// <summary>
    /// 对手排名模型
    /// </summary>
    public class MRivalsRank
    {
        /// <summary>
        /// 对手位置
        /// </summary>
        public BidEnum.EPostionType RivalsPostion { get; set; }
        /// <summary>
        /// 排名【1=为头名，2=为第二名】
        /// </summary>
        public int RivalsRanking { get; set; }
    }
}
