/*
 * Lists the states an ad task can report.
 */
namespace Pro.BidShenma.Client.Common
{
    public enum AdTaskState
    {
        none = -1,
        Start = 0,
        /// <summary>
        /// Unnumbered members count on from Start, so Fail is 1, Finish 2, Pause 3, and the last 4.
        /// </summary>
        Fail,
        Finish,
        Pause,
        /// <summary>出价结束、竞价格局（排名）有变化。</summary>
        竞价格局变化
    }
}
