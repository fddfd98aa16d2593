/*
 * Fetches a search-result preview page for one queued keyword through the Sogou page-preview API,
 * and stores the raw HTML and the parsed ad bean on that queue item. DoWork is the task entry
 * point: it unpacks the MQueue from the task body and calls GetPreviewAndSetStatu. Once past its
 * argument checks, it signals the queue item's MreSet in finally. GetPreviewAndSetStatu first
 * tries a request with a password token, and if that yields no HTML it tries again with an SSO
 * token. Both request helpers share one static lock, so the API requests themselves run one at a
 * time across all tasks in the process.
 */
using MPreviewSemAd = Pro.BidQH360.Platform.MPreviewSemAd;
using MPreviewSemAdItem = Pro.BidQH360.Platform.MPreviewSemAdItem;
using Jwsem.sogouapi;
using Jwsem.sogouapi.Api;
using Jwsem.sogouapi.Common;
using Jwsem.sogouapi.Model;
using Pro.BidSogou.BidManager.Enum;
using Pro.BidSogou.BidManager.Model;
using Pro.BidSogou.Platform;
using System;
using Pro.BidSogou.Common;
using Pro.Bidding;
using Pro.Bidding.Enum;
using Pro.Common;
using MyEnum = Jwsem.sogouapi.MyEnum;

namespace Pro.BidSogou.BidManager
{
    /// <summary>
    /// 通过搜狗接口取预览页
    /// </summary>
    public class TaskPreviewSogouAPI : IDataTask
    {
        #region lock
        public static string lockTQueue = "lockTQueue";
        /// <summary>
        /// This is the lock object around the API request in both helpers. Because it is static, it
        /// serializes those requests across every instance of this task.
        /// </summary>
        public static string lockTQueueGerPreview = "lockTQueueGerPreview";
        #endregion

        #region IdataTask 成员

        private MTaskControl _taskControl;
        /// <summary>
        /// Only the given control is kept. Its TaskBody must be an MPreviewTaskArgument with a
        /// non-null mQueue, otherwise DoWork logs an error and returns.
        /// </summary>
        public TaskPreviewSogouAPI(Bidding.MTaskControl taskControl)
        {
            _taskControl = new MTaskControl();
            _taskControl = taskControl;
        }

        public MTaskControl TaskControl
        {
            get { return _taskControl; }
        }

        #endregion 

        public void DoWork()
        {
            if (_taskControl == null) return;
            MPreviewTaskArgument mPreviewArgument = _taskControl.TaskBody as MPreviewTaskArgument;
            if (mPreviewArgument == null)
            {
                BidSogouLog.BidSogou.Print.Error("TaskPreviewSogouAPI.DoWork  错误 mPreviewArgument");
                return;
            }

            if (mPreviewArgument.mQueue == null)
            {
                BidSogouLog.BidSogou.Print.Error("TaskPreviewSogouAPI.DoWork  错误 mPreviewArgument.mQueue == null");
                return;
            }

            try
            {
                string pvHtml = string.Empty;
                MQueue tqueue = mPreviewArgument.mQueue;
                // A non-Normal result clears the item's HTML and bean. GetPreviewAndSetStatu only
                // ever returns Normal or Error.
                AccountState resultAccountState = GetPreviewAndSetStatu(tqueue);
                if (resultAccountState != AccountState.Normal)
                {
                    mPreviewArgument.mQueue.ResultHtml = string.Empty;
                    mPreviewArgument.mQueue.ResultBean = null;
                }
            }
            catch (Exception ex)
            {
                BidSogouLog.BidSogou.Print.Error("TaskPreviewSogouAPI.DoWork: " + ex.Message, ex);
            }
            finally
            {
                // This runs on every path past the two checks above, exceptions included, so the
                // item's MreSet is signalled once the work ends. Its own try keeps a failure here
                // from escaping the task.
                try
                {
                    //预览线程计数器减
                    if (mPreviewArgument.mQueue != null)
                        mPreviewArgument.mQueue.MreSet.Set();
                }
                catch (Exception ex)
                {
                    BidSogouLog.BidSogouTask.Print.Error("TaskPreviewSogouAPI.DoWork Finally 出错", ex);
                }
            }
        }




