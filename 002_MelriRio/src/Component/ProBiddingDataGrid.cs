namespace MelriRio.Component
{
    /// <summary>
    /// The bidding lists' virtual grid; it works as ProCustomDataGrid does.
    /// </summary>
    public class ProBiddingDataGrid : ProCustomDataGrid
    {
    }
}
