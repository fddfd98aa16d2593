/*
 * Fetches search-preview HTML for a keyword and region from the Sogou PC page preview service, and
 * strips a block out of decrypted preview HTML. GetPreviewHtml spaces calls at least one second
 * apart across threads sharing the lock. It falls back to a caller-supplied login delegate when
 * the API fails, the account is paused, or only login is requested; IsAPI on the result tells the
 * two outcomes apart. A particular failure code pauses API use for that username for 65 seconds
 * through the shared StopDic. DecodeSogouHtml turns a hex string into bytes, DES-decrypts them,
 * reads them as UTF-8 and removes a block from the markup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.IO;
using System.Security.Cryptography;
using Jwsem.sogouapi.Api;
using Jwsem.sogouapi.Common;
using Pro.BidSogou.BidManager.Enum;
using Pro.BidSogou.BidManager.Model;
using Pro.Common;
using Pro.PlatformSogou;
using Pro.BidSogou.Common;
using System.Data;
using System.Windows.Forms;
using Pro.BidSogou.Common.BidOperation;
using Pro.Bidding;
using log4net;
namespace Pro.BidSogou.Common
{
    public class BQueueManager
    {
        #region 预览任务队列
        public static readonly string sogoupreviewtimelock = "Sogou.PreviewTimeLock";//时间锁
        public static readonly string sogoupreviewstoplock = "Sogou.PreviewStopLock";//暂停锁
        /// <summary>
        /// Time the last caller left the pacing lock, shared by every PC preview call.
        /// </summary>
        public static DateTime EntertTime = DateTime.Now;
        /// <summary>
        /// Maps a username to the time until which API preview is skipped for that account and the
        /// login delegate is used instead.
        /// </summary>
        public static Dictionary<string, DateTime> StopDic = new Dictionary<string, DateTime>();
        /// <summary>
        /// 根据API获取预览页面
        /// </summary>
        /// <returns>可能会返回登陆页面，通过IsAPI属性，可以判断返回的内容是登陆页面，还是API返回的结果</returns>
        public static SogouHtmlResult GetPreviewHtml(SogouAuthHeader authHeader, string keyword, string privincecode, string citycode, GotoLoginDelegate loginmethod, bool Onlylogin)
        {
            SogouHtmlResult sogouhtmlresult = new SogouHtmlResult();
            string msg = string.Empty;
            lock (sogoupreviewtimelock)
            {
                // Ticks are 100 ns, so dividing by 10000 gives elapsed milliseconds, and a
                // negative gap counts as zero. For example, a call made 300 ms after the last one
                // sleeps 700 ms, while one made 1500 ms after does not sleep. Sleeping while
                // holding the lock makes concurrent callers queue and leave one second apart.
                long mills = (DateTime.Now - EntertTime).Ticks / 10000;
                mills = mills < 0 ? 0 : mills;
                if (mills < 1000)
                {
                    System.Threading.Thread.Sleep(1000 - Convert.ToInt32(mills));
                }
                EntertTime = DateTime.Now;
            }
            // The API is tried only when the account has no pause or its pause has passed, and the
            // caller did not ask for login only.
            if ((!StopDic.ContainsKey(authHeader.Username) || DateTime.Now > StopDic[authHeader.Username]) && !Onlylogin)
            {
                ServicePagePreview sppreview = new ServicePagePreview(authHeader);
                MyResHeader reshead = sppreview.GetPCPagePreview(keyword, privincecode, citycode, ref msg);
                // An empty msg counts as failure even when the header reports success, so blank
                // API output also takes the login fallback.
                if (reshead == null || reshead.IsFail || string.IsNullOrEmpty(msg))
                {
                    // Only this first-failure code starts a pause; other failures go straight to
                    // login without blocking later calls.
                    if (reshead != null && reshead.failures != null && reshead.failures.Count > 0 && reshead.failures[0].code == 1024001)
                    {
                        lock (sogoupreviewstoplock)
                        {
                            if (StopDic.ContainsKey(authHeader.Username))
                            {
                                // A repeat hit resets the pause to 65 seconds from now rather than
                                // extending it.
                                StopDic[authHeader.Username] = System.DateTime.Now.AddSeconds(65);
                            }
                            else { StopDic.Add(authHeader.Username, System.DateTime.Now.AddSeconds(65)); }
                        }
                    }
                    return sogouhtmlresult = new SogouHtmlResult { Html = loginmethod(new SogouLoginInfo { UserName = authHeader.Username, UserPsd = authHeader.Password, Keyword = keyword, Province = privincecode, City = citycode, IsMobile = false }), IsAPI = false };
                }
            }
            else
            {
                    return sogouhtmlresult = new SogouHtmlResult { Html = loginmethod(new SogouLoginInfo { UserName = authHeader.Username, UserPsd = authHeader.Password, Keyword = keyword, Province = privincecode, City = citycode, IsMobile = false }), IsAPI = false }; 
            }
            // Reached only on API success; msg holds the page filled in by the by-ref call.
            return sogouhtmlresult = new SogouHtmlResult { IsAPI = true, Html = msg };
        }
        #endregion
    }
    public class SogouLoginInfo
    {
        public string UserName { get; set; }
        public string UserPsd { get; set; }
        public string Keyword { get; set; }
        public string Province { get; set; }
        public string City { get; set; }
        public bool IsMobile { get; set; }
    }
    public class SogouHtmlResult
    {
        public string Html { get; set; }
        /// <summary>
        /// 是否是由API接口返回的Html
        /// </summary>
        public bool IsAPI { get; set; }
    }
    public class DecodeSogouHtml
    {
        /// <summary>
        /// 解密返回的HTML中的结果
        /// </summary>
        public static string Decode(string pToDecrypt, bool isPc)
        {
            DESCryptoServiceProvider desProvider = new DESCryptoServiceProvider();
            desProvider.Mode = CipherMode.ECB;
            // Two hex digits form one byte; an odd trailing digit is dropped by the integer
            // division.
            byte[] inputByteArray = new byte[pToDecrypt.Length / 2];
            for (int x = 0; x < pToDecrypt.Length / 2; x++)
            {
                Int32 i = (Convert.ToInt32(pToDecrypt.Substring(x * 2, 2), 16));
                inputByteArray[x] = (byte)i;
            }
            // ECB does not use the IV, so only the key affects the output. The provider's default
            // padding is checked by FlushFinalBlock, which throws if it does not fit.
            desProvider.Key = HexToByte("EE62EE40F3A8A842");
            desProvider.IV = HexToByte("EE62EE40F3A8A842");
            MemoryStream memoryStream = new MemoryStream();
            CryptoStream cryptoStream = new CryptoStream(memoryStream, desProvider.CreateDecryptor(), CryptoStreamMode.Write);
            cryptoStream.Write(inputByteArray, 0, inputByteArray.Length);
            cryptoStream.FlushFinalBlock();
            return CheckEndHtmlNode(Encoding.GetEncoding("UTF-8").GetString(memoryStream.ToArray()), isPc);
        }
        private static byte[] HexToByte(string hexString)
        {
            char[] charray = hexString.ToArray();
            int len = charray.Length;
            // Expects an even-length string; with an odd length the last two-character slice runs
            // past the end and throws.
            byte[] returnBytes = new byte[len / 2];
            for (int i = 0; i < len; i += 2)
            {
                var sub = new string(charray, i, 2);
                returnBytes[i / 2] = Convert.ToByte(sub, 16);
            }
            return returnBytes;
        }
        private static string CheckEndHtmlNode(string html, bool isPc)
        {
            string ret = html;
            if (string.IsNullOrEmpty(html))
            {
                return ret;
            }
            if (isPc == true)
            {
                int index = html.IndexOf("</body>");
                if (index <= -1) return ret;
                // Finds the last sponsored-wrapper opening before </body>, then the first page
                // nums-wrapper opening after it. count is how many more sponsored-wrapper openings
                // lie between the two, and each one makes the loop skip one more page
                // nums-wrapper.
                int endindex = html.Substring(0, index + 1).LastIndexOf("<div class=\"sponsored-wrapper\">");
                if (endindex <= -1) return ret;
                int bioindex = html.Substring(endindex).IndexOf("<div class=\"page nums-wrapper\">") + endindex;
                string findvalue = html.Substring(endindex + "<div class=\"sponsored-wrapper\">".Length, bioindex - endindex - "<div class=\"sponsored-wrapper\">".Length + 1);
                int count = (findvalue.Length - findvalue.Replace("<div class=\"sponsored-wrapper\">", "").Length) / "<div class=\"sponsored-wrapper\">".Length;
                int lastindex = bioindex;
                int minilength = "<div class=\"page nums-wrapper\">".Length;
                if (count > 0)
                {
                    string last = html.Substring(bioindex + minilength);
                    while (count > 0)
                    {
                        int index2 = last.IndexOf("<div class=\"page nums-wrapper\">");
                        if (index2 > -1)
                        {
                            lastindex += index2 + minilength;
                            last = last.Remove(0, index2 + minilength);
                            count--;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                // Removes from the sponsored-wrapper opening through the end of the last chosen
                // page nums-wrapper opening tag, plus one more character.
                return html.Remove(endindex, lastindex - endindex + minilength + 1);
            }
            else
            {
                // Non-PC pages instead lose the div around the first fb_loop_cover marker.
                return Search_(html, "<div class=\"fb_loop_cover\">");
            }
        }
        private static string Search_(string html, string company)
        {
            int index = html.IndexOf(company);
            string ret = html;
            if (index != -1)
            {
                // The slice ends at the marker's own '<', so left_start is the nearest "<div" that
                // begins before the marker. Example: an earlier "<div" at 4, the marker at 10 and
                // "</div>" at 31 give right_end 30, so 33 characters are removed, positions 4
                // through 36. Returns html unchanged when the marker is absent.
                int left_start = html.Substring(0, index + 1).LastIndexOf("<div");
                int right_end = html.Substring(index + 1).IndexOf("</div>") + index;
                ret = html.Remove(left_start, right_end + "</div>".Length - left_start + 1);
            }
            return ret;
        }
    }
}
