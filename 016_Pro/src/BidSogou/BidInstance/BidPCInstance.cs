/*
 * Answers two bidding requests for PC keywords: finding where a keyword's ad ranks on a search
 * preview page, and reading a keyword's state and price through the keyword API.
 * GetAdPostionWebManager resolves the region and submits a preview task to TQueueGetPreview,
 * retrying until a usable result comes back. It then parses ad positions and an HTML snapshot into
 * the parameter object. GetVerifyKeyword loads a valid account and calls CpcService under the
 * shared ApiLocker, then maps the returned status code through GetVerifyStatus and
 * GetOnlineStatus. Both methods check the cancel flag between steps and catch exceptions at the
 * top, so every outcome is reported as an ECompleteStatus value.
 */
using Jwsem.sogouapi;
using Jwsem.sogouapi.Api;
using Jwsem.sogouapi.Model;
using Pro.BidSogou.Common;
using Pro.BidSogou.Enum;
using Pro.BidSogou.BidManager;
using System;
using System.Collections.Generic;
using System.Net;
using Pro.Bidding.Model.Parameter;
using Pro.BidSogou.BidManager.Model;
using Pro.Common;
using Jwsem.sogouapi.Common;
using Pro.Bidding.Model;
using Pro.Bidding.Model.Common;
using Pro.Bidding.Interface;
using Pro.Bidding.Enum;
using Pro.Bll.ProConfig.BidSougou;
using System.Threading;
using System.Runtime.CompilerServices;
using MyEnum = Jwsem.sogouapi.MyEnum;

