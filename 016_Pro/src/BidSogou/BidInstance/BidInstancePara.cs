/*
 * Caches plan, group and creative parameters in static, process-wide dictionaries and serves them
 * only while they are fresh. It also implements the Sogou mobile bidding instance. Preview ranking
 * fetches a mobile search preview through a shared queue with retries, then works out the ad
 * positions of our own and rival URLs and writes an HTML snapshot. Keyword verification reads the
 * keyword from the Sogou CPC API under a shared lock and writes price, online status and visit
 * URLs back onto the caller's parameter object. Both entry points check the caller's cancel flag
 * between steps, so a cancellation wins over any other outcome reached afterwards.
 */
using Jwsem.sogouapi.Common;
using Pro.Bidding.Enum;
using Pro.Bidding.Interface;
using Pro.Bidding.Model.Common;
using Pro.Bidding.Model.Parameter;
using Pro.BidSogou.Common;
using Pro.BidSogou.Common.BidOperation;
using Pro.BidSogou.Enum;
using Pro.Common;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Pro.BidSogou.BidInstance
{
    #region BidInstancePara

    public class BidInstancePara
    {
        #region Method

        /// <summary>
        /// Freshness window shared by all three caches, compared against the absolute result of
        /// GetDateTimeTicks between an entry's UpdateTime and now.
        /// </summary>
        private static int m_ValidMillSeconds = 60 * 1000;
       

        /// <summary>
        /// Keyed by PlanId; a later SetMPlan for the same id replaces the earlier entry, and stale
        /// entries stay stored until they are overwritten.
        /// </summary>
        private static ConcurrentDictionary<long, ParaPlan> m_PlanParas = new ConcurrentDictionary<long, ParaPlan>();
        
        /// <summary>
        /// Returns null both when the plan was never cached and when its entry is older than the
        /// freshness window, so callers must reload in either case.
        /// </summary>
        public static ParaPlan GetMPlan(long planId)
        {
            lock (m_PlanParas)
            {
                if (m_PlanParas.ContainsKey(planId))
                {
                    ParaPlan paraTemp = m_PlanParas[planId];
                    // Math.Abs means an UpdateTime lying ahead of now is judged by its distance
                    // too, just like one in the past.
                    long time = Math.Abs(paraTemp.UpdateTime.GetDateTimeTicks(DateTime.Now));
                    if (time > m_ValidMillSeconds)
                        return null;
                    return paraTemp;
                }
                return null;
            }
        }

        /// <summary>
        /// Stores under the object's own PlanId; the object is kept as given, and the read path
        /// only checks its UpdateTime, so that value must be set before the call.
        /// </summary>
        public static void SetMPlan(ParaPlan mParaPlan)
        {
            lock (m_PlanParas)
            {
                m_PlanParas[mParaPlan.PlanId] = mParaPlan;
            }
        }

        #endregion

        #region Method

        /// <summary>
        /// Group parameters keyed by GroupId, with the same expiry rule as the plan cache.
        /// </summary>
        private static ConcurrentDictionary<long, ParaGroup> m_Paras = new ConcurrentDictionary<long, ParaGroup>();
        
        /// <summary>
        /// Same lookup as GetMPlan: a missing or stale entry yields null.
        /// </summary>
        public static ParaGroup GetMGroup(long groupId)
        {
            lock (m_Paras)
            {
                if (m_Paras.ContainsKey(groupId))
                {
                    ParaGroup paraTemp = m_Paras[groupId];
                    long time = Math.Abs(paraTemp.UpdateTime.GetDateTimeTicks(DateTime.Now));
                    if (time > m_ValidMillSeconds)
                        return null;
                    return paraTemp;
                }
                return null;
            }
        }

        public static void SetMGroup(ParaGroup mParaGroup)
        {
            lock (m_Paras)
            {
                m_Paras[mParaGroup.GroupId] = mParaGroup;
            }
        }

        #endregion

        #region Method

        /// <summary>
        /// Creative URL parameters keyed by GroupId; unlike the other two caches, reads and writes
        /// here do not take a lock.
        /// </summary>
        private static ConcurrentDictionary<long, ParaIdea> m_IdeaParas = new ConcurrentDictionary<long, ParaIdea>();
        
        /// <summary>
        /// TryGetValue leaves mTemp null on a miss, so the final return gives null for a missing
        /// entry as well as for a stale one.
        /// </summary>
        public static ParaIdea GetMGroupURLs(long groupId)
        {
            ParaIdea mTemp = null;
            if (m_IdeaParas.TryGetValue(groupId, out mTemp))
            {
                long time = Math.Abs(mTemp.UpdateTime.GetDateTimeTicks(DateTime.Now));
                if (time > m_ValidMillSeconds)
                    return null;
            }
            return mTemp;

        }

        /// <summary>
        /// Overwrites any entry already stored for the same GroupId.
        /// </summary>
        public static void SetMGroupURLs(ParaIdea mParaIdea)
        {
            m_IdeaParas[mParaIdea.GroupId] = mParaIdea;
        }

        #endregion

        /// <summary>
        /// Shared FIFO queues of plan and group ids, exposed as public static fields for other code
        /// to enqueue and dequeue.
        /// </summary>
        public static ConcurrentQueue<long> PlanQueueWaits = new ConcurrentQueue<long>();
        public static ConcurrentQueue<long> GroupQueueWaits = new ConcurrentQueue<long>();
    }

    #endregion

    #region BidManager

    /// <summary>
    /// Bidding instance for Sogou; it fetches preview positions for the mobile device type and
    /// verifies keywords through the CPC API.
    /// </summary>
    public class BidMBInstance : BaseInstance, IBidInterface
    {
        #region GetAdPostionWeb

        /// <summary>
        /// Fills paraWebAdPostion.ResultPostion and returns ServerSucceed; on failure or
        /// cancellation it returns a status code instead of throwing.
        /// </summary>
        public override BidEnum.ECompleteStatus GetAdPostionWebManager(ParaWebAdPostion paraWebAdPostion)
        {
            try
            {
                if (paraWebAdPostion.MCancle.IsCancle)
                    return BidEnum.ECompleteStatus.SystemCanceled;

                // The region code must map to a configured region and pass IscheckValid before any
                // request is sent; both failures log the same message and return PreviewException.
                var regionItem = RegionBiddingManager.GetRegionByCode(paraWebAdPostion.RegionCode);
                if (regionItem == null)
                {
                    BidSogouLog.BidInstance.Print.Error("[" + paraWebAdPostion.RegionCode.ToString() + "]区域未配置到账户中");
                    if (paraWebAdPostion.MCancle.IsCancle)
                        return BidEnum.ECompleteStatus.SystemCanceled;
                    return BidEnum.ECompleteStatus.PreviewException;
                }

                if (!IscheckValid(regionItem))
                {
                    BidSogouLog.BidInstance.Print.Error("[" + paraWebAdPostion.RegionCode.ToString() + "]区域未配置到账户中");
                    if (paraWebAdPostion.MCancle.IsCancle)
                        return BidEnum.ECompleteStatus.SystemCanceled;
                    return BidEnum.ECompleteStatus.PreviewException;
                }
                if (paraWebAdPostion.MCancle.IsCancle)
                    return BidEnum.ECompleteStatus.SystemCanceled;

                Pro.BidSogou.BidManager.Model.MQueue mqueue = null;
                // Each failure, whether an empty result or an exception, costs one attempt and a 2
                // s pause. With MaxRequest 3, three empty results take about 6 s before
                // UrlRequestException. If MaxRequest is 0 or less, no request is made and the
                // result is also UrlRequestException.
                int reCount = MaxRequest;
                while (reCount > 0)
                {
                    try
                    {
                        if (paraWebAdPostion.MCancle.IsCancle)
                            return BidEnum.ECompleteStatus.SystemCanceled;

                        // A new request object is built on each attempt and carries the caller's
                        // cancel token and keyword id into the preview queue.
                        var mreq = new Pro.BidSogou.BidManager.Model.MQueue(BidEnum.EDeviceType.Mobile,
                            paraWebAdPostion.RegionCode, paraWebAdPostion.Keyword, paraWebAdPostion.AccountId);
                        mreq.RegionItem = regionItem;
                        mreq.MCancle = paraWebAdPostion.MCancle;
                        mreq.KeywordID = paraWebAdPostion.KeywordId;
                        // Blocks until the shared preview queue has processed the request; a null
                        // queue result or a null ResultBean counts as a failed attempt.
                        mqueue = BidManager.TQueueGetPreview.RunQueueTask(mreq);

                        if (paraWebAdPostion.MCancle.IsCancle)
                            return BidEnum.ECompleteStatus.SystemCanceled;

                        if (mqueue == null || mqueue.ResultBean == null)
                        {
                            reCount--;
                            System.Threading.Thread.Sleep(2000);
                            continue;
                        }
                        break;
                    }
                    catch (Exception ex)
                    {
                        reCount--;
                        BidSogouLog.BidInstance.Print.Error("请求预览位置发生异常:", ex);
                        System.Threading.Thread.Sleep(2000);
                    }
                }

                if (mqueue == null || mqueue.ResultBean == null)
                {
                    BidSogouLog.BidInstance.Print.Error("获取预览位置内部发生异常");

                    if (paraWebAdPostion.MCancle.IsCancle)
                        return BidEnum.ECompleteStatus.SystemCanceled;

                    return BidEnum.ECompleteStatus.UrlRequestException;
                }

                // Positions are matched against our own creative URLs, optionally through the
                // content regex settings, and the keyword is then stamped onto the result.
                var mAdPostion = MyAdPostionOper.GetSogouAdPostion(mqueue.ResultBean, paraWebAdPostion.Ideaurls, paraWebAdPostion.IsSecoundURL, paraWebAdPostion.ContentRegex,
                                                            paraWebAdPostion.IsContentRegex, paraWebAdPostion.RegexType);
                mAdPostion.Keyword = paraWebAdPostion.Keyword;

                // IsShowRank selects the rank page, named after the region code; otherwise the bid
                // page for the current StepIndex is written.
                if (paraWebAdPostion.IsShowRank)
                    mAdPostion.FileHtml = MyHtmlFileOper.WriteRank(mqueue, paraWebAdPostion.RegionCode.ToString());
                else
                    mAdPostion.FileHtml = MyHtmlFileOper.WriteBid(mqueue, paraWebAdPostion.StepIndex);

                // Rivals are located with a second pass over the same preview result, and only its
                // RivalsRankDic is kept, so our own positions stay as computed above.
                if (paraWebAdPostion.RivalurlDic != null && paraWebAdPostion.RivalurlDic.Count > 0)
                {
                    var mAdCopy = MyAdPostionOper.GetSogouAdPostion(mqueue.ResultBean, paraWebAdPostion.RivalurlDic, paraWebAdPostion.IsSecoundURL, paraWebAdPostion.ContentRegex,
                                                            paraWebAdPostion.IsContentRegex, paraWebAdPostion.RegexType);

                    mAdPostion.RivalsRankDic = mAdCopy.RivalsRankDic;
                }

                // The caller receives a copy produced by Copy, not the working object.
                paraWebAdPostion.ResultPostion = mAdPostion.Copy();

                if (paraWebAdPostion.MCancle.IsCancle)
                    return BidEnum.ECompleteStatus.SystemCanceled;

                return BidEnum.ECompleteStatus.ServerSucceed;
            }
            catch (Exception ex)
            {
                BidSogouLog.BidInstance.Print.Error("获取点击均价异常。", ex);
                if (paraWebAdPostion.MCancle.IsCancle)
                    return BidEnum.ECompleteStatus.SystemCanceled;
                return BidEnum.ECompleteStatus.UrlRequestException;
            }
        }

        #endregion

        #region GetVerifyKeyword

        /// <summary>
        /// Confirms the account, then loads a single keyword by id from the CPC API and copies its
        /// price, status and URLs into paraKeywrod. The return value reports bid readiness, not
        /// merely whether the call worked.
        /// </summary>
        public override BidEnum.ECompleteStatus GetVerifyKeyword(ParaKeyword paraKeywrod)
        {
            try
            {
                // Any non-success account status is passed straight back before any keyword
                // request is made.
                MBidAccount bidAccountInf = BidSogou.AccountManager.AccountToken.BidGetAccountInf.GetValidAccountInf(paraKeywrod.AccountId, false, false);
                if (bidAccountInf.BidStatus != BidEnum.ECompleteStatus.ServerSucceed)
                    return bidAccountInf.BidStatus;

                // Retryable API failure codes cost one attempt plus 2 s, and WebExceptions cost
                // one attempt plus 1 s. Once the attempts run out, a WebException is rethrown and
                // becomes ServerUrlOutTime.
                int reCount = MaxRequest;
                while (reCount > 0)
                {
                    try
                    {
                        if (paraKeywrod.MCancle.IsCancle)
                            return BidEnum.ECompleteStatus.UpdateCanceled;

                        Jwsem.sogouapi.Common.ApiResult<Jwsem.sogouapi.Model.cpcGetCpcByCpcIdRsp> resp = new Jwsem.sogouapi.Common.ApiResult<Jwsem.sogouapi.Model.cpcGetCpcByCpcIdRsp>();
                        // ApiLock serializes building the auth header and making the API call
                        // across callers.
                        lock (ApiLock)
                        {
                            var headerTask = BidSogou.Common.AppGlobal.GetAuthHeader(paraKeywrod.AccountId, Jwsem.sogouapi.ETokenType.PlanEnterprise);
                            var api7 = new Jwsem.sogouapi.Api.CpcService(headerTask);
                            if (paraKeywrod.MCancle.IsCancle)
                                return BidEnum.ECompleteStatus.UpdateCanceled;
                            resp = api7.getCpcByCpcId(new Jwsem.sogouapi.Model.cpcGetCpcByCpcIdReq()
                            {
                                cpcIds = new List<long>() { paraKeywrod.KeywordId }
                            });
                        }
                        if (resp.status == Jwsem.sogouapi.MyEnum.ResultStatus.Success)
                        {
                            if (resp.body == null)
                            {
                                BidSogouLog.BidInstance.Print.Error("搜狗接口未返回实体数据");
                                return BidEnum.ECompleteStatus.AdPostionNotExist;
                            }
                            // Only the first returned entry is read, since the request asks for a
                            // single id.
                            var cpcType = resp.body.cpcTypes[0];
                            // A zero or negative keyword price falls back to the group price.
                            decimal newprice = cpcType.price.ToDecimailF2();
                            if (newprice <= 0)
                                newprice = paraKeywrod.GroupPrice;

                            var status = BidTrancsform(cpcType.status.Value);
                            // A configured floor of zero or less is treated as 0.1. For example, a
                            // price of 0.08 with a floor of 0 becomes 0.08 ≤ 0.1, which downgrades
                            // an otherwise successful status to ServerUpdateExcep; the price is
                            // still written back.
                            var lowPrice = Pro.Bll.ProConfig.BidSougou.BidSystemSetConfig.MBidSystemConfig.LowerPrice;
                            if (lowPrice <= 0)
                                lowPrice = 0.1M;

                            if (newprice <= lowPrice && status == BidEnum.ECompleteStatus.ServerSucceed)
                                status = BidEnum.ECompleteStatus.ServerUpdateExcep;

                            // These fields are written back only on a successful API response.
                            paraKeywrod.Price = newprice;
                            paraKeywrod.Status = (int)OnlineTransform(cpcType.status.Value);
                            paraKeywrod.PcVisitUrl = cpcType.visitUrl;
                            paraKeywrod.MbVisitUrl = cpcType.mobileVisitUrl;
                            return status;
                        }
                        else
                        {
                            if (paraKeywrod.MCancle.IsCancle)
                                return BidEnum.ECompleteStatus.UpdateCanceled;

                            if (resp == null || resp.failures == null || resp.failures.Count <= 0)
                            {
                                BidSogouLog.BidInstance.Print.Error("接口未返回失败消息");
                                return BidEnum.ECompleteStatus.AdPostionNotExist;
                            }
                            var fail = resp.failures[0];
                            // These two failure codes map to AccountFreeze and are never retried.
                            if (fail.code == 1000017 || fail.code == 1000013)
                            {
                                return BidEnum.ECompleteStatus.AccountFreeze;
                            }
                            else if (IsExistValidCodes(fail.code))
                            {
                                reCount--;
                                System.Threading.Thread.Sleep(2000);
                                continue;
                            }
                            else
                            {
                                BidSogouLog.BidInstance.Print.Error("返回失败：" + fail.code + " " + fail.message);
                                return BidEnum.ECompleteStatus.AdPostionNotExist;
                            }
                        }
                    }
                    catch (System.Net.WebException ex)
                    {
                        reCount--;
                        System.Threading.Thread.Sleep(1000);

                        if (reCount <= 0)
                            throw ex;
                    }
                }
            }
            catch (System.Net.WebException ex)
            {
                BidSogouLog.BidInstance.Print.Error("获取推广关键字异常", ex);
                return BidEnum.ECompleteStatus.ServerUrlOutTime;
            }
            catch (Exception ex)
            {
                BidSogouLog.BidInstance.Print.Error("获取推广关键字异常", ex);
                return BidEnum.ECompleteStatus.AdPostionNotExist;
            }

            // This point is reached only when retryable failure codes use up every attempt, or
            // when MaxRequest is 0 or less, and it then logs and reports the same status as a
            // missing keyword.
            BidSogouLog.BidInstance.Print.Error("账户不存在");
            return BidEnum.ECompleteStatus.AdPostionNotExist;
        }

        #endregion

        #region Method

        /// <summary>
        /// Maps the platform's numeric keyword status to the local online status enum. Codes 33 and
        /// 36 both map to Pending, and an unknown code is logged and treated as Pause.
        /// </summary>
        private BidSogou.Enum.SogouEnum.OnlineStatus OnlineTransform(int fabStatus)
        {
            switch (fabStatus)
            {
                case 35:
                    return SogouEnum.OnlineStatus.Sogou_KeyWord_Effective;
                case 34:
                    return SogouEnum.OnlineStatus.Sogou_KeyWord_Searchinvalid;
                case 32:
                    return SogouEnum.OnlineStatus.Sogou_KeyWord_Pause;
                case 33:
                    return SogouEnum.OnlineStatus.Sogou_KeyWord_Pending;
                case 31:
                    return SogouEnum.OnlineStatus.Sogou_KeyWord_Reject;
                case 36:
                    return SogouEnum.OnlineStatus.Sogou_KeyWord_Pending;
                case 37:
                    return SogouEnum.OnlineStatus.Sogou_KeyWord_MoveKeywordSearchFailed;
                default:
                    BidSogouLog.BidInstance.Print.Error("关键字在线状态不存在#" + fabStatus);
                    return SogouEnum.OnlineStatus.Sogou_KeyWord_Pause;
            }
        }

        /// <summary>
        /// Maps the same numeric status to a bid completion status. Codes 35 and 36 allow bidding,
        /// and an unknown code is logged and returns OnlineStatus.
        /// </summary>
        private BidEnum.ECompleteStatus BidTrancsform(int status)
        {
            switch (status)
            {
                case 31:
                    return Pro.Bidding.Enum.BidEnum.ECompleteStatus.ServerRejected;
                case 32:
                    return Pro.Bidding.Enum.BidEnum.ECompleteStatus.ServerPause;
                case 33:
                    return Pro.Bidding.Enum.BidEnum.ECompleteStatus.ServerPending;
                case 34:   //账户推广但是搜索无效
                case 37:    //搜索无效无法查询出情况
                    return Pro.Bidding.Enum.BidEnum.ECompleteStatus.ServerUpdateExcep;
                case 35:
                    return Pro.Bidding.Enum.BidEnum.ECompleteStatus.ServerSucceed;
                case 36:
                    return Pro.Bidding.Enum.BidEnum.ECompleteStatus.ServerSucceed;
                default:
                    BidSogouLog.BidInstance.Print.Error("关键字在线状态不存在#" + status);
                    return Pro.Bidding.Enum.BidEnum.ECompleteStatus.OnlineStatus;
            }
           
        }
        #endregion


        #region UpdateKeywodPrice

        /// <summary>
        /// Delegates to the base implementation without change.
        /// </summary>
        public override BidEnum.ECompleteStatus UpdateKeywodPrice(ParaUpdateKPrice paraUpdateKPrice)
        {
            return base.UpdateKeywodPrice(paraUpdateKPrice);
        }
        #endregion
    }
    #endregion
}
