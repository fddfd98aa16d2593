/*
 * Gates client features on the signed-in user's product permissions, read from
 * AppGlobal.UserProductPermission. Each Check…Right method tests one permission flag, or for
 * quick-add a count limit. When the right is missing and tip is true, it opens a modal
 * SystemRightTip over the main window before returning. Any exception is logged and turns into
 * false, including one raised by reading from a null permission object. CheckRight maps an
 * ERightType to the matching check with tip switched off, so callers can test a right without any
 * dialog.
 */
using System;
using System.Windows;
using Pro.Bidding;
using Pro.Bidding.BidEnum;
using static Pro.Bidding.Enum.BidEnum;
using Pro.BidShenma.Client.BidKeyword;
using Pro.BidShenma.Client.BidSystem;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Common;
using Pro.BidShenma.DBFactory.Model.BidConfig;
namespace Confirmations
{
    internal static class RightChecker
    {
        /// <summary>
        /// 创建计划权限（order:0）
        /// </summary>
        internal static bool CheckCstbRight(bool tip = true)
        {
            try
            {
                // The tip is shown only when the right is missing. The return on the next line
                // still reads the CSTB flag, so a null permission object throws there and the
                // catch below reports false.
                if (AppGlobal.UserProductPermission == null || !AppGlobal.UserProductPermission.CSTB) { if (tip) ShowTip(ERightType.R_CSTB, "baidu"); };
                return AppGlobal.UserProductPermission.CSTB;
            }
            catch (Exception ex)
            {
               
                BidShenmaClientLog.Client.Print.Error("这里要加语言包 CST:", ex);
                // Any failure counts as the right being absent, so callers never see an exception
                // from a check.
                return false;
            }
        }
        /// <summary>
        /// 创建计划权限（order:1）
        /// </summary>
        internal static bool CheckCccbRight(bool tip = true)
        {
            try
            {
                // Same pattern as CheckCstbRight, applied to the CCCB flag with an R_CCCB tip.
                if (AppGlobal.UserProductPermission == null || !AppGlobal.UserProductPermission.CCCB) { if (tip) ShowTip(ERightType.R_CCCB, "Baidu"); };
                return AppGlobal.UserProductPermission.CCCB;
            }
            catch (Exception ex)
            {

                BidShenmaClientLog.Client.Print.Error("这里要加语言包 CCCB:", ex);
                return false;
            }
        }

        /// <summary>
        /// 投放树状图（order:8）
        /// </summary>
        internal static bool CheckCtbRight(bool tip = true)
        {

            try
            {
                // Same pattern on the CTB flag. With tip off, a missing right just returns false,
                // or throws into the catch if the permission object is null.
                if (AppGlobal.UserProductPermission == null || !AppGlobal.UserProductPermission.CTB) { if (tip) ShowTip(ERightType.R_CTB, "Baidu"); };
                return AppGlobal.UserProductPermission.CTB;
            }
            catch (Exception ex)
            {

                BidShenmaClientLog.Client.Print.Error("这里要加语言包 CTB:", ex);
                return false;
            }
        }

        /// <summary>
        /// 删除计划,关键词,创意权限（order:2）
        /// </summary>
        internal static bool CheckCguRight(bool tip = true)
        {
            try
            {
                // The CGU flag gates deleting plans, keywords and creatives. The check is
                // otherwise identical to the others.
                if (AppGlobal.UserProductPermission == null || !AppGlobal.UserProductPermission.CGU) { if (tip) ShowTip(ERightType.R_CGU, "Baidu"); };
                return AppGlobal.UserProductPermission.CGU;
            }
            catch (Exception ex)
            {
                 
                BidShenmaClientLog.Client.Print.Error("这里要加语言包 CGU:", ex);
                return false;
            }
        }

