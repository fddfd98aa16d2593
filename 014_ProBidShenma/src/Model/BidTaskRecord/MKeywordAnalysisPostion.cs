
/*
 * Declares MKeywordAnalysisPostion with an empty body, inheriting everything from
 * MKeywordAnalysisPostionBase.
 */
namespace Pro.BidShenma.Model.BidTaskRecord
{
    public class MKeywordAnalysisPostion : MKeywordAnalysisPostionBase
    {

    }
}
