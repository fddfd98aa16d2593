
/*
 * A concrete subclass that adds no members, so all its behaviour comes from DIdeaBase.
 */
namespace Pro.BidQH360.Dal.BidData
{
    public class DIdea : DIdeaBase
    {
        public DIdea()
        {
        }
    }
}
