/*
 * Answers ranking and keyword checks for the mobile (EDeviceType.MB) device type against Sogou.
 * GetAdPostionWebManager resolves the region and pushes a preview request through TQueueGetPreview
 * until it returns a result bean. It then finds where the caller's idea URLs and any rival URLs
 * appear and stores the outcome on the parameter object. GetVerifyKeyword checks the account,
 * fetches the keyword through the CPC service under the shared lookObj lock, and translates the
 * returned status code with ECSstatus and OnLineStatus. Both methods report through
 * ECompleteStatus values and return Web_Next_Step_Exit once the caller's cancel flag is set.
 */
using System;


using Pro.Bidding.Interface;
using Pro.Bidding.Enum;
using Pro.Bidding.Model;
using Pro.Bidding.Model.Parameter;
using Jwsem.sogouapi;
using Jwsem.sogouapi.Common;
using Pro.BidSogou.Common.BidOperation;
using Pro.BidSogou.BidManager;
using Jwsem.sogouapi.Sogou.CpcService;
using Pro.BidSogou.AccountManager;
using Pro.Bidding.Model.Common;
using Pro.BidSogou.Enum;
using Pro.BidSogou.Common;
using System.Threading;
using System.Net;
using Pro.BidSogou.Common;
using System.Runtime.CompilerServices;
using Pro.BidSogou.BidManager.Model;
using Pro.Common;

