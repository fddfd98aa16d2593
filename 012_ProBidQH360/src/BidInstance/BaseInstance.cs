using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using Jwsem.qh360api.Api;
using Jwsem.qh360api.Common;
using Jwsem.qh360api.Model.MCampaignInfo;
using Jwsem.qh360api.Model.MGroupInfo;
using Jwsem.qh360api.Model.MIdeaInfo;
using Jwsem.qh360api.Model.MKeywordInfo;
using Pro.Bidding.Interface;
using Pro.Bidding.Model.Common;
using Pro.Bidding.Model.Parameter;
using Pro.BidQH360.AccountManager.AccountToken;
using Pro.BidQH360.Common;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.BidQH360.BidInstance
{
    /// <summary>
    /// The bid steps of a 360 account against the platform's API: checks of account, plan, group
    /// and keyword, the ideas' urls and the keyword price update. The rank of a keyword comes
    /// from the concrete instance.
    /// </summary>
    public abstract class BaseInstance : IBidInterface
    {
        /// <summary>
        /// Upper bound on the attempts of every retry loop.
        /// </summary>
        public static int MaxRequest = 5;

        /// <summary>
        /// Serializes the keyword requests of all instances.
        /// </summary>
        protected static readonly object KeywordLock = new object();

        private static readonly object PlanLock = new object();
        private static readonly object GroupLock = new object();

        /// <summary>
        /// Failure codes that are worth asking again after a pause (service busy).
        /// </summary>
        private static readonly List<long> validErrorCodes = new List<long> { 300006L, 300005L };

        public abstract ECompleteStatus GetAdPostionWebManager(ParaWebAdPostion paraWebAdPostion);

        public static bool IsExistValidCodes(long code)
        {
            return validErrorCodes.Contains(code);
        }

        /// <summary>
        /// Whether the failure code says the account's token is not (or no longer) valid.
        /// </summary>
        public static bool IsTokenError(long code)
        {
            return BidGetAccountInf.DicReLoginCodes.Contains((int)code);
        }

        public ECompleteStatus GetVerifyAccount(ParaAccount paraAccount)
        {
            try
            {
                return BidGetAccountInf.GetValidAccountInf(paraAccount.AccountId, false, false).BidStatus;
            }
            catch (Exception ex)
            {
                BidQH360Log.BidInstance.Print.Error("验证账户发生异常:", ex);
                return ECompleteStatus.eAccountVerifyFail;
            }
        }

        /// <summary>
        /// The plan must exist and run; its mobile price rate is handed back.
        /// </summary>
        public virtual ECompleteStatus GetVerifyCampaign(ParaPlan paraPlan)
        {
            try
            {
                if (paraPlan.MCancle != null && paraPlan.MCancle.IsCancle) return ECompleteStatus.eCancle;
                APIResult<campaignInfoRsp> result;
                lock (PlanLock)
                    result = new CampaignService(AppGlobal.GetAuthHeader(paraPlan.AccountId)).getInfoByIdList(new List<long> { paraPlan.PlanId });
                campaignInfoItem plan = result.body?.campaignList.FirstOrDefault(c => c.id == paraPlan.PlanId);
                if (result.status != ResultStatus.SUCCESS || plan == null)
                {
                    if (result.failures.Any(f => IsTokenError(f.code))) return ECompleteStatus.QH360_Complete_CookieInvalid;
                    return ECompleteStatus.ePlan_InforWrong;
                }
                paraPlan.PriceRatio = (decimal)plan.mobilePriceRate;
                paraPlan.Regions = string.IsNullOrEmpty(plan.region) ? new List<int>() : Pro.Common.MyJson.Deserialize<List<int>>(plan.region);
                return plan.status == "pause" ? ECompleteStatus.ePlan_Pause : ECompleteStatus.QH360_Complete_Ok;
            }
            catch (Exception ex)
            {
                BidQH360Log.BidInstance.Print.Error("验证计划发生异常:", ex);
                return ECompleteStatus.ePlan_InforWrong;
            }
        }

        /// <summary>
        /// The group must exist and run; its price is handed back.
        /// </summary>
        public virtual ECompleteStatus GetVerifyAdGroup(ParaGroup paraGroup)
        {
            try
            {
                if (paraGroup.MCancle != null && paraGroup.MCancle.IsCancle) return ECompleteStatus.eCancle;
                APIResult<groupInfoRsp> result;
                lock (GroupLock)
                    result = new GroupService(AppGlobal.GetAuthHeader(paraGroup.AccountId)).getInfoByIdList(new List<long> { paraGroup.GroupId });
                groupInfoItem group = result.body?.groupList.FirstOrDefault(g => g.id == paraGroup.GroupId);
                if (result.status != ResultStatus.SUCCESS || group == null)
                {
                    if (result.failures.Any(f => IsTokenError(f.code))) return ECompleteStatus.QH360_Complete_CookieInvalid;
                    return ECompleteStatus.eGroup_InforWrong;
                }
                paraGroup.GroupPrice = (decimal)group.price;
                return group.status == "pause" ? ECompleteStatus.eGroup_Pause : ECompleteStatus.QH360_Complete_Ok;
            }
            catch (Exception ex)
            {
                BidQH360Log.BidInstance.Print.Error("验证推广组发生异常:", ex);
                return ECompleteStatus.eGroup_InforWrong;
            }
        }

        /// <summary>
        /// The destination urls of the group's running ideas, by which the ad is found on the
        /// result page.
        /// </summary>
        public virtual ECompleteStatus GetIdeaUrls(ParaIdea paraIdea)
        {
            try
            {
                APIResult<ideaInfoRsp> result = new CreativeService(AppGlobal.GetAuthHeader(paraIdea.AccountId)).getInfoByGroupId(paraIdea.GroupId);
                if (result.status != ResultStatus.SUCCESS || result.body == null) return ECompleteStatus.eGroup_InforWrong;
                paraIdea.IdeaUrls = result.body.ideaList.Where(i => i.status != "pause" && !string.IsNullOrEmpty(i.destinationUrl))
                                                        .Select(i => i.destinationUrl).Distinct().ToList();
                return ECompleteStatus.QH360_Complete_Ok;
            }
            catch (Exception ex)
            {
                BidQH360Log.BidInstance.Print.Error("获取创意URL发生异常:", ex);
                return ECompleteStatus.eGroup_InforWrong;
            }
        }

        public virtual ECompleteStatus GetVerifyKeyword(ParaKeyword paraKeywrod)
        {
            return VerifyKeywordExist(paraKeywrod.AccountId, paraKeywrod.KeywordId) ? ECompleteStatus.QH360_Complete_Ok : ECompleteStatus.KeywordNotExist;
        }

        public virtual bool VerifyKeywordExist(long accountid, long keywordid)
        {
            APIResult<keywordInfoItemRsp> result;
            lock (KeywordLock)
                result = new KeywordService(AppGlobal.GetAuthHeader(accountid)).getInfoByIdList(new List<long> { keywordid });
            return result.body != null && result.body.keywordList.Any(k => k.id == keywordid);
        }

        /// <summary>
        /// Sets the keyword's price on the platform; busy answers are asked again after a pause.
        /// </summary>
        public virtual ECompleteStatus UpdateKeywodPrice(ParaUpdateKPrice paraUpdateKPrice)
        {
            try
            {
                MBidAccount account = BidGetAccountInf.GetValidAccountInf(paraUpdateKPrice.AccountId, false, false);
                if (account.BidStatus != ECompleteStatus.QH360_Complete_Ok) return account.BidStatus;
                int maxRequest = MaxRequest;
                while (maxRequest > 0)
                {
                    try
                    {
                        APIResult<keywordUpdateRsp> result;
                        lock (KeywordLock)
                        {
                            result = new KeywordService(AppGlobal.GetAuthHeader(paraUpdateKPrice.AccountId)).update(new List<keywordUpdateReq>
                            {
                                new keywordUpdateReq { id = paraUpdateKPrice.KeywordId, price = (double)paraUpdateKPrice.KeywordPrice }
                            });
                        }
                        List<FailureItem> failures = result.failures.Concat(result.body?.failures ?? new List<FailureItem>()).ToList();
                        if (result.status == ResultStatus.SUCCESS && failures.Count == 0) return ECompleteStatus.QH360_Complete_Ok;
                        FailureItem fail = failures.FirstOrDefault();
                        if (fail == null) return ECompleteStatus.AdjustPriceFailed;
                        BidQH360Log.BidInstance.Print.Error("调整关键词出价失败，错误码：" + fail.code + ",错误信息:" + fail.message);
                        if (fail.code == ErrorCodes.BadValue) return ECompleteStatus.eKeyword_PriceIllegal;
                        if (IsTokenError(fail.code)) return ECompleteStatus.QH360_Complete_CookieInvalid;
                        if (!IsExistValidCodes(fail.code)) return ECompleteStatus.AdjustPriceFailed;
                        maxRequest--;
                        Thread.Sleep(2000);
                    }
                    catch (WebException)
                    {
                        maxRequest--;
                        Thread.Sleep(1000);
                    }
                }
                return ECompleteStatus.AdjustPriceFailed;
            }
            catch (Exception ex)
            {
                BidQH360Log.BidInstance.Print.Error("调整关键词出价发生异常:", ex);
                return ECompleteStatus.AdjustPriceFailed;
            }
        }

        /// <summary>
        /// 360 has no search-engine position query of its own; the web position is used.
        /// </summary>
        public virtual ECompleteStatus GetAdPostionSearchEngine(ParaSearchAdPostion paraSearchAdPostion)
        {
            return GetAdPostionWebManager(paraSearchAdPostion);
        }
    }
}
