using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;

namespace Pro.BidQH360.Dal.BidData
{
    /// <summary>
    /// SQL of the Idea table.
    /// </summary>
    public class DIdeaBase : DTableBase<MIdea, EIdea>
    {
        public DIdeaBase()
            : base("Idea", EIdea.IdeaID)
        {
        }
    }
}
