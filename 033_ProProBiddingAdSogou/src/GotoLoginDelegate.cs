namespace Pro.ProBiddingAd.Sogou
{
    /// <summary>
    /// Fetches the live preview page of loginInfo's keyword through a web sign-in of its account; empty when that fails.
    /// </summary>
    public delegate string GotoLoginDelegate(SogouLoginInfo loginInfo);
}
