/*
 * Checks and updates Sogou bidding objects (account, plan, group, idea URLs and keyword price) and
 * reports each result as an ECompleteStatus. The plan and group checks first look in the
 * BidInstancePara cache. On a miss they call the Sogou API under a static lock, map the platform
 * state to a status and store it back in the cache. The plan, group and keyword-price calls share
 * one retry scheme: a local copy of MaxRequest is the attempt budget, and listed error codes and
 * WebExceptions each spend one attempt after a pause. A budget used up by WebExceptions becomes
 * eForResultTimeout. The plan check also works out the default and targeted regions and may write
 * the default region back to the local plan table, while idea URLs merge configured second URLs
 * with hosts taken from stored ideas.
 */
using Pro.Bidding.Enum;
using Pro.Bidding.Interface;
using Pro.BidSqlite;
using Pro.BidSogou.Model.BidData;
using Pro.BidSogou.Model.BidData.ColumnName;
using Pro.BidSogou.Model.Config;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Jwsem.sogouapi;
using Jwsem.sogouapi.MyEnum;
using Pro.Bidding.Common;
using Pro.Bidding.Model.Common;
using Pro.Bidding.Model.Parameter;
using Pro.BidSogou.AccountManager.AccountToken;
using Pro.BidSogou.Bll.BidData;
using Pro.BidSogou.Common;
using Pro.Bidding.SQLite;
using Pro.Common;
using Jwsem.sogouapi.Common;
using Pro.BidSogou.Enum;
using System.Threading;
using static Pro.Bidding.Enum.BidEnum;
using MBidKeyword = Pro.BidSogou.Model.BidData.MBidKeyword;

namespace Pro.BidSogou.BidInstance
{
    /// <summary>
    /// 搜狗
    /// </summary>
    public abstract partial class BaseInstance : IBidInterface
    {
        /// <summary>
        /// Static lock objects, one per kind of platform call. Because they are static, calls of
        /// the same kind are serialized across every BaseInstance object and subclass in the
        /// process, not only within one instance.
        /// </summary>
        private static object anyPlanFlag = new object();

        private static object anyGroupFlag = new object();

        internal static readonly object anyIdeaFlag = new object();

        private static object anyKeywordFlag = new object();

        private static object anyAdPostionFlag = new object();

        /// <summary>
        /// Attempt budget that each retrying method copies into a local at its start. Since it is a
        /// public static field, changing it affects every later call in the process; with 5, one
        /// call makes at most five platform attempts. The codes in validErrorCodes below are the
        /// ones treated as retryable.
        /// </summary>
        public static int MaxRequest = 5;
        /// <summary>
        /// 有效错误码集合
        /// </summary>
        static List<long> validErrorCodes = new List<long>() { -1L, -3L, -4L, 10L };

        /// <summary>
        /// Subclasses supply the web ad-position lookup; this base class gives no shared body for
        /// it.
        /// </summary>
        public abstract Pro.Bidding.Enum.BidEnum.ECompleteStatus GetAdPostionWebManager(Pro.Bidding.Model.Parameter.ParaWebAdPostion paraWebAdPostion);

