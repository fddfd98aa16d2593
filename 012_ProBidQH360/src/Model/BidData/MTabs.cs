namespace Pro.BidQH360.Model.BidData
{
    public class MTabs : MTabsBase
    {
    }
}
