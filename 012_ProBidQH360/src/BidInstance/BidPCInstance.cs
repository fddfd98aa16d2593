/*
 * Queries the 360 search platform for two things: an ad's ranking for a keyword, and the keyword's
 * status and bid. GetAdPostionWebManager first verifies the account and resolves the region. It
 * then polls TQueueGetPreview until a usable result arrives and builds the position data from the
 * result's channel: an API account result or a parsed preview page. GetVerifyKeyword calls the
 * keyword service and retries listed failure codes and network errors, up to MaxRequest attempts.
 * It maps the keyword's online status through Convert and ConvertEKeywordStatus and writes price,
 * status and URLs back onto the parameter object. Both methods report outcomes through
 * ECompleteStatus values rather than exceptions.
 */
using Pro.BidQH360.AccountManager.AccountToken;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Pro.Bidding.Interface;
using Pro.Bidding.Model.Parameter;
using Pro.Bidding.Model.Common;
using Pro.Bidding.Model;
using Pro.Bidding.Enum;
using Jwsem.qh360api.Api;
using Jwsem.qh360api.Model;
using Jwsem.qh360api.Common;
using System.Net;
using Pro.BidQH360.Common;
using Pro.BidQH360.Common.BidOperation;
using Pro.BidQH360.Enum;
using Pro.Common;
using Pro.BidQH360.BidManager.Model;
using Pro.BidQH360.BidManager.Enum;
using Pro.BidQH360.BidManager;
using static Pro.Bidding.Enum.BidEnum;
using static Pro.BidQH360.Enum.QH360Enum;
using Jwsem.qh360api.Model.MKeywordInfo;

