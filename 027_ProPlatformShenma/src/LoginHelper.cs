/*
 * Drives an OAuth authorization-code login against a remote API through static helpers that share
 * no state except the cookie container that callers pass from one call to the next. The expected
 * order is LoadUserCookies to open a session and get its cookies, then LoadCaptchaImage to fetch
 * the captcha bytes with those cookies and merge any new ones back, then ConfirmAuthorization to
 * post the login form with the same container. When that post ends on the configured redirect
 * address, the code in its query is exchanged by FetchAccessToken, and the token is then looked up
 * by FetchTokenInfo. Every method that returns an ApiResult catches its own exceptions and reports
 * the outcome as a status plus one ApiResFailure, using code 4 for request or response problems
 * and 3 for exceptions. OpenAuthorizationPage instead hands a built authorization address to the
 * operating system shell.
 */
using Jwsem.shenmaapi;
using Pro.Common.HttpRequest;
using Pro.Common.HttpRequest.Enum;
using Pro.PlatformShenma.Model;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

using System.Net;
using System.Globalization;
using Pro.Common;
using System.Web;
using Jwsem;
using System.Runtime.CompilerServices;
using CommonLog = Pro.Common.Log.CommonLog;

namespace Pro.PlatformShenma
{
    /// <summary>
    /// 登陆操作帮助类
    /// </summary>
    public class LoginHelper
    {
        /// <summary>
        /// 开启授权页面
        /// </summary>
        /// <param name="code">Code</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void OpenAuthorizationPage(string code)
        {
            // A failure to launch is only logged; the caller gets no result and no exception.
            try
            {
                string _apiAuthorizationUrl = ApiConfig.OAuth_AuthorizationUrl;
                string _clientId = ApiConfig.DefaultClientID;
                // string.Format does no URL encoding, so each of these parts and the incoming code
                // must already be valid inside a query string.
                string _codeFormat = "<Code: {0}>";
                string _clientRedirectUrl = ApiConfig.DefaultClientRedirectUrl;
                string _state = "<State>";
                string outCode = code;
                // UseShellExecute = true lets the operating system open the address with its
                // default handler; without the shell, Process.Start treats the string as an
                // executable path. The result looks like
                // "{authorizationUrl}?client_id=..&response_type=..&redirect_uri=..&state=..&code={code}".
                Process.Start(new ProcessStartInfo(string.Format("{0}?client_id={1}&response_type={2}&redirect_uri={3}&state={4}&code={5}", _apiAuthorizationUrl, _clientId, _codeFormat, _clientRedirectUrl, _state, outCode)) { UseShellExecute = true });
            }
            catch (Exception e)
            {
                Logging.PlatformShenma.Print.Error(EStringResource.Language.LoginHelperOpenAuthorizationUrlError, e);
            }
        }

