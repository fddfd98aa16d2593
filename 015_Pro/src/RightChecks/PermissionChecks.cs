/*
 * Gates product features on the current user's permission record, AppGlobal.UserProductPermission.
 * Each Check method reads one flag or limit from that record. When the feature is unavailable and
 * showTip is true, it opens a SystemRightTip owned by the main window and then returns false.
 * CheckRight maps an ERightType to the matching check with tips turned off, so callers can ask
 * about access without any dialog. Each Check method logs its own exceptions and reports them as
 * false.
 */
using Pro.Bidding.Enum;
using Pro.BidShenma.Client.BidKeyword;
using Pro.BidShenma.Client.BidSystem;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Common;
using System;
using System.Reflection;

namespace RightChecks
{
    internal static class PermissionChecks
    {
        /// <summary>
        /// NoInlining keeps the method in its own stack frame, so the name logged by
        /// GetCurrentMethod in the catch is this method's.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static bool CheckCstbPermission(bool showTip = true)
        {
            bool result;
            try
            {
                // A missing permission record and a false CSTB flag both count as no access when
                // deciding whether to show the tip.
                bool flag = AppGlobal.UserProductPermission == null || !AppGlobal.UserProductPermission.CSTB;
                if (flag)
                {
                    bool flag2 = showTip;
                    if (flag2)
                    {
                        ShowRightTip(ERightType.SouCi, CommonString.OpenSouCiExeErrorFrmat);
                    }
                }

                // The result is read from the record even when the record is null. In that case
                // the read throws after any requested tip has been shown, and the catch returns
                // false.
                result = AppGlobal.UserProductPermission.CSTB;
            }

            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error(MethodBase.GetCurrentMethod().Name, ex);
                result = false;
            }

            return result;
        }



