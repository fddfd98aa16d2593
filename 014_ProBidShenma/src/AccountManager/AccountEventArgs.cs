using Pro.Bidding.Model.Common;
using System;

namespace Pro.BidShenma.AccountManager
{
    /// <summary>
    /// 账户项点击事件
    /// </summary>
    public class AccountEventArgs : EventArgs
    {
        /// <summary>
        /// 账户是否首次添加(即是否广告平台账户中新添加)
        /// </summary>
        public bool IsFirstAdd { get; set; }
        /// <summary>
        /// 账户
        /// </summary>
        public MBidAccount Account { get; set; }
        /// <summary>
        /// 页面上是否显示登录提示信息（如：登录失败）
        /// </summary>
        public bool IsShowDownLoadTip { get; set; }
    }
}
