/*
 * Signs a user in to a remote service over a chain of HTTP form posts, then reads account details
 * through an API client. Login, ApplyToken, BidLogin and RefreshAccessToken share one
 * CookieContainer supplied by the caller, and each merges the cookies from its response into it
 * under the static CookieLock. ApplyToken and BidLogin send that container, and RefreshAccessToken
 * sends a container derived from it, so cookies gathered by earlier calls go out with later ones.
 * Every method reports its outcome through an HttpResult (Succeed, ErrorCode, ErrorMessage);
 * exceptions are caught, logged and turned into a failed result. Values obtained come back through
 * ref parameters: a token, then access and session tokens, then qid, quota and user name.
 */
#pragma warning disable 1591

namespace Pro.PromotePlatformQH360
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Linq;
    using global::Pro.Common;
    using global::Pro.API.QH360.Model;
    using global::Pro.Error.QH360Error;
    using global::Pro.API.QH360;
    using global::Pro.Log;
    using StringTable = global::my4tuK3CrFVwOAEUJE.vYTEWtsA0RXSdyfLmF;

    /// <summary>
    /// Holds only static members, so all callers share the same lock object.
    /// </summary>
    internal class QH360LoginHelper
    {
        /// <summary>
        /// Every CookieContainer.Add in this class locks on this one object, which serializes
        /// cookie merges across threads and across all four methods. Reassigning it while calls are
        /// running would let two merges hold different locks.
        /// </summary>
        public static string CookieLock;

        static QH360LoginHelper()
        {
            // The static constructor runs before any member is used, so CookieLock is set before
            // any method locks on it. A lock on null would throw ArgumentNullException.
            CookieLock = MyTools.NewGuid();
        }

        /// <summary>
        /// 登陆
        /// </summary>
        /// <param name="username">账号</param>
        /// <param name="cookes"></param>
        /// <returns></returns>
        public static HttpResult Login(string username,  CookieContainer cookes)
        {
            // Each exit path below sets Succeed explicitly, so the caller never sees a half-filled
            // success.
            HttpResult hr = new HttpResult();
            try
            {
                //1 登陆
                string postUrl = StringTable.MZwbGYyWtU(3412);
                // Form fields for the post. Dictionary.Add throws on a duplicate key; that
                // exception would land in the catch and come back as a failed result.
                IDictionary<string, string> postParams = new Dictionary<string, string>();

                string itemReferer = StringTable.MZwbGYyWtU(3454);
                string itemAccept = StringTable.MZwbGYyWtU(3500);
                string itemContentType = StringTable.MZwbGYyWtU(3514);
                string itemIp = StringTable.MZwbGYyWtU(3526);
                string itemOrigin = StringTable.MZwbGYyWtU(3538);
                string itemMobile = StringTable.MZwbGYyWtU(3564);
                // The user name is the only caller-supplied field in this request; every other
                // value is a fixed table entry.
                string itemUsername = username;
                // These two fields are sent with empty values, so the keys are present but carry
                // no content.
                string itemDestdomain = "";
                string itemRet = "";
                string itemSrc = StringTable.MZwbGYyWtU(3570);
                string itemRequestScript = StringTable.MZwbGYyWtU(3614);

                postParams.Add(StringTable.MZwbGYyWtU(3658), itemReferer);
                postParams.Add(StringTable.MZwbGYyWtU(3670), itemAccept);
                postParams.Add(StringTable.MZwbGYyWtU(3688), itemContentType);
                postParams.Add(StringTable.MZwbGYyWtU(3716), itemIp);
                postParams.Add(StringTable.MZwbGYyWtU(3722), itemOrigin);
                postParams.Add(StringTable.MZwbGYyWtU(3728), itemMobile);
                postParams.Add(StringTable.MZwbGYyWtU(3750), itemUsername);
                postParams.Add(StringTable.MZwbGYyWtU(3768), itemDestdomain);
                postParams.Add(StringTable.MZwbGYyWtU(3782), itemRet);
                postParams.Add(StringTable.MZwbGYyWtU(3796), itemSrc);
                postParams.Add(StringTable.MZwbGYyWtU(3816), itemRequestScript);
                // The cookie argument is null, so this first request goes out without the caller's
                // cookies. Cookies from its response are still collected below. The using disposes
                // the response on every return path.
                using (HttpWebResponse response = HttpWebResponseUtility.CreatePostHttpResponse(postUrl, postParams, null, null, Encoding.UTF8, null))
                {
                    // 创建HttpWebRequest时异常
                    if (response == null)
                    {
                        // A null response from the utility is reported with fixed table text, not
                        // with a status code.
                        hr.ErrorCode = StringTable.MZwbGYyWtU(3828);
                        hr.ErrorMessage = StringTable.MZwbGYyWtU(3834);
                        hr.Succeed = false;
                        return hr;
                    }

                    // 接收到不正确的状态码
                    if (response.StatusCode != HttpStatusCode.OK)
                    {
                        // Any status other than 200 fails. The enum name of the status (for
                        // example "NotFound") becomes the code and the server's reason phrase
                        // becomes the message.
                        hr.ErrorCode = response.StatusCode.ToString();
                        hr.ErrorMessage = response.StatusDescription;
                        hr.Succeed = false;
                        return hr;
                    }

                    string responseStr = "";
                    // The whole body is read as UTF-8 before any parsing, so the stream is
                    // consumed exactly once.
                    using (StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    {
                        responseStr = sr.ReadToEnd();
                    }

                    // An empty body skips the error check entirely and falls through to success.
                    if (!string.IsNullOrEmpty(responseStr))
                    {
                        // The pattern pulls a fragment out of the body, and that fragment is
                        // parsed as JSON. Singleline lets '.' cross newlines, so a fragment split
                        // over several lines still matches. Only the first match is used.
                        Regex regex = new Regex(StringTable.MZwbGYyWtU(3868), RegexOptions.IgnoreCase | RegexOptions.Singleline);
                        var match = regex.Match(responseStr);
                        if (match.Success)
                        {
                            ModelResu model = MyJson.Deserialize<ModelResu>(match.Value);
                            // Failure is declared only when errmsg is non-empty and its
                            // lower-cased form differs from the table value. A null model, an
                            // empty errmsg, or a matching value all fall through to success, and
                            // so does a body with no match at all.
                            if (model != null &&
                                !string.IsNullOrEmpty(model.errmsg) &&
                                model.errmsg.ToLower() != StringTable.MZwbGYyWtU(3902))
                            {
                                // 登陆失败

                                hr.ErrorCode = model.errno;
                                // The server's errno becomes the code. errmsg may contain escaped
                                // Unicode, so it is converted to readable text before it is shown.
                                hr.ErrorMessage = global::Pro.Common.MyTools.ConvertUnicodeToChinese(model.errmsg);
                                hr.Succeed = false;
                                return hr;
                            }
                        }
                    }

                    // 保存Cookes
                    if (response.Cookies != null && response.Cookies.Count > 0)
                    {
                        // The response cookies are merged into the caller's container under the
                        // shared lock, so concurrent calls do not modify it at the same time.
                        lock (CookieLock)
                        {
                            cookes.Add(response.Cookies);
                        }
                    }
                    // Success does not depend on cookies arriving. BidLogin, by contrast, fails
                    // when none come back.
                    hr.Succeed = true;
                    return hr;
                }
            }
            catch (Exception err)
            {
                // Network, regex and JSON errors all end here. The exception is logged and a fixed
                // code and message are returned instead of rethrowing.
                MyLog.PromotePlatformQH360.Print.Error(StringTable.MZwbGYyWtU(3910), err);
                hr.ErrorCode = StringTable.MZwbGYyWtU(3930);
                hr.ErrorMessage = StringTable.MZwbGYyWtU(3936);
                hr.Succeed = false;
                return hr;
            }
        }

        /// <summary>
        /// 获取Token
        /// </summary>
        /// <param name="username">360账号</param>
        /// <param name="tokenValue"></param>
        /// <param name="cookes"></param>
        /// <returns></returns>
        public static HttpResult ApplyToken(string username, ref string tokenValue, CookieContainer cookes)
        {
            HttpResult hr = new HttpResult();
            try
            {
                // Unlike Login, this request carries the caller's container, so cookies saved by
                // Login are sent with it.
                string postUrl = StringTable.MZwbGYyWtU(3948);
                IDictionary<string, string> postParams = new Dictionary<string, string>();

                string itemReferer = StringTable.MZwbGYyWtU(3992);
                string itemAccept = StringTable.MZwbGYyWtU(4050);
                string itemContentType = StringTable.MZwbGYyWtU(4096);
                string itemIp = StringTable.MZwbGYyWtU(4142);
                string itemOrigin = StringTable.MZwbGYyWtU(4156);
                string itemRequestedWith = StringTable.MZwbGYyWtU(4170);
                string itemSignName = StringTable.MZwbGYyWtU(4180);
                // The user name travels as the value of a signing field, not under a plain
                // user-name key.
                string itemSignValue = username;

                postParams.Add(StringTable.MZwbGYyWtU(4200), itemReferer);
                postParams.Add(StringTable.MZwbGYyWtU(4212), itemAccept);
                postParams.Add(StringTable.MZwbGYyWtU(4222), itemContentType);
                postParams.Add(StringTable.MZwbGYyWtU(4234), itemIp);
                postParams.Add(StringTable.MZwbGYyWtU(4252), itemOrigin);
                postParams.Add(StringTable.MZwbGYyWtU(4280), itemRequestedWith);
                postParams.Add(StringTable.MZwbGYyWtU(4286), itemSignName);
                postParams.Add(StringTable.MZwbGYyWtU(4292), itemSignValue);
                // The container passed here is the same one the response cookies are added to
                // below, so each call builds on the previous one's cookies.
                using (HttpWebResponse response = HttpWebResponseUtility.CreatePostHttpResponse(postUrl, postParams, null, null, Encoding.UTF8, cookes))
                {
                    // 创建HttpWebRequest时异常
                    if (response == null)
                    {
                        hr.ErrorCode = StringTable.MZwbGYyWtU(4312);
                        hr.ErrorMessage = StringTable.MZwbGYyWtU(4318);
                        hr.Succeed = false;
                        return hr;
                    }

                    // 接收到不正确的状态码
                    if (response.StatusCode != HttpStatusCode.OK)
                    {
                        hr.ErrorCode = response.StatusCode.ToString();
                        hr.ErrorMessage = response.StatusDescription;
                        hr.Succeed = false;
                        return hr;
                    }

                    // 保存Cookes
                    if (response.Cookies != null && response.Cookies.Count > 0)
                    {
                        // Cookies are saved before the body is examined, so they are kept even if
                        // the body later causes a failure.
                        lock (CookieLock)
                        {
                            cookes.Add(response.Cookies);
                        }
                    }

                    string responseStr = "";
                    using (StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    {
                        responseStr = sr.ReadToEnd();
                    }

                    if (!string.IsNullOrEmpty(responseStr))
                    {
                        // Same fragment extraction as in Login. Here, though, a body with no match
                        // is a failure rather than a pass.
                        Regex regex = new Regex(StringTable.MZwbGYyWtU(4352), RegexOptions.IgnoreCase | RegexOptions.Singleline);
                        var match = regex.Match(responseStr);
                        if (match.Success)
                        {
                            ModelResu model = MyJson.Deserialize<ModelResu>(match.Value);
                            // The same non-empty-errmsg rule as in Login decides failure, and
                            // errno becomes the code.
                            if (model != null &&
                                !string.IsNullOrEmpty(model.errmsg) &&
                                model.errmsg.ToLower() != StringTable.MZwbGYyWtU(4386))
                            {
                                // 登陆失败

                                hr.ErrorCode = model.errno;
                                hr.ErrorMessage = global::Pro.Common.MyTools.ConvertUnicodeToChinese(model.errmsg);
                                hr.Succeed = false;
                                return hr;
                            }

                            // The same fragment is parsed a second time as a token model.
                            // tokenValue is changed only on this path; on every failure it keeps
                            // whatever the caller passed in.
                            ModelToken modelToken = MyJson.Deserialize<ModelToken>(match.Value);
                            if (modelToken != null)
                            {
                                tokenValue = modelToken.token;
                                hr.Succeed = true;
                                return hr;
                            }
                            else
                            {
                                // These three failure paths set only a message; ErrorCode keeps
                                // its default.
                                hr.ErrorMessage = StringTable.MZwbGYyWtU(4394);
                                hr.Succeed = false;
                                return hr;
                            }
                        }
                        else
                        {
                            hr.ErrorMessage = StringTable.MZwbGYyWtU(4410);
                            hr.Succeed = false;
                            return hr;
                        }
                    }
                    else
                    {
                        hr.ErrorMessage = StringTable.MZwbGYyWtU(4426);
                        hr.Succeed = false;
                        return hr;
                    }
                }
            }
            catch (Exception err)
            {
                MyLog.PromotePlatformQH360.Print.Error(StringTable.MZwbGYyWtU(4442), err);
                hr.ErrorCode = StringTable.MZwbGYyWtU(4464);
                hr.ErrorMessage = StringTable.MZwbGYyWtU(4470);
                hr.Succeed = false;
                return hr;
            }
        }

        /// <summary>
        /// 竞价宝登陆
        /// </summary>
        /// <param name="tokenValue">Token</param>
        /// <param name="username"></param>
        /// <param name="qid"></param>
        /// <param name="cookies"></param>
        /// <param name="cookes"></param>
        public static HttpResult BidLogin(string tokenValue, string username, string qid, string cookies,
            CookieContainer cookes)
        {
            HttpResult hr = new HttpResult();
            try
            {
                string postUrl = StringTable.MZwbGYyWtU(4482);
                IDictionary<string, string> postParams = new Dictionary<string, string>();

                string itemReferer = StringTable.MZwbGYyWtU(4526);
                string itemAccept = StringTable.MZwbGYyWtU(4572);
                string itemContentType = StringTable.MZwbGYyWtU(4618);
                string itemIp = StringTable.MZwbGYyWtU(4632);
                string itemOrigin = StringTable.MZwbGYyWtU(4646);
                // The timestamp and similar fields are fixed table values, not computed for each
                // call.
                string itemReqTimestamp = StringTable.MZwbGYyWtU(4656);
                string itemRequestedWith = StringTable.MZwbGYyWtU(4670);
                string itemScene = StringTable.MZwbGYyWtU(4676);
                string itemSuv = StringTable.MZwbGYyWtU(4682);
                string itemTservicetime = StringTable.MZwbGYyWtU(4694);
                string itemUa = StringTable.MZwbGYyWtU(4700);
                string itemC_t = StringTable.MZwbGYyWtU(4706);
                // The token from ApplyToken is sent under two separate field names.
                string itemToken = tokenValue;
                string itemC_v = StringTable.MZwbGYyWtU(4718);
                string itemqW_token = tokenValue;
                string itemqW_qname = username;
                // The uid field is a fixed value, while the caller's qid is sent separately below.
                string itemUid = StringTable.MZwbGYyWtU(4734);
                string itemqW_qid = qid;
                string itemqW_extinfo = "";
                string itemIsnew = StringTable.MZwbGYyWtU(4740);
                string itemPromotionTypes = StringTable.MZwbGYyWtU(4784);

                postParams.Add(StringTable.MZwbGYyWtU(4828), itemReferer);
                postParams.Add(StringTable.MZwbGYyWtU(4838), itemAccept);
                postParams.Add(StringTable.MZwbGYyWtU(4850), itemContentType);
                postParams.Add(StringTable.MZwbGYyWtU(4868), itemIp);
                postParams.Add(StringTable.MZwbGYyWtU(4896), itemOrigin);
                postParams.Add(StringTable.MZwbGYyWtU(4902), itemReqTimestamp);
                postParams.Add(StringTable.MZwbGYyWtU(4908), itemRequestedWith);
                postParams.Add(StringTable.MZwbGYyWtU(4916), itemScene);
                postParams.Add(StringTable.MZwbGYyWtU(4936), itemSuv);
                postParams.Add(StringTable.MZwbGYyWtU(4950), itemTservicetime);
                postParams.Add(StringTable.MZwbGYyWtU(4974), itemUa);
                postParams.Add(StringTable.MZwbGYyWtU(5000), itemC_t);
                postParams.Add(StringTable.MZwbGYyWtU(5024), itemToken);
                postParams.Add(StringTable.MZwbGYyWtU(5044), itemC_v);
                postParams.Add(StringTable.MZwbGYyWtU(5056), itemqW_token);
                postParams.Add(StringTable.MZwbGYyWtU(5074), itemqW_qname);
                postParams.Add(StringTable.MZwbGYyWtU(5094), itemUid);
                postParams.Add(StringTable.MZwbGYyWtU(5112), itemqW_qid);
                postParams.Add(StringTable.MZwbGYyWtU(5126), itemqW_extinfo);
                postParams.Add(StringTable.MZwbGYyWtU(5140), itemIsnew);
                postParams.Add(StringTable.MZwbGYyWtU(5160), itemPromotionTypes);

                // The caller's container is sent, so cookies from Login and ApplyToken go along
                // with this request.
                using (HttpWebResponse response = HttpWebResponseUtility.CreatePostHttpResponse(postUrl, postParams, null, null, Encoding.UTF8, cookes))
                {
                    // 创建HttpWebRequest时异常
                    if (response == null)
                    {
                        hr.ErrorCode = StringTable.MZwbGYyWtU(5172);
                        hr.ErrorMessage = StringTable.MZwbGYyWtU(5178);
                        hr.Succeed = false;
                        return hr;
                    }

                    // 接收到不正确的状态码
                    if (response.StatusCode != HttpStatusCode.OK)
                    {
                        hr.ErrorCode = response.StatusCode.ToString();
                        hr.ErrorMessage = response.StatusDescription;
                        hr.Succeed = false;
                        return hr;
                    }

                    string responseStr = "";
                    using (StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    {
                        responseStr = sr.ReadToEnd();
                    }

                    if (!string.IsNullOrEmpty(responseStr))
                    {
                        // Same error-fragment check as Login: a body with no match, or with an
                        // accepted errmsg, continues to the cookie step.
                        Regex regex = new Regex(StringTable.MZwbGYyWtU(5212), RegexOptions.IgnoreCase | RegexOptions.Singleline);
                        var match = regex.Match(responseStr);
                        if (match.Success)
                        {
                            ModelResu model = MyJson.Deserialize<ModelResu>(match.Value);
                            if (model != null &&
                                !string.IsNullOrEmpty(model.errmsg) &&
                                model.errmsg.ToLower() != StringTable.MZwbGYyWtU(5246))
                            {
                                // 登陆失败

                                hr.ErrorCode = model.errno;
                                hr.ErrorMessage = global::Pro.Common.MyTools.ConvertUnicodeToChinese(model.errmsg);
                                hr.Succeed = false;
                                return hr;
                            }
                        }
                    }

                    // 保存Cookes
                    if (response.Cookies != null && response.Cookies.Count > 0)
                    {
                        // In this method, success hinges on cookies. The call succeeds only if the
                        // response carries at least one cookie, which is then merged under the
                        // lock.
                        lock (CookieLock)
                        {
                            cookes.Add(response.Cookies);
                        }
                        hr.Succeed = true;
                        return hr;
                    }
                    else
                    {
                        // No cookies means failure, with neither a code nor a message set.
                        hr.Succeed = false;
                        return hr;
                    }
                }
            }
            catch (Exception err)
            {
                MyLog.PromotePlatformQH360.Print.Error(StringTable.MZwbGYyWtU(5254), err);
                hr.ErrorCode = StringTable.MZwbGYyWtU(5270);
                hr.ErrorMessage = StringTable.MZwbGYyWtU(5276);
                hr.Succeed = false;
                return hr;
            }
        }

        /// <summary>
        /// 刷新竞价宝Token
        /// </summary>
        /// <param name="accessToken"></param>
        /// <param name="sessionToken"></param>
        /// <param name="cookes"></param>
        /// <returns></returns>
        public static HttpResult RefreshAccessToken(ref string accessToken, ref string sessionToken, CookieContainer cookes)
        {
            HttpResult hr = new HttpResult();
            try
            {
                string postUrl = StringTable.MZwbGYyWtU(5288);
                IDictionary<string, string> postParams = new Dictionary<string, string>();

                // Only two form fields are sent, both fixed. The identity travels in the cookies.
                string itemgrantType = StringTable.MZwbGYyWtU(5374);
                string itemRedirect_uri = StringTable.MZwbGYyWtU(5386);

                postParams.Add(StringTable.MZwbGYyWtU(5398), itemgrantType);
                postParams.Add(StringTable.MZwbGYyWtU(5414), itemRedirect_uri);


                // The request sends the container returned by ResetCookie, built from the caller's
                // cookies and a table value. Cookies from the response, however, are added to the
                // caller's original container, not to this derived one.
                CookieContainer resetCookes = HttpWebResponseUtility.ResetCookie(cookes, StringTable.MZwbGYyWtU(5430));
                using (HttpWebResponse response = HttpWebResponseUtility.CreatePostHttpResponse(postUrl, postParams, null, null, Encoding.UTF8, resetCookes))
                {
                    // 创建HttpWebRequest时异常
                    if (response == null)
                    {
                        hr.ErrorCode = StringTable.MZwbGYyWtU(5458);
                        hr.ErrorMessage = StringTable.MZwbGYyWtU(5464);
                        hr.Succeed = false;
                        return hr;
                    }

                    // 接收到不正确的状态码
                    if (response.StatusCode != HttpStatusCode.OK)
                    {
                        hr.ErrorCode = response.StatusCode.ToString();
                        hr.ErrorMessage = response.StatusDescription;
                        hr.Succeed = false;
                        return hr;
                    }

                    // 保存Cookes
                    if (response.Cookies != null && response.Cookies.Count > 0)
                    {
                        lock (CookieLock)
                        {
                            cookes.Add(response.Cookies);
                        }
                    }

                    string responseStr = "";
                    using (StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    {
                        responseStr = sr.ReadToEnd();
                    }

                    if (!string.IsNullOrEmpty(responseStr))
                    {
                        // The whole body is parsed as JSON directly, with no regex step, first to
                        // check for failures.
                        ApiResult validationResult = MyJson.Deserialize<ApiResult>(responseStr);
                        // Any non-empty failures array ends the call as a failure before a token
                        // parse is attempted.
                        if (validationResult != null && validationResult.failures != null && validationResult.failures.Length > 0)
                        {

                            Failure[] failures = validationResult.failures;
                            // Only the first failure's code matters. The inner check repeats the
                            // outer one, so code is always taken from failures[0].
                            long code=0;
                            if (failures != null && failures.Length > 0)
                                code = failures[0].code;

                            // Codes 70001 and 70002 each get their own table message, and any
                            // other code gets the default one. None of these branches sets
                            // ErrorCode.
                            switch (code)
                            {
                                case 70001:
                                    hr.Succeed = false;
                                    hr.ErrorMessage = StringTable.MZwbGYyWtU(5498);
                                    break;
                                case 70002:
                                    hr.Succeed = false;
                                    hr.ErrorMessage = StringTable.MZwbGYyWtU(5534);
                                    break;
                                default:
                                    hr.Succeed = false;
                                    hr.ErrorMessage = StringTable.MZwbGYyWtU(5556);
                                    break;
                            }

                            return hr;
                        }

                        // Without failures, the same body is parsed again as a token model. Both
                        // ref tokens are replaced together, and only on this path.
                        ModelAccessToken model = MyJson.Deserialize<ModelAccessToken>(responseStr);
                        if (model != null)
                        {
                            accessToken = model.accessToken;
                            sessionToken = model.sessionToken;
                            hr.Succeed = true;
                            return hr;
                        }
                        else
                        {
                            // On these failures, accessToken and sessionToken keep the values the
                            // caller passed in.
                            hr.ErrorMessage = StringTable.MZwbGYyWtU(5590);
                            hr.Succeed = false;
                            return hr;
                        }
                    }
                    else
                    {
                        hr.ErrorMessage = StringTable.MZwbGYyWtU(5606);
                        hr.Succeed = false;
                        return hr;
                    }
                }
            }
            catch (Exception err)
            {
                MyLog.PromotePlatformQH360.Print.Error(StringTable.MZwbGYyWtU(5622), err);
                hr.ErrorCode = StringTable.MZwbGYyWtU(5656);
                hr.ErrorMessage = StringTable.MZwbGYyWtU(5662);
                hr.Succeed = false;
                return hr;
            }
        }

        /// <summary>
        /// Uses the API client instead of form posts and sends no cookies; only the two tokens
        /// identify the session. Its outputs are written only on success.
        /// </summary>
        public static HttpResult GetAccountInfo(string accessToken, string sessionToken,
            ref string qid, ref long remainQuota, ref string username)
        {
            HttpResult hr = new HttpResult();
            try
            {
                    QH360AuthHeader auth = new QH360AuthHeader();
                    var apiKey = auth.apiKey;
                    var apiSecretId = auth.apiSecretID;
                    var appId = auth.appId;
                    // The client is built from a fresh auth header, and both tokens are set
                    // through aPIAccount.AuthHeader before getInfo so that the call carries them.
                    APIAccount aPIAccount = new APIAccount(auth);
                    aPIAccount.AuthHeader.accessToken = accessToken;
                    aPIAccount.AuthHeader.sessionToken = sessionToken;

                    //接口版账户信息获取
                    MAccountInfo qaccountInfo = null;
                    // getInfo fills qaccountInfo through its ref argument and returns call
                    // metadata, including failures and the remaining quota.
                    Result result = aPIAccount.getInfo(ref qaccountInfo);
                    // A missing info object or a uid of 0 is treated as no account found, whatever
                    // the result says.
                    if (qaccountInfo == null || qaccountInfo.uid == 0)
                    {
                        hr.ErrorCode = StringTable.MZwbGYyWtU(5674);
                        hr.ErrorMessage = StringTable.MZwbGYyWtU(5680);
                        // If the API reported failures, the fixed message is replaced by the
                        // looked-up text for the first failure's code, a table separator, and the
                        // numeric code. For example, code 70001 yields the lookup text, then the
                        // separator, then "70001".
                        if (result.Failures != null && result.Failures.Count() > 0)
                        {
                            string strCode = QH360HeaderError.GetErrorMessage(result.Failures[0].code.ToString()) +
                                             StringTable.MZwbGYyWtU(5736) + result.Failures[0].code.ToString();
                            hr.ErrorMessage = strCode;
                        }
                        hr.Succeed = false;
                        return hr;
                    }
                    // The outputs are written only here. uid is converted to its decimal string
                    // for qid, and the quota comes from the result rather than the info object.
                    username = qaccountInfo.userName;
                    qid = qaccountInfo.uid.ToString();
                    remainQuota = result.QuotaRemain;
                    hr.Succeed = true;
                    return hr;
            }
            catch (Exception err)
            {
                // An exception from the client or from the error lookup is logged and returned as
                // a fixed failure. The ref outputs stay unchanged.
                MyLog.PromotePlatformQH360.Print.Error(StringTable.MZwbGYyWtU(5752), err);
                hr.ErrorCode = StringTable.MZwbGYyWtU(5786);
                hr.ErrorMessage = StringTable.MZwbGYyWtU(5792);
                hr.Succeed = false;
                return hr;
            }
        }
    }
}
#pragma warning restore 1591