        /// <summary>
        /// 快速添加权限（order:3）
        /// </summary>
        internal static bool CheckSpeedAccountRight(bool tip = true)
        {
            try
            {
                // Only entries in AppGlobal.AddSpeedAccounts whose AccountType is Account count
                // toward the limit. Other entry types are ignored.
                int count = 0;
                foreach (MBAccountAddView account in AppGlobal.AddSpeedAccounts)
                {
                    if (account.AccountType == Pro.Bidding.Enum.BidEnum.EAccountType.Account) count++;
                }
                // The limit is reached once the count equals SUAC. For example, with SUAC 3, two
                // Account entries pass and three fail. A null permission object also fails here,
                // and with tip on, the SUAC read for the message throws into the catch.
                if (AppGlobal.UserProductPermission == null || count >= AppGlobal.UserProductPermission.SUAC)
                {
                    if (tip)
                    {
                        // Uses the text overload, so the dialog reads as the prefix text, then the
                        // limit number, then the suffix text.
                        ShowTip(ERightType.BA_SUAC, AppGlobal.UserProductPermission.SUAC.ToString(), "快速添加已达上限，最多能添加", "个百度账户。获取更多权益，欢迎联系客服：Baidu");
                    }
                    // The dialog is shown before this return, so the user sees the limit message
                    // and the caller still gets false.
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {

                BidShenmaClientLog.Client.Print.Error("这里要加语言包 SUAC:", ex);
                return false;
            }
        }

        /// <summary>
        /// 关键词优化权限（order:4）
        /// </summary>
        internal static bool CheckCrkRight(bool tip = true)
        {
            try
            {
                // Same flag-and-tip pattern for the CRK keyword-optimisation right.
                if (AppGlobal.UserProductPermission == null || !AppGlobal.UserProductPermission.CRK) { if (tip) ShowTip(ERightType.R_CRK, "Baidu"); };
                return AppGlobal.UserProductPermission.CRK;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("这里要加语言包 CRK:", ex);
                return false;
            }
        }


        /// <summary>
        /// 修改计划基本份数权限（order:5）
        /// </summary>
        internal static bool CheckCbfRight(bool tip = true)
        {
            try
            {
                // Same pattern for the CBF right.
                if (AppGlobal.UserProductPermission == null || !AppGlobal.UserProductPermission.CBF) { if (tip) ShowTip(ERightType.R_CBF, "Baidu"); };
                return AppGlobal.UserProductPermission.CBF;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("这里要加语言包 CBF:", ex);
                return false;
            }
        }

        /// <summary>
        /// 打开基本份数工具权限（order:6）
        /// </summary>
        internal static bool CheckCbflRight(bool tip = true)
        {

            try
            {
                // Same pattern for the CBFL right.
                if (AppGlobal.UserProductPermission == null || !AppGlobal.UserProductPermission.CBFL) { if (tip) ShowTip(ERightType.R_CBFL, "Baidu"); };
                return AppGlobal.UserProductPermission.CBFL;
            }
            catch (Exception ex)
            {
               
                BidShenmaClientLog.Client.Print.Error("这里要加语言包 CBFL:", ex);
                return false;
            }
        }

        /// <summary>
        /// 打开预览权限（order:7）
        /// </summary>
        internal static bool CheckCbpRight(bool tip = true)
        {
            try
            {
                // Same pattern for the CBP right. CheckRight routes R_CBP to this method.
                if (AppGlobal.UserProductPermission == null || !AppGlobal.UserProductPermission.CBP) { if (tip) ShowTip(ERightType.R_CBP, "Baidu"); };
                return AppGlobal.UserProductPermission.CBP;
            }
            catch (Exception ex)
            {

                BidShenmaClientLog.Client.Print.Error("这里要加语言包 CBP:", ex);
                return false;
            }
        }

        /// <summary>
        /// 打开预览权限（order:8）
        /// </summary>
        internal static bool CheckCbpRightAlt(bool tip = true)
        {
            try
            {
                // Repeats the CBP check and tip of CheckCbpRight exactly, so both methods give the
                // same answer.
                if (AppGlobal.UserProductPermission == null || !AppGlobal.UserProductPermission.CBP) { if (tip) ShowTip(ERightType.R_CBP, "Baidu"); };
                return AppGlobal.UserProductPermission.CBP;
            }
            catch (Exception ex)
            {

                BidShenmaClientLog.Client.Print.Error("这里要加语言包 CBP:", ex);
                return false;
            }
        }
        /// <summary>
        /// Shows the dialog modally, owned by the main window, so the calling check does not return
        /// until the user closes it.
        /// </summary>
        static void ShowTip(ERightType type, string account)
        {
            SystemRightTip tip = new SystemRightTip(type, account);
            tip.Owner = SetMainManager.MainForm;
            tip.ShowDialog();
        }
        /// <summary>
        /// desc is passed both to the dialog constructor and to the middle text block. descPre and
        /// descEnd replace the text around it.
        /// </summary>
        static void ShowTip(ERightType type, string desc, string descPre, string descEnd)
        {
            SystemRightTip tip = new SystemRightTip(type, desc);
            tip.TextBlock_DescPre.Text = descPre;
            tip.TextBlock_Desc.Text = desc;
            tip.TextBlock_DescEnd.Text = descEnd;
            tip.Owner = SetMainManager.MainForm;
            tip.ShowDialog();
        }


        /// <summary>
        /// Passes tip false to every check, so no dialog ever appears from here. Any type not
        /// listed in the switch returns false.
        /// </summary>
        public static bool CheckRight(ERightType type)
        {
            switch (type)
            {
                case ERightType.R_CSTB: return CheckCstbRight(false);
                case ERightType.R_CCCB: return CheckCccbRight(false);
                case ERightType.R_CTB: return CheckCtbRight(false);
                case ERightType.R_CGU: return CheckCguRight(false);
                case ERightType.BA_SUAC: return CheckSpeedAccountRight(false);
                case ERightType.R_CRK: return CheckCrkRight(false);
                case ERightType.R_CBF: return CheckCbfRight(false);
                case ERightType.R_CBFL: return CheckCbflRight(false);
                case ERightType.R_CBP: return CheckCbpRight(false);
                default: return false;
            }
        }
    }
}