namespace Pro.BidQH360.BidInstance
{
    /// <summary>
    /// 360竞价实例
    /// </summary>
    public class BidPCInstance : BaseInstance, IBidInterface
    {
        /// <summary>
        /// 从搜索网页中，获取到对应关键词的广告位
        /// </summary>
        /// <param name="paraWebAdPostion"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override ECompleteStatus GetAdPostionWebManager(ParaWebAdPostion paraWebAdPostion)
        {
            try
            {
                // Cancellation is checked before and after each slow step (account check, region
                // lookup, queue call), so a cancel returns QH360_Complete_Cancle without waiting
                // for the remaining work.
                if (paraWebAdPostion.MCancle.IsCancle) return ECompleteStatus.QH360_Complete_Cancle;

                ParaAccount paraAccount = new ParaAccount();
                paraAccount.AccountId = paraWebAdPostion.AccountId;
                // Only AccountId is filled in; any status other than Ok from the account check is
                // passed straight back to the caller.
                ECompleteStatus bidStatus = GetVerifyAccount(paraAccount);
                if (paraWebAdPostion.MCancle.IsCancle) return ECompleteStatus.QH360_Complete_Cancle;
                //系统异常
                if (bidStatus != ECompleteStatus.QH360_Complete_Ok) return bidStatus;
                // The numeric region code is looked up as a string; an unknown code yields null
                // and ends the call with Area_Info_Error before any queue work is done.
                MRegionCodeItem regionCodeItem = Jwsem.qh360api.Common.RegionBiddingManager.GetRegionItemByCode(paraWebAdPostion.RegionCode.ToString());
                if (paraWebAdPostion.MCancle.IsCancle) return ECompleteStatus.QH360_Complete_Cancle;
                if (regionCodeItem == null)
                {
                    BidQH360Log.BidInstance.Print.Error("竞价排名获取地域信息异常；地域Code:" + paraWebAdPostion.RegionCode.ToString());
                    return ECompleteStatus.QH360_Complete_Area_Info_Error;
                }
                
                // Declared outside the loop because the result of the last attempt is inspected
                // after the loop ends.
                MQueue queueItem = null;
                int maxRequestCount = MaxRequest;
                int hasRequestcount = 0;
                // Only an exception consumes one of the MaxRequest attempts; a null or incomplete
                // result waits two seconds and tries again without lowering maxRequestCount, so
                // such attempts are not counted.
                while (maxRequestCount > 0)
                {
                    
                    try
                    {
                        hasRequestcount++;
                        if (paraWebAdPostion.MCancle.IsCancle) return ECompleteStatus.QH360_Complete_Cancle;
                        // A fresh queue request is built on every attempt, carrying the resolved
                        // region item and the caller's cancel object so the queued task can
                        // observe the same cancellation.
                        MQueue mQueue = new MQueue(EDeviceType.PC, paraWebAdPostion.RegionCode, paraWebAdPostion.KeywordId, paraWebAdPostion.Keyword, paraWebAdPostion.AccountId);
                        mQueue.RegionItem = regionCodeItem;
                        mQueue.MCancle = paraWebAdPostion.MCancle;
                        queueItem = TQueueGetPreview.RunQueueTask(mQueue);
                        if (paraWebAdPostion.MCancle.IsCancle) return ECompleteStatus.QH360_Complete_Cancle;
                        //队列管理异常
                        if (queueItem == null)
                        {
                            Thread.Sleep(2000);
                            continue;
                        }
                        if (queueItem.ResultBean == null)
                        {
                            Thread.Sleep(2000);
                            continue;
                        }
                        // What counts as complete depends on the channel: a preview account must
                        // return page HTML, while an API account must return a ready-made position
                        // object.
                        if (queueItem.ChannelType == AccountChannelType.PreviewAccount)
                        {
                            if (string.IsNullOrEmpty(queueItem.ResultHtml))
                            {
                                Thread.Sleep(2000);
                                continue;
                            }
                        }
                        if (queueItem.ChannelType == AccountChannelType.ApiAccount)
                        {
                            if (queueItem.ResultPostion == null)
                            {
                                Thread.Sleep(2000);
                                continue;
                            }
                        }
                        // Reached only when the result passed every completeness check for its
                        // channel.
                        break;
                    }
                    catch (Exception ex)
                    {
                        BidQH360Log.BidInstance.Print.Error("竞价排名出现异常", ex);
                        // Clearing the item makes sure that if this was the last attempt, the
                        // check after the loop sees null and returns Exception rather than using a
                        // partial result.
                        queueItem = null;
                        maxRequestCount--;
                        Thread.Sleep(2000);
                        continue;
                    }
                }
                // Covers both exhausted attempts (null) and a result whose HavePostion reports no
                // position.
                if (queueItem == null || !queueItem.HavePostion())
                {
                    BidQH360Log.BidInstance.Print.Error("竞价排名访问出错");
                    return ECompleteStatus.QH360_Complete_Exception;
                }
                // API results already hold a position object, so a copy is stored without any page
                // parsing.
                if (queueItem.ChannelType == AccountChannelType.ApiAccount)
                {
                    paraWebAdPostion.ResultPostion = queueItem.ResultPostion.Copy();
                    return ECompleteStatus.QH360_Complete_Ok;
                }
                else
                {
                    // Preview results are parsed from ResultBean by matching the caller's creative
                    // URLs, optionally with the content regex settings, to find the ad's slot.
                    MAdPostion adPostion = MyAdPostionOper.GetQH360AdPostion(queueItem.ResultBean, paraWebAdPostion.Ideaurls, paraWebAdPostion.IsSecoundURL, paraWebAdPostion.ContentRegex,
                     paraWebAdPostion.IsContentRegex, paraWebAdPostion.RegexType);
                    adPostion.Keyword = paraWebAdPostion.Keyword;
                    // IsShowRank chooses between writing a rank view keyed by region and a bid
                    // view keyed by the current step index; the written result is stored in
                    // FileHtml.
                    if (paraWebAdPostion.IsShowRank)
                        adPostion.FileHtml = MyHtmlFileOper.WriteRank(queueItem, paraWebAdPostion.RegionCode.ToString());
                    else adPostion.FileHtml = MyHtmlFileOper.WriteBid(queueItem, paraWebAdPostion.StepIndex);

                    //URL取值列表
                    if (paraWebAdPostion.RivalurlDic != null && paraWebAdPostion.RivalurlDic.Count > 0)
                    {
                        // A second parse with the rival URL dictionary uses the same matching
                        // settings, but only its RivalsRankDic is kept; it is merged into the
                        // primary position, whose own rank fields stay unchanged.
                        MAdPostion adPostionR = MyAdPostionOper.GetQH360AdPostion(queueItem.ResultBean, paraWebAdPostion.RivalurlDic, paraWebAdPostion.IsSecoundURL, paraWebAdPostion.ContentRegex,
                        paraWebAdPostion.IsContentRegex, paraWebAdPostion.RegexType);
                        adPostion.RivalsRankDic = adPostionR.RivalsRankDic;
                    }

                    // A copy is stored on the parameter, so later edits to adPostion do not reach
                    // the caller's result.
                    paraWebAdPostion.ResultPostion = adPostion.Copy();
                    return ECompleteStatus.QH360_Complete_Ok;
                }
            }
            catch (Exception ex)
            {
                // Any unexpected error is logged, but a cancel that happened meanwhile still wins
                // and is reported as Cancle.
                BidQH360Log.BidInstance.Print.Error("竞价排名初始化", ex);
                if (paraWebAdPostion.MCancle.IsCancle) return ECompleteStatus.QH360_Complete_Cancle;
                return ECompleteStatus.QH360_Complete_Exception;
            }
        }

