/*
 * Looks up where a queued keyword currently ranks, using the QH360 tool service's real-time query,
 * and stores the result on the queue item. The task control's body supplies the queue item. DoWork
 * builds one request from the item's keyword, region and device, then sends it in a loop that
 * allows at most five failed attempts. Whatever the outcome, the finally block passes the item to
 * TQueueGetPreview.RemoveAndUpdateAccount with a normal account state.
 */
using System;
using System.Threading;
using Pro.Bidding;
using Pro.QH360API.Services;
using Pro.BidQH360.BidManager;
using Pro.QH360API.Common;
using Pro.BidQH360.Common;
using Pro.Bidding.Model;
using Pro.QH360API.Model.Response.ToolResponse;
using Pro.BidQH360.BidManager.Model;
using Pro.BidQH360.BidManager.Enum;
using Pro.Bidding.Enum;

namespace Pro.BidQH360.BidManager
{
    public class QH360PreviewAPITask : IDataTask
    {
        private MTaskControl _taskControl;
        public MTaskControl TaskControl
        {
            get { return _taskControl; }
        }

        public QH360PreviewAPITask(MTaskControl taskControl)
        {
            _taskControl = new MTaskControl();
            _taskControl = taskControl;
        }

        /// <summary>
        /// Returns early without touching the queue when the task control, its body or the body's
        /// data is missing, so only those cases skip the finally-block hand-back.
        /// </summary>
        public void DoWork()
        {
            if (null == _taskControl)
                return;
            QH360PreviewTask taskBody = _taskControl.TaskBody as QH360PreviewTask;
            if (null == taskBody)
            {
                BidQH360Log.BidQH360.Print.Error("线程启动失败，未获取到线程执行主体");
                return;
            }
            if (null == taskBody.Data)
            {
                BidQH360Log.BidQH360.Print.Error("线程启动失败，未获取到队列数据");
                return;
            }
            MQueue queue = taskBody.Data;
            try
            {
                MAdPostion item = null;
                RealTimeQueryResultType resultType = null;
                // The request is built once and reused unchanged on every retry; mobile queries
                // also fix the operating system to android.
                Pro.QH360API.Model.Request.ToolRequest.RealTimeQueryResultType request = new Pro.QH360API.Model.Request.ToolRequest.RealTimeQueryResultType();
                request.queryInfo = queue.Keyword;//搜索关键词
                request.region = queue.RegionItem.areaname;//地域名
                request.type = "pc";
                if (queue.Device == BidEnum.EDeviceType.Mobile) 
                {
                    request.type = "mobile";
                    request.os = "android";
                }
                // Each retried failure, whether a recognised failure code or a web exception, uses
                // up one of five tries. Five straight failures on a listed code mean five calls
                // and about ten seconds of sleep, and ResultPostion is left unset.
                int noResultTimes = 5;
                while (noResultTimes > 0) 
                {
                    try
                    {
                        // Cancellation is checked before each attempt, so a cancelled queue stops
                        // retrying and goes straight to the finally block.
                        if (queue.MCancle.IsCancle)
                            break;
                        // The auth header and service are fetched again on every attempt rather
                        // than held across retries.
                        APIAuthHeader header = AppGlobal.GetAuthHeader(queue.AccountID) as APIAuthHeader;
                        ToolService toolservice = new ToolService(header);
                        APIResult result = toolservice.realTimeQueryResult(request, ref resultType);
                        if (result.Status == ResultStatus.Succeed)
                        {
                            if (null == resultType)
                            {
                                BidQH360Log.BidInstance.Print.Error("条件结果查询请求无返回结果Result");
                                break;
                            }
                            // The first of left, right and bottom that has a positive ranking
                            // decides the position and ranking. For example, if left is null and
                            // right.ranking is 3, the ranking becomes 3. If none qualifies, the
                            // type is Other and the ranking stays 0.
                            BidEnum.EPostionType type = BidEnum.EPostionType.Other;
                            int ranking = 0;
                            if (resultType.left != null && resultType.left.ranking > 0) {
                                type = BidEnum.EPostionType.Left;
                                ranking = resultType.left.ranking;
                            }
                            else if (resultType.right != null && resultType.right.ranking > 0) {
                                type = BidEnum.EPostionType.Top;
                                ranking = resultType.right.ranking;
                            }
                            else if (resultType.bottom != null && resultType.bottom.ranking > 0) {
                                type = BidEnum.EPostionType.Top;
                                ranking = resultType.bottom.ranking;
                            }
                            else
                                type = BidEnum.EPostionType.Other; //没查到排名则标记为其他
                            item = new MAdPostion();
                            item.Keyword = queue.Keyword;
                            item.Postion = type;
                            item.Ranking = ranking;
                            queue.ResultPostion = item;
                            break;
                        }
                        else
                        {
                            // Only the first failure is logged and checked. Codes that
                            // IsExistValidCodes accepts are retried after two seconds; any other
                            // failure, or a failure with no details, ends the loop at once.
                            if (result.Failures != null && result.Failures.Count > 0) {
                                FailureItem item1_1;
                                item1_1 = result.Failures[0];
                                BidQH360Log.BidInstance.Print.Error("无结果查询异常返回：code=" + item1_1.code + "，msg=" + item1_1.message);
                                if (Pro.BidQH360.BidInstance.BaseInstance.IsExistValidCodes(item1_1.code)) 
                                {
                                    noResultTimes--;
                                    Thread.Sleep(2000);      //休息2s
                                    continue;
                                }
                            }
                            break;
                        }
                    }
                    catch (System.Net.WebException ex) 
                    {
                        // On the fifth web exception the loop rethrows instead of exiting quietly,
                        // so the outer catch logs it as a network error.
                        noResultTimes--;
                        Thread.Sleep(1000);      //休息1s
                        if (noResultTimes <= 0)
                            throw ex;
                    }
                }
            }
            catch (Exception ex)
            {
                BidQH360Log.BidInstance.Print.Error("预获取排名时网络异常", ex);
            }
            finally
            {
                TQueueGetPreview.RemoveAndUpdateAccount(queue, string.Empty, AccountState.Normal);
            }
        }
    }
}
