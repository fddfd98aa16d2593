using System;
using Pro.Bidding.Model.Common;

namespace Pro.BidSogou.AccountManager
{
    /// <summary>
    /// 加入（或重新加入）一个竞价账户时交给界面的参数。
    /// </summary>
    public class AccountEventArgs : EventArgs
    {
        /// <summary>
        /// 是否第一次加入这个账户。
        /// </summary>
        public bool IsFirstAdd { get; set; }

        public MBidAccount Account { get; set; }

        /// <summary>
        /// 是否提示下载账户数据。
        /// </summary>
        public bool IsShowDownLoadTip { get; set; }
    }
}