        /// <summary>
        /// 获取AccessToken模型
        /// </summary>
        /// <param name="code">操作Code</param>
        /// <returns>返回实体</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ApiResult<MAccessToken> FetchAccessToken(string code)
        {
            // Every path below sets status before returning: Success, ReqApiError, ExecuteFailed,
            // Unknow for transport failures, or ExecuteError for exceptions.
            ApiResult<MAccessToken> result = new ApiResult<MAccessToken>();
            try
            {
                // The configured address is joined with "&code=", so it must already contain a "?"
                // and its own query; the code is inserted without encoding.
                string url = string.Format(ApiConfig.OAuth_CodeUrl + "&code={0}", code);
                RequestParament requestParament = new RequestParament(url, RequestMethod.GET);
                RequestResult requestResult = HttpRequestBase.HttpWebRequestHtml(requestParament);
                // Unknow marks a transport failure, kept apart from errors that the service itself
                // reports; the transport's error text becomes the failure message.
                if (requestResult.State != EWebStatus.WebOK)
                {
                    result.status = ResultStatus.Unknow;
                    result.header = new ApiResHeader();
                    result.header.Failures = new List<ApiResFailure>() { (new ApiResFailure {
                        code=4L,
                        description=EStringResource.Language.LoginHelperParsError,
                        message=requestResult.ErrorMessage
                    }) };
                    CommonLog.Http.Print.Error(string.Concat(EStringResource.Language.LoginHelperLoadGetError,
                        requestResult.ErrorMessage, EStringResource.Language.LoginHelperCheckNetwork));
                    return result;
                }
                string jsonText = requestResult.Html;
                if (!string.IsNullOrEmpty(jsonText))
                {
                    // A parsed reply counts as success only when its error field is 0; any other
                    // value is treated as a service-reported error.
                    MAccessToken authorization = MyJson.Deserialize<MAccessToken>(jsonText);
                    if (authorization != null && authorization.error == 0)
                    {
                        result.body = authorization;
                        result.status = ResultStatus.Success;
                    }
                    else
                    {
                        // The service's own error number and description are copied into the
                        // failure, so callers see the remote reason rather than a local message.
                        result.header = new ApiResHeader();
                        result.header.Failures = new List<ApiResFailure>() { (new ApiResFailure {
                            code=authorization.error,
                            description=authorization.errordesc
                        }) };
                        result.status = ResultStatus.ReqApiError;
                    }
                }
                else
                {
                    // A WebOK response with an empty body has no token to parse, so it is reported
                    // as ExecuteFailed with code 4.
                    result.header = new ApiResHeader();
                    result.header.Failures = new List<ApiResFailure>() { (new ApiResFailure {
                        code=4L,
                        description=EStringResource.Language.LoginHelperPostZeroError,
                        message=EStringResource.Language.LoginHelperPostZeroErrorMsg
                    }) };
                    result.status = ResultStatus.ExecuteFailed;
                    CommonLog.Http.Print.Error(EStringResource.Language.LoginHelperAccessTokenZero);
                    return result;
                }
                return result;
            }
            catch (Exception e)
            {
                // Code 3 separates thrown exceptions from the code 4 request and response
                // failures; the exception text is kept as the message.
                result.status = ResultStatus.ExecuteError;
                result.header = new ApiResHeader();
                result.header.Failures = new List<ApiResFailure>() { (new ApiResFailure {
                    code=3L,
                    description=EStringResource.Language.LoginHelperingError,
                    message=e.Message
                }) };
                Logging.PlatformShenma.Print.Error(EStringResource.Language.LoginHelperLoadTokenError, e);
                return result;
            }
        }

        /// <summary>
        /// 获取授权用户信息模型
        /// </summary>
        /// <param name="token">操作Token</param>
        /// <returns>返回实体</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ApiResult<MAccessToken> FetchTokenInfo(string token)
        {
            ApiResult<MAccessToken> result = new ApiResult<MAccessToken>();
            try
            {
                // Same query pattern as FetchAccessToken: the configured info address must already
                // hold a query, and "&token=" plus the unencoded token is appended.
                string url = string.Format(ApiConfig.OAuth_InfoUrl + "&token={0}", token);
                RequestParament requestParament = new RequestParament(url, RequestMethod.GET);
                RequestResult requestResult = HttpRequestBase.HttpWebRequestHtml(requestParament);
                if (requestResult.State == EWebStatus.WebOK)
                {
                    string jsonText = requestResult.Html;
                    if (!string.IsNullOrEmpty(jsonText))
                    {
                        MAccessToken userinfo = MyJson.Deserialize<MAccessToken>(jsonText);
                        // This check is stricter than the one in FetchAccessToken: a non-empty
                        // token is also required. A reply with error 0 but an empty token falls to
                        // the else branch and yields ReqApiError with failure code 0.
                        if (userinfo != null && userinfo.error == 0 && !string.IsNullOrEmpty(userinfo.token))
                        {
                            result.body = userinfo;
                            result.status = ResultStatus.Success;
                        }
                        else
                        {
                            result.header = new ApiResHeader();

                            result.header.Failures = new List<ApiResFailure>() { (new ApiResFailure {
                                code=userinfo.error,
                                description=userinfo.errordesc
                            }) };
                            result.status = ResultStatus.ReqApiError;
                        }
                    }
                    else
                    {
                        // Empty body on a WebOK response: reported as ExecuteFailed with code 4,
                        // as in FetchAccessToken.
                        result.header = new ApiResHeader();
                        result.header.Failures = new List<ApiResFailure>() { (new ApiResFailure {
                            code=4L,
                            description=EStringResource.Language.LoginHelperInfoZeroError,
                            message=EStringResource.Language.LoginHelperPostZeroErrorMsg
                        }) };
                        result.status = ResultStatus.ExecuteFailed;
                        CommonLog.Http.Print.Error(EStringResource.Language.LoginHelperPostZeroError);
                    }
                }
                else
                {
                    // Transport failure: status Unknow, with the request's error text as the
                    // failure message.
                    result.status = ResultStatus.Unknow;
                    result.header = new ApiResHeader();
                   
                    result.header.Failures = new List<ApiResFailure>() { (new ApiResFailure {
                        code=4L,
                        description=EStringResource.Language.LoginHelperParsError,
                        message=requestResult.ErrorMessage
                    }) };
                    CommonLog.Http.Print.Error(string.Concat(EStringResource.Language.LoginHelperInfoGetError,
                        requestResult.ErrorMessage, EStringResource.Language.LoginHelperCheckNetwork));
                }

                // Every non-exception branch leaves through this single return.
                return result;
            }
            catch (Exception e)
            {
                result.status = ResultStatus.ExecuteError;
                result.header = new ApiResHeader();
                result.header.Failures = new List<ApiResFailure>() { (new ApiResFailure {
                    code=3L,
                    description=EStringResource.Language.LoginHelperingError,
                    message=e.Message
                }) };
                Logging.PlatformShenma.Print.Error(EStringResource.Language.LoginHelperGetUserError, e);
                return result;
            }
        }

