namespace Pro.ServicesAPI.Model.Data
{
    /// <summary>
    /// The bidding settings a contract grants (the service's answer to /contract/bid).
    /// </summary>
    public class BidContractViewModel
    {
    }
}
