/*
 * Holds two flags from a bidding rule check: whether the collected data is complete, and whether
 * the folder is new.
 */
using Pro.ProjectInterfaces;

namespace Pro.ProBiddingAd.QH360.Editor
{
    public class BiddingRuleResult
    {
        /// <summary>
        /// 收集数据是否完整，如果等于true表示数据完整，可以继续竞价分析操作
        /// </summary>
        public bool IsComplete { get; set; }

        /// <summary>
        /// 是否属于新的Folder
        /// </summary>
        public bool IsFolderNew { get; set; }
    }
}