        /// <summary>
        /// 验证账户
        /// </summary>
        /// <param name="paraAccount"></param>
        /// <returns></returns>
        public BidEnum.ECompleteStatus GetVerifyAccount(ParaAccount paraAccount)
        {
            // Account verification delegates entirely to BidGetAccountInf.GetValidAccountInf with
            // both flags true and returns its BidStatus. Any exception is logged and reported as
            // eAccountInforWrong.
            try
            {
                // Runs under the ad-position lock, so an account check waits for, and blocks,
                // every other user of that same lock object.
                lock (anyAdPostionFlag)
                {
                    MBidAccount mbidaccount = BidGetAccountInf.GetValidAccountInf(paraAccount.AccountId, true, true);
                    return mbidaccount.BidStatus;
                }

            }
            catch (Exception ex)
            {
                BidSogouLog.BidInstance.Print.Error("验证账户发生异常:", ex);
                return BidEnum.ECompleteStatus.eAccountInforWrong;
            }
        }
        /// <summary>
        /// 验证计划
        /// </summary>
        /// <returns></returns>
        public virtual BidEnum.ECompleteStatus GetVerifyCampaign(ParaPlan paraPlan)
        {
            try
            {
                var maxRequest = MaxRequest;

                // A cached plan short-circuits the platform call. The cached ratio and state are
                // copied onto the caller's object.
                ParaPlan mplan = BidInstancePara.GetMPlan(paraPlan.PlanId);
                if (mplan != null)
                {
                    paraPlan.PriceRatio = mplan.PriceRatio;
                    paraPlan.PlanState = mplan.PlanState;
                    return (BidEnum.ECompleteStatus)paraPlan.PlanState;

                }
                // Each pass makes one platform request. The budget drops by one on a listed error
                // code (2 second pause) or a WebException (1 second pause); success and every
                // other failure return at once. With MaxRequest 5, five code 10 failures in a row
                // leave maxRequest at 0, the loop exits and the method falls through to
                // ePlan_InforWrong at its end.
                while (maxRequest > 0)
                {
                    try
                    {
                        // Cancellation is checked before taking the lock and again right before
                        // the request, so a cancel that arrives while waiting for the lock still
                        // stops the call.
                        if (paraPlan.MCancle.IsCancle)
                            return BidEnum.ECompleteStatus.eCancle;
                      

                        lock (anyPlanFlag)
                        {
                            // A fresh auth header (Download token type) and service object are
                            // built on every attempt for the plan's account.
                            ApiHeader _Header = AppGlobal.GetAuthHeader(paraPlan.AccountId, ETokenType.Download);
                            var _CpcPlanService = new Jwsem.sogouapi.Api.CpcPlanService(_Header);
                            if (paraPlan.MCancle.IsCancle) return BidEnum.ECompleteStatus.eCancle;
                            var _Result = _CpcPlanService.getCpcPlanByCpcPlanId(new Jwsem.sogouapi.Model.cpcPlanGetCpcPlanByCpcPlanIdReq()
                            {
                                cpcPlanIds = new List<long>() { paraPlan.PlanId }
                            });
                            if (_Result.status != Jwsem.sogouapi.MyEnum.ResultStatus.successful)
                            {

                                // Only the first failure decides the outcome; any later entries
                                // are only left in the response.
                                if (_Result.failures.Count > 0)
                                {
                                    var _Fail = _Result.failures[0];
                                    BidSogouLog.BidInstance.Print.Error("获取搜狗计划状态发生错误:错误码：" + _Fail.code.ToString() + ",错误内容:" + _Fail.message);

                                    if (paraPlan.MCancle.IsCancle) return BidEnum.ECompleteStatus.eCancle;
                                    // These two codes are treated as a frozen plan. The freeze
                                    // state is cached, so later checks of the same plan id return
                                    // ePlan_Freeze from the cache without another request.
                                    if (_Fail.code == 1000011L || _Fail.code == 1000015L)
                                    {
                                        paraPlan.PlanState = (int)ECompleteStatus.ePlan_Freeze;
                                        BidInstancePara.SetMPlan(paraPlan);
                                        return ECompleteStatus.ePlan_Freeze;
                                    }
                                    else if (validErrorCodes.Contains(_Fail.code))
                                    {
                                        maxRequest--;
                                        // This pause happens while the plan lock is still held, so
                                        // other plan checks wait through it before the next
                                        // attempt.
                                        Thread.Sleep(2000);
                                        continue;

                                    }
                                    else
                                        return BidEnum.ECompleteStatus.ePlan_InforWrong;
                                }
                                else
                                {
                                    return BidEnum.ECompleteStatus.ePlan_InforWrong;
                                }

                            }
                            if (_Result.body == null)
                            {
                                BidSogouLog.BidInstance.Print.Error("获取搜狗计划状态平台错误，返回状态码非200且错误列表为空");
                                return BidEnum.ECompleteStatus.ePlan_InforWrong;
                            }
                            // Exactly one plan id is sent, so the first entry of the response
                            // describes the requested plan.
                            var platPlan = _Result.body.cpcPlanTypes[0];
                            if (platPlan == null)
                            {
                                BidSogouLog.BidInstance.Print.Error("获取搜狗计划类型列表为0");
                                return BidEnum.ECompleteStatus.ePlan_InforWrong;
                            }
                            // Regions are filled in on paraPlan before the state is decided, so
                            // the cached plan carries DefaultRegion and Regions as well.
                            BuildDefaultRegion(platPlan.regions, paraPlan);
                            decimal regionRatio = new decimal(10);
                            // The ratio type is set to the PC kind while the value is taken from
                            // mobilePriceRate through ToDecimailF2.
                            paraPlan.EPriceRatioType = BidEnum.EPriceRatioType.ePCPriceRatio;
                            regionRatio = platPlan.mobilePriceRate.ToDecimailF2();
                            paraPlan.PriceRatio = regionRatio;
                            // Platform status 11 maps to eSuccess, 13 maps to ePlan_Stop, and
                            // every other value maps to ePlan_Pause.
                            if (platPlan.status == 11)
                                paraPlan.PlanState = (int)ECompleteStatus.eSuccess;//只有平台是上线状态的数据才是上线，否则就是账户计划暂停
                            else if (platPlan.status == 13)
                                paraPlan.PlanState = (int)ECompleteStatus.ePlan_Stop;
                            else
                                paraPlan.PlanState = (int)ECompleteStatus.ePlan_Pause;
                            // The result is cached by plan id; the cache-hit path above returns it
                            // without recomputing regions.
                            BidInstancePara.SetMPlan(paraPlan);
                            return (BidEnum.ECompleteStatus)paraPlan.PlanState;

                            
                        }
                    }
                    catch (WebException ex)
                    {
                        maxRequest--;
                        Thread.Sleep(1000);
                        // The check runs only after the sleep. Once the attempt budget is spent,
                        // the exception is rethrown to the timeout handler.
                        if (maxRequest <= 0)
                            throw ex;
                    }

                }
            }
            catch (WebException ex)
            {
                // A budget spent on WebExceptions ends here as eForResultTimeout, which keeps a
                // timeout apart from an information error.
                BidSogouLog.BidInstance.Print.Error("获取搜狗计划状态时, 重试指定次数都还是请求超时，需要后续流程稍做休眠再做重试", ex);
                return BidEnum.ECompleteStatus.eForResultTimeout;
            }
            catch (Exception ex)
            {
                // Any other exception, including one from region building or the local database
                // calls, is reported as ePlan_InforWrong.
                BidSogouLog.BidInstance.Print.Error("获取搜狗状态匹配有程序异常:", ex);
                return BidEnum.ECompleteStatus.ePlan_InforWrong;
            }
            // Reached only when the loop ends without a return, which happens when listed error
            // codes use up the whole budget.
            BidSogouLog.BidInstance.Print.Error("获取计划状态118-124i出现流程错误");
            return BidEnum.ECompleteStatus.ePlan_InforWrong;
        }

