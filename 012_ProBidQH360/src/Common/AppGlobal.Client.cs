using System;
using Pro.Bidding.Model.Common;

namespace Pro.BidQH360.Common
{
    /// <summary>
    /// The 360 bid client's global state its screens read: how it was started, the shell's
    /// binding callback, the platform accounts not yet bound, and the guest-user check.
    /// </summary>
    public partial class AppGlobal
    {
        /// <summary>作为编辑器内嵌的竞价启动。</summary>
        public static bool IsEditorBid { get; set; }

        /// <summary>宿主外壳通知绑定生效后要做的事（只调用一次）。</summary>
        public static Action Bid_AtiveBinding { get; set; }

        /// <summary>当前平台尚未绑定到本产品的账户。</summary>
        public static MBidAccounts CurrPlatAccounts { get; } = new MBidAccounts();

        /// <summary>当前用户是否为已登录的正式用户（不是游客）。</summary>
        public static bool ValidGuestUser(bool showTip)
        {
            bool valid = CurrentUser != null && CurrentUser.Uid > 0;
            if (!valid && showTip) BidQH360Log.Common.Print.Error("游客不能使用此功能，请先登录");
            return valid;
        }

        /// <summary>异步刷新所有（或一个）账户的状态：重新取账户列表。</summary>
        public static void AsyFreshAllAccountStatus(long accountId = 0)
        {
            System.Threading.ThreadPool.QueueUserWorkItem(o => FreshAccountList());
        }
    }
}
