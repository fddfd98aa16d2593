/*
 * Empty subclass whose behaviour comes entirely from BKeywordAnalysisPostionBase, inheriting all
 * its members.
 */
namespace Pro.BidQH360.Bll.BidTaskRecord
{
    using Pro.BidQH360.Model.BidTaskRecord;

    public class BKeywordAnalysisPostion : BKeywordAnalysisPostionBase
    {
    }
}
