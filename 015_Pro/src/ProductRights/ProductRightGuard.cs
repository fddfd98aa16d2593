/*
 * Decides whether the signed-in user may use a product feature, based on the permission record in
 * AppGlobal.UserProductPermission. Each check reads one flag from that record, or for accounts
 * compares a count with a limit. If the right is missing and tips are on, it opens a modal notice
 * owned by the main window, then returns the result. Any exception inside a check is logged
 * through the client log and returned as false. CheckRight maps an ERightType to its check with
 * tips off, so callers can test a right silently.
 */
using Pro.Bidding.Enum;
using static Pro.Bidding.Enum.BidEnum;
using Pro.BidShenma.Client.BidKeyword;
using Pro.BidShenma.Client.BidSystem;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Common;
using Pro.BidShenma.DBFactory.Model.BidConfig;
using System;
using System.Runtime.CompilerServices;
using System.Windows;

namespace ProductRights
{
    internal static class ProductRightGuard
    {
        /// <summary>
        /// 当前权限：搜索词提取(导出)（普通）
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CheckCstbPermission(bool bTipFlag = true)
        {
            try
            {
                // The notice opens only when the right is missing and bTipFlag is true. ShowDialog
                // blocks, so the flag is read for the return value only after the user closes the
                // notice.
                if (AppGlobal.UserProductPermission == null || !AppGlobal.UserProductPermission.CSTB)
                {
                    // Callers pass false to test the right without any UI. CheckRight does this
                    // for every right it handles.
                    if (bTipFlag)
                        ShowRightTip(ERightType.搜索词提取, "搜索词提取(导出)，高级、专业、旗舰版可用！");
                }
                // The result is the CSTB flag itself, so true means the record grants the
                // search-term export feature.
                return AppGlobal.UserProductPermission.CSTB;
            }
            catch (Exception e)
            {
                // The catch covers reading the permission record and showing the notice. Returning
                // false keeps the feature locked whenever the check cannot finish.
                BidShenmaClientLog.Client.Print.Error("当前权限异常：搜索词提取(导出)（普通）", e);
                return false;
            }
        }

        /// <summary>
        /// 当前权限：截屏工具-带宝贝标题（开启）
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CheckCccbPermission(bool bTipFlag = true)
        {
            try
            {
                // This check works the same way as CheckCstbPermission but is keyed on CCCB, the
                // screenshot-with-item-title right.
                if (AppGlobal.UserProductPermission == null || !AppGlobal.UserProductPermission.CCCB)
                {
                    if (bTipFlag)
                        ShowRightTip(ERightType.截屏工具带宝贝标题, "截屏工具-带宝贝标题(开启)，高级、专业、旗舰版可用！");
                }
                return AppGlobal.UserProductPermission.CCCB;
            }
            catch (Exception e)
            {
                BidShenmaClientLog.Client.Print.Error("当前权限异常：截屏工具-带宝贝标题（开启）", e);
                return false;
            }
        }

        /// <summary>
        /// 当前权限：盖图设置
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CheckCguPermission(bool bTipFlag = true)
        {
            try
            {
                // The check is keyed on CGU and reports missing rights as ERightType.截屏水印.
                if (AppGlobal.UserProductPermission == null || !AppGlobal.UserProductPermission.CGU)
                {
                    if (bTipFlag)
                        ShowRightTip(ERightType.截屏水印, "高级、专业、旗舰版可用！");
                }
                return AppGlobal.UserProductPermission.CGU;
            }
            catch (Exception e)
            {
                BidShenmaClientLog.Client.Print.Error("高级、专业、旗舰版可用！", e);
                return false;
            }
        }

