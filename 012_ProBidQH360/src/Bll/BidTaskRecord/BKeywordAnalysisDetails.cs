/*
 * Empty subclass whose behaviour comes entirely from BKeywordAnalysisDetailsBase, inheriting all
 * its members.
 */
namespace Pro.BidQH360.Bll.BidTaskRecord
{
    using Pro.BidQH360.Model.BidTaskRecord;

    public class BKeywordAnalysisDetails : BKeywordAnalysisDetailsBase
    {
    }
}