		#region 根据cookie判断用户是否已授权
        /// <summary>
        /// 根据cookie判断用户是否已授权
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ApiResult<object> LoadUserCookies(out CookieContainer cookies)
        {
            // The status reflects only whether the GET returned WebOK; it does not check the page
            // content for an existing authorization.
            ApiResult<object> result = new ApiResult<object>();
            // cookies stays null on every non-success path, so callers must check status before
            // using it.
            cookies = null;
            try
            {
                string _apiAuthorizationUrl = ApiConfig.OAuth_AuthorizationUrl;
                string _clientId = ApiConfig.DefaultClientID;
                string _codeFormat = "<Code>";
                string _clientRedirectUrl = ApiConfig.DefaultClientRedirectUrl;
                string _state = "<State>";
                // Same authorization address as OpenAuthorizationPage but without the code
                // parameter. This request opens the session whose cookies the later calls reuse.
                string url = string.Format("{0}?client_id={1}&response_type={2}&redirect_uri={3}&state={4}", _apiAuthorizationUrl, _clientId, _codeFormat, _clientRedirectUrl, _state);
                RequestParament requestParament = new RequestParament(url, RequestMethod.GET);
                RequestResult requestResult = HttpRequestBase.HttpWebRequestHtml(requestParament, 3);
                if (requestResult.State == EWebStatus.WebOK)
                {
                    // The response's whole cookie container is handed out and becomes the shared
                    // session container for LoadCaptchaImage and ConfirmAuthorization.
                    cookies = requestResult.Cookies;
                    result.status = ResultStatus.Success;
                }
                else
                {
                    result.status = ResultStatus.Unknow;
                    result.header = new ApiResHeader();
                    
                    result.header.Failures = new List<ApiResFailure>() { (new ApiResFailure {
                        code=4L,
                        description=EStringResource.Language.LoginHelperParsError,
                        message=requestResult.ErrorMessage
                    }) };
                    // The log line joins a prefix, the transport error and a network hint into one
                    // message.
                    CommonLog.Http.Print.Error(string.Concat(EStringResource.Language.LoginHelperNetGetError,
                       requestResult.ErrorMessage, EStringResource.Language.LoginHelperCheckNetwork));
                }

                return result;
            }
            catch (Exception e)
            {
                result.status = ResultStatus.ExecuteError;
                result.header = new ApiResHeader();
                result.header.Failures = new List<ApiResFailure>() { (new ApiResFailure {
                    code=3L,
                    description=EStringResource.Language.LoginHelperingError,
                    message=e.Message
                }) };
                Logging.PlatformShenma.Print.Error(EStringResource.Language.LoginHelperFirstGetError, e);
                return result;
            }
        }
		#endregion

