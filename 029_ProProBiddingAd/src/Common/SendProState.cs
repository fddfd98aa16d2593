namespace Pro.ProBiddingAd.Common
{
    /// <summary>
    /// 竞价数据能否发往服务端：未询问、服务端不收、服务端可收
    /// </summary>
    public enum SendProState
    {
        none,
        DisSend,
        CanSend
    }
}
