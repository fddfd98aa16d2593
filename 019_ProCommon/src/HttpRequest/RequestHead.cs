namespace Pro.Common.HttpRequest
{
    /// <summary>
    /// The desktop browser identities (User-Agent) requests can present; <see cref="PCHeaderIndex"/> picks the one in use.
    /// </summary>
    public static class RequestHead
    {
        private static readonly string[] PCUserAgents =
        {
            "Mozilla/5.0 (Windows NT 10.0; Win64; x64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/120.0.0.0 Safari/537.36",
            "Mozilla/5.0 (Windows NT 10.0; Win64; x64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/120.0.0.0 Safari/537.36 Edg/120.0.0.0",
            "Mozilla/5.0 (Windows NT 10.0; Win64; x64; rv:121.0) Gecko/20100101 Firefox/121.0",
            "Mozilla/5.0 (Windows NT 6.1; Win64; x64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/109.0.0.0 Safari/537.36",
            "Mozilla/5.0 (Windows NT 6.1; WOW64; Trident/7.0; rv:11.0) like Gecko"
        };

        /// <summary>
        /// How many identities there are.
        /// </summary>
        public static int PCHeaderCount => PCUserAgents.Length;

        /// <summary>
        /// The identity in use; it starts at a random one so that clients spread over all of them.
        /// </summary>
        public static int PCHeaderIndex { get; set; } = Random.Shared.Next(PCUserAgents.Length);

        /// <summary>
        /// The User-Agent of the identity in use.
        /// </summary>
        public static string PCUserAgent => PCUserAgents[(PCHeaderIndex % PCHeaderCount + PCHeaderCount) % PCHeaderCount];
    }
}