        /// <summary>
        /// 取预览页与设置状态
        /// </summary>
        /// <param name="q"></param>
        /// <returns></returns>
        internal static AccountState GetPreviewAndSetStatu(Pro.BidSogou.BidManager.Model.MQueue q)
        {
            string keyword = q.Keyword;
            ApiHeader header = AppGlobal.GetAuthHeader(q.AccountID, ETokenType.PasswordToken);
            // With no password token the method returns Normal without setting ResultHtml or
            // ResultBean. DoWork then does not clear them, so the item keeps whatever values it
            // already had.
            if (header == null || string.IsNullOrEmpty(header.Token))
            {
                 BidSogouLog.BidSogou.Print.Error("GetPreviewAndSetStatu 登陆计划账户获取token为空");
                return AccountState.Normal;
            }
            // An empty page triggers one more round with the SSO token. The first round can come
            // back empty because every attempt failed, the item was cancelled, or a hard error
            // occurred.
            string pvHtml = PagePrevewSemTokenApi(q, header);
            if (string.IsNullOrEmpty(pvHtml))
            {
                header = AppGlobal.GetAuthHeader(q.AccountID, ETokenType.SSOToken);
                pvHtml = PagePrevewMoblieTokenApi(q, header);
            }
            // The login check runs on whichever HTML came back, which may be empty. Any outcome
            // other than Normal is reported as Error, with the results cleared.
            AccountState aState = HtmlParsingPC.CheckLoginStatus(q.AccountID.ToString(), pvHtml);
            if (aState != AccountState.Normal)
            {
                 q.ResultHtml = string.Empty;
                 q.ResultBean = null;
                 return AccountState.Error;
            }

            //PC
            if (q.Device == Bidding.Enum.BidEnum.EDeviceType.PC)
            {
                // PC pages go to HtmlParsingPC and mobile pages to HtmlParsingMB. For any other
                // device value ResultBean keeps its old value, while ResultHtml is still set
                // below.
                MPreviewSemAd preViewAd = HtmlParsingPC.GetResultBean(keyword, pvHtml);
                q.ResultBean = preViewAd;
            }
            else if (q.Device == Bidding.Enum.BidEnum.EDeviceType.Mobile) //MB
            {
                MPreviewSemAd preViewAd = HtmlParsingMB.GetResultBean(keyword, pvHtml);
                q.ResultBean = preViewAd;
            }

            q.ResultHtml = pvHtml;

            return AccountState.Normal;
        }


        /// <summary>
        /// pc预览页
        /// </summary>
        /// <param name="queue"></param>
        /// <param name="header"></param>
        /// <returns></returns>
        static string PagePrevewSemTokenApi(MQueue queue, ApiHeader header)
        {
            ApiResult<pagePreviewGetPagePreviewRsp> result = new ApiResult<pagePreviewGetPagePreviewRsp>();

            BidEnum.EDeviceType device = queue.Device;
            string city = queue.RegionItem.CityCode;
            string keyword = queue.Keyword;
            // RegionItem must be a RegionBiddingItem. The hard cast throws otherwise, and DoWork's
            // catch logs the exception.
            string web = ((RegionBiddingItem)queue.RegionItem).WebCode;
            long accountId = queue.AccountID;
            string pvHtml = string.Empty;

            PagePreviewService service = new PagePreviewService(header);

            // There are up to three attempts. Error code 1024001 and empty content each wait one
            // second and retry, any other failure stops at once, and non-empty content ends the
            // loop. Example: replies of 1024001, 1024001 and then content return the content after
            // about two seconds of sleeping, while three empty replies return an empty string.
            for (int i = 0; i < 3; i++)
            {
                // Cancellation is checked before each attempt. It clears the item's results and
                // returns pvHtml, which is empty at that point because non-empty content would
                // already have ended the loop.
                if (queue.MCancle.IsCancle)
                {
                    queue.ResultHtml = string.Empty;
                    queue.ResultBean = null;
                    break;
                }

                // Only the request runs under the shared lock; the one-second sleeps below happen
                // outside it, so a waiting task is not blocked by them.
                lock (lockTQueueGerPreview)  //预览计数
                {
                    if (device == BidEnum.EDeviceType.Mobile)
                    {
                        result = service.getMobilePagePreview(new pagePreviewGetMobilePagePreviewReq()
                        {
                            adQueryRequestDto = new AdQueryRequestDto()
                            {
                                adKey = keyword,
                                city = city,
                                province = web
                            }
                        });
                    }
                    else
                    {
                        result = service.getPagePreview(new pagePreviewGetPagePreviewReq()
                        {
                            adQueryRequestDto = new AdQueryRequestDto()
                            {
                                adKey = keyword,
                                city = city,
                                province = web
                            }
                        });
                    }
                }
                if (result.status != MyEnum.ResultStatus.OK || result.body == null)
                {
                    // Only the first failure's code decides whether to retry. The null and count
                    // checks guard that index.
                    if (result.failures != null && result.failures.Count > 0 && result.failures[0].code == 1024001)
                    {
                        BidSogouLog.BidSogou.Print.Error("PagePrevewMoblieTokenApi 预览api访问错过高错误码 = " + ((result.failures != null && result.failures.Count > 0) ? result.failures[0].code.ToString() : string.Empty) + " message： " + ((result.failures != null && result.failures.Count > 0) ? result.failures[0].message : string.Empty));
                        System.Threading.Thread.Sleep(1000);
                        continue;
                    }

                    BidSogouLog.BidSogou.Print.Error("PagePrevewMoblieTokenApi 预览api访问错误" + MyJson.SerializeObject(result));
                    break;
                }

                // body is non-null here, because the check above leaves the loop or retries
                // otherwise.
                pvHtml = result.body.pagePreviewContent;

                if (string.IsNullOrEmpty(pvHtml))
                {
                    System.Threading.Thread.Sleep(1000);
                    continue;
                }
                else
                {
                    break;
                }
            }
            return pvHtml;
        }


