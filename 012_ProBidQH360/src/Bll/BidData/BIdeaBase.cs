using Pro.BidQH360.Dal.BidData;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;

namespace Pro.BidQH360.Bll.BidData
{
    /// <summary>
    /// Reads and writes of the Idea table.
    /// </summary>
    public class BIdeaBase : BTableBase<DIdea, MIdea, EIdea>
    {
        protected static DIdea mDIdea = mDal;
    }
}