        /// <summary>
        /// 当前权限：添加账户上限
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CheckSpeedAccountLimit(bool bTipFlag = true)
        {
            try
            {
                //添加账户数量
                int accountcount = 0;
                // Only accounts of type 线上账户 in AddSpeedAccounts count toward the limit. Other
                // account types never use up the quota.
                foreach (MBAccountAddView item in AppGlobal.AddSpeedAccounts)
                {
                    if (item.AccountType == EAccountType.线上账户)
                        accountcount++;
                }
                // The comparison is >=, so an account may be added only while the count is still
                // below SUAC. With SUAC 3, two online accounts return true and three return false.
                // A SUAC of 0 blocks every addition.
                if (AppGlobal.UserProductPermission == null || accountcount >= AppGlobal.UserProductPermission.SUAC)
                {
                    if (bTipFlag)
                    {
                        // The notice text includes the current SUAC limit, so the user sees the
                        // exact maximum.
                        string message = "当前产品线上账户最多只能添加" + AppGlobal.UserProductPermission.SUAC + "个";
                        // This check uses the four-argument overload, which sets the description,
                        // the prompt label and the button caption separately.
                        ShowRightTip(ERightType.本地化账户数量, message, "功能开通、产品咨询请联系", "联系客服");
                    }
                    // Here the result is decided by the count, not by a flag read after the
                    // notice, so false is returned directly.
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                BidShenmaClientLog.Client.Print.Error("当前权限异常：添加账户上限（盖图设置）", e);
                return false;
            }
        }

        /// <summary>
        /// 当前权限：添加子账户（极速托管 “本地版账户” 可用）
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CheckCrkPermission(bool bTipFlag = true)
        {
            try
            {
                // The check is keyed on CRK, the sub-account right. Its notice names only the 专业
                // and 旗舰 editions, not 高级.
                if (AppGlobal.UserProductPermission == null || !AppGlobal.UserProductPermission.CRK)
                {
                    if (bTipFlag)
                        ShowRightTip(ERightType.托管子账户, "专业、旗舰版可用！");
                }
                return AppGlobal.UserProductPermission.CRK;
            }
            catch (Exception e)
            {
                BidShenmaClientLog.Client.Print.Error("专业、旗舰版可用！", e);
                return false;
            }
        }

        /// <summary>
        /// 当前权限：买家保障
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CheckCbfPermission(bool bTipFlag = true)
        {
            try
            {
                // The check is keyed on CBF and reports missing rights as ERightType.买家保障.
                if (AppGlobal.UserProductPermission == null || !AppGlobal.UserProductPermission.CBF)
                {
                    if (bTipFlag)
                        ShowRightTip(ERightType.买家保障, "高级、专业、旗舰版可用！");
                }
                return AppGlobal.UserProductPermission.CBF;
            }
            catch (Exception e)
            {
                BidShenmaClientLog.Client.Print.Error("高级、专业、旗舰版可用！", e);
                return false;
            }
        }

        /// <summary>
        /// 当前权限：日志导出全部(属性内容扩充)
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CheckCbflPermission(bool bTipFlag = true)
        {
            try
            {
                // The check is keyed on CBFL, the full log export right.
                if (AppGlobal.UserProductPermission == null || !AppGlobal.UserProductPermission.CBFL)
                {
                    if (bTipFlag)
                        ShowRightTip(ERightType.日志导出全部, "日志导出全部(属性内容扩充)，高级、专业、旗舰版可用！");
                }
                return AppGlobal.UserProductPermission.CBFL;
            }
            catch (Exception e)
            {
                BidShenmaClientLog.Client.Print.Error("日志导出全部(属性内容扩充)，高级、专业、旗舰版可用！", e);
                return false;
            }
        }

        /// <summary>
        /// 当前权限：拼词宝
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CheckCbpPermission(bool bTipFlag = true)
        {
            try
            {
                // The check is keyed on CBP and reports missing rights as ERightType.拼词宝.
                if (AppGlobal.UserProductPermission == null || !AppGlobal.UserProductPermission.CBP)
                {
                    if (bTipFlag)
                        ShowRightTip(ERightType.拼词宝, "高级、专业、旗舰版可用！");
                }
                return AppGlobal.UserProductPermission.CBP;
            }
            catch (Exception e)
            {
                BidShenmaClientLog.Client.Print.Error("当前权限异常：拼词宝", e);
                return false;
            }
        }

        /// <summary>
        /// 不足权限提示
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ShowRightTip(ERightType right, string message)
        {
            // The message goes to the SystemRightTip constructor. Owner is set to the main form
            // before ShowDialog, so the notice is tied to the main window and blocks until it is
            // closed.
            SystemRightTip rightTip = new SystemRightTip(right, message);
            rightTip.Owner = SetMainManager.MainForm;
            rightTip.ShowDialog();
        }

        /// <summary>
        /// 不足权限提示
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ShowRightTip(ERightType right, string desc, string noRight, string exe)
        {
            // The tip is built with only the right. Its description, prompt label and button are
            // then overwritten through its named controls.
            SystemRightTip rightTip = new SystemRightTip(right);
            rightTip.TextBlock_Desc.Text = desc;
            rightTip.Label_TsQ.Content = noRight;
            rightTip.Button_TsExe.Content = exe;
            rightTip.Owner = SetMainManager.MainForm;
            rightTip.ShowDialog();
        }

        /// <summary>
        /// 判断是否拥有产品功能权限
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CheckRight(ERightType right)
        {
            // Every branch passes false, so CheckRight never opens a notice. Callers that want the
            // prompt must call the matching Check method with true.
            switch (right)
            {
                case ERightType.搜索词提取:
                    return CheckCstbPermission(false);
                case ERightType.截屏工具带宝贝标题:
                    return CheckCccbPermission(false);
                case ERightType.截屏水印:
                    return CheckCguPermission(false);
                case ERightType.本地化账户数量:
                    return CheckSpeedAccountLimit(false);
                case ERightType.托管子账户:
                    return CheckCrkPermission(false);
                case ERightType.买家保障:
                    return CheckCbfPermission(false);
                case ERightType.日志导出全部:
                    return CheckCbflPermission(false);
                case ERightType.拼词宝:
                    return CheckCbpPermission(false);
                // Any ERightType without a case here is reported as not granted.
                default:
                    return false;
            }
        }
    }
}