namespace Pro.BidSogou.BidInstance
{
    /// <summary>
    /// Implements IBidInterface for the PC device type; MaxRequest, ApiLocker, CheckRegionItem and
    /// IsExistValidCodes are not declared here and come through the BaseInstance hierarchy.
    /// </summary>
    public class BidPCInstance : BaseInstance, IBidInterface
    {
        #region BidInterface Members Imple
        /// <summary>
        /// Stores the keyword's parsed ad position in paraWebAdPostion.ResultPostion and returns
        /// Success only after that write. A cancel seen at any checkpoint returns OperationIsCancle
        /// ahead of every other outcome, including errors caught at the bottom.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override BidEnum.ECompleteStatus GetAdPostionWebManager(ParaWebAdPostion paraWebAdPostion)
        {
            try
            {

                if (paraWebAdPostion.MCancle.IsCancle) return BidEnum.ECompleteStatus.OperationIsCancle;//标志：操作是否取消
                //1.根据区域获取区域ID
                RegionBiddingItemSogou temp = Jwsem.sogouapi.Common.RegionBiddingManager.GetRegionByCode(paraWebAdPostion.RegionCode);

                // An unknown region code gives GetAdPostionErrorAccount, while a region that is
                // found but rejected by CheckRegionItem gives GetAdPostionError.
                if (temp == null)
                {
                    BidSogouLog.BidInstance.Print.Error("GetAdPostionWebManager region error,RegionCode=" + paraWebAdPostion.RegionCode.ToString() + ".");
                    if (paraWebAdPostion.MCancle.IsCancle) return BidEnum.ECompleteStatus.OperationIsCancle;//标志：操作是否取消
                    return BidEnum.ECompleteStatus.GetAdPostionErrorAccount;
                }
                if (!CheckRegionItem(temp))
                {
                    BidSogouLog.BidInstance.Print.Error("GetAdPostionWebManager region error,RegionCode=" + paraWebAdPostion.RegionCode.ToString() + ".");
                    if (paraWebAdPostion.MCancle.IsCancle) return BidEnum.ECompleteStatus.OperationIsCancle;//标志：操作是否取消
                    return BidEnum.ECompleteStatus.GetAdPostionError;
                }

                MQueue mQueue = null;
                // Only an exception uses up the retry budget. A null task, a missing ResultBean or
                // empty platform HTML waits 2 seconds and tries again without decrementing
                // counter.
                int counter = MaxRequest;
                while (counter > 0)
                {
                    try
                    {
                        //操作是否取消
                        if (paraWebAdPostion.MCancle.IsCancle) return BidEnum.ECompleteStatus.OperationIsCancle;
                        
                        // A new task is built for every attempt. The cancel object is passed along
                        // with it, so the queue sees the same cancellation as this method.
                        MQueue ComTask = new MQueue
                            (
                                BidEnum.EDeviceType.PC, paraWebAdPostion.RegionCode, paraWebAdPostion.Keyword,
                                paraWebAdPostion.AccountId
                            );
                        ComTask.RegionItem = temp;
                        ComTask.KeywordID = paraWebAdPostion.KeywordId;
                        ComTask.MCancle = paraWebAdPostion.MCancle;

                        // The result is read from the object that RunQueueTask returns, not from
                        // ComTask.
                        mQueue = TQueueGetPreview.RunQueueTask(ComTask);
                        //操作是否取消
                        if (paraWebAdPostion.MCancle.IsCancle) return BidEnum.ECompleteStatus.OperationIsCancle;
                        if(mQueue == null)
                        {
                            Thread.Sleep(2000);
                            continue;
                        }
                        if (mQueue.ResultBean == null)
                        {
                            Thread.Sleep(2000);
                            continue;
                        }
                        else if (mQueue.ChannelType == BidManager.Enum.AccountChannelType.PlatformAccount)
                        {

                            // Other channel types accept a result that has a ResultBean but empty
                            // HTML.
                            if (string.IsNullOrEmpty(mQueue.ResultHtml))//如果平台账户登录失效了也走重新查询
                            {

                                Thread.Sleep(2000);
                                continue;
                            }
                        }

                        // Leaving the loop here means mQueue holds a ResultBean and, for platform
                        // accounts, non-empty HTML.
                        break;

                    }
                    catch (Exception ex)
                    {
                        BidSogouLog.BidInstance.Print.Error("| Error=GetAdPostionWebManager", ex);
                        // The value is reset so that an exception on the last attempt reaches the
                        // check below with no result rather than with a stale one.
                        mQueue = null;
                        counter--;
                        Thread.Sleep(2000);
                    }
                }

                


                // This is reached with no result when every attempt threw and counter fell to 0.
                if (mQueue == null || mQueue.ResultBean == null)
                {
                    BidSogouLog.BidInstance.Print.Error("GetAdPostionWebManager no preview result");
                    if (paraWebAdPostion.MCancle.IsCancle) return BidEnum.ECompleteStatus.OperationIsCancle;//标志：操作是否取消
                    return BidEnum.ECompleteStatus.GetAdPostionError;
                }
                //可以解析
                Bidding.Model.MAdPostion postion = BidSogou.Common.BidOperation.MyAdPostionOper.GetSogouAdPostion(mQueue.ResultBean, paraWebAdPostion.Ideaurls, paraWebAdPostion.IsSecoundURL, paraWebAdPostion.ContentRegex, paraWebAdPostion.IsContentRegex, paraWebAdPostion.RegexType);
                postion.Keyword = paraWebAdPostion.Keyword;

                // IsShowRank chooses the snapshot: the rank file is keyed by region code, and
                // otherwise the bid file is keyed by StepIndex.
                if (paraWebAdPostion.IsShowRank)
                    postion.FileHtml = BidSogou.Common.BidOperation.MyHtmlFileOper.WriteRank(mQueue, paraWebAdPostion.RegionCode.ToString());

                else
                    postion.FileHtml = BidSogou.Common.BidOperation.MyHtmlFileOper.WriteBid(mQueue, paraWebAdPostion.StepIndex);



                // Rival URLs are parsed in a second pass over the same bean with the same options.
                // Only RivalsRankDic is taken from that pass.
                if (paraWebAdPostion.RivalurlDic != null && paraWebAdPostion.RivalurlDic.Count > 0)
                {
                    MAdPostion tempPostion = BidSogou.Common.BidOperation.MyAdPostionOper.GetSogouAdPostion(mQueue.ResultBean, paraWebAdPostion.RivalurlDic, paraWebAdPostion.IsSecoundURL, paraWebAdPostion.ContentRegex, paraWebAdPostion.IsContentRegex, paraWebAdPostion.RegexType);
                    postion.RivalsRankDic = tempPostion.RivalsRankDic;

                }



                // A copy of postion is stored, not postion itself. A cancel detected after this
                // line still returns OperationIsCancle even though the result has already been
                // written.
                paraWebAdPostion.ResultPostion = postion.Copy();
                if (paraWebAdPostion.MCancle.IsCancle) return BidEnum.ECompleteStatus.OperationIsCancle;//标志：操作是否取消
               
                return BidEnum.ECompleteStatus.Success;
            }
            catch (Exception ex)
            {
                // Exceptions outside the retry loop end up here, for example from parsing or
                // writing the HTML file.
                BidSogouLog.BidInstance.Print.Error("GetAdPostionWebManager error", ex);
                if (paraWebAdPostion.MCancle.IsCancle) return BidEnum.ECompleteStatus.OperationIsCancle;
                return BidEnum.ECompleteStatus.GetAdPostionError;
            }
        }


