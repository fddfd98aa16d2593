/*
 * Posts JSON requests to the malicious-click protection endpoints on one service host and keeps
 * the outcome on the instance; it also rewrites an advertising account's excluded-IP list. Each
 * public endpoint method passes its parameter object and a ProAgainstAPIUrl value to
 * HttpWebRequestPost, which builds the body with getPostData and sends it through getResponse; the
 * parsed reply lands in Result and the status is returned. checkAsyncFxMaliceStatus runs the same
 * getResponse on a background thread, then aCallbackComplete sets ResultState and ErrorMessage and
 * raises CompleteEvent. Result, ErrorMessage, ResultState and ProApiUrl are instance state that
 * every call overwrites, so read them right after the call that set them. UpdateAccountIP reads
 * the account's excluded IPs through V4_AccountService, merges or removes entries, writes them
 * back and stores the sorted list in the database.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Collections.Generic;
using Pro.Common;
using Pro.Common.Extensions;
using Pro.Log;
using Pro.Model;
using Pro.Model.Baidu;
using Pro.ProPreventMaliciousClick.Model;
using Pro.Bll.Baidu;
using Pro.API.Baidu;
using Pro.API.Baidu.V4API;
using Pro.API.Baidu.Model;

namespace Pro.ProPreventMaliciousClick.Common
{

    public class MyAgainstServer
    {
        /// <summary>
        /// Carries one request's body bytes and endpoint path into getResponse; as a single object
        /// it also fits the one argument a thread start accepts.
        /// </summary>
        private class _Post
        {
            public byte[] data { get; set; }
            public string ApiUrl { get; set; }
        }

        private static object objlock = new object();

        /// <summary>
        /// Backing field of ProApiUrl; getPostData sets it to the endpoint being called, and the
        /// log lines use it to name that endpoint.
        /// </summary>
        private ProAgainstAPIUrl aApiUrl;

        /// <summary>
        /// Set from ServiceHost by the constructor; getResponse prefixes every endpoint path with
        /// it.
        /// </summary>
        private string HostUrl = "";

        /// <summary>
        /// The service's address: the one bound to ProAgainstAPIUrl.HostURL unless a setting
        /// points it elsewhere (e.g. at a server on this machine).
        /// </summary>
        public static string ServiceHost = EnumExtensions.GetAttachBinderData(ProAgainstAPIUrl.HostURL);

        /// <summary>
        /// When non-null, its cookies go out with each request and each response's cookies are
        /// added back into it, so a session can carry across calls; null sends no cookies.
        /// </summary>
        public CookieCollection MyCookies { get; set; }
        /// <summary>
        /// Request timeout in milliseconds; zero or negative leaves HttpWebRequest's own default in
        /// place.
        /// </summary>
        public int MyTimeOut { get; set; }
        /// <summary>
        /// Used to decode response bodies and printed in the completion log; request bodies are
        /// encoded as UTF-8 in getPostData whatever this holds.
        /// </summary>
        private Encoding MyEncoding = Encoding.UTF8;

        /// <summary>
        /// 异步完成事件
        /// </summary>
        public event AsyncCallback CompleteEvent;


        /// <summary>
        /// 任务结果类型
        /// </summary>
        public TaskResult ResultState { get; set; }

        //
        // 构造函数
        //
        public MyAgainstServer()
        {
            // The host comes from ServiceHost (ProAgainstAPIUrl.HostURL unless set). getResponse appends
            // each endpoint path to it, so the host must not end where a path would double a
            // separator.
            HostUrl = ServiceHost;
            // 90000 ms is 90 seconds per request.
            MyTimeOut = 90000;
        }
        /// <summary>
        /// 请求类型
        /// </summary>
        public ProAgainstAPIUrl ProApiUrl
        {
            get { return aApiUrl; }
            set { aApiUrl = value; }
        }

        /// <summary>
        /// 服务器返回结果
        /// </summary>
        public GET.ReslutModel Result { get; set; }

        /// <summary>
        /// 出错
        /// </summary>
        public string ErrorMessage { get; set; }


        /// <summary>
        /// 执行完成
        /// </summary>
        protected void aCallbackComplete(TaskResult aTaskResult)
        {
            // Maps each failing TaskResult to an error text for callers to show; Succeed leaves
            // ErrorMessage holding whatever it held before. The finally block raises CompleteEvent
            // even if logging throws, and on the async path this runs on the worker thread, not
            // the caller's.
            try
            {
                ResultState = aTaskResult;
                MyLog.MyAgainstServer.Print.Info("任务完成 APIURL:" + aApiUrl + " 页面编码： " + MyEncoding);

                switch (ResultState)
                {
                    case TaskResult.Failure:
                        {
                            MyLog.MyAgainstServer.Print.Warn("对不起,请求服务端API失败,请与管理员联系");
                            ErrorMessage = "对不起,请求服务端API失败";
                            break;
                        }
                    case TaskResult.NetworkError:
                        {
                            MyLog.MyAgainstServer.Print.Warn("对不起,网络连接失败,请检查网络");
                            ErrorMessage = "对不起,网络连接失败,请检查网络";
                            break;
                        }
                    case TaskResult.Timeout:
                        {
                            MyLog.MyAgainstServer.Print.Warn("对不起,与服务器连接超时,请重新尝试");
                            ErrorMessage = "对不起,与服务器连接超时";
                            break;
                        }
                    case TaskResult.Succeed:
                        {
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                MyLog.MyAgainstServer.Print.Error(ex);
            }
            finally
            {
                if (CompleteEvent != null)
                {
                    // The handler receives this instance wrapped in MyIAsyncResult; ResultState,
                    // ErrorMessage and, on success, Result are already set when it runs.
                    CompleteEvent(new MyIAsyncResult(this));
                }
            }
        }

        /// <summary>
        /// Builds the body {"locale":"zh_CN","params":&lt;json&gt;,"network":"&lt;value&gt;"}.
        /// NetWork.NOT is replaced by BAIDU through the ref argument, so the caller's variable
        /// changes too. Example: null parameters with NetWork.BAIDU give "params":{} and the
        /// network string bound to BAIDU by GetAttachBinderData.
        /// </summary>
        private byte[] getPostData(object aParams, ProAgainstAPIUrl aProAPIUrl, ref NetWork aNetWork)
        {
            if (aNetWork == NetWork.NOT)
            {
                aNetWork = NetWork.BAIDU;
            }

            string aJson = string.Empty;
            // Null parameters are sent as an empty JSON object, not as null.
            if (aParams != null)
            {
                aJson = MyJson.SerializeObject(aParams);
            }
            else
            {
                aJson = "{}";
            }
            // Callers read ProApiUrl.GetAttachBinderData() for the endpoint path right after this
            // method, so this assignment must happen here, before they do.
            ProApiUrl = aProAPIUrl;

            StringBuilder sb = new StringBuilder();
            sb.Append("{");
            // The params value is inserted raw between the other keys, so aJson must itself be a
            // complete JSON value.
            sb.Append(string.Format("\"locale\":\"{0}\",\"params\":", "zh_CN"));
            sb.Append(aJson);
            sb.Append(",");
            sb.Append(string.Format("\"network\":\"{0}\"", aNetWork.GetAttachBinderData()));
            sb.Append("}");

            // Always UTF-8, independent of MyEncoding.
            return Encoding.UTF8.GetBytes(sb.ToString());
        }

        /// <summary>
        /// 获取页面流
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        private string getResponseHtml(string p)
        {
            // Fetches p with a GET and returns the body decoded with MyEncoding; every exception
            // is logged and turned into an empty string, so a caller gets the same "" for a
            // timeout, a network error or an empty page.
            HttpWebRequest request = null;
            string res = string.Empty;
            try
            {
                request = (HttpWebRequest)WebRequest.Create(p);

                if (this.MyTimeOut > 0)
                    request.Timeout = this.MyTimeOut;

                // No proxy means a direct connection; HTTP/1.0 with KeepAlive off makes each
                // request close its connection afterwards.
                request.Proxy = null;
                request.ProtocolVersion = HttpVersion.Version10;
                if (this.MyCookies != null)
                {
                    // A new container is filled from MyCookies for each request, so cookies reach
                    // the next request only through MyCookies.
                    request.CookieContainer = new CookieContainer();
                    request.CookieContainer.Add(this.MyCookies);
                }

                request.Method = "GET";
                request.ContentType = "application/x-www-form-urlencoded";
                request.KeepAlive = false;
                request.Accept = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
                request.UserAgent = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 6.1; WOW64;)";
                // Expect100Continue off sends the body without waiting for a 100-Continue reply;
                // the connection limit lifts the per-host cap on the service point shared by all
                // requests to that host.
                request.ServicePoint.Expect100Continue = false;
                request.ServicePoint.ConnectionLimit = int.MaxValue;

                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    if (this.MyCookies != null)
                    {
                        this.MyCookies.Add(response.Cookies);
                    }
                    using (StreamReader sr = new StreamReader(response.GetResponseStream(), this.MyEncoding))
                    {
                        res = sr.ReadToEnd();
                    }
                    return res.ToString();
                }
            }
            catch (WebException ex)
            {
                // Logs the status both by name and by its numeric value.
                MyLog.MyAgainstServer.Print.Error("网络错误 错误状态:" + ex.Status + "(" + (int)ex.Status + ")");
                if (ex.Status == WebExceptionStatus.Timeout)
                {
                    return "";
                }
                else
                {
                    return "";
                }
            }
            catch (Exception ex)
            {
                MyLog.MyAgainstServer.Print.Error("获取页面数据错误:" + aApiUrl, ex);
                return "";
            }
            finally
            {
                // Runs on every path: the request is aborted even after a successful read to
                // release its connection, and Dispose then forces a garbage collection after each
                // call.
                res = string.Empty;
                if (request != null)
                    request.Abort();
                request = null;
                this.Dispose();
            }
        }

        /// <summary>
        /// Sends p.data as a POST to HostUrl + p.ApiUrl and parses the reply into GET.ReslutModel.
        /// Null data, an unparsable reply or an exception other than WebException give Failure; a
        /// WebException with Timeout status gives Timeout, any other WebException gives
        /// NetworkError; a parsed reply gives Succeed. Result is written only on success, so after
        /// a failure it still holds the previous call's reply.
        /// </summary>
        private TaskResult getResponse(_Post p)
        {
            if (p.data == null)
            {
                MyLog.MyAgainstServer.Print.Error("Data 不能为空 " + aApiUrl);
                return TaskResult.Failure;
            }

            HttpWebRequest request = null;
            string res = string.Empty;
            try
            {
                //请求
                request = (HttpWebRequest)WebRequest.Create(HostUrl + p.ApiUrl);
                if (this.MyTimeOut > 0)
                    request.Timeout = this.MyTimeOut;

                request.Proxy = null;
                request.ProtocolVersion = HttpVersion.Version10;
                if (this.MyCookies != null)
                {
                    request.CookieContainer = new CookieContainer();
                    request.CookieContainer.Add(this.MyCookies);
                }

                request.Method = "POST";
                // ContentLength must equal the number of bytes written below; a mismatch makes
                // HttpWebRequest throw, which ends as Failure.
                request.ContentLength = p.data.Length;
                request.ContentType = "application/x-www-form-urlencoded";
                request.KeepAlive = false;
                request.Accept = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
                request.UserAgent = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 6.1; WOW64;)";
                request.ServicePoint.Expect100Continue = false;
                request.ServicePoint.ConnectionLimit = int.MaxValue;

                //传入参数
                using (Stream postData = request.GetRequestStream())
                {
                    postData.Write(p.data, 0, p.data.Length);
                    postData.Close();
                }

                //请求返回
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    if (this.MyCookies != null)
                    {
                        this.MyCookies.Add(response.Cookies);
                    }
                    using (StreamReader sr = new StreamReader(response.GetResponseStream(), this.MyEncoding))
                    {
                        res = sr.ReadToEnd();
                    }
                    response.Close();
                }

                //返回Json解析
                GET.ReslutModel aReslutModel = MyJson.Deserialize<GET.ReslutModel>(res);
                // A null deserialization result is logged with the raw response text and reported
                // as Failure.
                if (aReslutModel == null)
                {
                    MyLog.MyAgainstServer.Print.Warn(aApiUrl+"；"+res);
                    return TaskResult.Failure;
                }
                else
                {
                    this.Result = aReslutModel;
                    return TaskResult.Succeed;
                }
            }
            catch (WebException e)
            {
                MyLog.MyAgainstServer.Print.Error("网络错误 错误状态:" + e.Status + "(" + (int)e.Status + ")");
                if (e.Status == WebExceptionStatus.Timeout)
                {
                    return TaskResult.Timeout;
                }
                else
                {
                    return TaskResult.NetworkError;
                }
            }
            catch (Exception e)
            {
                MyLog.MyAgainstServer.Print.Error("获取页面数据错误:" + aApiUrl, e);
                return TaskResult.Failure;
            }
            finally
            {
                // Runs after every return inside try, but not after the null-data return above,
                // which happens before the request exists.
                res = string.Empty;
                if (request != null)
                    request.Abort();
                request = null;
                this.Dispose();
            }
        }

        /// <summary>
        /// 同步
        /// </summary>
        /// <param name="aParams"></param>
        /// <param name="aProAPIUrl"></param>
        /// <param name="aNetWork"></param>
        /// <returns></returns>
        private TaskResult HttpWebRequestPost(object aParams, ProAgainstAPIUrl aProAPIUrl, NetWork aNetWork)
        {
            // Synchronous path: the calling thread blocks until getResponse returns. getPostData
            // must run first because it sets ProApiUrl, whose bound string becomes the endpoint
            // path; an exception while building the body becomes Failure.
            try
            {
                byte[] data = getPostData(aParams, aProAPIUrl, ref aNetWork);
                return getResponse(new _Post { data = data, ApiUrl = ProApiUrl.GetAttachBinderData() });
            }
            catch (Exception ex)
            {
                MyLog.MyAgainstServer.Print.Error(ex);
                return TaskResult.Failure;
            }
        }

        /// <summary>
        /// 异步
        /// </summary>
        /// <param name="aParams"></param>
        /// <param name="aProAPIUrl"></param>
        /// <param name="aNetWork"></param>
        /// <returns></returns>
        private void HttpWebRequestPostBegin(object aParams, ProAgainstAPIUrl aProAPIUrl, NetWork aNetWork)
        {
            // Asynchronous path: returns at once and reports only through CompleteEvent. The
            // worker is a background thread, so it is dropped if the process exits before the
            // reply. A failure while building the body still calls aCallbackComplete with Failure,
            // on the calling thread, so subscribers hear back either way.
            try
            {
                byte[] data = getPostData(aParams, aProAPIUrl, ref aNetWork);
                //启动线程
                System.Threading.Thread startRequest = new System.Threading.Thread(ThreadStartRequest);
                startRequest.IsBackground = true;
                startRequest.Start(new _Post { data = data, ApiUrl = ProApiUrl.GetAttachBinderData() });
            }
            catch (Exception ex)
            {
                MyLog.MyAgainstServer.Print.Error(ex);
                aCallbackComplete(TaskResult.Failure);
            }
        }

        /// <summary>
        /// Thread entry point; obj is the _Post built by HttpWebRequestPostBegin. The initial
        /// Succeed is replaced by getResponse's result before it is used.
        /// </summary>
        private void ThreadStartRequest(object obj)
        {
            if (obj == null)
            {
                MyLog.MyAgainstServer.Print.Error("obj不能为空 " + aApiUrl);
                aCallbackComplete(TaskResult.Failure);
                return;
            }

            TaskResult aTaskResult = TaskResult.Succeed;
            aTaskResult = getResponse((_Post)obj);
            aCallbackComplete(aTaskResult);
        }

        /// <summary>
        /// Only forces a full garbage collection; getResponse and getResponseHtml call it after
        /// every request, and the instance has no resources of its own to release here.
        /// </summary>
        public void Dispose()
        {
            GC.Collect();
        }


        /// <summary>
        /// 获取Html页面
        /// </summary>
        /// <param name="uri">地址</param>
        /// <returns></returns>
        public string GetHtml(string uri)
        {
            // Unlike the endpoint methods, uri is used as given rather than appended to HostUrl,
            // and Result and ResultState are left unchanged.
            return getResponseHtml(uri);
        }

        /// <summary>
        /// 开通反恶意点击
        /// </summary>
        /// <param name="_MOpenFxMalice">参数</param>
        /// <returns></returns>
        public TaskResult GetOpenFxMalice(MOpenFxMaliceParams _MOpenFxMalice)
        {
            // Each wrapper from here on sends its parameters to one ProAgainstAPIUrl path with
            // network BAIDU and blocks for the reply; on Succeed the parsed reply is in Result,
            // otherwise the returned status tells which kind of failure occurred.
            return HttpWebRequestPost(_MOpenFxMalice, ProAgainstAPIUrl.openFxMalice, NetWork.BAIDU);
        }

        /// <summary>
        /// 判断任务是否成功
        /// </summary>
        /// <param name="_MCheckFxMaliceStatus">参数</param>
        /// <returns></returns>
        public TaskResult checkFxMaliceStatus(MCheckFxMaliceStatusParams _MCheckFxMaliceStatus)
        {
            return HttpWebRequestPost(_MCheckFxMaliceStatus, ProAgainstAPIUrl.checkFxMaliceStatus, NetWork.BAIDU);
        }

        /// <summary>
        /// 异步判断任务是否成功
        /// </summary>
        /// <param name="_MCheckFxMaliceStatus">参数</param>
        /// <returns></returns>
        public void checkAsyncFxMaliceStatus(MCheckFxMaliceStatusParams _MCheckFxMaliceStatus)
        {
             // Same request as checkFxMaliceStatus, but returns immediately; the outcome arrives
             // through CompleteEvent, with ResultState and ErrorMessage set.
             HttpWebRequestPostBegin(_MCheckFxMaliceStatus, ProAgainstAPIUrl.checkFxMaliceStatus, NetWork.BAIDU);
        }

        /// <summary>
        /// 设置用户参数
        /// </summary>
        /// <param name="_MSetFxMalice">参数</param>
        /// <returns></returns>
        public TaskResult SetFxMaliceParams(MSetFxMaliceParams _MSetFxMalice)
        {
            return HttpWebRequestPost(_MSetFxMalice, ProAgainstAPIUrl.setFxMaliceParams, NetWork.BAIDU);
        }

        /// <summary>
        /// 获取用户设置
        /// </summary>
        /// <param name="_MGetFxMalice">参数</param>
        /// <returns></returns>
        public TaskResult GetFxMaliceParams(MGetFxMaliceParams _MGetFxMalice)
        {
            return HttpWebRequestPost(_MGetFxMalice, ProAgainstAPIUrl.getFxMaliceParams, NetWork.BAIDU);
        }

        /// <summary>
        /// 添加IP用户黑名单
        /// </summary>
        /// <param name="_MAddIpUserBlacklist">参数</param>
        /// <returns></returns>
        public TaskResult AddIpUserBlacklist(MAddIpUserBlacklistParams _MAddIpUserBlacklist)
        {
            return HttpWebRequestPost(_MAddIpUserBlacklist, ProAgainstAPIUrl.addIpUserBlacklist, NetWork.BAIDU);
        }

        /// <summary>
        /// 获取用户黑名单列表
        /// </summary>
        /// <param name="_MGetUserIpBlacklist">参数</param>
        /// <returns></returns>
        public TaskResult GetUserBlackList(MGetUserIpBlacklistParams _MGetUserIpBlacklist)
        {
            return HttpWebRequestPost(_MGetUserIpBlacklist, ProAgainstAPIUrl.getUserIpBlacklist, NetWork.BAIDU);
        }

        /// <summary>
        /// 获取被拦截的ip数、受访客次数以及省市分布
        /// </summary>
        /// <param name="_MGetInterceptCount">参数</param>
        /// <returns></returns>
        public TaskResult GetInterceptCount(MGetInterceptCountParams _MGetInterceptCount)
        {
            return HttpWebRequestPost(_MGetInterceptCount, ProAgainstAPIUrl.getInterceptCount, NetWork.BAIDU);
        }

        /// <summary>
        /// 获取被拦截的ip数和受访客次数随日期的变化
        /// </summary>
        /// <param name="_MGetInterceptCount">参数</param>
        /// <returns></returns>
        public TaskResult GetInterceptCountByDay(MGetInterceptCountParams _MGetInterceptCount)
        {
            // Takes the same parameter type as GetInterceptCount and differs only in the endpoint.
            return HttpWebRequestPost(_MGetInterceptCount, ProAgainstAPIUrl.getInterceptCountByDay, NetWork.BAIDU);
        }

        /// <summary>
        /// 获取拦截详情
        /// </summary>
        /// <param name="_MGetInterceptList">参数</param>
        /// <returns></returns>
        public TaskResult GetInterceptList(MGetInterceptListParams _MGetInterceptList)
        {
            return HttpWebRequestPost(_MGetInterceptList, ProAgainstAPIUrl.getInterceptList, NetWork.BAIDU);
        }

        /// <summary>
        /// 获取访客信息列表
        /// </summary>
        /// <param name="_MGetInterceptList">参数</param>
        /// <returns></returns>
        public TaskResult GetVisitorInfoList(MGetInterceptListParams _MGetInterceptList)
        {
            // Reuses MGetInterceptListParams for the visitor-information endpoint.
            return HttpWebRequestPost(_MGetInterceptList, ProAgainstAPIUrl.getVisitorInfo, NetWork.BAIDU);
        }

        /// <summary>
        /// 判断是否已超过试用次数
        /// </summary>
        /// <param name="_MCheckIsOld">参数</param>
        /// <returns></returns>
        public TaskResult CheckIsOld(MCheckFxMaliceStatusParams _MCheckIsOld)
        {
            // Reuses MCheckFxMaliceStatusParams for the checkIsOld endpoint.
            return HttpWebRequestPost(_MCheckIsOld, ProAgainstAPIUrl.checkIsOld, NetWork.BAIDU);
        }

        /// <summary>
        /// 获取所有黑名单列表
        /// </summary>
        /// <param name="_MGetAllBlackList">参数</param>
        /// <returns></returns>
        public TaskResult GetAllBlackList(MGetAllBlackListParams _MGetAllBlackList)
        {
            return HttpWebRequestPost(_MGetAllBlackList, ProAgainstAPIUrl.getAllBlackList, NetWork.BAIDU);
        }

        /// <summary>
        /// 获取反恶意点击码
        /// </summary>
        /// <param name="_MGetFxMaliceCode">参数</param>
        /// <returns></returns>
        public TaskResult GetFxMaliceCode(MGetFxMaliceCodeParams _MGetFxMaliceCode)
        {
            return HttpWebRequestPost(_MGetFxMaliceCode, ProAgainstAPIUrl.getFxMaliceCode, NetWork.BAIDU);
        }

        /// <summary>
        /// 添加ip到白名单
        /// </summary>
        /// <param name="_params">参数</param>
        /// <returns></returns>
        public TaskResult AddIpToWhiteList(MAddIpToWhiteListParams _params)
        {
            return HttpWebRequestPost(_params, ProAgainstAPIUrl.addIpToWhiteList,NetWork.BAIDU);
        }

        /// <summary>
        /// 从白名单中移除ip
        /// </summary>
        /// <param name="_params">参数</param>
        /// <returns></returns>
        public TaskResult DeleteIpFromWhitelist(MDeleteIpFromWhiteListParams _params)
        {
            return HttpWebRequestPost(_params, ProAgainstAPIUrl.deleteIpFromWhitelist, NetWork.BAIDU);
        }

        /// <summary>
        /// 获取ip白名单列表
        /// </summary>
        /// <param name="_params">参数</param>
        /// <returns></returns>
        public TaskResult GetIpWhiteList(MGetIpWhiteListParams _params)
        {
            return HttpWebRequestPost(_params, ProAgainstAPIUrl.getIpWhiteList, NetWork.BAIDU);
        }

        /// <summary>
        /// 获取反恶意点击JS代码
        /// </summary>
        /// <param name="_params">参数</param>
        /// <returns></returns>
        public TaskResult GetFxMaliceJsCode(MGetFxMaliceJsCodeParams _params)
        {
            return HttpWebRequestPost(_params, ProAgainstAPIUrl.getFxMaliceJsCode, NetWork.BAIDU);
        }

        /// <summary>
        /// 删除用户黑名单
        /// </summary>
        /// <param name="_params">参数</param>
        /// <returns></returns>
        public TaskResult DeleteIPFromBList(MDeleteIPFromBListParams _params)
        {
            return HttpWebRequestPost(_params, ProAgainstAPIUrl.deleteIpFromBacklist, NetWork.BAIDU);
        }

        /// <summary>
        /// 获取某个访客的访问记录
        /// </summary>
        /// <param name="_params">参数</param>
        /// <returns></returns>
        public TaskResult GetVisitor(MGetVisitorParams _params)
        {
            return HttpWebRequestPost(_params, ProAgainstAPIUrl.getVisitor, NetWork.BAIDU);
        }

        /// <summary>
        /// Outcome codes of UpdateAccountIP, with numeric values fixed at 0 to 3.
        /// </summary>
        public enum UpdateIPState
        {
            /// <summary>
            /// 操作成功
            /// </summary>
            Sucess=0,

            /// <summary>
            /// 输入错误
            /// </summary>
            ParaError = 1,

            /// <summary>
            /// IP数量过多
            /// </summary>
            TooMuchIP =2,

            /// <summary>
            /// 操作失败
            /// </summary>
            Fail =3

        }


        /// <summary>
        /// Adds or removes ipList entries in the account's excluded-IP list, writes the full list
        /// back to the account service, then saves it sorted as JSON in the account row matched by
        /// AccountID. Null inputs give ParaError and more than 200 resulting entries give
        /// TooMuchIP, both before anything is written; any thrown failure is logged and gives Fail.
        /// The remote update comes before the database write, so if that write throws, Fail is
        /// returned although the remote list has already changed.
        /// </summary>
        public UpdateIPState UpdateAccountIP(List<string> ipList, BaiduAuthHeader authHeader,long AccountID,bool isDelete = false)
        {
            try
            {
                if (authHeader == null || ipList == null)
                {
                    return UpdateIPState.ParaError;
                }

                List<string> _excludeIP = new List<string>();

                V4_AccountService _V4_AccountService = new V4_AccountService(authHeader);

                List<MAccountInfo> _arriAccountInfo = null;
                // Only the excludeIp field is requested; the accounts come back through the ref
                // argument.
                var arrState = _V4_AccountService.getAccountInfo(ref _arriAccountInfo, new Pro.API.Baidu.Model.EAccountField[] { Pro.API.Baidu.Model.EAccountField.excludeIp });

                // A non-SUCCESS status counts as an error only when a result with Res came back; a
                // null result or null Res falls through to the empty-list check below.
                if (arrState != null && arrState.Res != null && arrState.Status != API.Baidu.MyEnum.ResultStatus.SUCCESS)
                {
                    if (arrState.Res.failures != null && arrState.Res.failures.Length > 0)
                    {
                        throw new Exception("获取账户[" + authHeader.Username + "]设置排除网址，失败：" + arrState.Res.failures[0].code + " " + arrState.Res.failures[0].message);
                    }
                    else
                    {
                        throw new Exception("获取账户设置排除网址失败!");
                    }
                }

                if (_arriAccountInfo == null || _arriAccountInfo.Count <= 0)
                {
                    throw new Exception("获取账户列表为空!");
                }

                // Only the first returned account is used.
                var _MAccountInfo = _arriAccountInfo[0];

                if (_MAccountInfo.excludeIp != null && _MAccountInfo.excludeIp.Length > 0)
                {
                    foreach (var _oldIP in _MAccountInfo.excludeIp)
                    {
                        if (!_excludeIP.Contains(_oldIP) && _oldIP.IndexOf("*") <=0)
                        {
                            _excludeIP.Add(_oldIP);
                        }
                    }
                }

                foreach (var iplAddr in ipList)
                {
                    // Deletion removes only exact string matches; an address not in the list is
                    // ignored.
                    if (isDelete)
                    {
                        if (_excludeIP.Contains(iplAddr))
                        {
                            _excludeIP.Remove(iplAddr);

                        }
                    }
                    else
                    {
                        // Duplicates are not added. The total is checked against the limit below.
                        if (_excludeIP.Contains(iplAddr) == false)
                        {
                            _excludeIP.Add(iplAddr);
                        }

                    }
                }
                // Fires when the merged list holds more than 200 entries.
                if (_excludeIP.Count > 200)
                {
                    // Returned before any write, so neither the account nor the database changes.
                    // Example: 195 existing plus 6 new distinct addresses gives 201 and is
                    // refused; in delete mode the count can only exceed 200 if the existing list
                    // already did.
                    return UpdateIPState.TooMuchIP;
                }

                // Only excludeIp is filled in, and the array is the complete new list, not a set
                // of changes.
                var _lMAccountInfo = new MAccountInfo();
                _lMAccountInfo.excludeIp = _excludeIP.ToArray();

                var _updateCampaignFeedResult = _V4_AccountService.updateAccountInfo(_lMAccountInfo);

                // Same error rule as the read check above: a non-SUCCESS status throws only when
                // Res is present.
                if (_updateCampaignFeedResult != null && _updateCampaignFeedResult.Res != null && _updateCampaignFeedResult.Status != API.Baidu.MyEnum.ResultStatus.SUCCESS)
                {
                    if (_updateCampaignFeedResult.Res.failures != null && _updateCampaignFeedResult.Res.failures.Length > 0)
                    {
                        throw new Exception("更新账户[" + authHeader.Username + "]设置排除网址，失败：" + _updateCampaignFeedResult.Res.failures[0].code + " " + _updateCampaignFeedResult.Res.failures[0].message);
                    }
                    else
                    {
                        throw new Exception("更新账户设置排除网址失败!");
                    }
                }

                string ListJson = "[]";
                if (_excludeIP.Count > 0)
                {
                    _excludeIP.Sort((x, y) => x.CompareTo(y));

                    ListJson = MyJson.SerializeObject(_excludeIP);
                }
                var _key = new DBKey() { Type = DBType.ACCOUNT, Key = AccountID.ToString() };
                // The same JSON goes into both ExcludeIps and ExcludeIpsBackup, and ExcludeIpsTag
                // is marked SUCCESS.
                var _mAccount = new MAccount() { ExcludeIps = ListJson, ExcludeIpsBackup = ListJson, ExcludeIpsTag = global::Pro.Model.Enum.BaiduEnum.ColumnState.SUCCESS };
                // The update condition matches the row whose AccountID column equals AccountID.
                BAccount.Update(_key, _mAccount, new List<SqlWhere> { new SqlWhere { ColumnName = Pro.Model.Baidu.EAccount.AccountID.ToString(), Search = SearchSign.Equal, Value = AccountID } });

                return UpdateIPState.Sucess;
            }
            catch (Exception ex)
            {
                // Goes to the Bidding logger; the thrown messages above carry the account
                // service's first failure code and text where one was returned.
                MyLog.Bidding.Print.Error("更新IP失败", ex);
                return UpdateIPState.Fail;

            }
        }
    }
}
