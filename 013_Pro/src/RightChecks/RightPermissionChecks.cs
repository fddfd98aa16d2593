/*
 * Gates client features on the flags of the global user product permission object; each check
 * reads one flag and, when the flag is off and showTip is true, opens a modal permission-tip
 * dialog before returning the flag. CheckSuacLimit compares a caller-supplied count against the
 * numeric SUAC limit instead of a flag, and shows a tip whose text is built from three parts.
 * CheckRight maps an ERightType value to the matching check with the tip turned off, so it can be
 * used for silent queries. Every check catches any exception, logs it with a resource string and
 * reports the right as missing.
 */
using System;
using System.Windows;
using System.Runtime.CompilerServices;
using Pro.Bidding.BidEnum;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Client.BidSystem;

namespace RightChecks
{
    /// <summary>
    /// All members read AppGlobal.UserProductPermission at call time, so results follow whatever
    /// permission object is current when each check runs.
    /// </summary>
    internal static class RightPermissionChecks
    {

        /// <summary>
        /// NoInlining keeps each check as its own call rather than letting the JIT merge its body
        /// into the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool HasCstbPermission(bool showTip = true)
        {
            try
            {
                // The tip is shown only for the denied case; because ShowDialog is modal, the
                // return below happens only after the user closes the dialog.
                if (Pro.BidQH360.Common.AppGlobal.UserProductPermission == null || !Pro.BidQH360.Common.AppGlobal.UserProductPermission.CSTB)
                {
                    if (showTip) ShowRightTip(ERightType.搜索下载,ResourceStrings.StringTable.GetString(21622));
                }
                // The flag is read again here rather than stored from the test above, so the
                // method returns whatever value the flag holds at this point.
                return Pro.BidQH360.Common.AppGlobal.UserProductPermission.CSTB;
            }
            catch (Exception ex)
            {
                // Any exception is logged with a resource-table message and turned into a denial,
                // so callers never see an exception from a permission check.
                BidQH360ClientLog.Client.Print.Error(ResourceStrings.StringTable.GetString(21638), ex);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool HasCccbPermission(bool showTip = true)
        {
            try
            {
                if (Pro.BidQH360.Common.AppGlobal.UserProductPermission == null || !Pro.BidQH360.Common.AppGlobal.UserProductPermission.CCCB)
                {
                    if (showTip) ShowRightTip(ERightType.消息提醒,ResourceStrings.StringTable.GetString(21668));
                }
                return Pro.BidQH360.Common.AppGlobal.UserProductPermission.CCCB;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error(ResourceStrings.StringTable.GetString(21684), ex);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool HasCtbPermission(bool showTip = true)
        {
            try
            {
                if (Pro.BidQH360.Common.AppGlobal.UserProductPermission == null || !Pro.BidQH360.Common.AppGlobal.UserProductPermission.CTB)
                {
                    if (showTip) ShowRightTip(ERightType.投标跟踪,ResourceStrings.StringTable.GetString(21714));
                }
                return Pro.BidQH360.Common.AppGlobal.UserProductPermission.CTB;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error(ResourceStrings.StringTable.GetString(21726), ex);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool HasCguPermission(bool showTip = true)
        {
            try
            {
                if (Pro.BidQH360.Common.AppGlobal.UserProductPermission == null || !Pro.BidQH360.Common.AppGlobal.UserProductPermission.CGU)
                {
                    if (showTip) ShowRightTip(ERightType.企业用户,ResourceStrings.StringTable.GetString(21752));
                }
                return Pro.BidQH360.Common.AppGlobal.UserProductPermission.CGU;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error(ResourceStrings.StringTable.GetString(21752), ex);
                return false;
            }
        }

        /// <summary>
        /// Unlike the flag checks, this one has no showTip switch: a count over the limit always
        /// shows the dialog.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CheckSuacLimit(int count)
        {
            try
            {
                // The comparison is strictly greater-than, so a count equal to SUAC passes; with
                // SUAC = 50, a count of 50 returns true and 51 shows the tip and returns false.
                if (Pro.BidQH360.Common.AppGlobal.UserProductPermission == null || count > Pro.BidQH360.Common.AppGlobal.UserProductPermission.SUAC)
                {
                    // The limit number is passed as the middle text, with two resource strings
                    // placed before and after it so the dialog reads as one sentence around the
                    // number.
                    ShowRightTipWithDesc(ERightType.最多日访问维度, Pro.BidQH360.Common.AppGlobal.UserProductPermission.SUAC.ToString(),ResourceStrings.StringTable.GetString(21764),ResourceStrings.StringTable.GetString(21786));
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error(ResourceStrings.StringTable.GetString(21864), ex);
                return false;
            }
        }

        /// <summary>
        /// Follows the same pattern as the other flag checks, using the CRK flag and the
        /// ERightType.日志 tip.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool HasCrkPermission(bool showTip = true)
        {
            try
            {
                if (Pro.BidQH360.Common.AppGlobal.UserProductPermission == null || !Pro.BidQH360.Common.AppGlobal.UserProductPermission.CRK)
                {
                    if (showTip) ShowRightTip(ERightType.日志,ResourceStrings.StringTable.GetString(21876));
                }
                return Pro.BidQH360.Common.AppGlobal.UserProductPermission.CRK;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error(ResourceStrings.StringTable.GetString(21876), ex);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool HasCbfPermission(bool showTip = true)
        {
            try
            {
                if (Pro.BidQH360.Common.AppGlobal.UserProductPermission == null || !Pro.BidQH360.Common.AppGlobal.UserProductPermission.CBF)
                {
                    if (showTip) ShowRightTip(ERightType.BI分析,ResourceStrings.StringTable.GetString(21890));
                }
                return Pro.BidQH360.Common.AppGlobal.UserProductPermission.CBF;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error(ResourceStrings.StringTable.GetString(21890), ex);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool HasCbflPermission(bool showTip = true)
        {
            try
            {
                if (Pro.BidQH360.Common.AppGlobal.UserProductPermission == null || !Pro.BidQH360.Common.AppGlobal.UserProductPermission.CBFL)
                {
                    if (showTip) ShowRightTip(ERightType.BI未浏览过,ResourceStrings.StringTable.GetString(21904));
                }
                return Pro.BidQH360.Common.AppGlobal.UserProductPermission.CBFL;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error(ResourceStrings.StringTable.GetString(21904), ex);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool HasCbpPermission(bool showTip = true)
        {
            try
            {
                if (Pro.BidQH360.Common.AppGlobal.UserProductPermission == null || !Pro.BidQH360.Common.AppGlobal.UserProductPermission.CBP)
                {
                    if (showTip) ShowRightTip(ERightType.BI项目预测,ResourceStrings.StringTable.GetString(21916));
                }
                return Pro.BidQH360.Common.AppGlobal.UserProductPermission.CBP;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error(ResourceStrings.StringTable.GetString(21934), ex);
                return false;
            }
        }

        /// <summary>
        /// Tests the same CBP flag as HasCbpPermission and returns the same result; only the
        /// resource strings used for the tip and the log differ.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool HasCbpPermissionSecond(bool showTip = true)
        {
            try
            {
                if (Pro.BidQH360.Common.AppGlobal.UserProductPermission == null || !Pro.BidQH360.Common.AppGlobal.UserProductPermission.CBP)
                {
                    if(showTip) ShowRightTip(ERightType.BI项目预测,ResourceStrings.StringTable.GetString(21946));
                }
                return Pro.BidQH360.Common.AppGlobal.UserProductPermission.CBP;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error(ResourceStrings.StringTable.GetString(21964), ex);
                return false;
            }
        }

        /// <summary>
        /// Opens the tip window modally over the main window and returns after it is closed;
        /// callers run it on the UI thread, since it creates and shows a window.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ShowRightTip(ERightType rightType,string message)
        {
            var gp = new SystemRightTip(rightType,message);
            // Setting Owner ties the dialog to the main window so it stays above that window while
            // open.
            gp.Owner = Pro.BidQH360.Client.BidKeyword.SetMainManager.MainForm;
            gp.ShowDialog();
        }

        /// <summary>
        /// Fills the three text blocks of the tip window directly so the limit value appears
        /// between its prefix and suffix text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ShowRightTipWithDesc(ERightType rightType, string desc,string descPre,string descEnd)
        {
            // desc is also passed to the constructor as the message; the later assignment to
            // TextBlock_Desc sets that block explicitly.
            var gp = new SystemRightTip(rightType,desc);
            gp.TextBlock_DescPre.Text = descPre;
            gp.TextBlock_Desc.Text = desc;
            gp.TextBlock_DescEnd.Text = descEnd;
            gp.Owner = Pro.BidQH360.Client.BidKeyword.SetMainManager.MainForm;
            gp.ShowDialog();
        }

        /// <summary>
        /// Queries a right without any UI, because every delegated check is called with showTip set
        /// to false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CheckRight(ERightType rType)
        {
            switch (rType)
            {
                case ERightType.搜索下载:
                    return HasCstbPermission(false);
                case ERightType.消息提醒:
                    return HasCccbPermission(false);
                case ERightType.投标跟踪:
                    return HasCtbPermission(false);
                case ERightType.企业用户:
                    return HasCguPermission(false);
                // This right is a numeric daily limit rather than a yes/no flag, so it cannot be
                // decided without a count and is reported as allowed here; callers that have a
                // count use CheckSuacLimit.
                case ERightType.最多日访问维度:
                    return true;
                case ERightType.日志:
                    return HasCrkPermission(false);
                case ERightType.BI分析:
                    return HasCbfPermission(false);
                case ERightType.BI未浏览过:
                    return HasCbflPermission(false);
                // Uses HasCbpPermission, not HasCbpPermissionSecond, though both read the same CBP
                // flag and give the same result when no tip is shown.
                case ERightType.BI项目预测:
                    return HasCbpPermission(false);
                // Any ERightType value not listed above is treated as not granted.
                default:
                    return false;
            }
        }
    }
}
