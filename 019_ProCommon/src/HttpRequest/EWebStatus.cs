namespace Pro.Common.HttpRequest
{
    /// <summary>
    /// How a request of <see cref="HttpRequestBase"/> ended; OK and Normal are other names of WebOK, NotFund of NotFoundHtml.
    /// </summary>
    public enum EWebStatus
    {
        WebOK = 0,
        OK = WebOK,
        Normal = WebOK,

        /// <summary>
        /// No answer within the request's time-out.
        /// </summary>
        EWebReqTimeout = 1,

        /// <summary>
        /// The request failed otherwise (no connection, an error status ...); see the result's ErrorMessage.
        /// </summary>
        EWebResError = 2,

        /// <summary>
        /// The server answered 404.
        /// </summary>
        NotFoundHtml = 3,
        NotFund = NotFoundHtml,

        /// <summary>
        /// The server answered 401: the sign-in cookies are no longer valid.
        /// </summary>
        CookieExpire = 4
    }
}
