using Pro.Bidding.Model;
using Pro.Bidding.Model.Parameter;

namespace Pro.Bidding.BidHandler
{
    /// <summary>
    /// Builds the IBidInterface arguments of a bid run from its task.
    /// </summary>
    public class BidParaOper
    {
        public ParaKeyword GetParaKeyword(MBidRunTask task)
        {
            return new ParaKeyword
            {
                AccountId = task.Rule.AccountId,
                KeywordId = task.Rule.KeywordId,
                Status = task.KeywordStatus,
                Price = task.KeywordCurrentPCPrice,
                MCancle = task.MCancle
            };
        }

        /// <param name="pcPrice">The keyword's new PC price.</param>
        public ParaUpdateKPrice GetParaUpdateKPrice(MBidRunTask task, decimal pcPrice)
        {
            return new ParaUpdateKPrice
            {
                AccountId = task.Rule.AccountId,
                KeywordId = task.Rule.KeywordId,
                KeywordPrice = pcPrice,
                Keywordstatus = task.KeywordStatus,
                MCancle = task.MCancle
            };
        }
    }

    /// <summary>
    /// Words of the price lines of the bid log.
    /// </summary>
    internal static class Config
    {
        internal const string pcPrice = "PC出价，";
        internal const string mobilePrice = "移动出价，";
        internal const string pcrAtio = "PC比例，";
        internal const string mbRatio = "移动比例，";
    }
}
