// Stand-in for the maker's service client start for the Shenma bid product (Jwsem.MainSDK.V2.BidShenmaInitial),
// which the Shenma report data layer calls as it is made: the in-process service here needs no connection, so the
// start has nothing to do.
namespace Jwsem.MainSDK.V2
{
    public sealed class BidShenmaInitial
    {
        private static readonly BidShenmaInitial instance = new BidShenmaInitial();

        private BidShenmaInitial()
        {
        }

        public static BidShenmaInitial Instance => instance;

        /// <summary>
        /// Starts the client for the product: nothing to connect here.
        /// </summary>
        public void Init()
        {
        }
    }
}
