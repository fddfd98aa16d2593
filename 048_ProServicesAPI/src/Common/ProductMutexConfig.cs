using System.Threading;

namespace Pro.ServicesAPI.Common
{
    /// <summary>
    /// The named mutex a signed-in user holds for the session, so the same user can't sign in
    /// twice to one product.
    /// </summary>
    public static class ProductMutexConfig
    {
        public static Mutex BidBaiduUserMutex { get; set; }
    }
}
