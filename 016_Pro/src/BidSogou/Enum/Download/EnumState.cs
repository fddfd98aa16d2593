/*
 * Run states: Ready 0, Failure 1, Success 2, Active 3, Cancel 4.
 */
using System;

namespace Pro.BidSogou.Enum.Download
{
    public enum EnumState
    {
        Ready,
        Failure,
        Success,
        Active,
        Cancel
    }
}
