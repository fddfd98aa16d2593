/*
 * Gates product features on the current user's permissions held in
 * AppGlobal.UserProductPermission. Each Require method reads one boolean flag, optionally opens a
 * modal tip window owned by the main form when the flag is off, and returns that flag. Any
 * exception is logged and turned into false, including the one raised when the permission object
 * is null. Two methods compare account counts against the numeric SUAC limit instead of a flag.
 * IsRightGranted maps an ERightType to the matching check with the tip suppressed, so callers can
 * query a right without any dialog.
 */
using Pro.Bidding.BidEnum;
using Pro.BidSogou.BidManager;
using Pro.BidSogou.Client.Common;
using Pro.BidSogou.Client.BidKeyword;
using Pro.BidSogou.Common;
using System;
using System.Runtime.CompilerServices;
using System.Windows;

namespace RightsGuard
{
    internal static class RightsChecker
    {
        /// <summary>
        /// NoInlining keeps each check as its own method in the call stack rather than folded into
        /// its caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RequireCstbRight(bool showTip = true)
        {
            try
            {
                // The tip only decides whether a dialog opens; there is no early return, so the
                // flag read below is still the result. If the permission object is null the tip
                // may appear and the read then throws, which the catch turns into false.
                if (AppGlobal.UserProductPermission == null || !AppGlobal.UserProductPermission.CSTB)
                    if (showTip) ShowRightTip(ERightType.ST, StringLookup.StringTable.XYTDaPH3YJ(21458));
                return AppGlobal.UserProductPermission.CSTB;
            }
            catch (Exception ex)
            {
                BidSogouClientLog.Client.Print.Error(StringLookup.StringTable.XYTDaPH3YJ(21474), ex);
                // A failure of any kind denies the right instead of propagating to the caller.
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RequireCccbRight(bool showTip = true)
        {
            try
            {
                // Same shape as the ST check, here for the CCCB flag with the CCC tip.
                if (AppGlobal.UserProductPermission == null || !AppGlobal.UserProductPermission.CCCB)
                    if (showTip) ShowRightTip(ERightType.CCC, StringLookup.StringTable.XYTDaPH3YJ(21504));
                return AppGlobal.UserProductPermission.CCCB;
            }
            catch (Exception ex)
            {
                BidSogouClientLog.Client.Print.Error(StringLookup.StringTable.XYTDaPH3YJ(21520), ex);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RequireCtbRight(bool showTip = true)
        {
            try
            {
                // Same shape, for the CTB flag with the TB tip.
                if (AppGlobal.UserProductPermission == null || !AppGlobal.UserProductPermission.CTB)
                    if (showTip) ShowRightTip(ERightType.TB, StringLookup.StringTable.XYTDaPH3YJ(21550));
                return AppGlobal.UserProductPermission.CTB;
            }
            catch (Exception ex)
            {
                BidSogouClientLog.Client.Print.Error(StringLookup.StringTable.XYTDaPH3YJ(21562), ex);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RequireCguRight(bool showTip = true)
        {
            try
            {
                // Same shape, for the CGU flag with the GU tip.
                if (AppGlobal.UserProductPermission == null || !AppGlobal.UserProductPermission.CGU)
                    if (showTip) ShowRightTip(ERightType.GU, StringLookup.StringTable.XYTDaPH3YJ(21588));
                return AppGlobal.UserProductPermission.CGU;
            }
            catch (Exception ex)
            {
                BidSogouClientLog.Client.Print.Error(StringLookup.StringTable.XYTDaPH3YJ(21588), ex);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RequireSpeedAccountLimit(bool showTip = true)
        {
            try
            {
                int pc = 0;
                // Counts only speed accounts whose AccountType is 百度; accounts of other types do
                // not count toward the limit.
                foreach (var item in BidSpeedAccountManager.SpeedAccounts)
                {
                    if (item.AccountType == Pro.Bidding.Enum.BidEnum.EAccountType.百度)
                        pc++;
                }
                // The >= means the check fails once the count already equals the limit, so it
                // tells whether one more account fits: with SUAC 3, two matching accounts pass and
                // three fail.
                if (AppGlobal.UserProductPermission == null || pc >= AppGlobal.UserProductPermission.SUAC)
                {
                    if (showTip)
                    {
                        // SUAC is read here for the tip text, so with a null permission object
                        // this read throws before any dialog opens and the catch returns false.
                        ShowRightTipWithDescription(ERightType.SUAC, AppGlobal.UserProductPermission.SUAC.ToString(), StringLookup.StringTable.XYTDaPH3YJ(21600), StringLookup.StringTable.XYTDaPH3YJ(21622));
                    }
                    // False is returned whether or not the tip was shown.
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                BidSogouClientLog.Client.Print.Error(StringLookup.StringTable.XYTDaPH3YJ(21700), ex);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsWithinAccountLimit(int accountCount)
        {
            try
            {

                // Unlike RequireSpeedAccountLimit this uses >, so a count equal to the limit
                // passes: with SUAC 3, a count of 3 is allowed and 4 is refused. There is no
                // showTip switch, so a refusal always opens the dialog.
                if (AppGlobal.UserProductPermission == null || accountCount > AppGlobal.UserProductPermission.SUAC)
                {
                    // The limit number is placed between two fixed texts to form the description
                    // shown in the tip.
                    var preString = StringLookup.StringTable.XYTDaPH3YJ(21712) + AppGlobal.UserProductPermission.SUAC.ToString() + StringLookup.StringTable.XYTDaPH3YJ(21734);
                    ShowRightTipWithDescription(ERightType.SUAC, preString, StringLookup.StringTable.XYTDaPH3YJ(21778), StringLookup.StringTable.XYTDaPH3YJ(21800));
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                BidSogouClientLog.Client.Print.Error(StringLookup.StringTable.XYTDaPH3YJ(21700), ex);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RequireCrkRight(bool showTip = true)
        {
            try
            {
                // Same shape, for the CRK flag with the RK tip.
                if (AppGlobal.UserProductPermission == null || !AppGlobal.UserProductPermission.CRK)
                    if (showTip) ShowRightTip(ERightType.RK, StringLookup.StringTable.XYTDaPH3YJ(21816));
                return AppGlobal.UserProductPermission.CRK;
            }
            catch (Exception ex)
            {
                BidSogouClientLog.Client.Print.Error(StringLookup.StringTable.XYTDaPH3YJ(21816), ex);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RequireCbfRight(bool showTip = true)
        {
            try
            {
                // Same shape, for the CBF flag with the BF tip.
                if (AppGlobal.UserProductPermission == null || !AppGlobal.UserProductPermission.CBF)
                {
                    if (showTip) ShowRightTip(ERightType.BF, StringLookup.StringTable.XYTDaPH3YJ(21830));
                }
                return AppGlobal.UserProductPermission.CBF;

            }
            catch (Exception ex)
            {
                BidSogouClientLog.Client.Print.Error(StringLookup.StringTable.XYTDaPH3YJ(21830), ex);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RequireCbflRight(bool showTip = true)
        {
            try
            {
                // Same shape, for the CBFL flag with the BFL tip.
                if (AppGlobal.UserProductPermission == null || !AppGlobal.UserProductPermission.CBFL)
                    if (showTip) ShowRightTip(ERightType.BFL, StringLookup.StringTable.XYTDaPH3YJ(21844));
                return AppGlobal.UserProductPermission.CBFL;
            }
            catch (Exception ex)
            {
                BidSogouClientLog.Client.Print.Error(StringLookup.StringTable.XYTDaPH3YJ(21844), ex);
                return false;
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RequireCbpRight(bool showTip = true)
        {
            try
            {
                // Same shape, for the CBP flag with the BP tip.
                if (AppGlobal.UserProductPermission == null || !AppGlobal.UserProductPermission.CBP)
                    if (showTip) ShowRightTip(ERightType.BP, StringLookup.StringTable.XYTDaPH3YJ(21856));
                return AppGlobal.UserProductPermission.CBP;
            }
            catch (Exception ex)
            {
                BidSogouClientLog.Client.Print.Error(StringLookup.StringTable.XYTDaPH3YJ(21874), ex);
                return false;
            }
        }

        /// <summary>
        /// Checks the same CBP flag as RequireCbpRight and differs only in the tip and log texts;
        /// IsRightGranted routes BP to the other method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RequireCbpRightSecond(bool showTip = true)
        {
            try
            {
                if (AppGlobal.UserProductPermission == null || !AppGlobal.UserProductPermission.CBP)
                    if (showTip) ShowRightTip(ERightType.BP, StringLookup.StringTable.XYTDaPH3YJ(21886));
                return AppGlobal.UserProductPermission.CBP;
            }
            catch (Exception ex)
            {
                BidSogouClientLog.Client.Print.Error(StringLookup.StringTable.XYTDaPH3YJ(21904), ex);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ShowRightTip(ERightType eRightType, string pre)
        {
            // ShowDialog blocks until the user closes the window, so the calling check returns
            // only after that.
            SystemRightTip win = new SystemRightTip(eRightType, pre);
            // Setting Owner ties the modal window to the main form.
            win.Owner = SetMainManager.MainForm;
            win.ShowDialog();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ShowRightTipWithDescription(ERightType eRightType, string Desc, string DescPre, string DescEnd)
        {
            // Desc goes both to the constructor and to TextBlock_Desc, with the prefix and suffix
            // blocks filled beside it.
            SystemRightTip win = new SystemRightTip(eRightType, Desc);
            win.TextBlock_DescPre.Text = DescPre;
            win.TextBlock_Desc.Text = Desc;
            win.TextBlock_DescEnd.Text = DescEnd;
            win.Owner = SetMainManager.MainForm;
            // All three text blocks are set before ShowDialog, so they are in place when the
            // window opens.
            win.ShowDialog();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsRightGranted(ERightType eRightType)
        {
            // Every check runs with showTip false, so no dialog opens here. SUAC goes through the
            // speed account count check, and BP goes to RequireCbpRight rather than the second
            // variant.
            switch (eRightType)
            {
                case ERightType.ST: return RequireCstbRight(false);
                case ERightType.CCC: return RequireCccbRight(false);
                case ERightType.TB: return RequireCtbRight(false);
                case ERightType.GU: return RequireCguRight(false);
                case ERightType.SUAC: return RequireSpeedAccountLimit(false);
                case ERightType.RK: return RequireCrkRight(false);
                case ERightType.BF: return RequireCbfRight(false);
                case ERightType.BFL: return RequireCbflRight(false);
                case ERightType.BP: return RequireCbpRight(false);
                // A type without a case here is treated as not granted.
                default: return false;
            }
        }
    }
}
