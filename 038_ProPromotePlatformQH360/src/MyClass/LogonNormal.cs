/*
 * Logs an account into the advertising platform over HTTP in a sequence of steps and reads back
 * the account's details. The outputs line up with the inputs of later steps: CheckNeedCaptcha
 * yields the captcha image address for GetCaptchaImage, GetToken yields the token for Login, and
 * GetAccessToken yields the two tokens for GetAccountInfo. The caller owns one CookieContainer and
 * passes it to every step except GetAccountInfo; cookies set by responses are merged into it under
 * a shared lock. Every method reports through an HttpResult and catches and logs its own
 * exceptions instead of throwing.
 */
using Pro.API.QH360;
using Pro.API.QH360.Model;
using Pro.Common;
using Pro.Error.QH360Error;
using Pro.Log;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using HttpString = Pro.PromotePlatformQH360.HttpsString;

namespace Pro.PromotePlatformQH360.MyClass
{
    /// <summary>
    /// Has no state besides the lock object, so session state lives only in the caller's
    /// CookieContainer and in the values handed back through ref parameters.
    /// </summary>
    class LogonNormal
    {
        /// <summary>
        /// A per-instance string used only as a lock object around additions to the caller's
        /// CookieContainer, so several calls sharing one container do not add to it at the same
        /// time.
        /// </summary>
        public string cookieLock = MyTools.NewGuid();

