namespace Pro.BidQH360.Model.BidData
{
    public class MNotBidKeywordPrice : MNotBidKeywordPriceBase
    {
    }
}
