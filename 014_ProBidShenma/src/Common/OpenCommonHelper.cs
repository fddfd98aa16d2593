/*
 * Opens a contact chat link through the shell, using the first link of the "手机(QQ)" group in
 * AppGlobal.SoftAboutUs when one exists and the built-in fallback URL otherwise, and logs any
 * failure instead of throwing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using Jwsem.MainSDK.V2.MyModels.Soft;
using Jwsem.MainSDK.V2;

namespace Pro.BidShenma.Common
{
    /// <summary>
    /// 打开页面内容帮助类
    /// </summary>
    public class OpenCommonHelper
    {
        /// <summary>
        /// 打开主公QQ
        /// </summary>
        public static void OpenOfficerQQ()
        {
            try
            {
                string sOpenPath = "http://wpa.qq.com/msgrd?v=3&uin=2913732938&site=qq&menu=yes";
                if (AppGlobal.SoftAboutUs != null)
                {
                    // Both sides are lowercased, so the group name matches without regard to case;
                    // Find returns null when no group matches, and the fallback stays in use.
                    var oQQ = AppGlobal.SoftAboutUs.Find(x => x.gname.ToLower() == "手机(QQ)".ToLower());
                    if (oQQ != null)
                    {
                        // A matching group with an empty or null list also leaves the fallback in
                        // place.
                        if (oQQ.list != null && oQQ.list.Count > 0)
                        {
                            sOpenPath = oQQ.list[0].link;
                        }
                    }
                }

                // UseShellExecute = true lets the URL open in the default handler rather than
                // being started as an executable path.
                Process.Start(new ProcessStartInfo(sOpenPath) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                BidShenmaLog.Common.Print.Error("OpenCommonHelper 打开QQ失败.", ex);
            }
        }
    }
}
