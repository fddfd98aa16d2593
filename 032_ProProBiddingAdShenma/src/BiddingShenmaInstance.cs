/*
 * Answers bidding queries for Shenma accounts. It checks campaign, ad group and keyword state
 * through the Shenma API services, writes a new keyword price and reads it back, and gathers
 * landing-page hosts for a group's ideas. It also finds an ad's rank by fetching a search preview
 * page through a request queue and parsing it. Campaign and ad group states are first looked up in
 * the shared BiddingManager.BidInstancePara store and handed back to it after a fresh API read,
 * while keyword state is always read from the API. Each API call runs in a retry loop that repeats
 * on WebException or on failure code 800, with the calls serialized by static lock objects. The
 * API-calling methods and the mobile rank lookup catch their own exceptions, log them and return
 * an ECompleteStatus value, an empty list or null instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Pro.API;
using Pro.API.Shenma;
using Pro.API.Shenma.Model;
using Pro.Exceptions;
using Pro.Log;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.Model.Enum;
using Pro.Model.ProConfig;
using Pro.Model.Shenma;
using Pro.ProBiddingAd.Common;
using Pro.ProBiddingAd.Shenma.Common;
using Pro.PromotePlatformShenma;
using Pro.PromotePlatformShenma.MyClass;
using Pro.Bll.Shenma;
using System.Text.RegularExpressions;

namespace Pro.ProBiddingAd.Shenma
{
    /// <summary>
    /// 调价实例
    /// </summary>
    public class BiddingShenmaInstance : InterfaceBidding
    {
        #region 参数

        /// <summary>
        /// Shared by the campaign, ad group and keyword lookups: all three verify methods lock this
        /// one object around their API call. Those calls therefore run one at a time across every
        /// instance and thread. As a string literal the value is interned, so any other code
        /// locking the same literal contends for this same lock.
        /// </summary>
        static object getverifycampaign_lock_value = "biddingshenmainstance_getverifycampaign_lock_value";
        static object getverifyadgroup_lock_value = "biddingshenmainstance_getverifyadgroup_lock_value";
        static object getverifykeyword_lock_value = "biddingshenmainstance_getverifykeyword_lock_value";
        /// <summary>
        /// Held across both the price update and its read-back in UpdateKeywodPrice, so no other
        /// price update through this lock can run between the two calls.
        /// </summary>
        static object updatekeywodprice_lock_value = "biddingshenmainstance_updatekeywodprice_lock_value";
        static object getaccount_lock_value = "biddingshenmainstance_getaccount_lock_value";

        /// <summary>
        /// 请求API搜索关键词最大请求次数
        /// </summary>
        static int MaxRequest = 5;
        /// <summary>
        /// Value that CurrentMaxRLogin is reset to each time a preview page passes
        /// VerificationReturnHtml.
        /// </summary>
        static int MaxRLogin = 10;
        /// <summary>
        /// Static, so the count is shared by every instance and thread.
        /// GetADPostionWebManagerMobile lowers it by one each time a round of preview requests runs
        /// out, and flags the queue account for relogin once it drops below zero. Starting from 10,
        /// that happens on the eleventh exhausted round with no verified page in between.
        /// </summary>
        static int CurrentMaxRLogin = 10;
        int ApiRequestCount;

        /// <summary>
        /// 关键词检查哪些返回情况下需要重新请求
        /// </summary>
        List<long> myErrorListCode = new List<long> { 800 };

        #endregion
        #region GetVerifyAccount 验证账户是否存在

        /// <summary>
        /// 检查账户状态
        /// </summary>
        /// <param name="accountid">账户ID</param>
        public ECompleteStatus GetVerifyAccount(long accountid)
        {
            try
            {
                return ECompleteStatus.NormalEnd;
            }
            catch (Exception ex)
            {
                MyLog.BiddingShenma.Print.Error("访问神马 GetAccountInfo API 失败", ex);
                return ECompleteStatus.ServiceApiUnavailable;
            }
        }
        #endregion GetVerifyAccount

        #region GetIdeaUrls 获取地址

        /// <summary>
        /// 获取地址
        /// </summary>
        /// <param name="accountid">账户ID</param>
        /// <param name="groupid">组ID</param>
        /// <param name="ismobile">是否移动</param>
        /// <param name="mSecondUrl">固定排名效果地址</param>
        public List<string> GetIdeaUrls(long accountid, long groupid, bool ismobile, MSecondUrl mSecondUrl)
        {
            try
            {
                List<string> lis = new List<string>();

                #region 固定排名效果地址
                // The mSecondUrl argument is replaced by the configured entry for the account, so
                // the caller's value is never read. Configured second URLs go first in the list.
                // When IsOnlySecondUrl is set they are returned alone, but an entry with an empty
                // URL list falls through to the idea lookup even then.
                mSecondUrl = BidSecondUrlConfig.GetSecondUrl(accountid);
                if (mSecondUrl != null && mSecondUrl.SecondUrls.Count > 0)
                {
                    lis.AddRange(mSecondUrl.SecondUrls);
                    if (mSecondUrl.IsOnlySecondUrl)
                    {
                        return lis;
                    }
                }
                #endregion 固定排名效果地址

                // Reads ideas from the in-memory table keyed by the account ID string, filtered to
                // rows whose GroupID equals groupid.
                DBKey dbkey = new DBKey() { Type = DBType.Memory, Key = accountid.ToString() };
                List<SqlWhere> ws = new List<SqlWhere>();
                ws.Add(new SqlWhere() { ColumnName = EIdea.GroupID.ToString(), Value = groupid, Search = SearchSign.IsEqual });

                List<VIdea> ideas = BIdea.GetList(dbkey, ws, null, null, null);
                // With no ideas the result holds only the configured second URLs, or nothing.
                if (ideas == null || ideas.Count < 1)
                {
                    return lis;
                }
                string pcurl, mburl;
                foreach (VIdea item in ideas)
                {
                    // An idea is skipped unless both URLs are present, so the emptiness checks
                    // below always pass for the ideas that reach them.
                    if (string.IsNullOrEmpty(item.VisitUrl) || string.IsNullOrEmpty(item.ShowUrl))
                    {
                        continue;
                    }

                    if (!string.IsNullOrEmpty(item.ShowUrl))
                    {
                        // Each URL is reduced by GetHostUrl for the requested device, and each
                        // resulting value is added once. Example: an idea whose show and visit
                        // URLs both give host a, then a second idea giving b, adds [a, b] after
                        // any second URLs.
                        pcurl = UrlAdValidation.GetHostUrl(item.ShowUrl, ismobile);
                        if (!string.IsNullOrEmpty(pcurl))
                        {
                            if (!lis.Contains(pcurl))
                                lis.Add(pcurl);
                        }
                    }
                    if (!string.IsNullOrEmpty(item.VisitUrl))
                    {
                        mburl = UrlAdValidation.GetHostUrl(item.VisitUrl, ismobile);
                        if (!string.IsNullOrEmpty(mburl))
                        {
                            if (!lis.Contains(mburl))
                                lis.Add(mburl);
                        }
                    }
                }

                return lis;
            }
            catch (Exception ex)
            {
                // Any failure, including one in the config or idea lookup, yields an empty list,
                // dropping any second URLs already gathered.
                MyLog.BiddingShenma.Print.Error("访问调价接口 GetIdeaUrls 失败", ex);
                return new List<string>();
            }
        }

        #endregion

        #region GetVerifyCampaign 验证推广计划状态

        /// <summary>
        /// 检查计划状态
        /// </summary>
        /// <param name="accountid">账户ID</param>
        /// <param name="campaignid">计划ID</param>
        /// <param name="ratioprice">计划溢价比例</param>
        /// <param name="plantform">计划投放设备</param>
        public ECompleteStatus GetVerifyCampaign(long accountid, long campaignid, ref double ratioprice, ref int plantform)
        {
            try
            {
                // plantform is always reported as 0, and ratioprice is left as the caller passed
                // it.
                plantform = 0;
                // A cached plan state from 0 to 4 answers without an API call; any other cached
                // state, or no cached entry, falls through to a fresh API read.
                BiddingManager.MPlanPara planPara = BiddingManager.BidInstancePara.GetMPlan(campaignid);
                if (planPara != null)
                {
                    switch (planPara.PlanState)
                    {
                        case 0:
                            return ECompleteStatus.CampaignStateStop;
                        case 1:
                            return ECompleteStatus.CampaignStateOpen;
                        case 2:
                            return ECompleteStatus.CampaignStateDelete;
                        case 3:
                            return ECompleteStatus.CampaignStateStopForAccount;
                        case 4:
                            return ECompleteStatus.NormalEnd;
                    }
                }

                // Fresh entry, filled and handed to SetMPlan only after the API returns a campaign
                // status.
                planPara = new BiddingManager.MPlanPara();

                // The auth header comes from ShenmaLogon for this account, and the service object
                // is built anew on each call.
                ShenmaAuthHeader authHeader = getAuthHeader(accountid);
                CampaignService service = new CampaignService(authHeader);
                List<MCampaignInfo> campaignInfo = null;

                int maxrequest = MaxRequest;
                Result result = null;
                // The loop repeats while no result exists yet, or while the first reported failure
                // code is in myErrorListCode (only 800) and retries remain. Any other failure ends the loop and is
                // judged by the status checks after it; only the first failure's code decides
                // whether to retry.
                while (result == null || result.Res != null && result.Res.failures != null && result.Res.failures.Length > 0 && IsExistValidValid(result.Res.failures[0].code) && maxrequest-- > 0)
                {
                    try
                    {
                        lock (getverifycampaign_lock_value)
                        {
                            // campaignInfo is passed by ref and filled by the service; every retry
                            // reuses the same variable.
                            result = service.getCampaignByCampaignId(new long[] { campaignid }, ref campaignInfo);
                        }
                        // Every failure is logged, and code 90111 ends the check as
                        // CampaignNotExist as soon as it is met, even alongside other codes.
                        if (result != null && result.Res != null && result.Res.failures != null && result.Res.failures.Length > 0)
                        {
                            foreach (ApiFailure failure in result.Res.failures)
                            {
                                MyLog.BiddingShenma.Print.Error("访问神马 getCampaign API 失败:" + failure.code + ":" + failure.ToString());
                                if (failure.code == 90111)
                                {
                                    return ECompleteStatus.CampaignNotExist;
                                }
                            }
                            // A Fail or RequestFrequent result carrying a WebException in Obj is
                            // rethrown so the catch below counts it against the retry budget.
                            // Otherwise the thread waits 2 seconds before the loop condition
                            // decides whether to try again.
                            if (result.Status == Pro.API.Shenma.MyEnum.ResultStatus.Fail
                                || result.Status == Pro.API.Shenma.MyEnum.ResultStatus.RequestFrequent)
                            {
                                if (result.Obj != null && result.Obj is System.Net.WebException)
                                {
                                    throw (System.Net.WebException)result.Obj;
                                }
                                System.Threading.Thread.Sleep(2000);
                            }
                        }
                    }
                    catch (System.Net.WebException ex)
                    {
                        // WebException and retryable codes count against the retry budget. With MaxRequest of 5
                        // the counter falls 5, 4, 3, 2, 1, 0, -1, so the call is tried six times
                        // before the exception is rethrown and mapped to NetException by the outer
                        // catch.
                        maxrequest--;
                        Thread.Sleep(1000);
                        result = null;
                        if (maxrequest < 0)
                        {
                            throw ex;
                        }
                    }
                }
                if (result.Status != Pro.API.Shenma.MyEnum.ResultStatus.Sucess || campaignInfo == null
                    || campaignInfo.Count == 0)
                {
                    if (!campaignInfo[0].status.HasValue)
                        return ECompleteStatus.CampaignStateInvalid;
                    return ECompleteStatus.CampaignStateError;
                }
                // Only the first entry is read, since a single ID was requested.
                int status = campaignInfo[0].status.Value;

                // Hands the fresh state to SetMPlan; GetMPlan at the top of this method is the
                // matching read.
                planPara.PlanID = campaignid;
                planPara.PlanState = status;
                planPara.UpdateTime = DateTime.Now;

                BiddingManager.BidInstancePara.SetMPlan(planPara);

                // The mapping matches the cached branch above, except that an unknown state
                // returns NormalEnd here rather than causing another API read.
                switch (status)
                {
                    case 0:
                        return ECompleteStatus.CampaignStateStop;
                    case 1:
                        return ECompleteStatus.CampaignStateOpen;
                    case 2:
                        return ECompleteStatus.CampaignStateDelete;
                    case 3:
                        return ECompleteStatus.CampaignStateStopForAccount;
                    case 4:
                        return ECompleteStatus.NormalEnd;
                    default:
                        return ECompleteStatus.NormalEnd;
                }
            }
            catch (System.Net.WebException ex)
            {
                // A WebException that outlasted the retries becomes NetException; any other
                // exception reports CampaignStateError.
                MyLog.BiddingShenma.Print.Error("访问神马API getCampaign 失败", ex);
                return ECompleteStatus.NetException;
            }
            catch (Exception ex)
            {
                MyLog.BiddingShenma.Print.Error("访问神马 getCampaign API 失败", ex);
                return ECompleteStatus.CampaignStateError;
            }
        }
        #endregion GetVerifyCampaign

        #region GetVerifyAdGroup 验证推广组状态

        /// <summary>
        /// 检查推广组状态
        /// </summary>
        /// <param name="accountid">账户ID</param>
        /// <param name="adgroupid">推广组ID</param>
        /// <param name="price">关键词出价</param>
        /// <param name="groupratio">推广组溢价比例</param>
        /// <param name="plantform">推广组投放设备</param>
        public ECompleteStatus GetVerifyAdGroup(long accountid, long adgroupid, out double price, ref double groupratio, ref int plantform)
        {
            // The outs are set before the try, so callers get platform 0, ratio 1 and price -1
            // whenever the method returns early or fails. price is never set past this point and
            // groupratio stays 1.
            plantform = 0;
            groupratio = 1;
            price = -1;
            try
            {
                // On a cache hit the platform comes from the cached entry. Any cached state other
                // than 0, 1 or 2 is reported as AdGroupStateInvalid, whereas the same unknown
                // state read fresh from the API returns NormalEnd below.
                BiddingManager.MGroupPara pPara = BiddingManager.BidInstancePara.GetMGroup(adgroupid);
                if (pPara != null)
                {
                    plantform = pPara.AdPlatformOS;
                    switch (pPara.GroupState)
                    {
                        case 0:
                            return ECompleteStatus.AdGroupStateIllegal;
                        case 1:
                            return ECompleteStatus.AdGroupStateSuspend;
                        case 2:
                            return ECompleteStatus.NormalEnd;
                        default:
                            return ECompleteStatus.AdGroupStateInvalid;
                    }
                }
                pPara = new BiddingManager.MGroupPara();

                ShenmaAuthHeader authHeader = getAuthHeader(accountid);
                AdgroupService service = new AdgroupService(authHeader);
                List<MAdgroupInfo> adgroupInfo = null;

                int maxrequest = MaxRequest;
                Result result = null;
                // Same retry rules as the campaign loop: a null result or a first failure code of
                // 800 repeats, and each WebException also spends one try.
                while (result == null || result.Res != null && result.Res.failures != null && result.Res.failures.Length > 0 && IsExistValidValid(result.Res.failures[0].code) && maxrequest-- > 0)
                {
                    try
                    {
                        // Takes the campaign lock, so ad group, campaign and keyword lookups all
                        // run one at a time with each other.
                        lock (getverifycampaign_lock_value)
                        {
                            result = service.getAdgroupByAdgroupId(new long[] { adgroupid }, ref adgroupInfo);
                        }
                        if (result != null && result.Res != null && result.Res.failures != null && result.Res.failures.Length > 0)
                        {
                            foreach (ApiFailure failure in result.Res.failures)
                            {
                                MyLog.BiddingShenma.Print.Error("访问神马 getAdgroup API 失败:" + failure.code + ":" + failure.ToString());
                                // Code 90112 is reported as a suspended group and ends the check
                                // at once.
                                if (failure.code == 90112)
                                {
                                    return ECompleteStatus.AdGroupStateSuspend;
                                }
                            }
                            if (result.Status == Pro.API.Shenma.MyEnum.ResultStatus.Fail
                                || result.Status == Pro.API.Shenma.MyEnum.ResultStatus.RequestFrequent)
                            {
                                if (result.Obj != null && result.Obj is System.Net.WebException)
                                {
                                    throw (System.Net.WebException)result.Obj;
                                }
                                System.Threading.Thread.Sleep(2000);
                            }
                        }
                    }
                    catch (System.Net.WebException ex)
                    {
                        maxrequest--;
                        Thread.Sleep(1000);
                        result = null;
                        if (maxrequest < 0)
                        {
                            throw ex;
                        }
                    }
                }
                // On a non-success result, an empty or missing group list gives AdGroupStateError,
                // a group without status gives AdGroupStateInvalid, and a group with status still
                // gives AdGroupStateError.
                if (result.Status != Pro.API.Shenma.MyEnum.ResultStatus.Sucess)
                {
                    if (adgroupInfo == null || adgroupInfo.Count == 0)
                    {
                        return ECompleteStatus.AdGroupStateError;
                    }
                    if (!adgroupInfo[0].status.HasValue)
                    {
                        return ECompleteStatus.AdGroupStateInvalid;
                    }
                    else
                        return ECompleteStatus.AdGroupStateError;
                }
                int status = adgroupInfo[0].status.Value;
                // A group without adPlatformOS keeps plantform at 0, and that 0 is what gets
                // stored with the state.
                if (adgroupInfo[0].adPlatformOS.HasValue)
                {
                    plantform = adgroupInfo[0].adPlatformOS.Value;
                }

                // Stores state and platform together, so the cache-hit branch above can report the
                // platform without an API call.
                pPara.GroupID = adgroupid;
                pPara.AdPlatformOS = plantform;
                pPara.GroupState = status;
                pPara.UpdateTime = DateTime.Now;
                BiddingManager.BidInstancePara.SetMGroup(pPara);

                switch (status)
                {
                    case 0:
                        return ECompleteStatus.AdGroupStateIllegal;
                    case 1:
                        return ECompleteStatus.AdGroupStateSuspend;
                    case 2:
                        return ECompleteStatus.NormalEnd;
                    default:
                        return ECompleteStatus.NormalEnd;
                }
            }
            catch (System.Net.WebException ex)
            {
                // Network failures that outlast the retries map to NetException; any other
                // exception maps to AdGroupStateError.
                MyLog.BiddingShenma.Print.Error("访问神马API getAdgroup 失败", ex);
                return ECompleteStatus.NetException;
            }
            catch (Exception ex)
            {
                MyLog.BiddingShenma.Print.Error("访问神马 getAdgroup API 失败", ex);
                return ECompleteStatus.AdGroupStateError;
            }
        }

        #endregion

        #region GetVerifyKeyword 验证关键词状态

        /// <summary>
        /// 检查关键词状态
        /// </summary>
        /// <param name="accountid">账户ID</param>
        /// <param name="keywordid">关键词ID</param>
        /// <param name="way">出价方式</param>
        /// <param name="price">关键词出价</param>
        /// <param name="status">关键词状态</param>
        /// <param name="qualityscope">质量度星级</param>
        /// <param name="visitPcUrl">pc访问url</param>
        /// <param name="visitMobileUrl">移动访问url</param>
        public ECompleteStatus GetVerifyKeyword(long accountid, long keywordid, EBiddingWays way, out double price,
            out int status, out int qualityscope, out string visitPcUrl, out string visitMobileUrl)
        {
            // These defaults hold when the method returns early or fails: price -1, status 27 (the
            // code the switch below maps to NormalEnd), quality score 0 and empty URLs. way is
            // never read and qualityscope is never changed.
            price = -1;
            status = 27;
            qualityscope = 0;
            visitPcUrl = string.Empty;
            visitMobileUrl = string.Empty;

            try
            {
                // Keyword state is always read from the API; no cached entry is consulted.
                ShenmaAuthHeader authHeader = getAuthHeader(accountid);
                KeywordService service = new KeywordService(authHeader);
                List<MKeywordInfo> keywordinfo = null;
                int maxrequest = MaxRequest;
                Result result = null;
                while (result == null || result.Res != null && result.Res.failures != null && result.Res.failures.Length > 0 && IsExistValidValid(result.Res.failures[0].code) && maxrequest-- > 0)
                {
                    try
                    {
                        lock (getverifycampaign_lock_value)
                        {
                            result = service.getKeywordByKeywordId(new long[] { keywordid }, ref keywordinfo);
                        }
                        // Unlike the campaign and group checks, this branch also runs for an empty
                        // failures array; there is then nothing to log, but the Fail or
                        // RequestFrequent wait still applies.
                        if (result != null && result.Res != null && result.Res.failures != null)
                        {
                            foreach (ApiFailure failure in result.Res.failures)
                            {
                                MyLog.BiddingShenma.Print.Error("访问神马 getWord API 失败:" + failure.code + ":" + failure.ToString());
                                // Code 90113 reports the keyword as not existing and ends the
                                // check.
                                if (failure.code == 90113)
                                {
                                    return ECompleteStatus.KeywordNotExist;
                                }
                            }
                            if (result.Status == Pro.API.Shenma.MyEnum.ResultStatus.Fail
                                || result.Status == Pro.API.Shenma.MyEnum.ResultStatus.RequestFrequent)
                            {
                                if (result.Obj != null && result.Obj is System.Net.WebException)
                                {
                                    throw (System.Net.WebException)result.Obj;
                                }
                                System.Threading.Thread.Sleep(2000);
                            }
                        }

                    }
                    catch (System.Net.WebException ex)
                    {
                        maxrequest--;
                        Thread.Sleep(1000);
                        result = null;
                        if (maxrequest < 0)
                        {
                            throw ex;
                        }
                    }
                }

                // On a non-success result, an empty list gives KeywordStateError, a record missing
                // status, price or destination URL gives KeywordStateInvalid, and a complete
                // record still gives KeywordStateError.
                if (result.Status != Pro.API.Shenma.MyEnum.ResultStatus.Sucess)
                {
                    if (keywordinfo == null || keywordinfo.Count == 0)
                    {
                        return ECompleteStatus.KeywordStateError;
                    }
                    if (!keywordinfo[0].status.HasValue || !keywordinfo[0].price.HasValue || keywordinfo[0].destinationUrl == null)
                    {
                        return ECompleteStatus.KeywordStateInvalid;
                    }
                    else
                        return ECompleteStatus.KeywordStateError;
                }

                price = keywordinfo[0].price.Value;
                // The API record carries one destination URL, so the PC and mobile outputs receive
                // the same value.
                visitPcUrl = keywordinfo[0].destinationUrl;
                visitMobileUrl = keywordinfo[0].destinationUrl;
                // ShenmaEnumConvert maps the platform status onto the shared online-status codes.
                // Codes 20, 21 and 22 map to the not-paid, deleted and unavailable results, and 27
                // or any other code ends normally.
                status = (int)ShenmaEnumConvert.ConvertStatusToOnlineStatus(
                    ShenmaEnumConvert.OnlineType.Keyword, keywordinfo[0].status.Value);

                switch (status)
                {
                    case 20:
                        return ECompleteStatus.KeywordStateNotPay;
                    case 21:
                        return ECompleteStatus.KeywordStateIsDelete;
                    case 22:
                        return ECompleteStatus.KeywordStateUnavailable;
                    case 27:
                        return ECompleteStatus.NormalEnd;
                    default:
                        return ECompleteStatus.NormalEnd;
                }
            }
            catch (System.Net.WebException ex)
            {
                MyLog.BiddingShenma.Print.Error("访问神马 getWord API失败", ex);
                return ECompleteStatus.NetException;
            }
            catch (Exception ex)
            {
                MyLog.BiddingShenma.Print.Error("访问神马API getWord 失败", ex);
                return ECompleteStatus.KeywordStateError;
            }
        }
        #endregion GetVerifyKeyword

        #region GetADPostionSearchEngine 获取关键词ID对应的排名

        /// <summary>
        /// PC接口排名
        /// </summary>
        /// <param name="keyword">关键词</param>
        /// <param name="ideaurls">创意URL</param>
        /// <param name="rivalsurls">竞争对手URL</param>
        public MADPostion GetADPostionSearchEngine(string keyword, List<string> ideaurls, List<string> rivalsurls)
        {
            return null;
        }
        /// <summary>
        /// 移动API排名
        /// </summary>
        /// <param name="keyword">关键词</param>
        /// <param name="ideaurls">创意URL</param>
        /// <param name="rivalsurls">竞争对手URL</param>
        public MADPostion GetADPostionSearchEngineMobile(string keyword, List<string> ideaurls, List<string> rivalsurls)
        {
            return null;
        }

        #endregion

        #region GetADPostionWebManager PC调价客户端接口排名

        /// <summary>
        /// PC调价客户端接口排名
        /// </summary>
        /// <param name="accountid">账户ID</param>
        /// <param name="groupid">推广组ID</param>
        /// <param name="keywordid">关键词ID</param>
        /// <param name="keyword">关键词</param>
        /// <param name="ideaurls">创意URL</param>
        /// <param name="rivalsurls">竞争对手URL</param>
        /// <param name="region">推广地区</param>
        public MADPostion GetADPostionWebManager(long accountid, long groupid, long keywordid, string keyword, List<string> ideaurls, List<string> rivalsurls, string region)
        {
            return null;
        }

        #endregion

        #region GetADPostionWebManagerMobile 移动调价客户端接口排名

        /// <summary>
        /// 移动调价客户端接口排名
        /// </summary>
        /// <param name="accountid">账户ID</param>
        /// <param name="groupid">推广组ID</param>
        /// <param name="keywordid">关键词ID</param>
        /// <param name="keyword">关键词</param>
        /// <param name="ideaurls">创意URL</param>
        /// <param name="rivalsurls">竞争对手URL</param>
        /// <param name="region">推广地区</param>
        /// <param name="platform">计划投放设备</param>
        public MADPostion GetADPostionWebManagerMobile(long accountid, long groupid, long keywordid, string keyword, List<string> ideaurls, List<string> rivalsurls, string region, int platform)
        {
            try
            {
                // The bidding region code is looked up in the Shenma region table, and its
                // areacode must parse as an int. Otherwise the exception thrown here is caught
                // below and the method returns null.
                MRegionCodeItem queryregion = ShenmaWebRegionManager.GetItemByBiddingCode(region);
                int intqueryregion = 1;
                if (queryregion == null || !int.TryParse(queryregion.areacode, out intqueryregion))
                {
                    throw new Exception("解析推广地区失败，没有对应地域代码[" + region + "]的投放地区！");
                }
                // The replacement table is loaded for the calling account on each call.
                Dictionary<string, string> dicKeywords = null;
                if (dicKeywords == null)
                {
                    dicKeywords = new Dictionary<string, string>();

                    lock (dicKeywords)
                    {
                        // Replacement keywords come from BidReplaceKeywodConfig for the calling
                        // account.
                        MReplaceKeyword mRKW = BidReplaceKeywodConfig.GetKeyowrds(accountid);
                        if (mRKW != null && mRKW.Keywords.Count > 0)
                        {
                            string[] key;
                            foreach (string item in mRKW.Keywords)
                            {
                                key = item.Split(',');
                                if (key.Length == 2)
                                {
                                    // Each configured entry has the form from,to. Entries that do
                                    // not split into exactly two parts are ignored, and a repeated
                                    // source keyword keeps its last mapping. Example: entries a,b
                                    // and a,c map a to c.
                                    dicKeywords[key[0]] = key[1];
                                }
                            }
                        }
                    }
                }
                // The swapped keyword is used both for the preview query and as the Keyword on the
                // returned position.
                if (dicKeywords.ContainsKey(keyword))
                {
                    keyword = dicKeywords[keyword];
                }
                bool ischange = false;
                string html = string.Empty;

                // queryok stays true until a page verifies and keeps the request loop running.
                bool queryok = true;
                // retryRequest is lowered before each request, so from 5 the loop sends requests
                // at 4, 3, 2, 1, 0 and -1, six in all, before a round counts as exhausted.
                int retryRequest = MaxRequest;
                while (queryok)
                {
                    retryRequest--;
                    // Device is always 1 here; the platform argument is passed through separately,
                    // together with the region item and the account.
                    ResultHtml result = BQueueGetPreview.RunQueue(new MQueue()
                    {
                        Keyword = keyword,
                        Region = intqueryregion,
                        Device = 1,
                        RegionBidding = queryregion,
                        platform = platform,
                        AccountID = accountid
                    });
                    if (result != null)
                    {
                        switch (result.ChannelType)
                        {
                            case AccountChannelType.ApiAccount:
                            case AccountChannelType.ShenmaAccount:
                                // ischange is true only for ApiAccount results and is forced false
                                // when HtmlParsing.IsShenMaAPIFile is set; it is passed to
                                // GetSearchHtmlBean below.
                                ischange = result.ChannelType == AccountChannelType.ApiAccount;
                                if (HtmlParsing.IsShenMaAPIFile)
                                {
                                    ischange = false;
                                }
                                // The first page in HtmlLists that passes VerificationReturnHtml
                                // is kept and stops the loop. If none passes, html is left holding
                                // the last page tried.
                                foreach (string item in result.HtmlLists)
                                {
                                    html = item;
                                    if (VerificationReturnHtml(html))
                                    {
                                        queryok = false;
                                        break;
                                    }
                                }

                                // Any verified page resets the shared relogin counter to its full
                                // value.
                                if (!queryok)
                                {
                                    CurrentMaxRLogin = MaxRLogin;
                                }

                                // For these two channels an exhausted round does not end the
                                // method: it takes one from CurrentMaxRLogin and starts a new
                                // round of MaxRequest requests. Only when CurrentMaxRLogin goes
                                // below zero does the method give up with null. It flags the queue
                                // account for relogin first, but only when an auth header exists
                                // for the account.
                                if (retryRequest < 0)
                                {
                                    MyLog.BiddingShenma.Print.Error("MB解析搜索引擎页面失败 请求失败超过最大次数，重新验证");

                                    CurrentMaxRLogin--;
                                    retryRequest = MaxRequest;
                                    if (CurrentMaxRLogin < 0)
                                    {
                                        ShenmaAuthHeader authHeader = getAuthHeader(accountid);
                                        if (authHeader != null)
                                        {
                                            BQueueAccount.SetReLoginAccount(result.BidAccount);
                                        }
                                        MyLog.BiddingShenma.Print.Error("MB解析搜索引擎页面失败 重新验证后请求失败超过最大次数");
                                        return null;
                                    }
                                }
                                break;
                            default:
                                // An unknown channel, like a null result, just uses up one request
                                // of the round.
                                MyLog.BiddingShenma.Print.Error("MB调价接口不可识别的账户通道：" + result.ChannelType);
                                break;
                        }
                    }
                    // Reached with a negative count only after a null result or an unknown
                    // channel, since the known channels reset the count; the method then gives up
                    // with null.
                    if (retryRequest < 0)
                    {
                        MyLog.BiddingShenma.Print.Error("解析搜索引擎页面失败 请求失败超过最大次数：" + MaxRequest);
                        return null;
                    }
                    // Waits 2 seconds between unsuccessful requests, and not at all after a
                    // verified page.
                    if (queryok)
                    {
                        System.Threading.Thread.Sleep(2000);
                    }
                }

                bool isOnlySecondUrl = false;
                // IsOnlySecondUrl from the account's second-URL config is passed to both position
                // lookups below.
                MSecondUrl mSecondUrl = BidSecondUrlConfig.GetSecondUrl(accountid);
                if (mSecondUrl != null)
                {
                    isOnlySecondUrl = mSecondUrl.IsOnlySecondUrl;
                }


                // HtmlParsing turns the kept page into a SearchResultHtmlBean, using the ischange
                // flag set by the channel.
                SearchResultHtmlBean searchResultBean = HtmlParsing.GetSearchHtmlBean(html, ischange);
                // The same parsed page is matched against the idea URLs here and against the rival
                // URLs below, so both rankings come from one fetch.
                MADPostion adppostion = MyMADPostion.GetShenmaAdPostion(searchResultBean, ideaurls, true, isOnlySecondUrl);

                adppostion.ServiceTaskId = string.Empty;
                adppostion.Keyword = keyword;
                if (!string.IsNullOrEmpty(html))
                {
                    // The raw page is saved through MyHtmlManager, and the returned name is stored
                    // on the result.
                    adppostion.FileName = MyHtmlManager.Write(html);
                }

                // Rival position and ranking keep whatever GetShenmaAdPostion left when no rival
                // URLs are given.
                if (rivalsurls != null && rivalsurls.Count > 0)
                {
                    MADPostion adperivalsppostion = MyMADPostion.GetShenmaAdPostion(searchResultBean, rivalsurls, true, isOnlySecondUrl);
                    adppostion.RivalsPostion = adperivalsppostion.Postion;
                    adppostion.RivalsRanking = adperivalsppostion.Ranking;
                }
                return adppostion;
            }
            catch (Exception ex)
            {
                // Any failure, including an unknown region, ends with null rather than an
                // exception.
                MyLog.BiddingShenma.Print.Error("解析搜索引擎页面失败 GetADPostionWebManagerMobile 失败", ex);
                return null;
            }
        }

        /// <summary>
        /// A page counts as usable only if it is non-empty, is not the login page matched by the
        /// title pattern, and is not the second preview page that HtmlParsing.IsSecondPreviewHtml
        /// detects. The two rejected kinds are logged with their full HTML.
        /// </summary>
        private bool VerificationReturnHtml(string html)
        {
            if (string.IsNullOrEmpty(html))
            {
                return false;
            }
            Regex title = new Regex(@" <title>卧龙推广系统</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (title.IsMatch(html))
            {
                MyLog.BiddingShenma.Print.Warn("登录神马后台失败,需要重新登录: Data:[" + html + "]");
                return false;
            }
            if (HtmlParsing.IsSecondPreviewHtml(html))
            {
                MyLog.BiddingShenma.Print.Warn("出现电话展示页面需要重新请求: [" + html + "]");
                return false;
            }

            return true;
        }

        #endregion

        #region GetADPostionMiredorService Pzomm服务公司接口排名

        /// <summary>
        /// Pzomm服务公司接口排名
        /// </summary>
        /// <param name="keyword">关键词</param>
        /// <param name="ideaurls">创意URL</param>
        /// <param name="rivalsurls">竞争对手URL</param>
        /// <param name="region">推广地区</param>
        public MADPostion GetADPostionMiredorService(string keyword, List<string> ideaurls, List<string> rivalsurls, string region)
        {
            return null;
        }

        #endregion

        #region UpdateKeywodPrice 修改关键词价格

        /// <summary>
        /// 修改关键词价格
        /// </summary>
        /// <param name="accountid">账户ID</param>
        /// <param name="keywordid">关键词ID</param>
        /// <param name="price">关键词价格</param>
        /// <param name="status">关键词状态</param>
        /// <param name="qualityscope">质量度星级</param>
        public ECompleteStatus UpdateKeywodPrice(long accountid, long keywordid, ref double price, ref int status, ref int qualityscope, bool isMobileBid)
        {
            try
            {
                // Neither isMobileBid nor qualityscope is read or changed; on success, price and
                // status are overwritten from the read-back.
                ShenmaAuthHeader authHeader = getAuthHeader(accountid);
                KeywordService service = new KeywordService(authHeader);
                List<MKeywordInfo> keywordinfo = null;
                int maxrequest = MaxRequest;
                Result result = null;
                // Follows the campaign loop's retry rules, but each retry repeats the update
                // itself, not just the read.
                while (result == null || result.Res != null && result.Res.failures != null && result.Res.failures.Length > 0 && IsExistValidValid(result.Res.failures[0].code) && maxrequest-- > 0)
                {
                    try
                    {
                        // The request is rebuilt on each pass from the caller's price, which does
                        // not change until the loop ends, so retries resend the same price.
                        List<MKeywordInfo> keywordInfoSet = new List<MKeywordInfo>();
                        MKeywordInfo keyWordInfo = new MKeywordInfo();
                        keyWordInfo.keywordId = keywordid;
                        keyWordInfo.price = price;
                        keywordInfoSet.Add(keyWordInfo);
                        lock (updatekeywodprice_lock_value)
                        {
                            // The method waits 100 ms after the update. If the update succeeded
                            // with keyword data, it reads the keyword again and replaces result
                            // with that read's result. The status checks and the returned price
                            // and status then come from the read-back rather than the update
                            // reply.
                            result = service.updateKeyword(keywordInfoSet, ref keywordinfo);
                            Thread.Sleep(100);
                            if (result != null && result.Status == Pro.API.Shenma.MyEnum.ResultStatus.Sucess && keywordinfo != null && keywordinfo.Count > 0)
                            {
                                result = service.getKeywordByKeywordId(new long[] { keywordid }, ref keywordinfo);
                            }
                        }
                        if (result != null && result.Res != null && result.Res.failures != null && result.Res.failures.Length > 0)
                        {
                            foreach (ApiFailure failure in result.Res.failures)
                            {
                                MyLog.BiddingShenma.Print.Error("访问神马UpdateKeyword API 失败:" + failure.code + ":" + failure.ToString());
                                // Tests the first failure's code on every pass of the loop. A
                                // 90113 that is not listed first therefore does not end the
                                // method, while a first 90113 returns after only the first failure
                                // is logged.
                                if (result.Res.failures[0].code == 90113)
                                {
                                    return ECompleteStatus.KeywordNotExist;
                                }
                                // Each failure with code 800 adds a 1 second wait, on top of the 2
                                // second wait for Fail or RequestFrequent results.
                                if (IsExistValidValid(failure.code))
                                {
                                    System.Threading.Thread.Sleep(1000);
                                }
                            }
                            if (result.Status == Pro.API.Shenma.MyEnum.ResultStatus.Fail
                               || result.Status == Pro.API.Shenma.MyEnum.ResultStatus.RequestFrequent)
                            {
                                if (result.Obj != null && result.Obj is System.Net.WebException)
                                {
                                    throw (System.Net.WebException)result.Obj;
                                }
                                System.Threading.Thread.Sleep(2000);
                            }
                        }

                    }
                    catch (System.Net.WebException ex)
                    {
                        maxrequest--;
                        Thread.Sleep(1000);
                        result = null;
                        if (maxrequest < 0)
                        {
                            throw ex;
                        }
                    }
                }

                // On a non-success result, an empty list gives KeywordStateError, a record lacking
                // price or status gives KeywordStateInvalid, and a complete record gives
                // KeywordStateError.
                if (result.Status != Pro.API.Shenma.MyEnum.ResultStatus.Sucess)
                {
                    if (keywordinfo == null || keywordinfo.Count == 0)
                    {
                        return ECompleteStatus.KeywordStateError;
                    }
                    if (keywordinfo.Count == 0
                        || !keywordinfo[0].price.HasValue
                        || !keywordinfo[0].status.HasValue)
                    {
                        return ECompleteStatus.KeywordStateInvalid;
                    }
                    else
                        return ECompleteStatus.KeywordStateError;
                }
                // price is written back through ref, so the caller ends with the price read back
                // from the API, not the value it sent.
                price = keywordinfo[0].price.Value;
                status = (int)ShenmaEnumConvert.ConvertStatusToOnlineStatus(ShenmaEnumConvert.OnlineType.Keyword, keywordinfo[0].status.Value);
                switch (status)
                {
                    case 20:
                        return ECompleteStatus.KeywordStateNotPay;
                    case 21:
                        return ECompleteStatus.KeywordStateIsDelete;
                    case 22:
                        return ECompleteStatus.KeywordStateUnavailable;
                    case 27:
                        return ECompleteStatus.NormalEnd;
                    default:
                        return ECompleteStatus.NormalEnd;
                }
            }
            catch (System.Net.WebException ex)
            {
                // Network failures that outlast the retries give NetException; other exceptions
                // give KeywordStateError.
                MyLog.BiddingShenma.Print.Error("修改关键词价格出错", ex);
                return ECompleteStatus.NetException;
            }
            catch (Exception ex)
            {
                MyLog.BiddingShenma.Print.Error("修改关键词价格出错", ex);
                return ECompleteStatus.KeywordStateError;
            }
        }
        #endregion UpdateKeywodPrice

        #region GetResultOpt 解析调价过程结果

        /// <summary>
        /// 解析调价过程结果
        /// </summary>
        /// <param name="adpostion">当前位置</param>
        /// <param name="accountid">账户ID</param>
        /// <param name="serviceid">调价服务ID</param>
        /// <param name="historyprice">当前出价</param>
        /// <param name="keywordstatus">关键词状态</param>
        /// <param name="qualityscope">质量度星级</param>
        /// <param name="memorytype">消内存表 通道2</param>
        public MResultOpt GetResultOpt(MADPostion adpostion, long accountid, string serviceid, double historyprice, int keywordstatus, int qualityscope, EMemoryType memorytype)
        {
            return null;
        }

        #endregion

        #region getAuthHeader  获取当前apiQueryApi

        /// <summary>
        /// 获取神马AUTH
        /// </summary>
        /// <param name="accountID"></param>
        /// <returns></returns>
        public static ShenmaAuthHeader getAuthHeader(long accountID)
        {
            // Static and without its own catch; every method here that calls it does so inside its
            // try block, which handles any exception from ShenmaLogon.
            return ShenmaLogon.GetAuthHeaderByUserID(accountID.ToString());
        }

        private bool VerificationApiBankHtml(string keyword, string html, bool isMobile)
        {
            return false;
        }
        #endregion

        #region 验证返回错误的CODE

        /// <summary>
        /// Decides which API failure codes count as retryable, both for the retry loops and for the
        /// extra wait in UpdateKeywodPrice; with the list as initialized, only code 800 does.
        /// </summary>
        private bool IsExistValidValid(long code)
        {
            return myErrorListCode.Contains(code);
        }

        #endregion

    }
}
