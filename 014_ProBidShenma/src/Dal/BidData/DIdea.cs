/*
 * Declares DIdea, which adds no members and takes everything from DIdeaBase.
 */
namespace Pro.BidShenma.Dal.BidData
{
    public class DIdea : DIdeaBase
    {
    }
}