        /// <summary>
        /// 构建计划默认地域
        /// </summary>
        /// <param name="planRegions">计划地域</param>
        /// <param name="plan">计划参数</param>
        private void BuildDefaultRegion(List<int> planRegions, ParaPlan plan)
        {
            // With no platform regions, both values come from the account's stored default:
            // GetDefalutRegion returns the default region and fills the region array through its
            // out parameter.
            if (planRegions == null || !(planRegions.Count > 0))
            {
                int[] regions = null;
                plan.DefaultRegion = BAccount.GetDefalutRegion(new DBKey { Type = DBType.Sogou, Key = plan.AccountId.ToString() }, out regions);
                plan.Regions = regions.ToList();
            }
            else
            {
                //先取第一个，默认地域为第一个，如果第一个位置是全国，请注意 全国区域是 1 。但是构建平台投放区域是238，导致出现计划投放区域和平台默认出价地域不一致。
                //所以需要根据情况 额外构建 城市地域。
                var tt = planRegions;
                plan.DefaultRegion = tt[0];
                if (plan.DefaultRegion == 1)//如果默认出价地域为全国，则设置为北京
                {
                    plan.DefaultRegion = 1000;
                    // The plan's region list becomes every region RegionBiddingManager knows.
                    plan.Regions = RegionBiddingManager.GetRegions();
                }
                else//默认地域为具体省份或城市，则返回第一个省份或城市作为默认出价地域
                {
                    // Builds a de-duplicated list in platform order, appending the cities of each
                    // province right after it, while tracking the smallest code. Example:
                    // planRegions {30, 20, 30}, where 20 is a province with cities 2001 and 2002,
                    // gives Regions {30, 20, 2001, 2002} and DefaultRegion 20.
                    List<int> plan_Regionlist = new List<int>();
                    int index = tt[0];
                    foreach (int areaCode in tt)
                    {
                        if (!plan_Regionlist.Contains(areaCode))
                            plan_Regionlist.Add(areaCode);
                        //获取计划投放地域最小值
                        if (index > areaCode)
                            index = areaCode;
                        MRegionCodeItem _RC = RegionBiddingManager.GetRegionItemByCode(areaCode.ToString());
                        // A region item whose parentareacode is "0" is treated as a province;
                        // codes with no item or another parent add only themselves.
                        if (_RC != null && _RC.parentareacode == "0")//如果平台传入了一个省份
                        {
                            //根据省份获取对应的城市
                            List<RegionBiddingItemSogou> city = RegionBiddingManager.GetCityRegions(areaCode.ToString());
                            if (city != null && city.Count > 0)
                            {
                                foreach (var c in city)
                                {
                                    int cityCode = c.Code;
                                    if (!plan_Regionlist.Contains(cityCode))
                                        plan_Regionlist.Add(cityCode);//将省份对应的城市添加到计划地域中
                                }
                            }
                        }
                    }
                    // The default is the smallest code seen, not necessarily the first one.
                    plan.DefaultRegion = index;
                    plan.Regions = plan_Regionlist;//将计划地域，赋值为 平台传入的地域 加上 传入省份 对应 城市 。
                }
            }
            // The derived default passes through SetPlanRegeion, which may keep the locally stored
            // default instead.
            plan.DefaultRegion = SetPlanRegeion(plan, plan.DefaultRegion, plan.Regions);
        }

