/*
 * Runs one real-time ranking preview for a queued keyword against the qh360api tool service and
 * records the ad position it finds on the queued job. DoWork reads a PreviewReqParms from the task
 * control's body and takes the MQueue job from its OutValue. It builds a query from the job's
 * keyword, region and device, then calls the API in a loop that retries on token errors, certain
 * failure codes and web exceptions. On a successful reply it writes an MAdPostion to
 * job.ResultPostion. Once the try block is entered, the finally block signals the job's finish
 * event whatever the outcome. BidTaskResult only holds a finish time, status, keyword id and
 * account id.
 */
using System;

namespace Pro.BidQH360.BidManager
{
    /// <summary>
    /// 目前该类未使用上
    /// </summary>
    public class BidTaskResult
    { 
        /// <summary>
        /// Public backing field that the AccountId property reads and writes.
        /// </summary>
        public long _accountId;

        /// <summary>
        /// Set to local time when the object is created.
        /// </summary>
        public DateTime FinishTime { get; set; } = DateTime.Now;
        public Bidding.Enum.BidEnum.ECompleteStatus ResStatus { get; set; } 
        public long KeywordId { get; set; } 
        public long AccountId { set { _accountId = value; } get { return _accountId; } } 
    }

    /// <summary>
    /// qh360bid竞价任务器
    /// </summary>
    public class TaskPreviewQH360API : Bidding.IDataTask
    {
        private Bidding.MTaskControl _taskControl;

        /// <summary>
        /// Keeps the given control; if it is null, DoWork later returns without doing anything.
        /// </summary>
        public TaskPreviewQH360API(Bidding.MTaskControl taskControl)
        {
            this._taskControl = new Bidding.MTaskControl();
            _taskControl = taskControl;
        }
        public Bidding.MTaskControl TaskControl { get { return _taskControl; } }

