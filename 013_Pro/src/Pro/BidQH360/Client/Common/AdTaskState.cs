/*
 * Defines task states, with none as -1 ahead of Start at 0.
 */
namespace Pro.BidQH360.Client.Common
{
    public enum AdTaskState
    {
        none=-1,    
        Start = 0,
        Fail = 1,
        Finish = 2,
        Pause = 3,
    }
}