        /// <summary>
        /// 设置 计划中 "默认地域"  比较特殊，平台的投放地域有，这里就设置为平台设置的投放地域
        /// 平台不存在的投放地域，需要入库
        /// 其他情况还是使用 如果没有的话 那个账户默认地域
        /// </summary>
        /// <param name="paraPlan"></param>
        /// <param name="platRegion">平台当前投放地域</param>
        /// <param name="localPlanRegions"></param>
        private int SetPlanRegeion(ParaPlan paraPlan, int platRegion, List<int> localPlanRegions)
        {
            //如果平台计划默认投放地域是投放地域组的一个，那么修改默认投放地域 为平台地域
            // 如果不是 则 使用为投放地域组第一个地域。
            //需要修改投放地域，则需要入库。
            //默认为平台投放地域。

            bool exists = false;
            List<MPlan> mplans = new List<MPlan>();
            // Loads the stored plan row for this account and plan id. The code reads mplans[0], so
            // the plan must already exist locally.
            mplans = BidSogou.Bll.BidData.BPlan.GetListByPlanIds(new DBKey { Type = DBType.Sogou, Key = paraPlan.AccountId.ToString() }, new List<string> { paraPlan.PlanId.ToString() });

            int PlanRegionInt = mplans[0].DefaultRegion.ToInt();
            // When the stored default equals the platform-derived one, it is returned and nothing
            // is written.
            if (PlanRegionInt == platRegion)
                return PlanRegionInt;
            else
            {
                // A stored default that still appears in the plan's region list is kept and
                // returned, even though it differs from platRegion.
                foreach (int s in localPlanRegions)
                {
                    if (s == PlanRegionInt)
                    {
                        exists = true;
                        break;
                    }
                }
                // Otherwise platRegion replaces it and is saved with IsDefaultRegion set. Example:
                // stored 5, platRegion 7, regions {7, 8}: 5 is not found, so 7 is stored and
                // returned. With regions {5, 7}, the method returns 5 and writes nothing.
                if (!exists)
                {
                    PlanRegionInt = platRegion;
                    mplans[0].SetDefaultRegion(PlanRegionInt.ToString());
                    mplans[0].IsDefaultRegion = true;
                    BPlanBase.Update(new DBKey { Type = DBType.Sogou, Key = paraPlan.AccountId.ToString() }, mplans[0], null); //默认地域入库
                }
            }
            return PlanRegionInt;
        }
        /// <summary>
        /// 验证组
        /// </summary>
        /// <returns></returns>
        public virtual BidEnum.ECompleteStatus GetVerifyAdGroup(ParaGroup paraGroup)
        {
            try
            {

                var maxRequest = MaxRequest;
                // A cached group skips the platform call. Price, ratio and state come from the
                // cache.
                ParaGroup mgroup = BidInstancePara.GetMGroup(paraGroup.GroupId);
                if (mgroup != null)
                {
                    paraGroup.GroupPrice = mgroup.GroupPrice;
                    paraGroup.PriceRatio = mgroup.PriceRatio;
                    paraGroup.GroupState = mgroup.GroupState;
                    return (BidEnum.ECompleteStatus)paraGroup.GroupState;
                }
                // Same loop rules as the plan check. A budget used up by listed error codes falls
                // through to eParameterIllegal at the end.
                while (maxRequest > 0)
                {
                    try
                    {
                        // As in the plan check, cancellation is tested both before and inside the
                        // lock.
                        if (paraGroup.MCancle.IsCancle)
                            return BidEnum.ECompleteStatus.eCancle;
                        lock (anyGroupFlag)
                        {

                            ApiHeader _Header = AppGlobal.GetAuthHeader(paraGroup.AccountId, ETokenType.Download);
                            var _cpcGrpService = new Jwsem.sogouapi.Api.CpcGrpService(_Header);
                            if (paraGroup.MCancle.IsCancle) return BidEnum.ECompleteStatus.eCancle;
                            var _Result = _cpcGrpService.getCpcGrpByCpcGrpId(new Jwsem.sogouapi.Model.cpcGrpGetCpcGrpByCpcGrpIdReq()
                            {
                                cpcGrpIds = new List<long>() { paraGroup.GroupId }
                            });
                            if (_Result.status != Jwsem.sogouapi.MyEnum.ResultStatus.successful)
                            {
                                // Here a null failures list is also handled; it is logged and
                                // reported as eGroup_InforWrong.
                                if (_Result.failures != null && _Result.failures.Count > 0)
                                {
                                    var _Fail = _Result.failures[0];
                                    BidSogouLog.BidInstance.Print.Error("获取搜狗广告组状态发生错误:错误码：" + _Fail.code.ToString() + ",错误内容:" + _Fail.message);


                                    if (paraGroup.MCancle.IsCancle) return BidEnum.ECompleteStatus.eCancle;
                                    // These two codes mark the group stopped, and that state is
                                    // cached for later checks of the same group id.
                                    if (_Fail.code == 1000012L || _Fail.code == 1000016L)
                                    {
                                        paraGroup.GroupState = (int)ECompleteStatus.eGroup_Stop;
                                        BidInstancePara.SetMGroup(paraGroup);
                                        return ECompleteStatus.eGroup_Stop;
                                    }
                                    else if (validErrorCodes.Contains(_Fail.code))
                                    {
                                        maxRequest--;
                                        // The 2 second pause runs while the group lock is held.
                                        Thread.Sleep(2000);
                                        continue;

                                    }
                                    else
                                        return BidEnum.ECompleteStatus.eGroup_InforWrong;
                                }
                                else
                                {
                                    BidSogouLog.BidInstance.Print.Error("获取搜狗广告组状态平台错误，返回状态码非200且错误列表为空");
                                    return BidEnum.ECompleteStatus.eGroup_InforWrong;
                                }
                          
                            }
                            if (_Result.body == null)
                            {
                                BidSogouLog.BidInstance.Print.Error("获取搜狗广告组状态平台错误，返回状态码200且对象为空");
                                return BidEnum.ECompleteStatus.eGroup_InforWrong;
                            }
                            // Only one group id is sent, so the first entry is the requested
                            // group.
                            var platGroup = _Result.body.cpcGrpTypes[0];
                            if (platGroup == null)
                            {
                                BidSogouLog.BidInstance.Print.Error("获取搜狗广告组类型列表为0");
                                return BidEnum.ECompleteStatus.eGroup_InforWrong;
                            }

                            // The group price ratio is always set to zero here.
                            decimal regionRatio = new decimal();
                            paraGroup.PriceRatio = regionRatio;
                            // Enum.Parse on the numeric status string yields a ModelStatus even
                            // for a number with no named member, so an unknown status reaches the
                            // default branch as eParameterIllegal.
                            var status = (ModelStatus)System.Enum.Parse(typeof(ModelStatus), Convert.ToString(platGroup.status));
                            switch (status)
                            {
                                case ModelStatus.enable:
                                    // Only an enabled group takes maxPrice as GroupPrice; the
                                    // other states leave GroupPrice as the caller set it.
                                    paraGroup.GroupPrice = platGroup.maxPrice.ToDecimailF2();
                                    paraGroup.GroupState = (int)ECompleteStatus.eSuccess;
                                    break;
                                case ModelStatus.pause:
                                    paraGroup.GroupState = (int)ECompleteStatus.eGroup_Pause;
                                    break;
                                case ModelStatus.delete:
                                    paraGroup.GroupState = (int)ECompleteStatus.eGroup_Stop;
                                    break;
                                case ModelStatus.planpause:
                                    paraGroup.GroupState = (int)ECompleteStatus.eGroup_PlanStop;
                                    break;
                                default:
                                    paraGroup.GroupState = (int)ECompleteStatus.eParameterIllegal;
                                    break;
                            }
                            // The cached entry includes price, zero ratio and state, which the
                            // cache-hit path above copies back.
                            BidInstancePara.SetMGroup(paraGroup);
                            return (BidEnum.ECompleteStatus)paraGroup.GroupState;
                        }
                    }
                    catch (WebException ex)
                    {
                        maxRequest--;
                        Thread.Sleep(1000);
                        // Same retry budget behaviour as the plan lookup. Once the budget is
                        // spent, the exception is rethrown to the timeout handler.
                        if (maxRequest <= 0)
                            throw ex;
                    }
                }
            }
            catch (WebException ex)
            {
                // A budget spent on WebExceptions becomes eForResultTimeout.
                BidSogouLog.BidInstance.Print.Error("获取搜狗广告组状态时, 重试指定次数都还是请求超时，需要后续流程稍做休眠再做重试", ex);
                return BidEnum.ECompleteStatus.eForResultTimeout;
            }
            catch (Exception ex)
            {
                // Unlike the plan check, other exceptions here are reported as eParameterIllegal
                // rather than an information error.
                BidSogouLog.BidInstance.Print.Error("获取搜狗广告组状态匹配有程序异常:", ex);
                return BidEnum.ECompleteStatus.eParameterIllegal;
            }
            BidSogouLog.BidInstance.Print.Error("获取广告组状态201-207出现流程错误");
            return BidEnum.ECompleteStatus.eParameterIllegal;
        }

