// Stand-in for the maker's service client start for the Shenma bid product (Jwsem.MainSDK.V2.BidShenmaInitial),
// which the Shenma report data layer calls as it is made: the in-process service here needs no connection, so the
// start only runs once and notes that it ran.
namespace Jwsem.MainSDK.V2
{
    public sealed class BidShenmaInitial
    {
        private static readonly BidShenmaInitial instance = new BidShenmaInitial();
        private readonly object gate = new object();
        private bool started;

        private BidShenmaInitial()
        {
        }

        public static BidShenmaInitial Instance => instance;

        /// <summary>
        /// Starts the client for the product once; later calls do nothing.
        /// </summary>
        public void Init()
        {
            lock (gate)
            {
                if (started) return;
                started = true;
            }
        }
    }
}
