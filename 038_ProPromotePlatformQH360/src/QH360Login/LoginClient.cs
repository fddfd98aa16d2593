/*
 * Logs a user into the QH360 platform over HTTP through a chain of static calls: check whether a
 * captcha is needed, download its image, fetch a login token, post the credentials, exchange the
 * session for access and session tokens, and read account details with those tokens. One
 * caller-owned CookieContainer carries the session from step to step, and each response's cookies
 * are merged into it under a shared lock. The outputs of each call feed later ones: captchaUrl
 * goes to DownloadCaptchaImage, the token and captcha text go to Login, and the access and session
 * tokens go to GetAccountInfo. Every method returns an HttpResult instead of throwing, and it
 * writes its ref outputs only on success.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows;

using Pro.Common;
using Pro.Log;
using Pro.API.QH360;
using Pro.API.QH360.Model;
using Pro.Error.QH360Error;

namespace QH360Login
{
    /// <summary>
    /// Stateless holder for the login steps; the only static state is the lock object, and all
    /// session state lives in the CookieContainer each caller passes in.
    /// </summary>
    class LoginClient
    {

        /// <summary>
        /// A fresh string instance, used only as the monitor for cookie merges, so that threads
        /// sharing one container add response cookies one at a time. Every method that merges
        /// cookies locks on this same object, so any new merge must lock on it too.
        /// </summary>
        public static string CookieLock = Pro.Common.MyTools.NewGuid();



        /// <summary>
        /// Posts a fixed form plus the account to learn whether login needs a captcha. A JSON
        /// fragment cut from the body decides the result: an error message other than one fixed
        /// value means failure, otherwise captchaRequired and captchaUrl are filled from the
        /// captcha model. The ref outputs are left untouched on every failure path.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Pro.PromotePlatformQH360.HttpResult CheckCaptcha(string account, ref bool captchaRequired, ref string captchaUrl, System.Net.CookieContainer cookies)
        {
            // Starts empty; each return path below sets Succeed, and sets ErrorCode and
            // ErrorMessage where they are known.
            Pro.PromotePlatformQH360.HttpResult result = new Pro.PromotePlatformQH360.HttpResult();
            try
            {
                string url = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(850);
                // Dictionary.Add throws on a repeated key; the outer catch would then report a
                // generic failure.
                System.Collections.Generic.IDictionary<string, string> form = new System.Collections.Generic.Dictionary<string, string>();
                string value1 = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(892); string value2 = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(950); string value3 = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(996); string value4 = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1042); string value5 = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1056); string value6 = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1068); string value7 = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1078); string accountValue = account; string value8 = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1114);
                form.Add(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1126), value1); form.Add(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1146), value2);
                form.Add(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1156), value3); form.Add(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1168), value4);
                form.Add(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1186), value5); form.Add(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1214), value6); form.Add(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1220), value7); form.Add(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1226), accountValue); form.Add(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1244), value8);
                // The last argument is null, so this request goes out without the caller's
                // cookies; the container only collects what this response sets.
                System.Net.HttpWebResponse response = Pro.Common.HttpWebResponseUtility.CreatePostHttpResponse(url, form, null, null, System.Text.Encoding.UTF8, null);
                try
                {
                    // A null response means the request got no answer; the finally block skips
                    // disposal in that case.
                    if (response == null)
                    {
                        result.ErrorCode = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1268);
                        result.ErrorMessage = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1274);
                        result.Succeed = false;
                        return result;
                    }
                    // Any non-200 status is failure, with the status name as the code, for example
                    // "NotFound" for 404.
                    if (response.StatusCode != System.Net.HttpStatusCode.OK)
                    {
                        result.ErrorCode = ((object)response.StatusCode).ToString();
                        result.ErrorMessage = response.StatusDescription;
                        result.Succeed = false;
                        return result;
                    }
                    // Cookies set here start the session that later steps send back, so they are
                    // merged before the body is even checked.
                    if (response.Cookies != null && response.Cookies.Count > 0)
                    {
                        lock (CookieLock) { cookies.Add(response.Cookies); }
                    }
                    string content = "";
                    // The body is always decoded as UTF-8, whatever charset the response declares.
                    using (System.IO.StreamReader reader = new System.IO.StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8)) { content = reader.ReadToEnd(); }
                    // An empty body falls through to the final generic failure below.
                    if (!string.IsNullOrEmpty((content)))
                    {
                        // The pattern pulls a JSON fragment out of the body; Singleline lets '.'
                        // match newlines, so a fragment spread over several lines still matches.
                        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1308), ((System.Text.RegularExpressions.RegexOptions)((System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline))));
                        System.Text.RegularExpressions.Match match = regex.Match(content);
                        if (match.Success)
                        {
                            // The same fragment is parsed twice: first as a generic error model,
                            // then as the captcha model. The error check must come first, because
                            // an error reply can also deserialize into a captcha model with empty
                            // fields.
                            Pro.PromotePlatformQH360.ModelResu errorModel = Pro.Common.MyJson.Deserialize<Pro.PromotePlatformQH360.ModelResu>(match.Value);
                            // Only a non-empty message that differs, case-insensitively, from one
                            // fixed value counts as an error. An empty message or the fixed value
                            // moves on to the captcha parse.
                            if (errorModel != null && !string.IsNullOrEmpty(errorModel.errmsg) && errorModel.errmsg.ToLower() != my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1342))
                            {
                                result.ErrorCode = errorModel.errno;
                                // The server's message may contain Unicode escape sequences, which
                                // are converted to readable text before it reaches the caller.
                                result.ErrorMessage = Pro.Common.MyTools.ConvertUnicodeToChinese(errorModel.errmsg);
                                result.Succeed = false;
                                return result;
                            }
                            Pro.PromotePlatformQH360.ModelCaptcha captchaModel = Pro.Common.MyJson.Deserialize<Pro.PromotePlatformQH360.ModelCaptcha>(match.Value);
                            if (captchaModel != null)
                            {
                                // Any flag other than the fixed value, compared in lower case,
                                // means a captcha is required. A null flag throws here, and the
                                // catch turns that into a logged generic failure.
                                if (captchaModel.captchaFlag.ToLower() == my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1350))
                                {
                                    captchaRequired = false;
                                }
                                else
                                {
                                    captchaRequired = true;
                                }
                                // The URL is passed back even when no captcha is required; the
                                // caller decides whether to download it.
                                captchaUrl = captchaModel.captchaUrl;
                                result.Succeed = true;
                                return result;
                            }
                            // Reached when the fragment parses as neither a reportable error nor a
                            // captcha model.
                            result.ErrorMessage = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1364);
                            result.Succeed = false;
                            return result;
                        }
                        // Reached when the body has no fragment that the pattern matches.
                        result.ErrorMessage = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1380);
                        result.Succeed = false;
                        return result;
                    }
                    result.ErrorMessage = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1396);
                    result.Succeed = false;
                    return result;
                }
                finally { if (response != null) { ((System.IDisposable)response).Dispose(); } }
            }
            catch (Exception ex)
            {
                // Any exception, including from parsing or from reading the stream, is logged with
                // its stack and turned into a fixed code and message, so callers never see it
                // thrown.
                Pro.Log.MyLog.PromotePlatformQH360.Print.Error(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1412), ex);
                result.ErrorCode = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1450);
                result.ErrorMessage = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1456);
                result.Succeed = false;
                return result;
            }
        }
        /// <summary>
        /// Downloads the captcha image with a GET that carries the session cookies, so the server
        /// can tie the image to this login attempt. On success it hands back the raw bytes without
        /// checking their format.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Pro.PromotePlatformQH360.HttpResult DownloadCaptchaImage(string url, ref byte[] imageData, System.Net.CookieContainer cookies)
        {
            Pro.PromotePlatformQH360.HttpResult result = new Pro.PromotePlatformQH360.HttpResult();
            try
            {
                // Unlike CheckCaptcha, this request sends the caller's container, so cookies set
                // there reach the captcha server.
                System.Net.HttpWebResponse response = Pro.Common.HttpWebResponseUtility.CreateGetHttpResponse(url, null, null, cookies);
                try
                {
                    if (response == null)
                    {
                        result.ErrorCode = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1468);
                        result.ErrorMessage = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1474);
                        result.Succeed = false;
                        return result;
                    }
                    if (response.StatusCode != System.Net.HttpStatusCode.OK)
                    {
                        result.ErrorCode = ((object)response.StatusCode).ToString();
                        result.ErrorMessage = response.StatusDescription;
                        result.Succeed = false;
                        return result;
                    }
                    if (response.Cookies != null && response.Cookies.Count > 0)
                    {
                        lock (CookieLock) { cookies.Add(response.Cookies); }
                    }
                    // The stream is copied in 512-byte reads until Read returns 0. A 1300-byte
                    // image takes reads of 512, 512 and 276, and the fourth read ends the loop.
                    using (System.IO.Stream stream = response.GetResponseStream())
                    {
                        using (System.IO.MemoryStream memory = new System.IO.MemoryStream())
                        {
                            byte[] buffer = new byte[512];
                            int read = 0;
                            while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                memory.Write(buffer, 0, read);
                            }
                            // An empty body yields a zero-length array and still reports success;
                            // callers must check the length before showing the image.
                            imageData = memory.ToArray();
                            result.Succeed = true;
                            return result;
                        }
                    }
                }
                finally { if (response != null) { ((System.IDisposable)response).Dispose(); } }
            }
            catch (System.Exception ex)
            {
                // Failures are logged and reported the same way as in CheckCaptcha, with this
                // method's own fixed code and message.
                Pro.Log.MyLog.PromotePlatformQH360.Print.Error(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1508), ex);
                result.ErrorCode = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1544);
                result.ErrorMessage = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1550);
                result.Succeed = false;
                return result;
            }
        }
        /// <summary>
        /// Posts a fixed form plus the account, with the session cookies, to get the token that
        /// Login must send. The reply is parsed like CheckCaptcha's: error model first, then the
        /// token model.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Pro.PromotePlatformQH360.HttpResult GetToken(string account, ref string token, System.Net.CookieContainer cookies)
        {
            Pro.PromotePlatformQH360.HttpResult result = new Pro.PromotePlatformQH360.HttpResult();
            try
            {
                string url = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1562);
                System.Collections.Generic.IDictionary<string, string> form = new System.Collections.Generic.Dictionary<string, string>();
                string value1 = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1606); string value2 = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1664); string value3 = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1710); string value4 = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1756); string value5 = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1770); string value6 = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1784); string value7 = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1794); string accountValue = account;
                form.Add(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1814), value1); form.Add(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1826), value2);
                form.Add(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1836), value3); form.Add(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1848), value4); form.Add(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1866), value5);
                form.Add(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1894), value6); form.Add(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1900), value7); form.Add(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1906), accountValue);
                // The cookies from CheckCaptcha and DownloadCaptchaImage go out with this request,
                // so the token belongs to the same session.
                System.Net.HttpWebResponse response = Pro.Common.HttpWebResponseUtility.CreatePostHttpResponse(url, form, null, null, System.Text.Encoding.UTF8, cookies);
                try
                {
                    if (response == null)
                    {
                        result.ErrorCode = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1926);
                        result.ErrorMessage = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1932);
                        result.Succeed = false;
                        return result;
                    }
                    if (response.StatusCode != System.Net.HttpStatusCode.OK)
                    {
                        result.ErrorCode = ((object)response.StatusCode).ToString();
                        result.ErrorMessage = response.StatusDescription;
                        result.Succeed = false;
                        return result;
                    }
                    // New cookies are merged before the body is parsed, so they are kept even when
                    // the body then reports an error.
                    if (response.Cookies != null && response.Cookies.Count > 0)
                    {
                        lock (CookieLock) { cookies.Add(response.Cookies); }
                    }
                    string content = ""; using (System.IO.StreamReader reader = new System.IO.StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8)) { content = reader.ReadToEnd(); }
                    if (!string.IsNullOrEmpty((content)))
                    {
                        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(1966), ((System.Text.RegularExpressions.RegexOptions)((System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline))));
                        System.Text.RegularExpressions.Match match = regex.Match(content);
                        if (match.Success)
                        {
                            Pro.PromotePlatformQH360.ModelResu errorModel = Pro.Common.MyJson.Deserialize<Pro.PromotePlatformQH360.ModelResu>(match.Value);
                            // Same error rule as in CheckCaptcha: a non-empty message other than
                            // one fixed value, in lower case, means failure.
                            if (errorModel != null && !string.IsNullOrEmpty(errorModel.errmsg) && errorModel.errmsg.ToLower() != my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2000))
                            {
                                result.ErrorCode = errorModel.errno;
                                result.ErrorMessage = Pro.Common.MyTools.ConvertUnicodeToChinese(errorModel.errmsg);
                                result.Succeed = false;
                                return result;
                            }
                            // A model without a token field still deserializes, so token may come
                            // back null while Succeed is true; callers should check it.
                            Pro.PromotePlatformQH360.ModelToken tokenModel = Pro.Common.MyJson.Deserialize<Pro.PromotePlatformQH360.ModelToken>(match.Value);
                            if (tokenModel != null)
                            {
                                token = tokenModel.token;
                                result.Succeed = true;
                                return result;
                            }
                            // Reached when neither model can be read from the matched fragment.
                            result.ErrorMessage = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2008);
                            result.Succeed = false;
                            return result;
                        }
                        // Reached when the pattern finds no fragment; the empty-body case is
                        // handled next.
                        result.ErrorMessage = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2024);
                        result.Succeed = false;
                        return result;
                    }
                    result.ErrorMessage = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2040);
                    result.Succeed = false;
                    return result;
                }
                finally { if (response != null) { ((System.IDisposable)response).Dispose(); } }
            }
            catch (System.Exception ex)
            {
                // Any exception becomes a logged, generic failure, and the ref token keeps its old
                // value.
                Pro.Log.MyLog.PromotePlatformQH360.Print.Error(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2056), ex);
                result.ErrorCode = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2078);
                result.ErrorMessage = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2084);
                result.Succeed = false;
                return result;
            }
        }
        /// <summary>
        /// Posts the credentials, with the token from GetToken and the captcha text, or empty text
        /// when none was needed. The account goes into two fields, and the password is sent as its
        /// MD5 hash. Success is judged by cookies, not by the body: the call succeeds only when the
        /// body holds no reportable error and the response sets at least one cookie.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Pro.PromotePlatformQH360.HttpResult Login(string account, string password, string captcha, string token, System.Net.CookieContainer cookies)
        {
            Pro.PromotePlatformQH360.HttpResult result = new Pro.PromotePlatformQH360.HttpResult();
            try
            {
                string url = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2096);
                System.Collections.Generic.IDictionary<string, string> form = new System.Collections.Generic.Dictionary<string, string>();
                // Only the MD5 hash of the password goes into the form; the plain password is not
                // sent. One field is always sent empty.
                string value1 = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2140); string value2 = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2186); string value3 = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2232); string value4 = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2246); string value5 = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2260); string value6 = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2270); string value7 = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2284); string value8 = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2290); string value9 = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2296); string value10 = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2308); string value11 = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2314); string value12 = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2320); string accountValue = account; string value13 = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2332); string userName = account; string passwordHash = Pro.Common.MyEncryptor.MD5Encrypt(password); string tokenValue = token; string captchaValue = captcha; string emptyValue = ""; string value14 = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2348);
                string value15 = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2392);
                form.Add(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2436), value1);
                form.Add(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2446), value2);
                form.Add(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2458), value3);
                form.Add(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2476), value4);
                form.Add(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2504), value5);
                form.Add(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2510), value6);
                form.Add(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2516), value7);
                form.Add(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2524), value8);
                form.Add(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2544), value9);
                form.Add(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2558), value10);
                form.Add(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2582), value11);
                form.Add(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2608), value12);
                form.Add(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2632), accountValue);
                form.Add(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2652), value13);
                form.Add(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2664), userName);
                form.Add(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2682), passwordHash);
                form.Add(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2702), tokenValue);
                form.Add(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2720), captchaValue);
                form.Add(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2734), emptyValue);
                form.Add(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2748), value14);
                form.Add(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2768), value15);
                // The session cookies from the earlier steps go out here, so the server can match
                // this post to the token and captcha it issued.
                System.Net.HttpWebResponse response = Pro.Common.HttpWebResponseUtility.CreatePostHttpResponse(url, form, null, null, System.Text.Encoding.UTF8, cookies);
                try
                {
                    if (response == null)
                    {
                        result.ErrorCode = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2780);
                        result.ErrorMessage = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2786);
                        result.Succeed = false;
                        return result;
                    }
                    if (response.StatusCode != System.Net.HttpStatusCode.OK)
                    {
                        result.ErrorCode = ((object)response.StatusCode).ToString();
                        result.ErrorMessage = response.StatusDescription;
                        result.Succeed = false;
                        return result;
                    }
                    // The body is read only to look for an error; a success reply needs no fields
                    // from it.
                    string content = "";
                    using (System.IO.StreamReader reader = new System.IO.StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8)) { content = reader.ReadToEnd(); }
                    // An empty body, or one with no matching fragment, is not a failure here; the
                    // cookie check below decides the outcome.
                    if (!string.IsNullOrEmpty(content))
                    {
                        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2820), ((System.Text.RegularExpressions.RegexOptions)((System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline))));
                        System.Text.RegularExpressions.Match match = regex.Match(content);
                        if (match.Success)
                        {
                            Pro.PromotePlatformQH360.ModelResu errorModel = Pro.Common.MyJson.Deserialize<Pro.PromotePlatformQH360.ModelResu>(match.Value);
                            // If this error check passes, the fragment is not parsed any further;
                            // control drops to the cookie check.
                            if (errorModel != null && !string.IsNullOrEmpty(errorModel.errmsg) && errorModel.errmsg.ToLower() != my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2854))
                            {
                                result.ErrorCode = errorModel.errno;
                                result.ErrorMessage = Pro.Common.MyTools.ConvertUnicodeToChinese(errorModel.errmsg);
                                result.Succeed = false;
                                return result;
                            }
                        }
                    }
                    // Unlike the other methods, cookies are merged only after the error check, and
                    // only a response that sets cookies counts as a login. They carry the
                    // logged-in session to GetAccessToken.
                    if (response.Cookies != null && response.Cookies.Count > 0)
                    {
                        lock (CookieLock) { cookies.Add(response.Cookies); }
                        result.Succeed = true;
                        return result;
                    }
                    // No cookies and no error message gives a failure with no ErrorCode and no
                    // ErrorMessage, so callers need their own fallback text.
                    result.Succeed = false;
                    return result;
                }
                finally
                {
                    if (response != null) { ((System.IDisposable)response).Dispose(); }
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions are logged and reported with this method's fixed code and message.
                Pro.Log.MyLog.PromotePlatformQH360.Print.Error(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2862), ex);
                result.ErrorCode = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2878);
                result.ErrorMessage = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2884);
                result.Succeed = false;
                return result;
            }
        }
        /// <summary>
        /// Swaps the logged-in cookie session for an access token and a session token, which
        /// GetAccountInfo needs. The whole body is read as JSON, first as an API result with a
        /// failures list and then as a token model.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Pro.PromotePlatformQH360.HttpResult GetAccessToken(ref string accessToken, ref string sessionToken, System.Net.CookieContainer cookies)
        {
            Pro.PromotePlatformQH360.HttpResult result = new Pro.PromotePlatformQH360.HttpResult();
            try
            {
                string url = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2896);
                System.Collections.Generic.IDictionary<string, string> form = new System.Collections.Generic.Dictionary<string, string>();
                string value1 = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2982); string value2 = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(2994);
                form.Add(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(3006), value1);
                form.Add(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(3022), value2);
                // ResetCookie builds the request's cookie container from the session and one fixed
                // value. The merge below writes response cookies back into the caller's original
                // container, not this one.
                System.Net.CookieContainer requestCookies = Pro.Common.HttpWebResponseUtility.ResetCookie(cookies, my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(3038));
                System.Net.HttpWebResponse response = Pro.Common.HttpWebResponseUtility.CreatePostHttpResponse(url, form, null, null, System.Text.Encoding.UTF8, requestCookies);
                try
                {
                    if (response == null)
                    {
                        result.ErrorCode = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(3066);
                        result.ErrorMessage = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(3072);
                        result.Succeed = false;
                        return result;
                    }
                    if (response.StatusCode != System.Net.HttpStatusCode.OK)
                    {
                        result.ErrorCode = ((object)response.StatusCode).ToString();
                        result.ErrorMessage = response.StatusDescription;
                        result.Succeed = false;
                        return result;
                    }
                    if (response.Cookies != null && response.Cookies.Count > 0)
                    {
                        lock (CookieLock) { cookies.Add(response.Cookies); }
                    }
                    string content = "";
                    using (System.IO.StreamReader reader = new System.IO.StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8)) { content = reader.ReadToEnd(); }
                    if (!string.IsNullOrEmpty(content))
                    {
                        // Unlike the earlier steps, no pattern is used; the full body must be
                        // valid JSON for either parse to work.
                        Pro.API.QH360.Model.ApiResult apiResult = Pro.Common.MyJson.Deserialize<Pro.API.QH360.Model.ApiResult>(content);
                        if ((object)apiResult != null && apiResult.failures != null && apiResult.failures.Length > 0)
                        {
                            // Only the first failure is looked at; any further entries are
                            // ignored.
                            Pro.API.QH360.Model.Failure[] failures = apiResult.failures; long failureCode = 0; if (failures != null && failures.Length > 0) { failureCode = failures[0].code; }
                            {
                                long code = failureCode;
                                // Code 70001 gives the first fixed message and 70002 the second;
                                // any other code gives a general one. Example: 70002 minus 70001
                                // is 1, so case 1 is chosen, while 70003 falls to the else branch.
                                // ErrorCode is not set on this path.
                                if (code <= 70002L && code >= 70001L) { switch ((int)(code - 70001L)) { case 0: result.Succeed = false; result.ErrorMessage = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(3106); break; case 1: result.Succeed = false; result.ErrorMessage = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(3142); break; } } else
                                {
                                    result.Succeed = false;
                                    result.ErrorMessage = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(3164);
                                }
                            }
                            return result;
                        }
                        // Reached only when the failures list is missing or empty.
                        Pro.PromotePlatformQH360.ModelAccessToken tokenModel = Pro.Common.MyJson.Deserialize<Pro.PromotePlatformQH360.ModelAccessToken>(content);
                        if (tokenModel != null)
                        {
                            // Both values are written only here; every failure path leaves the
                            // caller's values as they were.
                            accessToken = tokenModel.accessToken;
                            sessionToken = tokenModel.sessionToken;
                            result.Succeed = true;
                            return result;
                        }
                        // Reached when the body has no failures and does not deserialize into the
                        // token model.
                        result.ErrorMessage = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(3198);
                        result.Succeed = false;
                        return result;
                    }
                    // An empty body is a failure even with status 200.
                    result.ErrorMessage = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(3214);
                    result.Succeed = false;
                    return result;
                }
                finally { if (response != null) { ((System.IDisposable)response).Dispose(); } }
            }
            catch (System.Exception ex)
            {
                // Any exception is logged and turned into this method's fixed failure, as in the
                // other steps.
                Pro.Log.MyLog.PromotePlatformQH360.Print.Error(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(3230), ex);
                result.ErrorCode = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(3264);
                result.ErrorMessage = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(3270);
                result.Succeed = false;
                return result;
            }
        }
        /// <summary>
        /// Reads the account through the platform API client instead of the cookie session,
        /// authenticated by the access and session tokens from GetAccessToken. It fills the user
        /// name, the numeric user id as a string and the remaining quota.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Pro.PromotePlatformQH360.HttpResult GetAccountInfo(string accessToken, string sessionToken, ref string userId, ref long quotaRemain, ref string userName)
        {
            Pro.PromotePlatformQH360.HttpResult result = new Pro.PromotePlatformQH360.HttpResult();
            try
            {
                // A new auth header is built on each call and handed to the account API client, so
                // concurrent calls do not share token state.
                Pro.API.QH360.QH360AuthHeader authHeader = new Pro.API.QH360.QH360AuthHeader(); string apiKey = authHeader.apiKey; string apiSecretId = authHeader.apiSecretID; string appId = authHeader.appId; Pro.API.QH360.APIAccount accountApi = new Pro.API.QH360.APIAccount(authHeader);
                // The tokens are set on the client's header after it is built, which getInfo then
                // relies on to authenticate.
                accountApi.AuthHeader.accessToken = accessToken; accountApi.AuthHeader.sessionToken = sessionToken;
                // getInfo returns call metadata, such as failures and quota, and fills the account
                // details through the ref argument.
                Pro.API.QH360.Model.MAccountInfo info = null; Pro.API.QH360.Model.Result apiResult = accountApi.getInfo(ref info);
                // A uid of 0 is treated the same as no account, even when an object came back.
                if ((object)info == null || info.uid == 0)
                {
                    result.ErrorCode = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(3282);
                    result.ErrorMessage = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(3288);
                    // When the API gave failure codes, the default message is replaced by the text
                    // for the first code, a fixed separator and the raw number; for example, a
                    // code of 70001 would end the message with "70001".
                    if (apiResult.Failures != null && System.Linq.Enumerable.Count(apiResult.Failures) > 0)
                    {
                        string message = Pro.Error.QH360Error.QH360HeaderError.GetErrorMessage(apiResult.Failures[0].code.ToString()) + my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(3344) + apiResult.Failures[0].code.ToString();
                        result.ErrorMessage = message;
                    }
                    result.Succeed = false;
                    return result;
                }
                // The outputs are written only after the uid check passes, so a failed lookup
                // leaves the caller's values unchanged.
                userName = info.userName;
                userId = info.uid.ToString();
                // The quota comes from the call result, not from the account info.
                quotaRemain = apiResult.QuotaRemain;
                result.Succeed = true;
                return result;
            }
            catch (System.Exception ex)
            {
                // Exceptions are logged and reported with this method's fixed code and message,
                // and the ref outputs keep their previous values.
                Pro.Log.MyLog.PromotePlatformQH360.Print.Error(my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(3360), ex);
                result.ErrorCode = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(3394);
                result.ErrorMessage = my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF.MZwbGYyWtU(3400);
                result.Succeed = false;
                return result;
            }
        }
    }
}
