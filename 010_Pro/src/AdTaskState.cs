/// <summary>
/// Task states with fixed values: none is -1, then Start 0 through Pause 3.
/// </summary>
public enum AdTaskState
{
    none = -1,
    Start = 0,
    Fail = 1,
    Finish = 2,
    Pause = 3,
}
