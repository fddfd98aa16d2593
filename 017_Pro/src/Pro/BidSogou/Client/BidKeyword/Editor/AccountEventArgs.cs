using System;
using Pro.Bidding.Model.Common;

namespace Pro.BidSogou.Client.BidKeyword.Editor
{
    /// <summary>
    /// Carries the account being added and two flags that shape how handlers treat it.
    /// </summary>
    public class AccountEventArgs : EventArgs
    {
        /// <summary>
        /// 第一次加载？
        /// </summary>
        public bool IsFirstAdd { get; set; }

        /// <summary>
        /// 不提示下载？
        /// </summary>
        public bool IsNoTipDownLoad { get; set; }

        /// <summary>
        /// 账户
        /// </summary>
        public MBidAccount Account { get; set; }
    }
}
