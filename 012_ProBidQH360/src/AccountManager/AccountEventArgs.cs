/*
 * Carries an account to event handlers, with flags for first addition and the download-tip prompt.
 */
using System;
using Pro.Bidding.Model.Common;

namespace Pro.BidQH360.AccountManager
{
    public class AccountEventArgs : EventArgs
    {
        public bool IsFirstAdd { get; set; }
        public MBidAccount Account{get;set;}
        //设置是否显示下载插件信息的提示
        public bool IsShowDownLoadTip { get; set; }
    }
}
