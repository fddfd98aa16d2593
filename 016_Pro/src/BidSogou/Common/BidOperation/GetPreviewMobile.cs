/*
 * Mobile counterpart of the PC preview fetch, with the same one-second pacing, 65-second
 * per-account pause and login fallback. It calls the mobile page preview instead and marks login
 * requests with IsMobile true. Its lock strings, timestamp and StopDic are separate from the PC
 * ones, so PC and mobile calls are paced and paused independently.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Pro.API.Sogou;
using Pro.API.Sogou.Common;
using Pro.API.Sogou.Services;
using Pro.ProBiddingAd.Sogou;
using Pro.BidSogou.BidManager.Enum;
using Pro.BidSogou.BidManager.Model;
using Pro.Common;
using Pro.PlatformSogou;
using Pro.BidSogou.Common;
using System.Windows.Forms;
using Pro.Bidding;
using log4net;
namespace Pro.BidSogou.Common.BidOperation
{
    public class GetPreviewMobile
    {
        #region 预览任务队列
        public static readonly string sogoupreviewtimelockmobile = "Sogou.PreviewTimeLockMobile";//时间锁
        public static readonly string sogoupreviewstoplockmobile = "Sogou.PreviewStopLockMobile";//暂停锁
        public static DateTime EntertTime = DateTime.Now;
        /// <summary>
        /// Pauses recorded here affect only mobile previews for that username.
        /// </summary>
        public static Dictionary<string, DateTime> StopDic = new Dictionary<string, DateTime>();
        /// <summary>
        /// 根据API获取预览页面
        /// </summary>
        /// <returns>可能会返回登陆页面，通过IsAPI属性，可以判断返回的内容是登陆页面，还是API返回的结果</returns>
        public static SogouHtmlResult GetPreviewHtml(SogouAuthHeader authHeader, string keyword, string privincecode, string citycode, GotoLoginDelegate loginmethod,bool OnlyLogin)
        {
            SogouHtmlResult sogouhtmlresult = new SogouHtmlResult();
            string msg = string.Empty;
            lock (sogoupreviewtimelockmobile)
            {
                // Same pacing rule: any gap under 1000 ms is slept off while holding the mobile
                // lock. For example, 250 ms since the last call means a 750 ms sleep.
                long mills = (DateTime.Now - EntertTime).Ticks / 10000;
                mills = mills < 0 ? 0 : mills;
                if (mills < 1000)
                {
                    System.Threading.Thread.Sleep(1000 - Convert.ToInt32(mills));
                }
                EntertTime = DateTime.Now;
            }
            // OnlyLogin set to true, or a pause still in force, skips the API and goes straight to
            // the login delegate.
            if ((!StopDic.ContainsKey(authHeader.Username) || DateTime.Now > StopDic[authHeader.Username]) && !OnlyLogin)
            {
                ServicePagePreview sppreview = new ServicePagePreview(authHeader);
                MyResHeader reshead = sppreview.GetMobilePagePreview(keyword, privincecode, citycode, ref msg);
                // A null header, a failure flag or an empty msg all fall back to login.
                if (reshead == null || reshead.IsFail || string.IsNullOrEmpty(msg))
                {
                    if (reshead != null && reshead.failures != null && reshead.failures.Count > 0 && reshead.failures[0].code == 1024001)
                    {
                        lock (sogoupreviewstoplockmobile)
                        {
                            // Set or reset to 65 seconds from now, so repeated failure codes do
                            // not stack pauses.
                            if (StopDic.ContainsKey(authHeader.Username))
                            {
                                StopDic[authHeader.Username] = System.DateTime.Now.AddSeconds(65);
                            }
                            else { StopDic.Add(authHeader.Username, System.DateTime.Now.AddSeconds(65)); }
                        }
                    }
                    return sogouhtmlresult = new SogouHtmlResult { Html = loginmethod(new SogouLoginInfo { UserName = authHeader.Username, UserPsd = authHeader.Password, Keyword = keyword, Province = privincecode, City = citycode, IsMobile = true }), IsAPI = false };
                }
            }
            else
            {
                return sogouhtmlresult = new SogouHtmlResult { Html = loginmethod(new SogouLoginInfo { UserName = authHeader.Username, UserPsd = authHeader.Password, Keyword = keyword, Province = privincecode, City = citycode, IsMobile = true }), IsAPI = false };
            }
            // IsAPI true tells the caller that Html is API output, not a login page.
            return sogouhtmlresult = new SogouHtmlResult { IsAPI = true, Html = msg };
        }
        #endregion
    }
}