        /// <summary>
        /// 校验关键词是否可用和验证关键词的出价;在线，审核中，暂停、不宜推广
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override ECompleteStatus GetVerifyKeyword(ParaKeyword paraKeywrod)
        {
            try
            {
                // A failed account check returns its own status before any API call is made.
                MBidAccount mAccountCookie = BidGetAccountInf.GetValidAccountInf(paraKeywrod.AccountId, false, false);
                //账户失效
                if (mAccountCookie.BidStatus != ECompleteStatus.QH360_Complete_Ok) return mAccountCookie.BidStatus;
                int maxRequestCount = MaxRequest;
                // One auth header and service instance are reused for every retry in this call.
                APIAuthHeader authHeader = AppGlobal.GetAuthHeader(paraKeywrod.AccountId);
                KeywordService keywordService = new KeywordService(authHeader);
                while (maxRequestCount > 0)
                {
                    try
                    {
                        if (paraKeywrod.MCancle.IsCancle) return ECompleteStatus.QH360_Complete_KeywordStatus_Cancle;
                        APIResult<keywordInfoItemRsp> apiReulst = null;
                        keywordInfoItemRsp keywordInfo = null;
                         // The API call runs inside the KeywordLock, so threads sharing that lock
                         // query keyword info one at a time.
                         lock (KeywordLock)//避免同一个关键词，获取两次
                        {
                            if (paraKeywrod.MCancle.IsCancle) return ECompleteStatus.QH360_Complete_KeywordStatus_Cancle;
                            apiReulst = keywordService.getInfoByIdList(new List<long>() { paraKeywrod.KeywordId });
                        }
                        // On success the method always returns on this attempt; only the failure
                        // branch and network errors can loop.
                        if (apiReulst.status == ResultStatus.SUCCESS)
                        {
                            keywordInfo = apiReulst.body;
                            if(keywordInfo == null)
                            {
                                 BidQH360Log.BidInstance.Print.Error("验证关键词,获取Body为空");
                                return ECompleteStatus.QH360_Complete_KeywordStatus_Error;
                            }
                            
                            if (keywordInfo != null && keywordInfo.keywordList != null && keywordInfo.keywordList.Count > 0)
                            {
                                // Only one id is requested, so the first list entry is the keyword
                                // being checked.
                                keywordInfoItem keyInfo = keywordInfo.keywordList[0];
                                // A price of zero or less is treated as unset, and the ad group's
                                // price is used in its place.
                                decimal keywordPrice = keyInfo.price.ToDecimailF2();
                                if (keywordPrice <= 0)
                                    keywordPrice = paraKeywrod.GroupPrice;
                                ECompleteStatus keyStatus = Convert(keyInfo.status);
                                // A configured lower price of zero or less falls back to 0.3. For
                                // example, an ACTIVE keyword priced 0.30 against that floor
                                // becomes Price_Low because the test is less-than-or-equal, while
                                // 0.31 stays Ok.
                                decimal minPrice = Pro.Bll.ProConfig.BidQH360.BidSystemSetConfig.MBidSystemConfig.LowerPrice;
                                if (minPrice <= 0) minPrice = 0.3m;
                                //关键词可用，但是出价低于指定值；则提醒
                                if (keywordPrice <= minPrice && keyStatus == ECompleteStatus.QH360_Complete_Ok) keyStatus = ECompleteStatus.QH360_Complete_KeywordStatus_Price_Low;

                                // These outputs are written only on this path. Status uses
                                // ConvertEKeywordStatus while the returned value uses Convert, so
                                // the two can differ: SearchInvalid is stored as Searchinvalid but
                                // returned as Price_Low.
                                paraKeywrod.Price = keywordPrice;
                                paraKeywrod.Status = (int)ConvertEKeywordStatus(keyInfo.status);
                                paraKeywrod.PcVisitUrl = keyInfo.destinationUrl;
                                paraKeywrod.MbVisitUrl = keyInfo.mobileDestinationUrl;
                                return keyStatus;
                            }
                            else
                            {
                                BidQH360Log.BidInstance.Print.Error("验证关键词,apiReulst.keywordList为空");
                                // An empty keyword list is reported as PartialPause rather than as
                                // an error.
                                return ECompleteStatus.QH360_Complete_KeywordStatus_PartialPause;
                            }
                        }
                        else
                        {
                            if (paraKeywrod.MCancle.IsCancle) return ECompleteStatus.QH360_Complete_KeywordStatus_Cancle;
                            if (apiReulst != null && apiReulst.failures != null && apiReulst.failures.Count > 0)
                            {
                                FailureItem failureItem = apiReulst.failures[0];
                                if(failureItem == null)
                                {
                                    BidQH360Log.BidInstance.Print.Error("验证关键词,apiReulst.Body.failures[0]为空");
                                    return ECompleteStatus.QH360_Complete_KeywordStatus_Error;
                                }
                                // Only the first failure is examined. The re-login check below
                                // tests the result's resultCode, while the later checks test the
                                // failure's own code.
                                BidQH360Log.BidInstance.Print.Error("验证关键词,失败的代码:"+failureItem.code.ToString()+",失败的原因"+failureItem.message);
                                //重新登陆
                                if (BidGetAccountInf.DicReLoginCodes.Contains(apiReulst.resultCode))
                                {                                   
                                    return ECompleteStatus.QH360_Complete_CookieInvalid;
                                }

                                // Failure code 60101 is mapped directly to the no-PC-authority
                                // status, with no retry.
                                if (failureItem.code == 60101)
                                {
                                    return ECompleteStatus.QH360_Complete_KeywordStatus_KeywordNoPCAuthority;
                                }

                                // Codes accepted by IsExistValidCodes use up one attempt and retry
                                // after two seconds; when attempts run out the loop ends and
                                // reaches the final error return.
                                if (IsExistValidCodes(failureItem.code))//正常重试代码
                                {
                                    maxRequestCount--;
                                    Thread.Sleep(2000);//等待2秒再请求
                                    continue;                              
                                }
                                else //错误代码
                                {
                                    return ECompleteStatus.QH360_Complete_KeywordStatus_Error;
                                }
                            }
                            else
                            {
                                BidQH360Log.BidInstance.Print.Error("验证关键词,apiReulst或者failures为空");
                                return ECompleteStatus.QH360_Complete_KeywordStatus_Error;
                            }
                        }
                    }
                    catch (WebException ex)
                    {
                        // Each network error uses up an attempt with a one-second pause; on the
                        // last one the exception is rethrown to the outer handler, which turns it
                        // into WebException status.
                        maxRequestCount--;
                        System.Threading.Thread.Sleep(1000);
                        if (maxRequestCount <= 0) throw ex;
                    }
                }
            }
            catch (WebException ex)
            {
                BidQH360Log.BidInstance.Print.Error("验证关键词", ex);
                return ECompleteStatus.QH360_Complete_KeywordStatus_WebException;

            }
            catch (Exception ex)
            {
                // Any other failure, including a null API result, ends as a plain keyword error.
                BidQH360Log.BidInstance.Print.Error("验证关键词", ex);
                return ECompleteStatus.QH360_Complete_KeywordStatus_Error;

            }

            // This is reached when every attempt was used on retryable failure codes; spent network
            // retries end in the WebException handler.
            BidQH360Log.BidInstance.Print.Error("验证关键词,多次请求失败");
            return ECompleteStatus.QH360_Complete_KeywordStatus_Error;
        }