        /// <summary>
        /// 验证创意
        /// </summary>
        /// <returns></returns>
        public virtual BidEnum.ECompleteStatus GetIdeaUrls(ParaIdea paraIdea)
        {
            try
            {
                // Cancellation is checked before the cache and again before the database read.
                if (paraIdea.MCancle.IsCancle) return ECompleteStatus.eCancle;
                // On a cache hit by group id, the URL list is replaced and IsOnlySecondUrl
                // restored. ContentRegex, IsContentRegex and RegexType are left as the caller set
                // them.
                var mIdeaUrls = BidInstancePara.GetMGroupURLs(paraIdea.GroupId);
                if (mIdeaUrls != null)
                {
                    paraIdea.IdeaUrls.Clear();
                    paraIdea.IsOnlySecondUrl = mIdeaUrls.IsOnlySecondUrl;
                    paraIdea.IdeaUrls.AddRange(mIdeaUrls.IdeaUrls);
                    return ECompleteStatus.eSuccess;
                }
                // Account-level second URL settings are read first; with none configured, only
                // stored ideas supply URLs.
                MSecondUrl mSecondUrl = Pro.Bll.ProConfig.BidSougou.BidSecondUrlConfig.GetSecondUrl(paraIdea.AccountId);
                if (mSecondUrl != null)
                {
                    if (mSecondUrl.SecondUrls != null && mSecondUrl.SecondUrls.Count > 0)
                    {
                        // In only-second-URL mode, the configured URLs are added as given, not
                        // reduced to hosts. The group is cached and stored ideas are never read.
                        if (mSecondUrl.IsOnlySecondUrl)
                        {
                            paraIdea.IdeaUrls.AddRange(mSecondUrl.SecondUrls);
                            paraIdea.IsOnlySecondUrl = true;
                            // The cache entry is written before the regex settings are copied onto
                            // paraIdea.
                            BidInstancePara.SetMGroupURLs(paraIdea);
                            if (mSecondUrl.ContentRegex != null && mSecondUrl.ContentRegex.Count > 0)
                            {
                                paraIdea.ContentRegex.AddRange(mSecondUrl.ContentRegex);
                            }
                            paraIdea.IsContentRegex = mSecondUrl.IsContentRegex;
                            paraIdea.RegexType = mSecondUrl.RegexType;
                            return BidEnum.ECompleteStatus.eSuccess;
                        }
                        else
                        {
                            // Otherwise each configured URL is reduced to its host with GetHostUrl
                            // and added once, and empty results are skipped. Hosts from stored
                            // ideas follow.
                            foreach (var mu in mSecondUrl.SecondUrls)
                            {
                                var url = UrlValidationBase.GetHostUrl(mu, false);
                                if (!string.IsNullOrEmpty(url) && !paraIdea.IdeaUrls.Contains(url))
                                    paraIdea.IdeaUrls.Add(url);
                            }
                        }
                    }
                    // Regex settings are copied whenever a configuration exists, including one
                    // with no second URLs.
                    if (mSecondUrl.ContentRegex != null && mSecondUrl.ContentRegex.Count > 0)
                    {
                        paraIdea.ContentRegex.AddRange(mSecondUrl.ContentRegex);
                    }
                    paraIdea.IsContentRegex = mSecondUrl.IsContentRegex;
                    paraIdea.RegexType = mSecondUrl.RegexType;
                }

                if (paraIdea.MCancle.IsCancle) return ECompleteStatus.eCancle;
                // Selects the stored ideas whose GroupID equals the requested group, in this
                // account's Sogou database.
                var sqlWhere = new SqlWhere
                {
                    Connection = ConnectionSign.And,
                    ColumnName = EIdea.GroupID.ToString(),
                    Search = SearchSign.Equal,
                    Value = paraIdea.GroupId,
                };

                var accounntKey = new DBKey { Type = DBType.Sogou, Key = paraIdea.AccountId.ToString() };

                List<MIdea> mIdeaList = BidSogou.Bll.BidData.BIdeaBase.GetList(accounntKey, new List<SqlWhere> { sqlWhere });
                // No stored ideas gives ePlace_OfflineOr_NamingWrong, even if configured hosts
                // were already added, and nothing is cached then.
                if (mIdeaList == null || !(mIdeaList.Count > 0))
                    return ECompleteStatus.ePlace_OfflineOr_NamingWrong;
                // Both ShowUrl and VisitUrl contribute their host once. An idea whose two URLs
                // share a host adds a single entry, and hosts already added from the configuration
                // are not repeated.
                foreach (var mu in mIdeaList)
                {
                    if (!string.IsNullOrEmpty(mu.ShowUrl))
                    {
                        var url = UrlValidationBase.GetHostUrl(mu.ShowUrl, false);
                        if (!string.IsNullOrEmpty(url) && !paraIdea.IdeaUrls.Contains(url))
                            paraIdea.IdeaUrls.Add(url);
                    }
                    if (!string.IsNullOrEmpty(mu.VisitUrl))
                    {
                        var url = UrlValidationBase.GetHostUrl(mu.VisitUrl, false);
                        if (!string.IsNullOrEmpty(url) && !paraIdea.IdeaUrls.Contains(url))
                            paraIdea.IdeaUrls.Add(url);
                    }
                }
                // The cached list holds configured hosts followed by idea hosts, in the order
                // first seen.
                BidInstancePara.SetMGroupURLs(paraIdea);
                return ECompleteStatus.eSuccess;
            }
            catch (Exception ex)
            {
                // Any exception in the lookup is logged and reported as eError.
                BidSogouLog.BidSogou.Print.Error("获取地址数据发生错误:", ex);
                return ECompleteStatus.eError;
            }
        }
        /// <summary>
        /// 验证关键词状态
        /// </summary>
        /// <returns></returns>
        public virtual BidEnum.ECompleteStatus GetVerifyKeyword(ParaKeyword paraKeywrod)
        {
            // Keyword state is not checked against the platform; every keyword is reported as
            // eSuccess.
            return ECompleteStatus.eSuccess;
        }

