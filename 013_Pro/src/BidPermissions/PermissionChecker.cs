/*
 * Checks the current user's product permissions, which are read from
 * AppGlobal.UserProductPermission. Each Has…Permission method reads one flag; when the flag is off
 * and tipflag is set, it shows a modal SystemRightTip before returning. IsWithinUserLimit compares
 * a terminal count with the SUAC limit and, when the count is too high, shows a tip with its own
 * text and button captions. CheckRight maps an ERightType to the matching silent check, so no
 * dialog appears. Any exception is logged and treated as no permission.
 */
using System;
using System.Runtime.CompilerServices;
using BidFolderOperations;
using Pro.BidTORROVIK.Client;
using Pro.BidTORROVIK.Client.BidSystem;
using System.Windows;
using Pro.Bidding.Enum;

namespace BidPermissions
{
    internal static class PermissionChecker
    {
        /// <summary>
        /// NoInlining stops the JIT from inlining this method into its callers; every check in this
        /// class carries the same attribute.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool HasCstbPermission(bool tipflag = true)
        {
            try
            {
                // The tip dialog is modal, so the method only returns after the user closes it.
                if (AppGlobal.UserProductPermission == null || AppGlobal.UserProductPermission.CSTB == false)
                {
                    if (tipflag) GoRightTip(ERightType.CSTB, "系统广发-示例投标助手");
                }
                // When the permission object is null, this read throws and the catch returns
                // false, but the tip has already been shown. The other Has…Permission methods
                // follow the same flow, each with its own flag.
                return AppGlobal.UserProductPermission.CSTB;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("CSTB，获取用户权限：", ex);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool HasCccbPermission(bool tipflag = true)
        {
            try
            {
                if (AppGlobal.UserProductPermission == null || AppGlobal.UserProductPermission.CCCB == false)
                {
                    if (tipflag) GoRightTip(ERightType.CCCB, "系统广发-示例投标助手");
                }
                return AppGlobal.UserProductPermission.CCCB;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("CCCB，获取用户权限：", ex);
                return false;
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool HasCguPermission(bool tipflag = true)
        {
            try
            {
                if (AppGlobal.UserProductPermission == null || AppGlobal.UserProductPermission.CGU == false)
                {
                    if (tipflag) GoRightTip(ERightType.CGU, "系统管理-示例投标助手");
                }
                return AppGlobal.UserProductPermission.CGU;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("系统管理-示例投标助手", ex);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool HasCrkPermission(bool tipflag = true)
        {
            try
            {
                if (AppGlobal.UserProductPermission == null || AppGlobal.UserProductPermission.CRK == false)
                {
                    if (tipflag) GoRightTip(ERightType.CRK, "系统广发-示例投标助手");

                }
                return AppGlobal.UserProductPermission.CRK;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("系统广发-示例投标助手", ex);
                return false;
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool HasCbfPermission(bool tipflag = true)
        {
            try
            {
                if (AppGlobal.UserProductPermission == null || AppGlobal.UserProductPermission.CBF == false)
                {
                    if (tipflag) GoRightTip(ERightType.CBF, "系统管理-示例投标助手");
                }
                return AppGlobal.UserProductPermission.CBF;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("系统管理-示例投标助手", ex);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool HasCbflPermission(bool tipflag = true)
        {
            try
            {
                if (AppGlobal.UserProductPermission == null || AppGlobal.UserProductPermission.CBFL == false)
                {
                    if (tipflag) GoRightTip(ERightType.CBFL, "系统管理-示例投标助手");
                }
                return AppGlobal.UserProductPermission.CBFL;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("系统管理-示例投标助手", ex);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool HasCbpPermission(bool tipflag = true)
        {
            try
            {
                if (AppGlobal.UserProductPermission == null || AppGlobal.UserProductPermission.CBP == false)
                {
                    if (tipflag) GoRightTip(ERightType.CBP, "系统管理-示例投标助手");
                }
                return AppGlobal.UserProductPermission.CBP;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("CBP，获取用户权限：", ex);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsWithinUserLimit(int num)
        {
            try
            {
                // The limit is inclusive. For example, with SUAC 3 a count of 3 passes, while a
                // count of 4 shows the tip and returns false.
                if (AppGlobal.UserProductPermission == null || num > AppGlobal.UserProductPermission.SUAC)
                {
                    // If the permission object is null, building this message throws, so the catch
                    // returns false without showing any tip.
                    var msg = "您当前的已安装终端为 " + AppGlobal.UserProductPermission.SUAC 
                        + " 台已超过该权限的限制，请卸载部分终端后进入软件重新检测权限！<br/>您的账户购买的产品版本为：示例-无限制模式(从2017年6月1日起转换为新版本)。<br/>如您有疑问请拨打客服电话：400-000-0000";
                    // Uses the four-argument overload so the description, suggestion and button
                    // text can be replaced.
                    GoRightTip(ERightType.SUAC, msg, "我知道了", "客服电话：400-000-0000");
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("SUAC，获取用户权限：", ex);
                return false;
            }
        }

        #region 超过试用提示

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void GoRightTip(ERightType rightType, string occasion)
        {
            // This overload passes the occasion text to the dialog's constructor and keeps the
            // dialog's own default captions.
            SystemRightTip stip = new SystemRightTip(rightType, occasion);
            stip.Owner = SetMainManager.MainForm;
            stip.ShowDialog();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void GoRightTip(ERightType rightType, string txtDesc, string suggTip, string executeTip)
        {
            SystemRightTip stip = new SystemRightTip(rightType);
            // Captions are set after construction and before ShowDialog, replacing whatever the
            // dialog set up itself.
            stip.TextBlock_Desc.Text = txtDesc;
            stip.Label_TsQ.Content = suggTip;
            stip.Button_TsExe.Content = executeTip;
            stip.Owner = SetMainManager.MainForm;
            stip.ShowDialog();
        }

        #endregion

        /// <summary>
        /// 获取权限返回catch
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CheckRight(ERightType ert)
        {
            // Each case passes false, so checks made through this method never show a dialog.
            switch (ert)
            {
                //其他不弹
                case ERightType.CSTB: return HasCstbPermission(false);
                case ERightType.CCCB: return HasCccbPermission(false);
                case ERightType.CGU: return HasCguPermission(false);
                case ERightType.CRK: return HasCrkPermission(false);
                case ERightType.CBF: return HasCbfPermission(false);
                case ERightType.CBFL: return HasCbflPermission(false);
                case ERightType.CBP: return HasCbpPermission(false);
                // SUAC is reported as allowed here without comparing any terminal count; that
                // comparison happens only in IsWithinUserLimit.
                case ERightType.SUAC: return true; //设备管理不需要权限
                // Any right type not listed above counts as not granted.
                default: return false;
            }
        }

       
    }
}