        /// <summary>
        /// 转换Onlinestatus状态为EKeywordStatus
        /// </summary>
        /// <param name="onlinestatus"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private OnlineStatus ConvertEKeywordStatus(string onlinestatus)
        {
            // The string match is exact and case-sensitive. PartialPause and any unknown value
            // both map to Pause, and unknown values are also logged.
            if (onlinestatus == "ACTIVE") return OnlineStatus.QH360_KeyWord_Effective;
            if (onlinestatus == "SearchInvalid") return OnlineStatus.QH360_KeyWord_Searchinvalid;
            if (onlinestatus == "PAUSED") return OnlineStatus.QH360_KeyWord_Pause;
            if (onlinestatus == "PENDING") return OnlineStatus.QH360_KeyWord_Pending;
            if (onlinestatus == "REJECTED") return OnlineStatus.QH360_KeyWord_Reject;
            if (onlinestatus == "PartialPause") return OnlineStatus.QH360_KeyWord_Pause;
            BidQH360Log.BidInstance.Print.Error("EKeywordStatus状态转换出错："+onlinestatus);
            return OnlineStatus.QH360_KeyWord_Pause;
        }

        /// <summary>
        /// 转换Onlinestatus状态为ECompleteStatus
        /// </summary>
        /// <param name="onlinestatus"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private ECompleteStatus Convert(string onlinestatus)
        {
            // Compared with ConvertEKeywordStatus, PartialPause maps here to the no-PC-authority
            // status, and an unknown value maps to PartialPause after being logged.
            if (onlinestatus == "ACTIVE") return ECompleteStatus.QH360_Complete_Ok;
            if (onlinestatus == "SearchInvalid") return ECompleteStatus.QH360_Complete_KeywordStatus_Price_Low;
            if (onlinestatus == "PAUSED") return ECompleteStatus.QH360_Complete_KeywordStatus_Pause;
            if (onlinestatus == "PENDING") return ECompleteStatus.QH360_Complete_KeywordStatus_PCPending;
            if (onlinestatus == "REJECTED") return ECompleteStatus.QH360_Complete_KeywordStatus_PCReject;
            if (onlinestatus == "PartialPause") return ECompleteStatus.QH360_Complete_KeywordStatus_KeywordNoPCAuthority;
            BidQH360Log.BidInstance.Print.Error("ECompleteStatus状态转换出错：" + onlinestatus);
            return ECompleteStatus.QH360_Complete_KeywordStatus_PartialPause;
        }

        /// <summary>
        /// 修改关键词出价
        /// </summary>
        /// <param name="paraUpdateKPrice"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override ECompleteStatus UpdateKeywodPrice(ParaUpdateKPrice paraUpdateKPrice)
        {
            // The price update is handed to the base class without any PC-specific step.
            return base.UpdateKeywodPrice(paraUpdateKPrice);
        }
    }
}
