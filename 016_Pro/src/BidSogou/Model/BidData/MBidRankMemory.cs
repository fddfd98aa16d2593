using System.ComponentModel;
using Pro.Bidding.Enum;
using Pro.Bidding.Model;

namespace Pro.BidSogou.Model.BidData
{
    /// <summary>
    /// 数据实体类 MBidRankMemory（竞价排名记忆）。字段、赋值标记与变更通知都来自 MBidRankMemoryBase。
    /// </summary>
    public class MBidRankMemory : MBidRankMemoryBase, INotifyPropertyChanged
    {
        public MBidRankMemory()
        {
        }

        /// <summary>
        /// 记下的位置（区域、名次、价格）作为竞价引擎的位置，用来与此刻的位置比较。
        /// </summary>
        public MAdPostion CorrectMAdPostion()
        {
            return new MAdPostion
            {
                Postion = (BidEnum.EPostionType)Postion,
                Ranking = Rank,
                Price = (decimal)Price,
                Keyword = Keyword
            };
        }
    }
}
