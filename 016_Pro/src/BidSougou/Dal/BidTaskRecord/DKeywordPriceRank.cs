/*
 * Adds only an empty public constructor, inheriting everything else from DKeywordPriceRankBase.
 */
namespace Pro.BidSogou.Dal.BidTaskRecord
{
    /// <summary>
    /// DKeywordPriceRank
    /// </summary>	
    public class DKeywordPriceRank : DKeywordPriceRankBase
    {
        public DKeywordPriceRank()
        { }
    }
}
