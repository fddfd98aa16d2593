namespace Pro.Common.HttpRequest
{
    public static class HttpRequestConfig
    {
        /// <summary>
        /// When false (the default), requests go straight to the server, not through the system's proxy.
        /// </summary>
        public static bool IsProxyOpen { get; set; }
    }
}
