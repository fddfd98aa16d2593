namespace Pro.BidQH360.Model.BidData
{
    public class MBidKeyword : MBidKeywordBase
    {
    }
}
