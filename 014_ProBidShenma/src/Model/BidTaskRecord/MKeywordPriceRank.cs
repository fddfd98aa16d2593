
/*
 * Declares MKeywordPriceRank with an empty body, inheriting everything from MKeywordPriceRankBase.
 */
namespace Pro.BidShenma.Model.BidTaskRecord
{
    public class MKeywordPriceRank : MKeywordPriceRankBase
    {
        
    }
}
