/*
 * Adds only an empty public constructor; all other members come from DKeywordAnalysisBase.
 */
namespace Pro.BidSogou.Dal.BidTaskRecord
{
    /// <summary>
    /// DKeywordAnalysis
    /// </summary>	
    public class DKeywordAnalysis : DKeywordAnalysisBase
    {
        public DKeywordAnalysis()
        { }
    }
}
