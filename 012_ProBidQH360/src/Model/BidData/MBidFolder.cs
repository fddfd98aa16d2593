namespace Pro.BidQH360.Model.BidData
{
    public partial class MBidFolder : MBidFolderBase
    {
    }
}
