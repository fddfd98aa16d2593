/*
 * Download outcomes for an account: NotStart 0, then success, a general failure, one failure for
 * each step or entity kind, and DownCancel last at 13.
 */
using System;

namespace Pro.BidSogou.Enum.Download
{
    public enum EAccountDownState
    {
        NotStart,
        DownSuccess,
        DownFailure,
        GetFileIDFailure,
        GetFileStatusFailure,
        GetDownFilePathFailure,
        DownAccountFailure,
        DownPlanFailure,
        DownGroupFailure,
        DownKeywordFailure,
        DownIdeaFailure,
        DownSublinkFailure,
        DownMobileSublinkFailure,
        DownCancel
    }
}