        /// <summary>
        /// 验证关键词是否已经存在
        /// </summary>
        /// <returns></returns>
        public virtual bool VerifyKeywordExist(long accountid, long keywordid)
        {
            try
            {
                var accounntKey = new DBKey { Type = DBType.Sogou, Key = accountid.ToString() };
                // A keyword exists when at least one bid-keyword row with this id is stored for
                // the account. An exception is logged and reported as false, the same as not
                // found.
                List<MBidKeyword> mBidKeywordList = BBidKeyword.GetList(accounntKey, new List<long> { keywordid });
                if (mBidKeywordList != null && mBidKeywordList.Count > 0)
                    return true;
                return false;
            }
            catch (Exception ex)
            {
                BidSogouLog.BidSogou.Print.Error("检查账户(" + accountid.ToString() + ")关键词(" + keywordid.ToString() + ")状态发生错误:", ex);
                return false;
            }
        }
        /// <summary>
        /// 更新关键词价格
        /// </summary>
        /// <returns></returns>
        public virtual BidEnum.ECompleteStatus UpdateKeywodPrice(ParaUpdateKPrice paraUpdateKPrice)
        {
            try
            {

                // The account is checked first, with both flags false. Any status other than
                // eSuccess is returned unchanged and no price request is made.
                var status = BidGetAccountInf.GetValidAccountInf(paraUpdateKPrice.AccountId, false, false);
                if (status.BidStatus != Bidding.Enum.BidEnum.ECompleteStatus.eSuccess)
                    return status.BidStatus;
                var maxRequest = MaxRequest;
                // Prices below 0.01 are raised to 0.01, so 0 or -3 is sent as 0.01, while 0.01 and
                // above pass through.
                if (paraUpdateKPrice.KeywordPrice < 0.01m)
                    paraUpdateKPrice.KeywordPrice = 0.01m;

                Jwsem.sogouapi.Common.ApiResult<Jwsem.sogouapi.Model.cpcUpdateCpcRsp> apiResult = null;
                while (maxRequest > 0)
                {
                    try
                    {

                        // Only the request runs under the keyword lock; the failure is examined
                        // after the lock is released.
                        lock (anyKeywordFlag)
                        {
                            ApiHeader _Header = AppGlobal.GetAuthHeader(paraUpdateKPrice.AccountId, ETokenType.Download);
                            var _cpcService = new Jwsem.sogouapi.Api.CpcService(_Header);
                            var cpcType = new Jwsem.sogouapi.Model.cpcType();
                            cpcType.cpcId = paraUpdateKPrice.KeywordId;          //关键词Id
                            // The decimal price is converted to double for the API model.
                            cpcType.price = (double)paraUpdateKPrice.KeywordPrice;       //关键词出价

                            apiResult = _cpcService.updateCpc(new Jwsem.sogouapi.Model.cpcUpdateCpcReq()
                            {
                                cpcTypes = new List<Jwsem.sogouapi.Model.cpcType>() { cpcType }
                            });
                            // Success returns straight from inside the lock.
                            if (apiResult.status == ResultStatus.successful)
                                return ECompleteStatus.eSuccess;

                        }

                        if (apiResult.status != ResultStatus.successful && apiResult.failures.Count > 0)
                        {
                            // Only the first failure decides the outcome.
                            var fail = apiResult.failures[0];
                            if (fail == null)
                            {
                                BidSogouLog.BidInstance.Print.Error("调整关键词排名接口返回内容失败，且失败列表为空");
                                return ECompleteStatus.eAccountVerifyFail;
                            }
                            BidSogouLog.BidInstance.Print.Error("调整关键词排名接口返回内容失败，错误码：" + fail.code.ToString() + ",错误信息:" + fail.message);
                            // Code 1020027 ends the call as eKeyword_PriceIllegal, with no retry.
                            if (fail.code == 1020027L)
                            {
                                return ECompleteStatus.eKeyword_PriceIllegal;
                            }
                            else if (validErrorCodes.Contains(fail.code))
                            {
                                // Listed codes spend one attempt and pause 2 seconds before the
                                // next request, outside the lock.
                                maxRequest--;
                                Thread.Sleep(2000);
                                continue;

                            }
                            else
                                return ECompleteStatus.eAccountVerifyFail;
                        }
                        else
                        {
                            // A failed result with an empty failure list is reported as
                            // eAccountVerifyFail.
                            BidSogouLog.BidInstance.Print.Error("调整关键词排名接口返回内容失败，且失败列表为空");
                            return ECompleteStatus.eAccountVerifyFail;
                        }
                    }
                    catch (WebException ex)
                    {
                        maxRequest--;
                        Thread.Sleep(1000);
                        // Same shared attempt budget. Exhausting it through WebExceptions
                        // rethrows to the eForResultTimeout handler.
                        if (maxRequest <= 0)
                            throw ex;
                    }
                }
            }
            catch (WebException ex)
            {
                // A budget spent on WebExceptions becomes eForResultTimeout.
                BidSogouLog.BidInstance.Print.Error("获取搜狗平台调价成功失败是否成功时, 重试指定次数都还是请求超时，需要后续流程稍做休眠再做重试", ex);
                return ECompleteStatus.eForResultTimeout;
            }
            catch (Exception ex)
            {
                BidSogouLog.BidInstance.Print.Error("调整关键词排名出价发生糗怪错误:接口返回内容 若状态码为200为成功 否则失败:", ex);
                return ECompleteStatus.eAccountVerifyFail;
            }
            // Reached only when listed error codes use up the whole budget.
            BidSogouLog.BidInstance.Print.Error("调整关键词排名360-366出现流程错误");
            return ECompleteStatus.eAccountVerifyFail;
        }