namespace Pro.BidSogou.BidInstance
{
    public class BidMBInstance:BaseInstance,IBidInterface
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Pro.Bidding.Enum.BidEnum.ECompleteStatus GetAdPostionWebManager(Pro.Bidding.Model.Parameter.ParaWebAdPostion paraWebAdPostion)
        {
            try
            {
                RegionBiddingItemSogou rbnet = Jwsem.sogouapi.Common.RegionBiddingManager.GetRegionByCode(paraWebAdPostion.RegionCode);
                if (rbnet == null)
                {
                    BidSogouLog.BidInstance.Print.Error("区域信息不存在，区域编码:" + paraWebAdPostion.RegionCode + "的区域信息缺失");
                    return BidEnum.ECompleteStatus.Sogou_GetRegion_Failed;
                }

                // A known region is still refused if CheckMobileRegion rejects it; both this case
                // and a missing region return Sogou_GetRegion_Failed with identical log text.
                if (!CheckMobileRegion(rbnet))
                {
                    BidSogouLog.BidInstance.Print.Error("区域信息不存在，区域编码:" + paraWebAdPostion.RegionCode + "的区域信息缺失");
                    return BidEnum.ECompleteStatus.Sogou_GetRegion_Failed;
                }

                 MQueue myQueue=null;
                 // Allows up to BaseInstance.MaxRequest attempts; an empty result and an exception
                 // each use up one attempt and wait 2000 ms before the next.
                 int _retry = BaseInstance.MaxRequest;
          
                 while (_retry > 0)
                 {
                     try
                     {
                         // Cancellation is checked before the request and again after it, so a
                         // cancel that arrives during RunQueueTask is reported as
                         // Web_Next_Step_Exit instead of going on to parsing.
                         if (paraWebAdPostion.MCancle.IsCancle)
                         {
                             return BidEnum.ECompleteStatus.Web_Next_Step_Exit;
                         }
                         // A fresh MQueue is built on every attempt and carries the region item,
                         // the keyword ID and the caller's cancel token into the preview task.
                         MQueue q = new MQueue(BidEnum.EDeviceType.MB, paraWebAdPostion.RegionCode, paraWebAdPostion.Keyword, paraWebAdPostion.AccountId);
                         q.RegionItem = rbnet;
                         q.KeywordID = paraWebAdPostion.KeywordId;
                         q.MCancle = paraWebAdPostion.MCancle;
                         myQueue = TQueueGetPreview.RunQueueTask(q);

                         if (paraWebAdPostion.MCancle.IsCancle)
                         {
                             return BidEnum.ECompleteStatus.Web_Next_Step_Exit;
                         }
                         if (myQueue == null || myQueue.ResultBean == null)
                         {
                             _retry--;
                             Thread.Sleep(2000);
                             continue;
                         }

                         break;
                     }
                     catch (Exception ex)
                     {
                         _retry--;
                         BidSogouLog.BidInstance.Print.Error("主循环出错", ex);
                         Thread.Sleep(2000);
                         continue;
                     }
                 }
                 // Reached when all attempts came back without a ResultBean.
                 if (myQueue == null || myQueue.ResultBean == null)
                 {
                     BidSogouLog.BidInstance.Print.Error("主循环出错,执行经过20次循环依然没拿到结果");
                     return BidEnum.ECompleteStatus.Web_Bid_Failed;
                 }

                 // Locates the caller's own idea URLs within the preview result, using the same
                 // second-URL and content-regex settings that are later applied to rivals.
                 MAdPostion mAdPostion = MyAdPostionOper.GetSogouAdPostion(myQueue.ResultBean, paraWebAdPostion.Ideaurls, paraWebAdPostion.IsSecoundURL, paraWebAdPostion.ContentRegex, paraWebAdPostion.IsContentRegex, paraWebAdPostion.RegexType);

                 //关键词
                 mAdPostion.Keyword = paraWebAdPostion.Keyword;

                // IsShowRank chooses between a rank page keyed by region code and a bid page keyed
                // by the step index; either way, the file reference is attached to the result.
                if (paraWebAdPostion.IsShowRank)
                    mAdPostion.FileHtml = MyHtmlFileOper.WriteRank(myQueue, paraWebAdPostion.RegionCode.ToString());
                else
                    mAdPostion.FileHtml = MyHtmlFileOper.WriteBid(myQueue, paraWebAdPostion.StepIndex);

                // Rival URLs are matched against the same result bean, and only their position and
                // ranking are copied onto the main result; a null or empty list leaves those
                // fields untouched.
                if (paraWebAdPostion.Rivalurls != null && paraWebAdPostion.Rivalurls.Count > 0)
                {
                    MAdPostion mAdPostionRivalurls = MyAdPostionOper.GetSogouAdPostion(myQueue.ResultBean, paraWebAdPostion.Rivalurls, paraWebAdPostion.IsSecoundURL, paraWebAdPostion.ContentRegex, paraWebAdPostion.IsContentRegex, paraWebAdPostion.RegexType);
                    mAdPostion.RivalsPostion = mAdPostionRivalurls.Postion;
                    mAdPostion.RivalsRanking = mAdPostionRivalurls.Ranking;
                }

                // The result reaches the caller only through paraWebAdPostion.ResultPostion, which
                // is set from mAdPostion.Copy(); the return value carries just the status.
                paraWebAdPostion.ResultPostion = mAdPostion.Copy();
        
                return BidEnum.ECompleteStatus.OK;
            }
            catch (Exception ex)
            {
                // Any exception outside the retry loop, including one from parsing or file
                // writing, becomes Web_Bid_Failed.
                BidSogouLog.BidInstance.Print.Error("对home-information网页数据解析时出现未知的错误",ex);
                return BidEnum.ECompleteStatus.Web_Bid_Failed;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Pro.Bidding.Enum.BidEnum.ECompleteStatus GetVerifyKeyword(Pro.Bidding.Model.Parameter.ParaKeyword paraKeywrod)
        {
            try
            {
                // A non-OK account status is returned as is, so keyword checks stop for an account
                // once it is flagged invalid.
                MBidAccount mAccount = Pro.BidSogou.AccountManager.AccountToken.BidGetAccountInf.GetValidAccountInf(paraKeywrod.AccountId,false,false);
                if (mAccount.BidStatus != BidEnum.ECompleteStatus.OK)
                    return mAccount.BidStatus;//此账号一旦失效不再承担计费任务

                int _retry = BaseInstance.MaxRequest;
                // The auth header and CPC service are created once and reused across retries.
                SogouAuthHeader authHeader = AppGlobal.GetAuthHeader(paraKeywrod.AccountId);
                ServiceCpc cpcService = new ServiceCpc(authHeader);
                while (_retry > 0)
                {
                    try
                    {
                        if (paraKeywrod.MCancle.IsCancle)
                            return BidEnum.ECompleteStatus.Web_Next_Step_Exit;
                        MyResHeader rh = null;
                        CpcType[] values = new CpcType[0];
                        // Service calls are serialized through lookObj; the cancel flag is read
                        // again after taking the lock because the wait for it may span a
                        // cancellation.
                        lock (lookObj)
                        {
                            if (paraKeywrod.MCancle.IsCancle)
                                return BidEnum.ECompleteStatus.Web_Next_Step_Exit;
                            rh = cpcService.GetCpcByCpcId(new long[] { paraKeywrod.KeywordId }, 0, ref values);
                        }
                        // A null failures list is treated as success; only one keyword ID is
                        // requested, so values[0] is its record.
                        if (rh.failures == null)
                        {
                            if (values == null)
                            {
                                BidSogouLog.BidInstance.Print.Error("出现未知的错误");
                                return BidEnum.ECompleteStatus.Sogou_Bid_Failed;
                            }
                            CpcType cpctype = values[0];

                            decimal cprice = cpctype.price.ToDecimailF2();//KeyWord识别 
                            // A non-positive keyword price falls back to the group price, so a
                            // returned 0 yields paraKeywrod.GroupPrice.
                            if (cprice <= 0)
                                cprice = paraKeywrod.GroupPrice;

                            // The status code is mapped twice: ECSstatus gives the return value
                            // and OnLineStatus the stored status, so code 36 returns OK while
                            // Status is set to Sogou_KeyWord_Pending.
                            BidEnum.ECompleteStatus eCompleteStatus = ECSstatus(cpctype.status);

                            paraKeywrod.Price = cprice;
                            paraKeywrod.Status = (int)OnLineStatus(cpctype.status);
                            paraKeywrod.PcVisitUrl = cpctype.visitUrl;
                            paraKeywrod.MbVisitUrl = cpctype.mobileVisitUrl;

                            return eCompleteStatus;
                        }
                        else if (paraKeywrod.MCancle.IsCancle)
                            return BidEnum.ECompleteStatus.Web_Next_Step_Exit;
                        else if (!rh.IsFail && values != null && values.Length > 0)
                        {
                            BidSogouLog.BidInstance.Print.Error("通过出价获取排名失败");
                            return BidEnum.ECompleteStatus.Sogou_Bid_Failed;
                        }
                        else
                        {
                            if (rh.failures != null && rh.failures.Count > 0)
                            {
                                MyFailure mFailure = rh.failures[0];

                                // Only the first failure is inspected. Codes 1000017 and 1000013
                                // end with Sogou_Account_OutOfServiceTime, codes accepted by
                                // IsExistValidCodes are retried after 2000 ms, and any other code
                                // fails at once.
                                if (mFailure.code == 1000017 || mFailure.code == 1000013)
                                {
                                    return BidEnum.ECompleteStatus.Sogou_Account_OutOfServiceTime;
                                }
                                else if (BaseInstance.IsExistValidCodes(mFailure.code))
                                {
                                    _retry--;
                                    Thread.Sleep(2000);
                                    continue;
                                }
                                else
                                {
                                    BidSogouLog.BidInstance.Print.Error("出现未知的错误,错误代码：" + mFailure.code + ",异常信息：" + mFailure.message);
                                    return BidEnum.ECompleteStatus.Sogou_Bid_Failed;
                                }

                            }

                            // Reached when failures is non-null but empty.
                            BidSogouLog.BidInstance.Print.Error("出价时出错，请重新检查账号是否正常");
                            return BidEnum.ECompleteStatus.Sogou_Bid_Failed;
                        }


                    }
                    catch (WebException webEx)
                    {
                        // A network error costs one attempt and waits 1000 ms; when the counter
                        // reaches zero the loop ends and control falls to the final failure
                        // return.
                        _retry--;
                        Thread.Sleep(1000);
                        if (_retry < 0)
                            throw webEx;
                        continue;
                    }
                }
            }
            catch (WebException netEx)
            {
                BidSogouLog.BidInstance.Print.Error("校验关键词时网络连接出错", netEx);
                return BidEnum.ECompleteStatus.Web_Network_Error;
            }
            catch (Exception ex)
            {
                BidSogouLog.BidInstance.Print.Error("校验关键词时出现未知的错误", ex);
                return BidEnum.ECompleteStatus.Sogou_Bid_Failed;
            }

            // Reached once retries run out, whether through retryable failure codes or repeated
            // network errors.
            BidSogouLog.BidInstance.Print.Error("出价时出错，请重新检查账号是否正常");
            return BidEnum.ECompleteStatus.Sogou_Bid_Failed;

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private SogouEnum.OnlineStatus OnLineStatus(int online)
        {
            switch (online)
            {
                case 35: return SogouEnum.OnlineStatus.Sogou_KeyWord_Effective;//有效
                case 34: return SogouEnum.OnlineStatus.Sogou_KeyWord_Searchinvalid;//无效
                case 32: return SogouEnum.OnlineStatus.Sogou_KeyWord_Pause;//暂停
                case 33: return SogouEnum.OnlineStatus.Sogou_KeyWord_Pending;//待审
                case 31: return SogouEnum.OnlineStatus.Sogou_KeyWord_Reject;//拒绝
                case 36: return SogouEnum.OnlineStatus.Sogou_KeyWord_Pending;//监控中
                case 37: return SogouEnum.OnlineStatus.Sogou_KeyWord_MoveKeywordSearchFailed;//迁移词拉取失败
                default:
                    BidSogouLog.BidInstance.Print.Error("未知的关键词状态码：" + online);
                    return SogouEnum.OnlineStatus.Sogou_KeyWord_Pause;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Pro.Bidding.Enum.BidEnum.ECompleteStatus ECSstatus(int online)
        {
            switch (online)
            {
                case 31: return BidEnum.ECompleteStatus.Sogou_KeyWord_Reject;//拒绝
                case 32: return BidEnum.ECompleteStatus.Sogou_KeyWord_Pause;//暂停
                case 33: return BidEnum.ECompleteStatus.Sogou_KeyWord_Pending;//待审
                case 34:
                case 37:
                    return BidEnum.ECompleteStatus.Sogou_KeyWord_Searchinvalid;

                case 35: return BidEnum.ECompleteStatus.OK;//有效
                case 36: return BidEnum.ECompleteStatus.OK;//监控中

                default:
                    BidSogouLog.BidInstance.Print.Error("未知的关键词状态码：" + online);
                    return BidEnum.ECompleteStatus.Sogou_KeyWord_Unknown;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override BidEnum.ECompleteStatus UpdateKeywodPrice(ParaUpdateKPrice paraUpdateKPrice)
        {

            // The mobile instance adds nothing to price updates and defers entirely to
            // BaseInstance.
            return base.UpdateKeywodPrice(paraUpdateKPrice);

        }
    }
}
