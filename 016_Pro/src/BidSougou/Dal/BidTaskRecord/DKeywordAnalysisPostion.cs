/*
 * Adds only an empty public constructor; every other member comes from
 * DKeywordAnalysisPostionBase.
 */
namespace Pro.BidSogou.Dal.BidTaskRecord
{
    /// <summary>
    /// DKeywordAnalysisPostion
    /// </summary>	
    public class DKeywordAnalysisPostion : DKeywordAnalysisPostionBase
    {
        public DKeywordAnalysisPostion()
        { }
    }
}
