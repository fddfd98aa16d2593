/*
 * Adds only an empty public constructor, inheriting every other member from
 * DKeywordAnalysisDetailsBase.
 */
namespace Pro.BidSogou.Dal.BidTaskRecord
{
    /// <summary>
    /// DKeywordAnalysisDetails
    /// </summary>	
    public class DKeywordAnalysisDetails : DKeywordAnalysisDetailsBase
    {
        public DKeywordAnalysisDetails()
        { }
    }
}