        /// <summary>
        /// 验证关键词
        /// </summary>
        /// <param name="paraKeywrod"></param>
        /// <returns></returns>

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override BidEnum.ECompleteStatus GetVerifyKeyword(ParaKeyword paraKeywrod)
        {
            // Reads one keyword through CpcService.getCpcByCpcId and, only on API success, copies
            // its price, online status and visit URLs into paraKeywrod. The returned status is the
            // verify status, which may be downgraded for a low price.
            try
            {
                // Any account status other than Success is returned unchanged, before the API is
                // called.
                MBidAccount account = BidSogou.AccountManager.AccountToken.BidGetAccountInf.GetValidAccountInf(paraKeywrod.AccountId, false, false);
                if (account.BidStatus != BidEnum.ECompleteStatus.Success) return account.BidStatus;

                // Attempts are used up only by retryable failure codes and WebExceptions; every
                // other response returns at once.
                int counter = MaxRequest;

                while (counter > 0)
                {
                    try
                    {
                        if (paraKeywrod.MCancle.IsCancle) return BidEnum.ECompleteStatus.KeywordVerifyOperationIsCancle;//标志：操作是否取消
                        ApiResult<cpcGetCpcByCpcIdRsp> res = new ApiResult<cpcGetCpcByCpcIdRsp>();
                        


                        // ApiLocker serializes building the auth header and making the API call
                        // for all callers that share it. Cancellation is checked once more inside
                        // the lock, just before the request.
                        lock (ApiLocker)
                        {
                            ApiHeader header = AppGlobal.GetAuthHeader(paraKeywrod.AccountId);

                            CpcService cpcService = new CpcService(header);
                            if (paraKeywrod.MCancle.IsCancle) return BidEnum.ECompleteStatus.KeywordVerifyOperationIsCancle;//标志：操作是否取消
                            res = cpcService.getCpcByCpcId(new cpcGetCpcByCpcIdReq
                            {
                                cpcIds = new List<long> { paraKeywrod.KeywordId }
                            });
                        }
                        if (res.status == MyEnum.ResultStatus.Success)//如果访问成功
                        {
                            if (res.body == null)
                            {
                                BidSogouLog.BidInstance.Print.Error("GetVerifyKeyword response body is null");
                                return BidEnum.ECompleteStatus.Error;
                            }

                            // Only the first entry is read, because exactly one ID was requested.
                            cpcType cpctype = res.body.cpcTypes[0];
                            decimal price = cpctype.price.ToDecimailF2();
                            // A price of zero or less falls back to the group price. For example,
                            // a price of 0 with GroupPrice 1.50 becomes 1.50.
                            if (price <= 0) price = paraKeywrod.GroupPrice;
                            short quality = MyConvert.ToShort(cpctype.cpcQuality);
                            short oldquality = quality;
                            BidEnum.ECompleteStatus result = GetVerifyStatus(cpctype.status.Value);
                            
                            // The configured lower price falls back to 0.1 when it is zero or
                            // less. Only a Success result is downgraded: with that fallback, a
                            // price of 0.10 returns Verify_Inspection.
                            decimal basePrice = BidSystemSetConfig.MBidSystemConfig.LowerPrice;
                            if (basePrice <= 0) basePrice = 0.1M;
                            if (price <= basePrice && result == BidEnum.ECompleteStatus.Success)
                            {
                                result = BidEnum.ECompleteStatus.Verify_Inspection;
                            }

                            paraKeywrod.Price = price;
                            // Status records the online status, which is separate from the
                            // returned verify status. Code 36, for example, stores
                            // Sogou_KeyWord_Pending but returns Verify_Inspection.
                            paraKeywrod.Status = (int)GetOnlineStatus(cpctype.status.Value);//关键词的当前状态   
                            paraKeywrod.PcVisitUrl = cpctype.visitUrl;
                            paraKeywrod.MbVisitUrl = cpctype.mobileVisitUrl;
                            return result;
                        }
                        else
                        {
                            if (paraKeywrod.MCancle.IsCancle) return BidEnum.ECompleteStatus.KeywordVerifyOperationIsCancle;//标志：操作是否取消
                            // Only the first failure is inspected. Codes 1000013 and 1000017 are
                            // reported as KeywordNotExist.
                            if (res.failures != null && res.failures.Count > 0)
                            {
                                ApiFailure fail = res.failures[0];
                                if (fail.code == 1000013 || fail.code == 1000017) return BidEnum.ECompleteStatus.KeywordNotExist;//关键词不存在、网页版计划不存在
                                // Failure codes accepted by IsExistValidCodes wait 2 seconds and
                                // use up one attempt. Any other code returns Error at once.
                                if (IsExistValidCodes(fail.code))
                                {
                                    counter--;
                                    Thread.Sleep(2000);
                                    continue;
                                }
                                return BidEnum.ECompleteStatus.Error;
                            }
                            // A non-success response with no failure details returns Error without
                            // retrying.
                            BidSogouLog.BidInstance.Print.Error("GetVerifyKeyword request failed");
                            return BidEnum.ECompleteStatus.Error;
                        }



                    }
                    catch (WebException webEx)
                    {
                        // A network error waits 1 second and retries. On the last attempt it is
                        // rethrown to the outer handler, which returns NetWorkException.
                        counter--;
                        Thread.Sleep(1000);
                        if (counter <= 0) throw webEx;
                    }
                }
            }
            catch (WebException webEx)
            {
                BidSogouLog.BidInstance.Print.Error("GetVerifyKeyword network error", webEx);
                return BidEnum.ECompleteStatus.NetWorkException;
            }
            catch (Exception ex)
            {
                BidSogouLog.BidInstance.Print.Error("GetVerifyKeyword error", ex);
                return BidEnum.ECompleteStatus.Error;

            }
            // This is reached only when the last attempt ended on a retryable failure code,
            // because a WebException on the last attempt is rethrown instead.
            BidSogouLog.BidInstance.Print.Error("GetVerifyKeyword retries exhausted");
            return BidEnum.ECompleteStatus.Error;

        }//VerifyKeyword
        