        /// <summary>
        /// 获取搜索引擎广告位
        /// </summary>
        /// <returns></returns>
        public virtual BidEnum.ECompleteStatus GetAdPostionSearchEngine(Pro.Bidding.Model.Parameter.ParaSearchAdPostion paraSearchAdPostion)
        {
            //搜狗的没有该功能
            return default(BidEnum.ECompleteStatus);
        }

        /// <summary>
        /// 返回错误码是否在有效错误码内
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static bool IsExistValidCodes(long code)
        {
            // Exposes the retryable-code list to other code; for example, 10 gives true and
            // 1020027 gives false.
            return validErrorCodes.Contains(code);
        }

        internal bool IsValidCity(RegionBiddingItemSogou item)
        {
            // Codes ending in "00" are accepted untouched. Any other code needs a province web
            // code before it counts as valid.
            if (!item.Code.ToString().EndsWith("00"))
            {
                string webProvinceCode = "";
                // The parent name selects a key/code map. Every key contained in the item's Text
                // matches, and since the loop does not stop, the last matching key wins.
                if (RegionBiddingManager.CityWebCodeDic.ContainsKey(item.ParentName))
                {
                    foreach (string key in RegionBiddingManager.CityWebCodeDic[item.ParentName].Keys)
                    {
                        if (item.Text.Contains(key))
                        {
                            webProvinceCode = RegionBiddingManager.CityWebCodeDic[item.ParentName][key];
                        }
                    }
                }
                // On a match, CityCode takes the found code and WebCode becomes "0". Example: Code
                // 1001 with a matching key returns true with CityCode set, while Code 1000 returns
                // true without any change.
                if (!string.IsNullOrEmpty(webProvinceCode))
                {
                    item.CityCode = webProvinceCode;
                    item.WebCode = "0";
                }
                else
                {
                    // With no match, the item is left unchanged, the miss is logged and false is
                    // returned.
                    BidSogouLog.BidInstance.Print.Error(item.Text + "没有查到对应的省份 平台设置出价时需要该参数 暂又未做匹配地域维护");
                    return false;
                }
                return true;
            }
            else
                return true;

        }
    }
}