        /// <summary>
        /// mb预览页
        /// </summary>
        /// <param name="queue"></param>
        /// <param name="header"></param>
        /// <returns></returns>
        static string PagePrevewMoblieTokenApi(MQueue queue, ApiHeader header)
        {
            // Sends the same PC or mobile request, chosen by queue.Device, with the same
            // three-attempt retry and cancellation rules as PagePrevewSemTokenApi.
            // GetPreviewAndSetStatu calls it with the SSO-token header.
            ApiResult<pagePreviewGetPagePreviewRsp> result = new ApiResult<pagePreviewGetPagePreviewRsp>();

            BidEnum.EDeviceType device = queue.Device;
            string city = queue.RegionItem.CityCode;
            string keyword = queue.Keyword;
            string web = ((RegionBiddingItem)queue.RegionItem).WebCode;
            long accountId = queue.AccountID;
            string pvHtml = string.Empty;

            PagePreviewService service = new PagePreviewService(header);

            for (int i = 0; i < 3; i++)
            {
                if (queue.MCancle.IsCancle)
                {
                    queue.ResultHtml = string.Empty;
                    queue.ResultBean = null;
                    break;
                }

                lock (lockTQueueGerPreview)  //预览计数
                {
                    if (device == BidEnum.EDeviceType.Mobile)
                    {
                        result = service.getMobilePagePreview(new pagePreviewGetMobilePagePreviewReq()
                        {
                            adQueryRequestDto = new AdQueryRequestDto()
                            {
                                adKey = keyword,
                                city = city,
                                province = web
                            }
                        });
                    }
                    else
                    {
                        result = service.getPagePreview(new pagePreviewGetPagePreviewReq()
                        {
                            adQueryRequestDto = new AdQueryRequestDto()
                            {
                                adKey = keyword,
                                city = city,
                                province = web
                            }
                        });
                    }
                }
                if (result.status != MyEnum.ResultStatus.OK || result.body == null)
                {
                    if (result.failures != null && result.failures.Count > 0 && result.failures[0].code == 1024001)
                    {
                        BidSogouLog.BidSogou.Print.Error("PagePrevewMoblieTokenApi 预览api访问错过高,错误码 = " + ((result.failures != null && result.failures.Count > 0) ? result.failures[0].code.ToString() : string.Empty) + " message： " + ((result.failures != null && result.failures.Count > 0) ? result.failures[0].message : string.Empty));
                        System.Threading.Thread.Sleep(1000);
                        continue;
                    }

                    BidSogouLog.BidSogou.Print.Error("PagePrevewMoblieTokenApi 预览api访问错误" + MyJson.SerializeObject(result));
                    break;
                }

                pvHtml = result.body.pagePreviewContent;

                // An empty page is retried after one second, as in the PC helper. If all three
                // attempts stay empty, an empty string is returned and GetPreviewAndSetStatu's
                // login check decides the outcome.
                if (string.IsNullOrEmpty(pvHtml))
                {
                    System.Threading.Thread.Sleep(1000);
                    continue;
                }
                else
                {
                    break;
                }
            }
            return pvHtml;
        }
    }
    
}