        /// <summary>
        /// Uses the same pattern as CheckCstbPermission, with the CCCB flag and the ChaoChuang tip.
        /// </summary>
        internal static bool CheckCccbPermission(bool showTip = true)
        {
            bool result;
            try
            {
                bool flag = AppGlobal.UserProductPermission == null || !AppGlobal.UserProductPermission.CCCB;
                if (flag)
                {
                    bool flag2 = showTip;
                    if (flag2)
                    {
                        ShowRightTip(ERightType.ChaoChuang, CommonString.OpenChaoChuangExeErrorFrmat);
                    }
                }

                // As in the other flag checks, a null record makes this read throw, and the method
                // returns false through the catch.
                result = AppGlobal.UserProductPermission.CCCB;
            }

            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error(MethodBase.GetCurrentMethod().Name, ex);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Uses the same pattern, gating on the CGU flag and showing the BidGuiji tip when access
        /// is missing.
        /// </summary>
        internal static bool CheckCguPermission(bool showTip = true)
        {
            bool result;
            try
            {
                bool flag = AppGlobal.UserProductPermission == null || !AppGlobal.UserProductPermission.CGU;
                if (flag)
                {
                    bool flag2 = showTip;
                    if (flag2)
                    {
                        ShowRightTip(ERightType.BidGuiji, CommonString.OpenBidGuiJutExeErrorFrmat);
                    }
                }

                result = AppGlobal.UserProductPermission.CGU;
            }

            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error(MethodBase.GetCurrentMethod().Name, ex);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Only accounts of type NormalAccount in AddSpeedAccounts count toward the SUAC limit;
        /// every other account type is skipped.
        /// </summary>
        internal static bool CheckAccountLimit(bool showTip = true)
        {
            bool result;
            try
            {
                int num = 0;
                foreach (Pro.BidShenma.DBFactory.Model.BidConfig.MBAccountAddView mbaccountAddView in AppGlobal.AddSpeedAccounts)
                {
                    bool flag = mbaccountAddView.AccountType == BidEnum.EAccountType.NormalAccount;
                    if (flag)
                    {
                        num++;
                    }
                }

                // Reaching the limit means no more accounts may be added. With SUAC 3, three
                // normal accounts give 3 >= 3 and the result is false, while two give true. A null
                // record also takes this branch.
                bool flag2 = AppGlobal.UserProductPermission == null || num >= AppGlobal.UserProductPermission.SUAC;
                if (flag2)
                {
                    bool flag3 = showTip;
                    if (flag3)
                    {
                        // The message embeds the SUAC number. With a null record this read throws,
                        // so a null record with showTip true ends in the catch instead of a
                        // dialog, and the method still returns false.
                        string txt = CommonString.AccountIdNullError + AppGlobal.UserProductPermission.SUAC + CommonString.SpeedAccount;

                        // The custom tip is used so that the description, label and button text
                        // can all be replaced; the button text comes from the language resources.
                        ShowCustomRightTip(ERightType.SpeedAccCount, txt, CommonString.UpdateSpeedAccount, LanguageResourcesHelper.GetTextString(ID.Common_UpdateProgramNow));
                    }

                    result = false;
                }

                else
                {
                    result = true;
                }
            }

            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error(MethodBase.GetCurrentMethod().Name, ex);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Uses the same pattern, gating on the CRK flag and showing the RongkangMoni tip.
        /// </summary>
        internal static bool CheckCrkPermission(bool showTip = true)
        {
            bool result;
            try
            {
                bool flag = AppGlobal.UserProductPermission == null || !AppGlobal.UserProductPermission.CRK;
                if (flag)
                {
                    bool flag2 = showTip;
                    if (flag2)
                    {
                        ShowRightTip(ERightType.RongkangMoni, CommonString.OpenRongKangMoniUIErrorFrmat);
                    }
                }

                result = AppGlobal.UserProductPermission.CRK;
            }

            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error(MethodBase.GetCurrentMethod().Name, ex);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Uses the same pattern, gating on the CBF flag and showing the KaiQiangBidFast tip with
        /// the generic right message.
        /// </summary>
        internal static bool CheckCbfPermission(bool showTip = true)
        {
            bool result;
            try
            {
                bool flag = AppGlobal.UserProductPermission == null || !AppGlobal.UserProductPermission.CBF;
                if (flag)
                {
                    bool flag2 = showTip;
                    if (flag2)
                    {
                        ShowRightTip(ERightType.KaiQiangBidFast, CommonString.OpenRightErrorFormat);
                    }
                }

                result = AppGlobal.UserProductPermission.CBF;
            }

            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error(MethodBase.GetCurrentMethod().Name, ex);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Uses the same pattern, gating on the CBFL flag and showing the KaiQiangBidFastLsit tip.
        /// </summary>
        internal static bool CheckCbflPermission(bool showTip = true)
        {
            bool result;
            try
            {
                bool flag = AppGlobal.UserProductPermission == null || !AppGlobal.UserProductPermission.CBFL;
                if (flag)
                {
                    bool flag2 = showTip;
                    if (flag2)
                    {
                        ShowRightTip(ERightType.KaiQiangBidFastLsit, CommonString.OpenKqExeErrorFormat);
                    }
                }

                result = AppGlobal.UserProductPermission.CBFL;
            }

            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error(MethodBase.GetCurrentMethod().Name, ex);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Uses the same pattern, gating on the CBP flag and showing the BidPlanCopy tip.
        /// </summary>
        internal static bool CheckCbpPermission(bool showTip = true)
        {
            bool result;
            try
            {
                bool flag = AppGlobal.UserProductPermission == null || !AppGlobal.UserProductPermission.CBP;
                if (flag)
                {
                    bool flag2 = showTip;
                    if (flag2)
                    {
                        ShowRightTip(ERightType.BidPlanCopy, CommonString.OpenRightNoticePlanCopySetFormat);
                    }
                }

                result = AppGlobal.UserProductPermission.CBP;
            }

            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error(MethodBase.GetCurrentMethod().Name, ex);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Builds the standard tip for one right with the given message, sets
        /// SetMainManager.MainForm as its Owner and opens it through ShowDialog.
        /// </summary>
        private static void ShowRightTip(ERightType rightID, string msg)
        {
            SystemRightTip systemRightTip = new SystemRightTip(rightID, msg);
            systemRightTip.Owner = SetMainManager.MainForm;
            systemRightTip.ShowDialog();
        }



        /// <summary>
        /// Builds the tip from the right alone, then overwrites its description, label and button
        /// text with the caller's strings before opening it the same way as ShowRightTip.
        /// </summary>
        private static void ShowCustomRightTip(ERightType rightID, string tipStr, string txt, string btnStr)
        {
            SystemRightTip systemRightTip = new SystemRightTip(rightID);
            systemRightTip.TextBlock_Desc.Text = tipStr;
            systemRightTip.Label_TsQ.Content = txt;
            systemRightTip.Button_TsExe.Content = btnStr;
            systemRightTip.Owner = SetMainManager.MainForm;
            systemRightTip.ShowDialog();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        public static bool CheckRight(ERightType cid)
        {
            bool result;
            // Every case passes showTip as false, so this lookup never opens a dialog; any
            // ERightType without a case is denied.
            switch (cid)
            {
                case ERightType.SouCi:
                    result = CheckCstbPermission(false);
                    break;
                case ERightType.ChaoChuang:
                    result = CheckCccbPermission(false);
                    break;
                case ERightType.BidGuiji:
                    result = CheckCguPermission(false);
                    break;
                case ERightType.SpeedAccCount:
                    result = CheckAccountLimit(false);
                    break;
                case ERightType.RongkangMoni:
                    result = CheckCrkPermission(false);
                    break;
                case ERightType.KaiQiangBidFast:
                    result = CheckCbfPermission(false);
                    break;
                case ERightType.KaiQiangBidFastLsit:
                    result = CheckCbflPermission(false);
                    break;
                case ERightType.BidPlanCopy:
                    result = CheckCbpPermission(false);
                    break;
                default:
                    result = false;
                    break;
            }
            return result;
        }
    }
}
