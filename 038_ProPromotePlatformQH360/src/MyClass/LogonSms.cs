/*
 * Drives an SMS-code login against the remote login service and then the ad API, and reports every
 * outcome as an HttpResult instead of throwing. GetToken and SendSms take the phone number, and
 * Login posts the phone, the SMS code and a token. Each step merges the cookies it receives into
 * the caller's CookieContainer, so later requests made with that container send them.
 * GetAccessToken turns that cookie session into access and session tokens, which GetAccountInfo
 * hands to APIAccount to read the account name, id and remaining quota. Every method logs any
 * exception under its own name and returns a failed result with ErrorCode "0".
 */
using Pro.API;
using Pro.API.QH360;
using Pro.API.QH360.Model;
using Pro.Common;
using Pro.Error;
using Pro.Log;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace Pro.PromotePlatformQH360.MyClass
{
	internal class LogonSms
	{
		/// <summary>
		/// Every cookie merge into a caller's container locks on this field, so calls made through
		/// this instance that share one container don't add cookies at the same time.
		/// </summary>
		public string cookieLock = MyTools.NewGuid();

		/// <summary>
		/// Posts format and apiKey to the session login endpoint. When the reply has no failures,
		/// it copies accessToken and sessionToken into the ref arguments; on every failure path
		/// those arguments keep their incoming values.
		/// </summary>
		public HttpResult GetAccessToken(ref string accesstoken, ref string sessiontoken, CookieContainer Cookies)
		{
			HttpResult httpResult = new HttpResult();
			HttpResult result;
			try
			{
				string uRL = HttpsString.ToHeader() + "api.e.360.cn/account/sessionLogin";
				IDictionary<string, string> dictionary = new Dictionary<string, string>();
				string value = "json";
				string value2 = "YOUR_API_KEY";
				dictionary.Add("format", value);
				dictionary.Add("apiKey", value2);
				// The request is sent with the container that ResetCookie builds from Cookies for
				// the API host, while the reply's cookies are added back to the caller's original
				// Cookies.
				CookieContainer cookieContainer = HttpWebResponseUtility.ResetCookie(Cookies, "api.e.360.cn");
				using (HttpWebResponse httpWebResponse = HttpWebResponseUtility.CreatePostHttpResponse(uRL, dictionary, null, null, Encoding.UTF8, cookieContainer))
				{
					if (httpWebResponse == null)
					{
						httpResult.ErrorCode = "0";
						httpResult.ErrorMessage = "网络异常,360服务器连接失败";
						httpResult.Succeed = false;
						result = httpResult;
					}
					else
					{
						if (httpWebResponse.StatusCode == HttpStatusCode.OK)
						{
							if (httpWebResponse.Cookies != null && httpWebResponse.Cookies.Count > 0)
							{
								lock (this.cookieLock)
								{
									Cookies.Add(httpWebResponse.Cookies);
								}
							}
							string text = "";
							using (StreamReader streamReader = new StreamReader(httpWebResponse.GetResponseStream(), Encoding.UTF8))
							{
								text = streamReader.ReadToEnd();
							}
							if (!string.IsNullOrEmpty(text))
							{
								ApiResult apiResult = MyJson.Deserialize<ApiResult>(text);
								// A non-empty failures array ends the call. Only the first
								// failure's code is inspected: 70001 and 70002 get their own
								// messages, any other code gets the generic connection message,
								// and ErrorCode is left unset.
								if (apiResult != null && apiResult.failures != null && apiResult.failures.Length > 0)
								{
									Failure[] array = apiResult.failures;
									long num = 0L;
									if (array != null && array.Length > 0)
									{
										num = array[0].code;
									}
									switch (num)
									{
									case 70001L:
										httpResult.Succeed = false;
										httpResult.ErrorMessage = "登录失败次数超过当天最大限制10";
										break;
									case 70002L:
										httpResult.Succeed = false;
										httpResult.ErrorMessage = "用户名与密码不匹配";
										break;
									default:
										httpResult.Succeed = false;
										httpResult.ErrorMessage = "登录失败,无法连接到远程服务器";
										break;
									}
									return httpResult;
								}
								// Reached only when failures is null or empty; the same text is
								// read again as ModelAccessToken, and any non-null result counts
								// as success even if its token fields are null.
								ModelAccessToken modelAccessToken = MyJson.Deserialize<ModelAccessToken>(text);
								if (modelAccessToken != null)
								{
									accesstoken = modelAccessToken.accessToken;
									sessiontoken = modelAccessToken.sessionToken;
									httpResult.Succeed = true;
									result = httpResult;
								}
								else
								{
									httpResult.ErrorMessage = "解析数据失败";
									httpResult.Succeed = false;
									result = httpResult;
								}
							}
							else
							{
								httpResult.ErrorMessage = "获取数据失败";
								httpResult.Succeed = false;
								result = httpResult;
							}
						}
						else
						{
							// ErrorCode receives the status enum name, for example "NotFound" for
							// a 404, and ErrorMessage receives the server's status text.
							httpResult.ErrorCode = httpWebResponse.StatusCode.ToString();
							httpResult.ErrorMessage = httpWebResponse.StatusDescription;
							httpResult.Succeed = false;
							result = httpResult;
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception thrown above is logged under the method name and reported with
				// ErrorCode "0" and a generic message.
				MyLog.PromotePlatformQH360.Print.Error("GetAccessToken:", ex);
				httpResult.ErrorCode = "0";
				httpResult.ErrorMessage = "系统异常";
				httpResult.Succeed = false;
				result = httpResult;
			}
			return result;
		}

		/// <summary>
		/// Builds an APIAccount from a fresh QH360AuthHeader that carries the given tokens and
		/// reads the account through getInfo. The ref outputs accountname, accountid and
		/// quotaremain are written only when a usable account comes back.
		/// </summary>
		public HttpResult GetAccountInfo(string accesstoken, string sessiontoken, ref string accountid, ref long quotaremain, ref string accountname, ref MAccountInfo myAccountInf)
		{
			HttpResult httpResult = new HttpResult();
			HttpResult result;
			try
			{
				QH360AuthHeader qH360AuthHeader = new QH360AuthHeader();
				string text = qH360AuthHeader.apiKey;
				string text2 = qH360AuthHeader.apiSecretID;
				string text3 = qH360AuthHeader.appId;
				APIAccount aPIAccount = new APIAccount(qH360AuthHeader);
				aPIAccount.AuthHeader.accessToken = accesstoken;
				aPIAccount.AuthHeader.sessionToken = sessiontoken;
				// Cleared before getInfo so an object the caller passed in can't satisfy the uid
				// check below; after a failure the caller sees null or whatever getInfo wrote.
				myAccountInf = null;
				Result accountResult = aPIAccount.getInfo(ref myAccountInf);
				// A missing object or a uid of zero counts as failure. When getInfo reported
				// failures, the default message is replaced by the header error text for the first
				// failure code, with that code appended.
				if (myAccountInf == null || myAccountInf.uid == 0.0)
				{
					httpResult.ErrorCode = "0";
					httpResult.ErrorMessage = "配额不足或账户状态异常,请联系管理人员或营销助手客服";
					if (accountResult.Failures != null && accountResult.Failures.Count<Failure>() > 0)
					{
                        string errorMessage = QH360Error.QH360HeaderError.GetErrorMessage(accountResult.Failures[0].code.ToString()) + "，错误代码：" + accountResult.Failures[0].code.ToString();
                        httpResult.ErrorMessage = errorMessage;
					}
					httpResult.Succeed = false;
					result = httpResult;
					return result;
				}
				accountname = myAccountInf.userName;
				// uid is a double, so its default ToString supplies the id text; for example,
				// 12345.0 becomes "12345".
				accountid = myAccountInf.uid.ToString();
				// The remaining quota comes from the call's Result, not from the account object.
				quotaremain = accountResult.QuotaRemain;
				httpResult.Succeed = true;
				result = httpResult;
			}
			catch (Exception ex)
			{
				MyLog.PromotePlatformQH360.Print.Error("GetAccountInfo:", ex);
				httpResult.ErrorCode = "0";
				httpResult.ErrorMessage = "系统异常";
				httpResult.Succeed = false;
				result = httpResult;
			}
			return result;
		}

		/// <summary>
		/// Asks the login service for a token tied to phonenum. The reply's cookies are merged into
		/// Cookies before the body is checked, and on success the parsed token, which may be null
		/// if the reply lacks it, is written to token.
		/// </summary>
		public HttpResult GetToken(string phonenum, ref string token, CookieContainer Cookies)
		{
			HttpResult httpResult = new HttpResult();
			HttpResult result;
			try
			{
				string uRL = HttpString.ToHeader() + "login.360.cn";
				IDictionary<string, string> dictionary = new Dictionary<string, string>();
				string value = "jQuery191039383710478432477";
				string value2 = "pcw_adsystem_dianjing";
				string value3 = "pcw_adsystem_dianjing";
				string value4 = "utf-8";
				string text = HttpsString.ToName();
				string value5 = "sso";
				string value6 = "getToken";
				string value7 = phonenum;
				dictionary.Add("func", value);
				dictionary.Add("src", value2);
				dictionary.Add("from", value3);
				dictionary.Add("charset", value4);
				// requestScema carries the bare scheme name from HttpsString.ToName; the field
				// name is sent exactly as spelled.
				dictionary.Add("requestScema", text);
				dictionary.Add("o", value5);
				dictionary.Add("m", value6);
				dictionary.Add("userName", value7);
				using (HttpWebResponse httpWebResponse = HttpWebResponseUtility.CreatePostHttpResponse(uRL, dictionary, null, null, Encoding.UTF8, Cookies))
				{
					if (httpWebResponse == null)
					{
						httpResult.ErrorCode = "0";
						httpResult.ErrorMessage = "短信登录网络异常,360服务器连接失败";
						httpResult.Succeed = false;
						result = httpResult;
					}
					else
					{
						if (httpWebResponse.StatusCode == HttpStatusCode.OK)
						{
							if (httpWebResponse.Cookies != null && httpWebResponse.Cookies.Count > 0)
							{
								lock (this.cookieLock)
								{
									Cookies.Add(httpWebResponse.Cookies);
								}
							}
							string text2 = "";
							using (StreamReader streamReader = new StreamReader(httpWebResponse.GetResponseStream(), Encoding.UTF8))
							{
								text2 = streamReader.ReadToEnd();
							}
							if (!string.IsNullOrEmpty(text2))
							{
								// The reply is JSONP. The greedy lookarounds take everything
								// between the first '(' and the last ')', so cb({"errno":"0"})
								// yields {"errno":"0"}, which is parsed first for errors and then
								// as ModelToken.
								Regex regex = new Regex("(?<=\\().*(?=\\))", RegexOptions.IgnoreCase | RegexOptions.Singleline);
								Match match = regex.Match(text2);
								if (match.Success)
								{
									ModelResu modelResu = MyJson.Deserialize<ModelResu>(match.Value);
									// Failure requires an errno other than "0" together with a
									// non-empty errmsg that is not "ok" in any letter case. errmsg
									// is passed through ConvertUnicodeToChinese before it is
									// returned.
									if (modelResu != null && modelResu.errno != "0" && !string.IsNullOrEmpty(modelResu.errmsg) && modelResu.errmsg.ToLower() != "ok")
									{
										httpResult.ErrorCode = modelResu.errno;
										httpResult.ErrorMessage = MyTools.ConvertUnicodeToChinese(modelResu.errmsg);
										httpResult.Succeed = false;
										result = httpResult;
										return result;
									}
									ModelToken modelToken = MyJson.Deserialize<ModelToken>(match.Value);
									if (modelToken != null)
									{
										token = modelToken.token;
										httpResult.Succeed = true;
										result = httpResult;
										return result;
									}
									httpResult.ErrorMessage = "数据解析失败";
									httpResult.Succeed = false;
									result = httpResult;
									return result;
								}
								// Reached when the body holds no parenthesised payload.
								httpResult.ErrorMessage = "数据解析失败";
								httpResult.Succeed = false;
								result = httpResult;
							}
							else
							{
								httpResult.ErrorMessage = "获取数据失败";
								httpResult.Succeed = false;
								result = httpResult;
							}
						}
						else
						{
							httpResult.ErrorCode = httpWebResponse.StatusCode.ToString();
							httpResult.ErrorMessage = httpWebResponse.StatusDescription;
							httpResult.Succeed = false;
							result = httpResult;
						}
					}
				}
			}
			catch (Exception ex)
			{
				MyLog.PromotePlatformQH360.Print.Error("GetToken:", ex);
				httpResult.ErrorCode = "0";
				httpResult.ErrorMessage = "系统异常";
				httpResult.Succeed = false;
				result = httpResult;
			}
			return result;
		}

		/// <summary>
		/// Posts the SMS login form, sending phonenum as both userName and account, smscode in the
		/// password field and atoken as token. Success is decided by whether the reply sets
		/// cookies, not by its body.
		/// </summary>
		public HttpResult Login(string phonenum, string smscode, string atoken, string acaptcha, CookieContainer Cookies)
		{
			HttpResult httpResult = new HttpResult();
			HttpResult result;
			try
			{
				string uRL = HttpsString.ToHeader() + "login.360.cn";
				IDictionary<string, string> dictionary = new Dictionary<string, string>();
				string value = "pcw_adsystem_dianjing";
				string value2 = "pcw_adsystem_dianjing";
				string value3 = "utf-8";
				string text = HttpsString.ToName();
				string value4 = "sso";
				string value5 = "login";
				string value6 = "1";
				string value7 = "1";
				string value8 = "data";
				string value9 = "0";
				string value10 = "0";
				string value11 = "i360";
				string value12 = phonenum;
				string value13 = "mobile";
				string value14 = phonenum;
				string value15 = smscode;
				string value16 = "2";
				string value17 = atoken;
				string value18 = "";
				string value19 = "QiUserJsonp959620133";
				string value20 = "QiUserJsonp959620133";
				dictionary.Add("src", value);
				dictionary.Add("from", value2);
				dictionary.Add("charset", value3);
				dictionary.Add("requestScema", text);
				dictionary.Add("o", value4);
				dictionary.Add("m", value5);
				dictionary.Add("lm", value6);
				dictionary.Add("captFlag", value7);
				dictionary.Add("rtype", value8);
				dictionary.Add("validatelm", value9);
				dictionary.Add("isKeepAlive", value10);
				dictionary.Add("captchaApp", value11);
				dictionary.Add("userName", value12);
				dictionary.Add("type", value13);
				dictionary.Add("account", value14);
				dictionary.Add("password", value15);
				dictionary.Add("acctype", value16);
				dictionary.Add("token", value17);
				dictionary.Add("proxy", value18);
				dictionary.Add("callback", value19);
				dictionary.Add("func", value20);
				using (HttpWebResponse httpWebResponse = HttpWebResponseUtility.CreatePostHttpResponse(uRL, dictionary, null, null, Encoding.UTF8, Cookies))
				{
					if (httpWebResponse == null)
					{
						httpResult.ErrorCode = "0";
						httpResult.ErrorMessage = "短信登录网络异常,360服务器连接失败";
						httpResult.Succeed = false;
						result = httpResult;
					}
					else
					{
						if (httpWebResponse.StatusCode == HttpStatusCode.OK)
						{
							string text2 = "";
							using (StreamReader streamReader = new StreamReader(httpWebResponse.GetResponseStream(), Encoding.UTF8))
							{
								text2 = streamReader.ReadToEnd();
							}
							if (!string.IsNullOrEmpty(text2))
							{
								Regex regex = new Regex("(?<=\\().*(?=\\))", RegexOptions.IgnoreCase | RegexOptions.Singleline);
								Match match = regex.Match(text2);
								if (match.Success)
								{
									ModelResu modelResu = MyJson.Deserialize<ModelResu>(match.Value);
									// Unlike GetToken, errno is not checked here: any non-empty
									// errmsg other than "ok" fails the login, even when errno is
									// "0".
									if (modelResu != null && !string.IsNullOrEmpty(modelResu.errmsg) && modelResu.errmsg.ToLower() != "ok")
									{
										httpResult.ErrorCode = modelResu.errno;
										httpResult.ErrorMessage = MyTools.ConvertUnicodeToChinese(modelResu.errmsg);
										httpResult.Succeed = false;
										result = httpResult;
										return result;
									}
								}
							}
							// Reached when the body is empty, has no JSONP payload or reports no
							// error. The login counts as successful only if the reply set cookies,
							// which are merged into Cookies first.
							if (httpWebResponse.Cookies != null && httpWebResponse.Cookies.Count > 0)
							{
								lock (this.cookieLock)
								{
									Cookies.Add(httpWebResponse.Cookies);
								}
								httpResult.Succeed = true;
								result = httpResult;
							}
							else
							{
								// A reply without cookies fails with ErrorCode and ErrorMessage
								// left unset.
								httpResult.Succeed = false;
								result = httpResult;
							}
						}
						else
						{
							httpResult.ErrorCode = httpWebResponse.StatusCode.ToString();
							httpResult.ErrorMessage = httpWebResponse.StatusDescription;
							httpResult.Succeed = false;
							result = httpResult;
						}
					}
				}
			}
			catch (Exception ex)
			{
				MyLog.PromotePlatformQH360.Print.Error("Login:", ex);
				httpResult.ErrorCode = "0";
				httpResult.ErrorMessage = "系统异常";
				httpResult.Succeed = false;
				result = httpResult;
			}
			return result;
		}

		/// <summary>
		/// Requests an SMS code for phonenum through HttpWebRequestHelper, which returns a
		/// RequestResult instead of a response. Failure is read from the errno parameter of a
		/// redirect URL embedded in the returned HTML.
		/// </summary>
		public HttpResult SendSms(string phonenum, CookieContainer Cookies)
		{
            HttpResult result = new HttpResult();
			HttpResult result2;
            try
            {
                string url = "http://login.360.cn/";
                string url2 = "http://login.360.cn/";
                ASCIIEncoding aSCIIEncoding = new ASCIIEncoding();
                // The form is one string with phonenum concatenated in as given; ASCIIEncoding
                // turns any non-ASCII character into '?'.
                byte[] postData = aSCIIEncoding.GetBytes("src=pcw_adsystem_dianjing&from=pcw_adsystem_dianjing&charset=utf-8&requestScema=http&o=User&m=sendSmsCode&condition=1&account=" + phonenum + "&crumb=&proxy=http%3A%2F%2Fopen.e.360.cn%2Fpsp_jump.html&callback=QiUserJsonp258877792&func=QiUserJsonp258877792");
                RequestResult requestResult = HttpWebRequestHelper.HttpWebRequest(null, RequestMethod.POST, url2, postData, 0, Encoding.UTF8, HttpVersion.Version11, url, "", true);
                if (requestResult == null)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "短信发送失败,网络异常,360服务器连接失败";
                    result.Succeed = false;
                    result2 = result;
                }
                else if (requestResult.State != RequestState.Success)
                {
                    // A non-success State supplies both ErrorCode and ErrorMessage through its
                    // enum name.
                    result.ErrorCode = requestResult.State.ToString();
                    result.ErrorMessage = requestResult.State.ToString();
                    result.Succeed = false;
                    result2 = result;
                }
                else
                {
                    if (!string.IsNullOrEmpty(requestResult.Html))
                    {
                        // The HTML carries a script that assigns location.href. The match takes
                        // that URL up to, but not including, the '&' before the closing quote, and
                        // URL-decoding then makes errno and errmsg readable.
                        Regex regex = new Regex("(?<=<script type='text/javascript'>location.href=').*(?=&';</script>)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                        Match match = regex.Match(requestResult.Html);
                        if (match.Success)
                        {
                            string text = HttpUtility.UrlDecode(match.Value);
                            // Both patterns are lazy and require a following '&'. For a redirect
                            // ending in ?errno=5&errmsg=bad&, the URL match drops the final '&',
                            // so errno gives "5" but errmsg finds no match and ErrorMessage stays
                            // unset.
                            Regex regex2 = new Regex("(?<=errno=).*?(?=&)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                            Regex regex3 = new Regex("(?<=errmsg=).*?(?=&)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                            Match match2 = regex2.Match(text);
                            // Only a found errno other than "0" fails the call; a missing errno, a
                            // missing script or an empty body all fall through to success.
                            if (match2.Success && match2.Value != "0")
                            {
                                result.ErrorCode = match2.Value;
                                Match match3 = regex3.Match(text);
                                if (match3.Success)
                                {
                                    result.ErrorMessage = match3.Value;
                                }
                                result.Succeed = false;
                                result2 = result;
                                return result2;
                            }
                        }
                    }
                    // When the result holds cookies, its SetCookies are merged into the caller's
                    // container under cookieLock before success is reported.
                    if (requestResult.Cookies != null && requestResult.Cookies.Count > 0)
                    {
                        lock (cookieLock)
                        {
                            Cookies.Add(requestResult.SetCookies);
                        }
                    }
                    result.Succeed = true;
                    result2 = result;
                }
            }
            catch (Exception ex)
            {
                MyLog.PromotePlatformQH360.Print.Error("SendSms:", ex);
                result.ErrorCode = "0";
                result.ErrorMessage = "系统异常";
                result.Succeed = false;
                result2 = result;
            }
            return result2;
		}
	}
}
