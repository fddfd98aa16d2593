/*
 * Status values for one analysis run; none is 0, the default.
 */
using System;

namespace Pro.ProBiddingAd.Baidu.Enum
{
    /// <summary>
    /// 百度账户智能分析中  多个账户分析，用来显示每个分析的状态
    /// </summary>
    public enum EAnsysiStata
    {
        none,
        InProgress,
        Finish,
        Fail
    }
}
