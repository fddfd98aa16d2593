
namespace Pro.Bidding.Model.Algorithm
{
    using BidEnum = Pro.Bidding.Enum.BidEnum;

    /// <summary>
    /// Cancel flag of a bid run; the pauser writes CancleType before raising IsCancle.
    /// </summary>
    public class MCancelToken
    {
        public BidEnum.EPasueType CancleType { get; set; }

        public bool IsCancle { get; set; }
    }
}