        public void DoWork()
        {
            if (_taskControl == null)
            {
                return;
            }
            // The task body must be a PreviewReqParms; any other type is logged and the task ends
            // without touching a job.
            PreviewReqParms context = _taskControl.TaskBody as PreviewReqParms;
            if (context == null)
            {
                Common.BidQH360Log.BidQH360.Print.Error("任务体类型转换失败");
                return;
            }
            if (context.OutValue == null)
            {
                Common.BidQH360Log.BidQH360.Print.Error("任务结果参数为空");
                return;
            }
            Model.MQueue job = context.OutValue as Model.MQueue;
            try
            {
                Bidding.Model.MAdPostion pos = null;
                // retryCnt is shared by the listed failure codes and by web exceptions. A token
                // refresh does not use it, but retryToken allows only one refresh per run.
                int retryCnt = 5;
                bool retryToken = false;
                Jwsem.qh360api.Model.MToolInfo.toolRealTimeQueryResultRsp resVal = null;
                Jwsem.qh360api.Model.MToolInfo.toolRealTimeQueryResultReq req = new Jwsem.qh360api.Model.MToolInfo.toolRealTimeQueryResultReq();
                req.queryInfo = job.Keyword;
                req.region = job.RegionItem.areaname;
                req.type = "pc";//pc或mobile
                if (job.Device == Bidding.Enum.BidEnum.EDeviceType.mobile)
                {
                    req.type = "mobile";
                    req.os = "ios";//ios或android 暂时只监控手机端的ios
                }
                // Each pass ends in one of three ways: a break that stops the task, a continue for
                // another attempt, or a web exception that costs one retry.
                while (retryCnt > 0)
                {
                    try
                    {
                        //当账户被关闭时，就直接关闭任务
                        Bidding.Model.Common.MBidAccount tmpAccount = AccountManager.AccountToken.BidGetAccountInf.GetValidAccountInf(job.AccountID, false, false);
                        // The account is looked up again on every pass, so a closed or failing
                        // account, or a cancelled job, stops retries at once.
                        if (tmpAccount.BidStatus != Bidding.Enum.BidEnum.ECompleteStatus.QH360_Complete_Ok)
                        {
                            break;
                        }
                        if (job.MCancle.IsCancle)
                        {
                            break;
                        }
                        Jwsem.qh360api.Common.APIAuthHeader authHeader = Common.AppGlobal.GetAuthHeader(job.AccountID);//进入线程前刷新token
                        Jwsem.qh360api.Api.ToolService tool = new Jwsem.qh360api.Api.ToolService(authHeader);
                        Jwsem.qh360api.Common.APIResult<Jwsem.qh360api.Model.MToolInfo.toolRealTimeQueryResultRsp> res = tool.realTimeQueryResult(req);
                        resVal = res.body;
                        // Only the first failure item decides what happens next.
                        if (res.status != Jwsem.qh360api.Common.ResponseStatus.success)
                        {
                            if (res.failures != null && res.failures.Count > 0)
                            {
                                Jwsem.qh360api.Common.FailureItem failureItem = res.failures[0];
                                //这边的错误一般就是处理350001，350002的错误 35是想的AF
                                Common.BidQH360Log.BidInstance.Print.Error("排名预估:350002权限错误 crt error code:" + failureItem.code.ToString() + "  message" + failureItem.message);
                                if (BidInstance.BaseInstance.IsTokenError(failureItem.code))
                                {
                                    if (retryToken)
                                    {
                                        Common.BidQH360Log.BidInstance.Print.Error("排名预估:token失效错误 retry again error code:" + failureItem.code.ToString() + "  message" + failureItem.message);
                                        break;
                                    }
                                    // First token error: set the flag, refresh the token and try
                                    // again. A second token error in the same run hits the break
                                    // above.
                                    retryToken = true;
                                    Common.AppGlobal.GetAuthHeaderFreshToken(job.AccountID, false);
                                    continue;
                                }
                                else if (BidInstance.BaseInstance.IsExistValidCodes(failureItem.code))//300001参数不合法,300002not a number, 300006访问过快,3000005百度错误,350001权限过期,350002权限错误
                                {
                                    // With the start value of 5, five retryable failures bring
                                    // retryCnt to 0. The loop then ends with no position written.
                                    retryCnt--;
                                    System.Threading.Thread.Sleep(2000);
                                    continue;
                                }
                            }
                            // This covers any failed reply that has no failure items or whose code
                            // is neither a token code nor a listed code. job.ResultPostion is left
                            // as it was.
                            break;//非token错误 send error code 直接返回
                        }
                        else//发送成功也需要处理，可能位置没有
                        {
                            if (resVal == null)
                            {
                                Common.BidQH360Log.BidInstance.Print.Error("排名预估:无返回结果");
                                break;
                            }

                            // Stays unKnown30 with ranking 0 when no slot reports a positive
                            // ranking.
                            Bidding.Enum.BidEnum.EPostionType eType = Bidding.Enum.BidEnum.EPostionType.unKnown30;//排名小于第9条时的状态
                            int ps = 0;
                                     
                            // Slots are checked in the order left, right, bottom. For example,
                            // left.ranking 0 and right.ranking 3 give right20 with ranking 3.
                            if (resVal.left != null && resVal.left.ranking > 0)
                            {
                                eType = Bidding.Enum.BidEnum.EPostionType.left10;
                                ps = resVal.left.ranking;
                            }
                            else if (resVal.right != null && resVal.right.ranking > 0)
                            {
                                eType = Bidding.Enum.BidEnum.EPostionType.right20;
                                ps = resVal.right.ranking;
                            }
                            else if (resVal.bottom != null && resVal.bottom.ranking > 0)//南方区有底部推荐位
                            {
                                // A bottom slot is recorded as right20 with the bottom ranking.
                                eType = Bidding.Enum.BidEnum.EPostionType.right20;
                                ps = resVal.bottom.ranking;
                            }
                            else
                                eType = Bidding.Enum.BidEnum.EPostionType.unKnown30;
                                     
                            // A successful reply always replaces job.ResultPostion, even when the
                            // position is unKnown30.
                            pos = new Bidding.Model.MAdPostion();
                            pos.Keyword = job.Keyword;
                            pos.Postion = eType;
                            pos.Ranking = ps;
                            job.ResultPostion = pos;

                            break;
                        }
                    }
                    catch (System.Net.WebException e)
                    {
                        // A web exception uses up one retry and waits 1 second before the next
                        // pass.
                        retryCnt--;
                        System.Threading.Thread.Sleep(1000);
                        if (retryCnt < 0)//重试次数为耗尽，就扔出异常
                            throw e;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception that reaches here is logged, and no position is written for this
                // run.
                Common.BidQH360Log.BidInstance.Print.Error("排名预估:异常错误", e);
            }
            finally
            {
                try
                {
                    // The finish event is set whether the query worked or not, so a caller waiting
                    // on the job is released. An error while setting it is only logged.
                    if (context.OutValue != null)
                        (context.OutValue as Model.MQueue).GetFinishEvent().Set();
                }
                catch (Exception ex)
                {
                    Common.BidQH360Log.BidQH360Task.Print.Error("排名预估:MQueue.finish处理错误", ex);
                }
            }
        }
    }
}
