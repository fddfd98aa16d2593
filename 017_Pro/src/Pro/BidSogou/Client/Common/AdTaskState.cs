/*
 * Lists the task states with explicit values; none is -1, below the 0–3 range of the others.
 */
namespace Pro.BidSogou.Client.Common
{
    public enum AdTaskState
    {
        none = -1,
        Start = 0,
        Fail = 1,
        Finish = 2,
        Pause = 3
    }
}
