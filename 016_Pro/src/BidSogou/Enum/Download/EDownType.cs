/*
 * Seven download targets; adding 6 to a target gives its failure in EAccountDownState, e.g.
 * DownKeyword 3 and DownKeywordFailure 9.
 */
using System;

namespace Pro.BidSogou.Enum.Download
{
    public enum EDownType
    {
        DownAccount,
        DownPlan,
        DownGroup,
        DownKeyword,
        DownIdea,
        DownSublink,
        DownMobileSublink
    }
}
