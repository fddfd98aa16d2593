using System.Windows;
using Pro.Bidding.BidEnum;
using Pro.BidQH360.Client.BidSystem;

namespace Pro.BidQH360.Client.Common
{
    /// <summary>
    /// 购买相关的提示：账户没有调价权限时告诉用户（只提示，不开通任何权限）。
    /// </summary>
    public static class PaymentManager
    {
        /// <summary>
        /// 显示“没有权限”提示窗（以 owner 为所有者，模态）。
        /// </summary>
        public static void ShowPermissionDeniedWindow(Window owner)
        {
            var tip = new SystemRightTip(ERightType.BidAddAccount);
            if (owner != null && owner.IsLoaded) tip.Owner = owner;
            tip.ShowDialog();
        }
    }
}
