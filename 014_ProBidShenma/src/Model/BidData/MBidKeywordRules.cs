using System;
using System.ComponentModel;

namespace Pro.BidShenma.Model.BidData
{
    /// <summary>
    /// 关键词竞价规则
    /// </summary>
    public partial class MBidKeywordRules : MBidKeywordRulesBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Makes this the rule a keyword gets before any is set: every setting at its empty value, created
        /// and updated now.
        /// </summary>
        public void SetDefault()
        {
            CreateTime = DateTime.Now;
            UpdateTime = DateTime.Now;
        }
    }
}
