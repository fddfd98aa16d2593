/*
 * Runs one web-preview task: DoWork reads a PreviewReqParms from the task control, looks up the
 * region IP for the task's area name, and requests a preview page for the keyword and device. On a
 * timeout, error response or request-too-frequent page, it sleeps, then clears ResultHtml and
 * ResultBean. Otherwise it stores the HTML and parses it into an ad bean with the PC or mobile
 * parser. The finally block signals the task's CompleteEvent on every path that gets inside the
 * try, including early returns and exceptions. ParsingDataToAccountState separately classifies
 * page content into an AccountState by matching known message texts.
 */
using Pro.Common.HttpRequest;
using static Pro.BidQH360.Common.BidQH360Log;
using Jwsem.Loginweb.LoginQH360.QH360Services;
using Jwsem.Loginweb.LoginQH360.QH360Services.Model;
using Jwsem.Loginweb.LoginQH360.QH360Services.SDK;
using log4net;
using log4net.Repository;
using Pro.BidQH360.BidManager.Enum;
using Pro.BidQH360.Common;
using Pro.BidQH360.Platform;
using Pro.Bidding;
using Pro.Bidding.Enum;
using Pro.Common;
using System;
using System.Text.RegularExpressions;
using System.Threading;

namespace Pro.BidQH360.BidManager {
    /// <summary>
    /// 网页预览
    /// </summary>
    public class TaskPreviewWebService : IDataTask {
        /// <summary>
        /// The constructor overwrites this default, and it may pass null, which is why DoWork
        /// checks for null first.
        /// </summary>
        private MTaskControl _taskControl = new MTaskControl();

        public MTaskControl TaskControl {
            get { return _taskControl; }
        }

        public TaskPreviewWebService(MTaskControl taskControl) {
            _taskControl = taskControl;
        }

        public void DoWork() {
            if (_taskControl == null) {
                return;
            }
            // If the body is missing or of another type, DoWork returns before the try, so no
            // CompleteEvent is signalled.
            var TaskBody = _taskControl.TaskBody as PreviewReqParms;
            if (TaskBody == null) {
                BidQH360Task.Print.Error("处理任务时异常，任务体异常");
                return;
            }

            try {
                if (TaskBody.Task == null) {
                    BidQH360Task.Print.Error("处理任务时异常，任务体异常");
                    return;
                }
                long zAccountID = TaskBody.Task.AccountID;
                string regionIP = "";
                // A null RegionItem throws here; the catch logs the exception and the finally
                // still signals completion.
                if (RegionIpdataManager.DicRegionIpdata.ContainsKey(TaskBody.Task.RegionItem.areaname)) {
                    regionIP = RegionIpdataManager.DicRegionIpdata[TaskBody.Task.RegionItem.areaname];
                } else {
                    Common.BidQH360Log.BidQH360.Print.Error("请求地区IP失败，地区名不存在：" + TaskBody.Task.RegionItem.areaname);
                    return;
                }

                PreviewServiceReq reqPara = new PreviewServiceReq() {
                    RegionIP = regionIP,
                    Device = (int)TaskBody.Task.Device,
                    IsKeepAliveValid = AppGlobal.AppSetting.IsBidKeepAlive,
                    Keyword = TaskBody.Task.Keyword
                };
                RequestResult rr = PreviewServices.GetPreview(reqPara);
                // After a failed request it waits 2000 ms before returning, so the completion
                // signal comes about two seconds later. An empty ResultHtml and a null ResultBean
                // mark the failure for whoever reads the task.
                if (rr.State == EWebStatus.EWebReqTimeout || rr.State == EWebStatus.EWebResError) {
                    Thread.Sleep(2000);
                    TaskBody.Task.ResultHtml = string.Empty;
                    TaskBody.Task.ResultBean = null;
                    return;
                }

                // A page that reports too-frequent requests is treated as a failure, with a longer
                // 3000 ms pause before the signal.
                if (LogonRegex.RequestFrequently(rr.Html)) {
                    Thread.Sleep(3000);
                    TaskBody.Task.ResultHtml = string.Empty;
                    TaskBody.Task.ResultBean = null;
                    return;
                }

                TaskBody.Task.ResultHtml = rr.Html;
                // Only EPC uses the PC parser; every other device value goes to the mobile parser.
                if (TaskBody.Task.Device == Pro.Bidding.Enum.BidEnum.EDeviceType.EPC) {
                    MPreviewSemAdInput bp = new MPreviewSemAdInput(TaskBody.Task.Keyword, rr.Html);
                    bp.IsParsingDesc = true;
                    TaskBody.Task.ResultBean = HtmlParsingPC.GetSemAdBean(bp);
                }
                else {
                    MPreviewSemAdInput bp = new MPreviewSemAdInput(TaskBody.Task.Keyword, rr.Html);
                    bp.IsParsingDesc = true;
                    TaskBody.Task.ResultBean = HtmlParsingMB.GetSemAdBean(bp);
                }
                // The parsed bean is logged as JSON at Error level even when the preview succeeds.
                BidQH360Task.Print.Error(TaskBody.Task.Device.GetAttachBinderData() + "网页预览： " + MyJson.SerializeObject(TaskBody.Task.ResultBean));
            } catch (Exception ex) {
                BidQH360Task.Print.Error("预览数据发生异常", ex);
            } finally {
                // Setting the event is wrapped in its own try, so a failure here is logged and
                // does not escape DoWork.
                try {
                    if (TaskBody.Task != null) {
                        TaskBody.Task.CompleteEvent.Set();
                    }
                } catch (Exception ex) {
                    BidQH360Task.Print.Error("触发预览事物的完成事件执行异常", ex);
                }
            }
        }

