/*
 * Lists the states a bidding ad task can be in.
 */
namespace Pro.ProBiddingAd.Baidu.BiddingManager
{
    public enum AdTaskState
    {
        /// <summary>
        /// Set to -1, so Start is 0.
        /// </summary>
        none = -1,
        Start,
        Fail,
        Finish,
        Pause
    }
}