		#region 根据cookie获取验证码
        /// <summary>
		/// 根据cookie获取验证码
        /// </summary>
        /// <param name="cookies"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ApiResult<object> LoadCaptchaImage(ref CookieContainer cookies, out byte[] data)
        {
            ApiResult<object> result = new ApiResult<object>();
            // data stays null unless the request succeeds.
            data = null;
            try
            {
                // The t parameter is the local time in invariant culture (weekday, month, day,
                // year and time to the second) followed by a fixed zone suffix. It changes each
                // second, so repeated captcha requests use distinct addresses. The configured
                // captcha address must already contain a query because "&t=" is appended.
                string url = string.Format("{0}&t={1}",
                    ApiConfig.OAuth_CaptchaImageUrl,
                    DateTime.Now.ToString("ddd MMM dd yyyy HH:mm:ss", DateTimeFormatInfo.InvariantInfo) + " GMT+0800 (CST)");
                RequestParament requestParament = new RequestParament(url, RequestMethod.GET);
                // Starting with an empty collection means the request always carries a cookie
                // collection, even when the container holds nothing for this address.
                requestParament.Cookies = new CookieCollection();
                // The container must not be null: a null container throws here and ends in the
                // ExecuteError branch. GetCookies returns only the cookies that match this
                // address's domain and path.
                CookieCollection googleCookies = cookies.GetCookies(new Uri(url));
                if (googleCookies != null)
                {
                    requestParament.Cookies = googleCookies;
                }

                // The file variant of the request helper returns the response as raw bytes in Data
                // rather than as Html.
                RequestResult requestResult = HttpRequestBase.HttpWebRequestFile(requestParament, 3);
                if (requestResult.State == EWebStatus.WebOK)
                {
                    if (requestResult.Cookies != null)
                    {
                        // Only the returned cookies that apply to the captcha address are merged
                        // into the caller's container. The container is changed in place, so the
                        // captcha session cookie goes with the later ConfirmAuthorization post.
                        CookieCollection addCookies = requestResult.Cookies.GetCookies(new Uri(url));
                        if (addCookies != null && addCookies.Count > 0)
                        {
                            cookies.Add(addCookies);
                        }
                    }

                    // The image bytes are passed back unchanged, and decoding them is left to the
                    // caller.
                    data = requestResult.Data;
                    result.status = ResultStatus.Success;
                }
                else
                {
                    result.status = ResultStatus.Unknow;
                    result.header = new ApiResHeader();
                    result.header.Failures = new List<ApiResFailure>() { (new ApiResFailure {
                        code=4L,
                        description=EStringResource.Language.LoginHelperParsError,
                        message=requestResult.ErrorMessage
                    }) };
                    // The log line has the same prefix, transport error and network hint layout as
                    // the other transport failures.
                    CommonLog.Http.Print.Error(string.Concat(EStringResource.Language.LoginHelperCookiesGetError,
                        requestResult.ErrorMessage, EStringResource.Language.LoginHelperCheckNetwork));
                }

                return result;
            }
            catch (Exception e)
            {
                result.status = ResultStatus.ExecuteError;
                result.header = new ApiResHeader();
                result.header.Failures = new List<ApiResFailure>() { (new ApiResFailure {
                    code=3L,
                    description=EStringResource.Language.LoginHelperingError,
                    message=e.Message
                }) };
                Logging.PlatformShenma.Print.Error(EStringResource.Language.LoginHelperImgErrorAuth, e);
                return result;
            }
        }
		#endregion