        /// <summary>
        /// The checks run in order and the first match wins. A page with both a login-timeout text
        /// and a rate-limit text returns LoginError. Null or empty content returns None.
        /// </summary>
        private static AccountState ParsingDataToAccountState(string accountID, string content) {
            if (string.IsNullOrEmpty(content)) {
                return AccountState.None;
            }

            #region 登录异常

            Regex regex = new Regex("(登录超时|登录时出了点小问题|登录异常)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (regex.IsMatch(content)) {
                Common.BidQH360Log.BidQH360.Print.Error("登录异常，轻稍后尝试 " + accountID + " 网页源码：" + content);
                return AccountState.LoginError;
            }

            regex = new Regex("<li>无法登录(.*)</li>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (regex.IsMatch(content)) {
                Common.BidQH360Log.BidQH360.Print.Error("登录异常，轻稍后尝试 " + accountID);
                return AccountState.LoginError;
            }

            // An IP-over-limit page is reported as LoginError, not RequestDelay, and is logged at
            // Debug level.
            regex = new Regex(@"您的IP访问超限", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (regex.IsMatch(content)) {
                Common.BidQH360Log.BidQH360.Print.Debug("您的IP访问超限" + accountID + " 网页源码：" + content);
                return AccountState.LoginError;
            }

            #endregion

            #region 请求速率超限

            regex = new Regex("(请求速率超限)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (regex.IsMatch(content)) {
                Common.BidQH360Log.BidQH360.Print.Error("请求速率超限" + accountID);
                return AccountState.RequestDelay;
            }
            regex = new Regex(@"您的请求太频繁，请慢一点操作吧", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (regex.IsMatch(content)) {
                Common.BidQH360Log.BidQH360.Print.Error("请求速率超限" + accountID);
                return AccountState.RequestDelay;
            }

            regex = new Regex(@"访问频率过高，请降低访问频率", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (regex.IsMatch(content)) {
                Common.BidQH360Log.BidQH360.Print.Error("请求速率超限" + accountID);
                return AccountState.RequestDelay;
            }

            // Although the log text says rate limit, this case returns NotSupportPreview.
            regex = new Regex(@"不支持展示当前业务信息", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (regex.IsMatch(content)) {
                Common.BidQH360Log.BidQH360.Print.Error("请求速率超限" + accountID);
                return AccountState.NotSupportPreview;
            }

            #endregion

            // Content with no matching message is judged by length alone. A 500-character page
            // returns None, while a 2000-character page returns Normal.
            if (content.Length < 1024) {
                Common.BidQH360Log.BidQH360.Print.Error("请求速率超限:" + accountID + " 网页源码: " + content);
                return AccountState.None;
            }
            return AccountState.Normal;
        }
    }
}
