using Pro.Bidding.Common;

namespace Pro.ProBiddingAd.Sogou
{
    /// <summary>
    /// The address an ad shows for a visit address, as the search page's result addresses are compared with.
    /// </summary>
    public static class UrlAdValidation
    {
        /// <summary>
        /// The host of url reduced to its registered domain (one more label in front unless it is "www").
        /// </summary>
        public static string GetHostUrl(string url)
        {
            return UrlValidationBase.GetHostUrl(url, true);
        }
    }
}