        /// <summary>
        /// 判断是否需要验证码
        /// </summary>
        /// <param name="name">账户名</param>
        /// <param name="isneed"></param>
        /// <param name="imgurl"></param>
        /// <param name="Cookies"></param>
        /// <returns></returns>
        public HttpResult CheckNeedCaptcha(string name, ref bool isneed, ref string imgurl, CookieContainer Cookies)
        {
            // One result object is filled and returned on every path; ErrorCode "0" marks a null
            // response or a caught exception, and an HTTP status name marks a non-OK reply.
            HttpResult myresult = new HttpResult();
            try
            {
                string url = HttpString.ToHeader() + "login.360.cn";

                // Builds the form fields for the login host's captcha check; the account name is
                // the only value taken from the caller.
                IDictionary<string, string> mypara = new Dictionary<string, string>();
                string callback = "jQuery191039383710478432477";
                string src = "pcw_adsystem_dianjing";
                string from = "pcw_adsystem_dianjing";
                string charset = "utf-8";
                string scema = HttpString.ToName();
                string o = "sso";
                string m = "checkNeedCaptcha";
                string account = name;
                string captchaApp = "i360";

                mypara.Add("callback", callback);
                mypara.Add("src", src);
                mypara.Add("from", from);
                mypara.Add("charset", charset);
                mypara.Add("requestScema", scema);
                mypara.Add("o", o);
                mypara.Add("m", m);
                mypara.Add("account", account);
                mypara.Add("captchaApp", captchaApp);


                // The request goes out with a null cookie container as its last argument, but any
                // cookies the server sets are still merged into the caller's container below.
                using (HttpWebResponse response = HttpWebResponseUtility.CreatePostHttpResponse(url, mypara, null, null, Encoding.UTF8, null))
                {
                    // A null response is treated as a connection failure rather than as an
                    // exception.
                    if (response == null)
                    {
                        myresult.ErrorCode = "0";
                        myresult.ErrorMessage = "网络异常,360服务器连接失败";
                        myresult.Succeed = false;
                        return myresult;
                    }
                    // Any status other than 200 stops here, using the status name as the code and
                    // its description as the message.
                    if (response.StatusCode != HttpStatusCode.OK)
                    {
                        myresult.ErrorCode = response.StatusCode.ToString();
                        myresult.ErrorMessage = response.StatusDescription;
                        myresult.Succeed = false;
                        return myresult;
                    }

                    // Response cookies are added under cookieLock so the shared container keeps
                    // the session cookies for the later steps.
                    if (response.Cookies != null&&response.Cookies.Count>0)
                    {
                        lock (cookieLock)
                        {
                            Cookies.Add(response.Cookies);
                        }
                    }
                    string retString = "";
                    // Reads the whole body as UTF-8 before parsing; the reader is disposed before
                    // the regex runs.
                    using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    {
                        retString = reader.ReadToEnd();
                    }

                    if (String.IsNullOrEmpty(retString) == false)
                    {
                        // The reply wraps its JSON in a call form, and this greedy, single-line
                        // pattern keeps the text between the first "(" and the last ")"; for
                        // example, a body of cb({"captchaFlag":"false"}) yields
                        // {"captchaFlag":"false"}.
                        Regex regex = new Regex(@"(?<=\().*(?=\))", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                        Match match = regex.Match(retString);
                        if(match.Success)
                        {
                            //判断错误
                            ModelResu mymodelerr = MyJson.Deserialize<ModelResu>(match.Value);
                            // A reply counts as an error only when errmsg is present and is not
                            // "ok" in any letter case, so an empty errmsg or "OK" falls through to
                            // the data parse.
                            if (mymodelerr != null && !string.IsNullOrEmpty(mymodelerr.errmsg) && mymodelerr.errmsg.ToLower() != "ok")
                            {
                                myresult.ErrorCode = mymodelerr.errno;
                                myresult.ErrorMessage = MyTools.ConvertUnicodeToChinese(mymodelerr.errmsg);
                                myresult.Succeed = false;
                                return myresult;
                            }

                            //解析正确数据
                            ModelCaptcha mymodel = MyJson.Deserialize<ModelCaptcha>(match.Value);
                            if (mymodel != null)
                            {
                                // Only the text "false" in any letter case clears the flag; every
                                // other value is treated as needing a captcha.
                                if (mymodel.captchaFlag.ToLower() == "false")
                                {
                                    isneed = false;
                                }
                                else
                                {
                                    isneed = true;
                                }
                                // The image address is passed back whether or not a captcha is
                                // needed, and the caller can hand it to GetCaptchaImage.
                                imgurl = mymodel.captchaUrl;

                                myresult.Succeed = true;
                                return myresult;
                            }
                            else
                            {
                                myresult.ErrorMessage = "解析数据失败";
                                myresult.Succeed = false;
                                return myresult;
                            }
                        }
                        else
                        {
                            // No parentheses were found in the body, so there is no JSON to parse.
                            myresult.ErrorMessage = "解析数据失败";
                            myresult.Succeed = false;
                            return myresult;
                        }
                    }
                    else
                    {
                        // An empty body is reported as a fetch failure, distinct from the parse
                        // failures above.
                        myresult.ErrorMessage = "获取数据失败";
                        myresult.Succeed = false;
                        return myresult;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from a parse or a null field, is logged under the
                // method name and turned into a failed result.
                MyLog.PromotePlatformQH360.Print.Error("CheckNeedCaptcha:", ex);
                myresult.ErrorCode = "0";
                myresult.ErrorMessage = "系统异常";
                myresult.Succeed = false;
                return myresult;
            }
        }

        /// <summary>
        /// 获取验证码
        /// </summary>
        /// <param name="imgurl"></param>
        /// <param name="imgvalue"></param>
        /// <param name="Cookies"></param>
        /// <returns></returns>
        public HttpResult GetCaptchaImage(string imgurl, ref byte[] imgvalue, CookieContainer Cookies)
        {
            // Downloads the captcha picture as raw bytes and passes them back through imgvalue.
            HttpResult hr = new HttpResult();
            try
            {
                // A plain GET to the address from CheckNeedCaptcha that sends the caller's
                // cookies, so the image belongs to the same session.
                using (HttpWebResponse response = HttpWebResponseUtility.CreateGetHttpResponse(imgurl, null, null, Cookies))
                {
                    if (response == null)
                    {
                        hr.ErrorCode = "0";
                        hr.ErrorMessage = "网络异常,360服务器连接失败";
                        hr.Succeed = false;
                        return hr;
                    }
                    if (response.StatusCode != HttpStatusCode.OK)
                    {
                        hr.ErrorCode = response.StatusCode.ToString();
                        hr.ErrorMessage = response.StatusDescription;
                        hr.Succeed = false;
                        return hr;
                    }
                    // Cookies set alongside the image go into the shared container, so the later
                    // login request carries them.
                    if (response.Cookies != null && response.Cookies.Count > 0)
                    {
                        lock (cookieLock)
                        {
                            Cookies.Add(response.Cookies);
                        }
                    }
                    using (Stream stream = response.GetResponseStream())
                    {
                        using (MemoryStream ms = new MemoryStream())
                        {
                            // Copies the stream in 512-byte chunks until Read returns 0; for
                            // example, a 1300-byte image may arrive as reads of 512, 512 and 276
                            // bytes, after which a read of 0 ends the loop.
                            byte[] tmp = new byte[512];
                            int curlen = 0;
                            while ((curlen = stream.Read(tmp, 0, tmp.Length)) > 0)
                            {
                                ms.Write(tmp, 0, curlen);
                            }
                            // imgvalue is assigned only on this success path and keeps the
                            // caller's value on every failure.
                            imgvalue = ms.ToArray();
                            hr.Succeed = true;
                            return hr;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and reported with code "0", the same code used for a null
                // response.
                MyLog.PromotePlatformQH360.Print.Error("GetCaptchaImage:", ex);
                hr.ErrorCode = "0";
                hr.ErrorMessage = "系统异常";
                hr.Succeed = false;
                return hr;
            }
        }


        /// <summary>
        /// 获取token
        /// </summary>
        /// <param name="name"></param>
        /// <param name="token"></param>
        /// <param name="Cookies"></param>
        /// <returns></returns>
        public HttpResult GetToken(string name, ref string token, CookieContainer Cookies)
        {
            // Fetches the login token for the account name; the token is a required field of
            // Login.
            HttpResult myresult = new HttpResult();
            try
            {
                string url = HttpString.ToHeader() + "login.360.cn";

                // Same form layout as the captcha check, except the wrapper name goes under "func"
                // and the account goes under "userName".
                IDictionary<string, string> mypara = new Dictionary<string, string>();
                string func = "jQuery191039383710478432477";
                string src = "pcw_adsystem_dianjing";
                string from = "pcw_adsystem_dianjing";
                string charset = "utf-8";
                string scema = HttpString.ToName();
                string o = "sso";
                string m = "getToken";
                string username = name;

                mypara.Add("func", func);
                mypara.Add("src", src);
                mypara.Add("from", from);
                mypara.Add("charset", charset);
                mypara.Add("requestScema", scema);
                mypara.Add("o", o);
                mypara.Add("m", m);
                mypara.Add("userName", username);

                // Unlike the captcha check, this request sends the caller's cookies, so the token
                // is requested in the same session as any captcha shown.
                using (HttpWebResponse response = HttpWebResponseUtility.CreatePostHttpResponse(url, mypara, null, null, Encoding.UTF8, Cookies))
                {
                    if (response == null)
                    {
                        myresult.ErrorCode = "0";
                        myresult.ErrorMessage = "网络异常,360服务器连接失败";
                        myresult.Succeed = false;
                        return myresult;
                    }
                    if (response.StatusCode != HttpStatusCode.OK)
                    {
                        myresult.ErrorCode = response.StatusCode.ToString();
                        myresult.ErrorMessage = response.StatusDescription;
                        myresult.Succeed = false;
                        return myresult;
                    }

                    // Response cookies are merged under the lock before the body is parsed, so
                    // they are kept even when parsing fails later.
                    if (response.Cookies != null && response.Cookies.Count > 0)
                    {
                        lock (cookieLock)
                        {
                            Cookies.Add(response.Cookies);
                        }
                    }
                    string retString = "";
                    using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    {
                        retString = reader.ReadToEnd();
                    }

                    if (String.IsNullOrEmpty(retString) == false)
                    {
                        // Same unwrap as the captcha check: the text between the first "(" and the
                        // last ")" is taken as JSON.
                        Regex regex = new Regex(@"(?<=\().*(?=\))", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                        Match match = regex.Match(retString);
                        if (match.Success)
                        {
                            //判断错误
                            ModelResu mymodelerr = MyJson.Deserialize<ModelResu>(match.Value);
                            // Server errors use the same rule: a present errmsg other than "ok" in
                            // any letter case ends the call with the server's errno.
                            if (mymodelerr != null && !string.IsNullOrEmpty(mymodelerr.errmsg) && mymodelerr.errmsg.ToLower() != "ok")
                            {
                                myresult.ErrorCode = mymodelerr.errno;
                                myresult.ErrorMessage = MyTools.ConvertUnicodeToChinese(mymodelerr.errmsg);
                                myresult.Succeed = false;
                                return myresult;
                            }

                            //解析正确数据
                            ModelToken mymodel = MyJson.Deserialize<ModelToken>(match.Value);
                            if (mymodel != null)
                            {
                                // The token is passed back as parsed and is not checked for null
                                // or empty; it is the value Login expects as atoken.
                                token = mymodel.token;
                                myresult.Succeed = true;
                                return myresult;
                            }
                            else
                            {
                                myresult.ErrorMessage = "数据解析失败";
                                myresult.Succeed = false;
                                return myresult;
                            }
                        }
                        else
                        {
                            // No parenthesised JSON in the body counts as a parse failure, with
                            // the same message as a failed deserialise.
                            myresult.ErrorMessage = "数据解析失败";
                            myresult.Succeed = false;
                            return myresult;
                        }
                    }
                    else
                    {
                        myresult.ErrorMessage = "获取数据失败";
                        myresult.Succeed = false;
                        return myresult;
                    }
                }
            }
            catch (Exception ex)
            {
                MyLog.PromotePlatformQH360.Print.Error("GetToken:", ex);
                myresult.ErrorCode = "0";
                myresult.ErrorMessage = "系统异常";
                myresult.Succeed = false;
                return myresult;
            }
        }


        /// <summary>
        /// 登录
        /// </summary>
        /// <param name="aname">用户名</param>
        /// <param name="apassword">登录密码</param>
        /// <param name="atoken">token</param>
        /// <param name="acaptcha">验证码</param>
        /// <param name="Cookies"></param>
        /// <returns></returns>
        public HttpResult Login(string aname, string apassword, string atoken, string acaptcha, CookieContainer Cookies)
        {
            // Posts the login form with the name, password, token and captcha; success means the
            // server set session cookies.
            HttpResult myresult = new HttpResult();
            try
            {
                string url = HttpString.ToHeader() + "login.360.cn";

                IDictionary<string, string> mypara = new Dictionary<string, string>();

                // Most fields are fixed values; only the name, password, token and captcha come
                // from the caller, and the name is sent twice, as userName and as account.
                string src = "pcw_adsystem_dianjing";
                string from = "pcw_adsystem_dianjing";
                string charset = "utf-8";
                string scema = HttpString.ToName();
                string o = "sso";
                string m = "login";
                string lm = "0";
                string captFlag = "1";
                string rtype = "data";
                string validatelm = "0";
                string isKeepAlive = "0";
                string captchaApp = "i360";
                string username = aname;
                string type = "normal";
                string account = aname;
                // The password is hashed with MyEncryptor.MD5Encrypt before it is added, and the
                // raw password is never put into the form.
                string password = MyEncryptor.MD5Encrypt(apassword);
                string captcha = acaptcha;
                string token = atoken;
                string proxy = "";
                // callback and func carry the same wrapper name; the reply is unwrapped by the
                // same parenthesis pattern as the other steps.
                string callback = "QiUserJsonp959620133";
                string func = "QiUserJsonp959620133";

                mypara.Add("src", src);
                mypara.Add("from", from);
                mypara.Add("charset", charset);
                mypara.Add("requestScema", scema);
                mypara.Add("o", o);
                mypara.Add("m", m);
                mypara.Add("lm", lm);
                mypara.Add("captFlag", captFlag);
                mypara.Add("rtype", rtype);
                mypara.Add("validatelm", validatelm);
                mypara.Add("isKeepAlive", isKeepAlive);
                mypara.Add("captchaApp", captchaApp);
                mypara.Add("userName", username);
                mypara.Add("type", type);
                mypara.Add("account", account);
                mypara.Add("password", password);
                mypara.Add("captcha", captcha);
                mypara.Add("token", token);
                mypara.Add("proxy", proxy);
                mypara.Add("callback", callback);
                mypara.Add("func", func);

                // Sends the session cookies gathered by the earlier steps along with the form.
                using (HttpWebResponse response = HttpWebResponseUtility.CreatePostHttpResponse(url, mypara, null, null, Encoding.UTF8, Cookies))
                {
                    if (response == null)
                    {
                        myresult.ErrorCode = "0";
                        myresult.ErrorMessage = "网络异常,360服务器连接失败";
                        myresult.Succeed = false;
                        return myresult;
                    }
                    if (response.StatusCode != HttpStatusCode.OK)
                    {
                        myresult.ErrorCode = response.StatusCode.ToString();
                        myresult.ErrorMessage = response.StatusDescription;
                        myresult.Succeed = false;
                        return myresult;
                    }

                    // Cookies are not merged before parsing in this method; they are added only
                    // after the error check passes.
                    string retString = "";
                    using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    {
                        retString = reader.ReadToEnd();
                    }

                    // An empty body or one without parentheses skips the error check and falls
                    // through to the cookie test.
                    if (String.IsNullOrEmpty(retString) == false)
                    {
                        Regex regex = new Regex(@"(?<=\().*(?=\))", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                        Match match = regex.Match(retString);
                        if (match.Success)
                        {
                            //判断错误
                            ModelResu mymodelerr = MyJson.Deserialize<ModelResu>(match.Value);
                            // A present errmsg other than "ok" in any letter case fails the login
                            // before any cookies are stored.
                            if (mymodelerr != null && !string.IsNullOrEmpty(mymodelerr.errmsg) && mymodelerr.errmsg.ToLower() != "ok")
                            {
                                myresult.ErrorCode = mymodelerr.errno;
                                myresult.ErrorMessage = MyTools.ConvertUnicodeToChinese(mymodelerr.errmsg);
                                myresult.Succeed = false;
                                return myresult;
                            }
                        }
                    }

                    // Success depends only on whether the response set cookies; when it did, they
                    // are stored under the lock for GetAccessToken.
                    if (response.Cookies != null && response.Cookies.Count > 0)
                    {
                        lock (cookieLock)
                        {
                            Cookies.Add(response.Cookies);
                        }
                        myresult.Succeed = true;
                        return myresult;
                    }
                    else
                    {
                        // No cookies means failure, with neither ErrorCode nor ErrorMessage filled
                        // in.
                        myresult.Succeed = false;
                        return myresult;
                    }
                }
            }
            catch (Exception ex)
            {
                MyLog.PromotePlatformQH360.Print.Error("Login:", ex);
                myresult.ErrorCode = "0";
                myresult.ErrorMessage = "系统异常";
                myresult.Succeed = false;
                return myresult;
            }
        }
        /// <summary>
        /// 获取AccessToken值
        /// </summary>
        /// <param name="accesstoken"></param>
        /// <param name="sessiontoken"></param>
        /// <param name="Cookies"></param>
        /// <returns></returns>
        public HttpResult GetAccessToken(ref string accesstoken, ref string sessiontoken, CookieContainer Cookies)
        {
            // Trades the login cookies for an access token and a session token from the platform's
            // API host.
            HttpResult myresult = new HttpResult();
            try
            {
                string url = HttpString.ToHeader() + "api.e.360.cn/account/sessionLogin";
                IDictionary<string, string> mypara = new Dictionary<string, string>();
                string format = "json";
                // apiKey is sent as the four-letter text "null", not as an empty or missing field.
                string apiKey = "null";

                mypara.Add("format", format);
                mypara.Add("apiKey", apiKey);

                // The request uses the container returned by HttpWebResponseUtility.ResetCookie
                // for the API host, while cookies from the response are still merged into the
                // caller's original container.
                var newcookie = HttpWebResponseUtility.ResetCookie(Cookies, "api.e.360.cn");

                using (HttpWebResponse response = HttpWebResponseUtility.CreatePostHttpResponse(url, mypara, null, null, Encoding.UTF8, newcookie))
                {
                    if (response == null)
                    {
                        myresult.ErrorCode = "0";
                        myresult.ErrorMessage = "网络异常,360服务器连接失败";
                        myresult.Succeed = false;
                        return myresult;
                    }
                    if (response.StatusCode != HttpStatusCode.OK)
                    {
                        myresult.ErrorCode = response.StatusCode.ToString();
                        myresult.ErrorMessage = response.StatusDescription;
                        myresult.Succeed = false;
                        return myresult;
                    }

                    // Cookies are merged under the lock before the body is parsed.
                    if (response.Cookies != null && response.Cookies.Count > 0)
                    {
                        lock (cookieLock)
                        {
                            Cookies.Add(response.Cookies);
                        }
                    }
                    string retString = "";
                    using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    {
                        retString = reader.ReadToEnd();
                    }

                    // This reply is plain JSON and is parsed directly, without the parenthesis
                    // unwrap used on the login host.
                    if (String.IsNullOrEmpty(retString) == false)
                    {
                        //判断错误
                        ApiResult mymodelerr = MyJson.Deserialize<ApiResult>(retString);
                        // Any entry in failures ends the call as a failure, and only the first
                        // entry's code chooses the message.
                        if (mymodelerr != null && mymodelerr.failures != null && mymodelerr.failures.Length > 0)
                        {
                            var myfail = mymodelerr.failures;
                            long code=0;
                            if (myfail != null && myfail.Length > 0)
                            {
                                code = myfail[0].code;
                            }
                            // Codes 70001 and 70002 get the specific messages shown, and every
                            // other code, including 0, gets the generic connection message; for
                            // example, a first failure with code 70002 yields the
                            // name-and-password mismatch message.
                            switch (code)
                            {
                                case 70001:
                                    {
                                        myresult.Succeed = false;
                                        myresult.ErrorMessage = "登录失败次数超过当天最大限制10";
                                        break;
                                    }
                                case 70002:
                                    {
                                        myresult.Succeed = false;
                                        myresult.ErrorMessage = "用户名与密码不匹配";
                                        break;
                                    }
                                default:
                                    {
                                        myresult.Succeed = false;
                                        myresult.ErrorMessage = "登录失败,无法连接到远程服务器";
                                        break;
                                    }
                            }
                            
                            // Returns with ErrorCode unset; only ErrorMessage describes the
                            // failure.
                            return myresult;
                        }

                        //解析正确数据
                        ModelAccessToken mymodel = MyJson.Deserialize<ModelAccessToken>(retString);
                        if (mymodel != null)
                        {
                            // Both tokens are passed back as parsed and become the inputs of
                            // GetAccountInfo.
                            accesstoken = mymodel.accessToken;
                            sessiontoken = mymodel.sessionToken;
                            myresult.Succeed = true;
                            return myresult;
                        }
                        else
                        {
                            myresult.ErrorMessage = "解析数据失败";
                            myresult.Succeed = false;
                            return myresult;
                        }
                    }
                    else
                    {
                        // An empty body is reported as a fetch failure.
                        myresult.ErrorMessage = "获取数据失败";
                        myresult.Succeed = false;
                        return myresult;
                    }
                }
            }
            catch (Exception ex)
            {
                MyLog.PromotePlatformQH360.Print.Error("GetAccessToken:", ex);
                myresult.ErrorCode = "0";
                myresult.ErrorMessage = "系统异常";
                myresult.Succeed = false;
                return myresult;
            }
        }
        /// <summary>
        /// 获取账户信息
        /// </summary>
        /// <param name="accesstoken"></param>
        /// <param name="sessiontoken"></param>
        /// <param name="accountid"></param>
        /// <param name="quotaremain"></param>
        /// <param name="accountname"></param>
        /// <param name="myAccountInf"></param>
        /// <returns></returns>
        public HttpResult GetAccountInfo(string accesstoken, string sessiontoken, ref  string accountid, ref long quotaremain, ref string accountname, ref MAccountInfo myAccountInf)
        {
            // Reads the account's details through the platform API using the two tokens, without
            // any cookies.
            HttpResult myresult = new HttpResult();
            try
            {
                // The tokens from GetAccessToken are placed on the API client's auth header before
                // the call.
                QH360AuthHeader myAH = new QH360AuthHeader();
                APIAccount myAccount = new APIAccount(myAH);
                myAccount.AuthHeader.accessToken = accesstoken;
                myAccount.AuthHeader.sessionToken = sessiontoken;
                // Cleared first so the check below fails if getInfo leaves the model unassigned.
                myAccountInf = null;

                // getInfo fills the model through its ref parameter and returns a Result that
                // carries the failures and the remaining quota.
                Result myResult  = myAccount.getInfo(ref myAccountInf);

                // A missing model or a uid of 0 counts as failure; the generic quota-or-status
                // message is used unless the API reported failures.
                if (myAccountInf == null || myAccountInf.uid == 0)
                {
                    myresult.ErrorCode = "0";
                    myresult.ErrorMessage = "配额不足或账户状态异常,请联系管理人员或营销助手客服";
                    if (myResult.Failures!=null&& myResult.Failures.Count() > 0)
                    {
                        // When failures exist, the first code is looked up in QH360HeaderError and
                        // the code is appended to the message, replacing the generic text.
                        string errmsg = QH360HeaderError.GetErrorMessage(myResult.Failures[0].code.ToString())+ "，错误代码："+ myResult.Failures[0].code.ToString();
                        myresult.ErrorMessage =  errmsg;
                    }
                    myresult.Succeed = false;
                    return myresult;
                }

                // The account name and id come from the model, with the numeric uid turned into a
                // string, and the quota comes from the call's Result rather than from the model.
                accountname = myAccountInf.userName;
                accountid = myAccountInf.uid.ToString();
                quotaremain = myResult.QuotaRemain;

                myresult.Succeed = true;
                return myresult;
            }
            catch (Exception ex)
            {
                // Exceptions from the API client are logged and reported with code "0"; in that
                // case the ref outputs may be left only partly set.
                MyLog.PromotePlatformQH360.Print.Error("GetAccountInfo:", ex);
                myresult.ErrorCode = "0";
                myresult.ErrorMessage = "系统异常";
                myresult.Succeed = false;
                return myresult;
            }
        }
    }
}