        /// <summary>
        /// Maps the API keyword status code to an online status. Codes 33 and 36 both map to
        /// Pending, and unknown codes are logged and treated as Pause.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Pro.BidSogou.Enum.SogouEnum.OnlineStatus GetOnlineStatus(int stauts)
        {

            switch (stauts)
            {
                case 35: return SogouEnum.OnlineStatus.Sogou_KeyWord_Effective;
                case 34: return SogouEnum.OnlineStatus.Sogou_KeyWord_Searchinvalid;
                case 32: return SogouEnum.OnlineStatus.Sogou_KeyWord_Pause;
                case 33: return SogouEnum.OnlineStatus.Sogou_KeyWord_Pending;
                case 31: return SogouEnum.OnlineStatus.Sogou_KeyWord_Reject;
                case 36: return SogouEnum.OnlineStatus.Sogou_KeyWord_Pending; //待激活
                case 37: return SogouEnum.OnlineStatus.Sogou_KeyWord_MoveKeywordSearchFailed;//转移关键词审核失败
                default:
                    {
                        Pro.BidSogou.Common.BidSogouLog.BidInstance.Print.Error("Unknown keyword status=" + stauts.ToString());
                        return SogouEnum.OnlineStatus.Sogou_KeyWord_Pause;//返回暂停
                    }
            }
        }
        /// <summary>
        /// Maps the same status codes to a verify result. Unlike GetOnlineStatus, code 37 counts as
        /// Success here, and unknown codes give VerifyError instead of a pause.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private BidEnum.ECompleteStatus GetVerifyStatus(int stauts)
        {

            switch (stauts)
            {
                case 35: return BidEnum.ECompleteStatus.Success;
                case 34: return BidEnum.ECompleteStatus.Verify_Inspection;
                case 32: return BidEnum.ECompleteStatus.Verify_Pause;
                case 33: return BidEnum.ECompleteStatus.Verify_Pending;
                case 31: return BidEnum.ECompleteStatus.Verify_Reject;
                case 36: return BidEnum.ECompleteStatus.Verify_Inspection; //待激活
                case 37: return BidEnum.ECompleteStatus.Success;
                default:
                    {
                        Pro.BidSogou.Common.BidSogouLog.BidInstance.Print.Error("Unknown keyword status=" + stauts.ToString());
                        return BidEnum.ECompleteStatus.VerifyError;
                    }
            }
        }

        /// <summary>
        /// Passes price updates unchanged to the base implementation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override BidEnum.ECompleteStatus UpdateKeywodPrice(ParaUpdateKPrice paraUpdateKPrice)
        {
            return base.UpdateKeywodPrice(paraUpdateKPrice);
        }
        #endregion
    }
}
