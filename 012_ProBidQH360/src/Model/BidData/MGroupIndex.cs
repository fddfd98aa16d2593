/*
 * Pairs a group id with its plan id and a HaveG flag.
 */
namespace Pro.BidQH360.Model.BidData
{
    public struct MGroupIndex
    {
        public long GroupId;
        public long PlanId;
        public bool HaveG;
    }
}