		#region 获取授权后的Code
        /// <summary>
        /// 根据cookie提交授权表单
        /// </summary>
        /// <param name="password"></param>
        /// <param name="userPwd"></param>
        /// <param name="captchaValuer"></param>
        /// <param name="extraValue"></param>
        /// <param name="cookie"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ApiResult<MAccessToken> ConfirmAuthorization(string password, string userPwd, string captchaValuer, string extraValue, CookieContainer cookie)
        {
            // The result type matches FetchTokenInfo because a successful confirmation returns
            // that method's result directly.
            ApiResult<MAccessToken> result = new ApiResult<MAccessToken>();
            try
            {
                string url = ApiConfig.OAuth_ConfirmUrl;
                RequestParament requestParament = new RequestParament(url, RequestMethod.POST);
                requestParament.Cookies = new CookieCollection();
                // The form post sends the session cookies gathered by the two earlier calls that
                // match the confirm address.
                CookieCollection googleCookies = cookie.GetCookies(new Uri(url));
                if (googleCookies != null)
                {
                    requestParament.Cookies = googleCookies;
                }

                string _userCert = "on";
                string _clientId = ApiConfig.DefaultClientID;
                string _clientRedirectUrl = ApiConfig.DefaultClientRedirectUrl;
                // Despite the parameter names, the value of password is sent as userId and userPwd
                // is sent as passwd.
                string _apiName = password;
                // Fixed form values: userCert "on", remember "week", response_type "code", and
                // forcecaptcha "true" added below.
                string _apiRemember = "week";
                string _responceTypeCode = "code";
                string _apiPassword = userPwd;
                string _verifyCode = captchaValuer;
                string _extraValue = extraValue;
                // A list of pairs is used so the fields go into the body in exactly this order.
                List<KeyValuePair<string, string>> LoginData = new List<KeyValuePair<string, string>>();
                LoginData.Add(new KeyValuePair<string, string>("userCert", _userCert));
                LoginData.Add(new KeyValuePair<string, string>("client_id", _clientId));
                LoginData.Add(new KeyValuePair<string, string>("redirect_uri", _clientRedirectUrl));
                LoginData.Add(new KeyValuePair<string, string>("userId", _apiName));
                LoginData.Add(new KeyValuePair<string, string>("remember", _apiRemember));
                LoginData.Add(new KeyValuePair<string, string>("response_type", _responceTypeCode));
                LoginData.Add(new KeyValuePair<string, string>("forcecaptcha", "true"));
                LoginData.Add(new KeyValuePair<string, string>("passwd", _apiPassword));
                LoginData.Add(new KeyValuePair<string, string>("verifycode", _verifyCode));
                LoginData.Add(new KeyValuePair<string, string>("<Field>", _extraValue));
                StringBuilder requestDataSB = new StringBuilder();
                // i marks the first pair so that "&" appears only between pairs. Only values are
                // URL-encoded, not keys. For example, pairs (a, "1") and (b, "x y") give
                // "a=1&b=x+y", because HttpUtility.UrlEncode turns a space into "+".
                int i = 0;
                foreach (KeyValuePair<string, string> distory in LoginData)
                {
                    if (i > 0)
                    {
                        requestDataSB.AppendFormat("&{0}={1}", distory.Key, HttpUtility.UrlEncode(distory.Value));
                    }
                    else
                    {
                        requestDataSB.AppendFormat("{0}={1}", distory.Key, HttpUtility.UrlEncode(distory.Value));
                    }
                    i++;
                }

                // The form body is sent as UTF-8 bytes.
                requestParament.Data = Encoding.UTF8.GetBytes(requestDataSB.ToString());

                RequestResult requestResult = HttpRequestBase.HttpWebRequestHtml(requestParament);
                if (requestResult.State == EWebStatus.WebOK)
                {
                    //判断是否有cookie返回,更新cookie
                    if (requestResult.Cookies != null)
                    {
                        CookieCollection addCookies = requestResult.Cookies.GetCookies(new Uri(url));
                        if (addCookies != null && addCookies.Count > 0)
                        {
                            // New cookies for the confirm address are handed to
                            // PlatformShenmaCookiesAuth.SetCookies together with userPwd, and are
                            // also merged into the caller's container.
                            PlatformShenmaCookiesAuth.SetCookies(userPwd, addCookies);
                            cookie.Add(addCookies);
                        }
                    }

                    //判断是否直接打开回调页
                    if (requestResult.AbsoluteUri.StartsWith(ApiConfig.DefaultClientRedirectUrl))
                    {
                        // Reaching the redirect address means the form was accepted. The code on
                        // the redirect address is exchanged for a token, and the token-info
                        // lookup's result is returned in place of this method's own result.
                        string redirectCode = HttpUtility.ParseQueryString(new Uri(requestResult.AbsoluteUri).Query)["code"];
                        // The token exchange happens only here. FetchAccessToken and
                        // FetchTokenInfo are each called once per confirmation.
                        ApiResult<MAccessToken> tokenResult = FetchAccessToken(redirectCode);
                        // A failed exchange, or a Success without a body, is returned as-is, so
                        // the caller sees the exchange's own status and failure.
                        if (tokenResult.status != ResultStatus.Success || tokenResult.body == null)
                        {
                            return tokenResult;
                        }
                        // On success the body is the token-info reply, not the access-token reply.
                        return FetchTokenInfo(tokenResult.body.token);
                    }
                    else
                    {
                        // Without the redirect, the response body is read as a JSON error reply;
                        // this branch has no success outcome.
                        string jsonText = requestResult.Html;
                        if (!string.IsNullOrEmpty(jsonText))
                        {
                            MConfirmAuthorization authorization = MyJson.Deserialize<MConfirmAuthorization>(jsonText);
                            if (authorization != null)
                            {
                                // Any reply that parses is treated as a service rejection, such as
                                // a wrong password or captcha, with the service's error and
                                // description copied over.
                                result.status = ResultStatus.ReqApiError;
                                result.header = new ApiResHeader();
                                result.header.Failures = new List<ApiResFailure>() { (new ApiResFailure {
                                    code=4L,
                                    description=authorization.error_description,
                                    message=authorization.error
                                }) };
                            }
                            else
                            {
                                // A body that does not parse into an error object is reported as
                                // ExecuteFailed with a local message.
                                result.header = new ApiResHeader();
                                result.header.Failures = new List<ApiResFailure>() { (new ApiResFailure {
                                    code=4L,
                                    description=EStringResource.Language.LoginHelperClientError,
                                    message=EStringResource.Language.LoginHelperClientErrorMsg
                                }) };
                                result.status = ResultStatus.ExecuteFailed;
                                CommonLog.Http.Print.Error(EStringResource.Language.LoginHelperClientError);
                            }
                        }
                        else
                        {
                            // An empty body without the redirect is reported as ExecuteFailed with
                            // code 4.
                            result.header = new ApiResHeader();
                            result.header.Failures = new List<ApiResFailure>() { (new ApiResFailure {
                                code=4L,
                                description=EStringResource.Language.LoginHelperPostZeroError,
                                message=EStringResource.Language.LoginHelperPostZeroErrorMsg
                            }) };
                            result.status = ResultStatus.ExecuteFailed;
                            CommonLog.Http.Print.Error(EStringResource.Language.LoginHelperPostZeroError);
                        }
                    }
                }
                else
                {
                    // Transport failure of the form post itself: status Unknow, with the request's
                    // error text.
                    result.status = ResultStatus.Unknow;
                    result.header = new ApiResHeader();
                    result.header.Failures = new List<ApiResFailure>() { (new ApiResFailure {
                        code=4L,
                        description=EStringResource.Language.LoginHelperParsError,
                        message=requestResult.ErrorMessage
                    }) };
                    CommonLog.Http.Print.Error(string.Concat(EStringResource.Language.LoginHelperGetCookiesError,
                        requestResult.ErrorMessage, EStringResource.Language.LoginHelperCheckNetwork));
                }

                // Every non-redirect, non-exception outcome returns through here.
                return result;
            }
            catch (Exception e)
            {
                // Exceptions end with code 3 and the exception text, as in the other methods.
                result.status = ResultStatus.ExecuteError;
                result.header = new ApiResHeader();
                result.header.Failures = new List<ApiResFailure>() { (new ApiResFailure {
                    code=3L,
                    description=EStringResource.Language.LoginHelperingError,
                    message=e.Message
                }) };
                Logging.PlatformShenma.Print.Error(EStringResource.Language.LoginHelperLastGetError, e);
                return result;
            }
        }
		#endregion 
    }
}
