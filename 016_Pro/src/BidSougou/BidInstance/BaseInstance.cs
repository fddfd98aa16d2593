/*
 * Validates Sogou ad accounts, campaigns and ad groups, collects the ad URLs of a group and
 * updates keyword bids, as the shared base of the bidding instances behind IBidInterface. Campaign
 * and group checks look in the BidInstancePara cache first. On a miss they call the Sogou API
 * under a static lock for that kind of call, retrying up to MaxRequest times when a failure code
 * is in ExistValidCodes or a WebException occurs. Successful results and some definite failure
 * results are written back to the cache, so later checks of the same id skip the service. Campaign
 * checks also work out the plan's region list and default region, and may update the stored plan
 * row, while keyword and idea URL checks read the account's local data store instead of the
 * service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Pro.Common;
using Pro.Bidding.Model.Common;
using Pro.Bidding.Model.Parameter;
using Pro.Bidding.Enum;
using Pro.Bidding.Interface;
using Pro.Bidding.SQLite;
using System.Windows;
using System.Net;
using Jwsem.sogouapi.Common;
using Jwsem.sogouapi.Api;
using Jwsem.sogouapi.Sougou.CpcGrpService;
using Jwsem.sogouapi.Sougou.CpcPlanService;
using Jwsem.sogouapi;
using System.Threading;
using Pro.BidSogou.Common;
using Pro.Bll.ProConfig.BidSougou;
using Pro.BidSqlite;
using Pro.BidSogou.BidInstance;
using Pro.Data.Config.Sqlite;
using Pro.BidSogou.Model.Config;
using Pro.Data.BidData.Sqlite;
using Pro.BidSogou.Model.BidData;
using Pro.BidSogou.Enum;
using Pro.BidSogou.Enum;
using Pro.BidSogou.Common;
using ECompleteStatus = Pro.Bidding.Enum.BidEnum.ECompleteStatus;
using EPriceRatioType = Pro.Bidding.Enum.BidEnum.EPriceRatioType;
namespace Pro.BidSogou.BidInstance
{
    /// <summary>
    /// Subclasses must supply GetAdPostionWebManager; every other public check except
    /// GetVerifyAccount is virtual, so an instance can replace a single check and keep the rest.
    /// </summary>
    public abstract class BaseInstance : IBidInterface
    {
        #region 变量定义

        /// <summary>
        /// These static objects are lock targets shared by every instance in the process, so each
        /// kind of service call (campaign, group, keyword price update, account) runs one at a time
        /// process-wide; ObjIdeaVerify is internal, so other code in the assembly can take the same
        /// lock that UpdateKeywodPrice uses.
        /// </summary>
        static object ObjVerifyCampaign = "ObjVerifyWebAdPostion";
        static object ObjVerifyAdGroup = "ObjVerifyAdGroup";
        internal static object ObjIdeaVerify = "ObjIdeaVerify";
        static object ObjVerifyIdeaUrl = "ObjVerifyIdeaUrl";
        static object ObjVerifyAccount = "ObjVerifyAccount";

        /// <summary>
        /// 最大请求次数
        /// </summary>
        public static int MaxRequest = 5;
        /// <summary>
        /// 有效的错误码
        /// </summary>
        static List<long> ExistValidCodes = new List<long>() { 1, 3 };

        #endregion
        #region 获取网站对应的推广位

        /// <summary>
        /// 抽象接口
        /// </summary>
        /// <param name="paraWebAdPostion"></param>
        /// <returns></returns>
        public abstract ECompleteStatus GetAdPostionWebManager(ParaWebAdPostion paraWebAdPostion);

        #endregion

        #region 验证账户信息有效性
        /// <summary>
        /// 验证账户信息有效性，接口中实现
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ECompleteStatus GetVerifyAccount(ParaAccount paraAccount)
        {
            try
            {
                // Account validation is handed to the shared account token cache and only its
                // BidStatus is returned; the lock lets one thread validate at a time, and any
                // exception is logged and becomes ErrorStatus.
                lock (ObjVerifyAccount)
                {
                    var result = AccountManager.AccountToken.BidGetAccountInf.GetValidAccountInf(paraAccount.AccountId, true, true);
                    return result.BidStatus;
                }
            }
            catch (Exception ex)
            {
                BidSogouLog.BidInstance.Print.Error("BaseInstance--GetVerifyAccount()", ex);
                return ECompleteStatus.ErrorStatus;
            }
        }
        #endregion

        #region 推广计划验证
        /// <summary>
        /// 验证推广
        /// </summary>
        /// <param name="paraPlan"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ECompleteStatus GetVerifyCampaign(ParaPlan paraPlan)
        {
            // Flow is cached plan, then service call with retry, then region and ratio derivation,
            // then cache write. The retry budget starts at MaxRequest (5); a retryable failure
            // code costs one attempt and a 2 s wait, a WebException costs one attempt and a 1 s
            // wait, and when the count reaches zero the loop ends and the method falls through to
            // the DataError return at the end.
            try
            {
                //判断本地是否有数据，如果有，直接取值
                ParaPlan paraTem = BidInstancePara.GetMPlan(paraPlan.PlanId);
                // On a cache hit only the price ratio is copied onto the caller's object and no
                // service call is made.
                if (paraTem != null)
                {
                    paraPlan.PriceRatio = paraTem.PriceRatio;
                    return (ECompleteStatus)paraPlan.PlanState;
                }
                int MaxRequestNum = MaxRequest;
                SogouAuthHeader authHead = AppGlobal.GetAuthHeader(paraPlan.AccountId);
                // The service client is built once with the account's auth header and reused on
                // every retry.
                ServiceCpcPlan serviceCpcPlan = new ServiceCpcPlan(authHead);
                while (MaxRequestNum > 0)
                {

                    try
                    {
                        if (paraPlan.MCancle.IsCancle)
                            return ECompleteStatus.AbortStatus;
                        CpcPlanType[] typeCpcPlanTypes = null;
                        MyResHeader typeResHeader = null;
                        lock (ObjVerifyCampaign)
                        {
                            // Cancellation is checked again after the lock is taken, because
                            // another thread may hold it through its retries; a cancel that
                            // arrives during that wait returns AbortStatus without calling the
                            // service.
                            if (paraPlan.MCancle.IsCancle)
                                return ECompleteStatus.AbortStatus;
                            typeResHeader = serviceCpcPlan.GetCpcPlanByCpcPlanId(new long[] { paraPlan.PlanId }, ref typeCpcPlanTypes);

                            //处理错误
                            if ((typeResHeader.failures != null) && (typeResHeader.failures.Count > 0))
                            {
                                // Only the first failure in the list decides the outcome.
                                MyFailure failure = typeResHeader.failures[0];
                                BidSogouLog.BidInstance.Print.Error("根据推广ID获取推广时返回错误代码:" + failure.code + "#//#:" + failure.message);

                                //判断是否取消操作
                                if (paraPlan.MCancle.IsCancle)
                                    return ECompleteStatus.AbortStatus;

                                //判断推广类型错误
                                if (failure.code == 1000011 || failure.code == 1000015)
                                {
                                    // The campaign is cached as NotExist, so later checks of the
                                    // same id return NotExist without calling the service
                                    // again.
                                    paraPlan.PlanState = (int)ECompleteStatus.NotExist;
                                    BidInstancePara.SetMPlan(paraPlan);
                                    return ECompleteStatus.NotExist;
                                }

                                //判断是否是错误代码
                                if (IsExistValidCodes(failure.code))
                                {
                                    // Codes 1 and 3 are retried after a 2 s pause, and the pause
                                    // happens while the campaign lock is still held, so other
                                    // campaign checks wait too; any other code returns DataError
                                    // and nothing is cached.
                                    MaxRequestNum--;
                                    System.Threading.Thread.Sleep(2000);
                                    continue;
                                }
                                else
                                {
                                    return ECompleteStatus.DataError;
                                }
                            }
                            // With no failures, the first array entry must describe the requested
                            // id; a null array or null entry gives DataError and is not cached.
                            if (typeCpcPlanTypes == null)
                            {
                                BidSogouLog.BidInstance.Print.Error("根据推广ID获取推广时没有返回数据");
                                return ECompleteStatus.DataError;
                            }
                            CpcPlanType t = typeCpcPlanTypes[0];
                            if (t == null)
                            {
                                BidSogouLog.BidInstance.Print.Error("找不到匹配的推广");
                                return ECompleteStatus.DataError;
                            }
                            //推广默认地域
                            VerifyRegion(t.regions, paraPlan);
                            //计划溢价
                            decimal result = new decimal(10);
                            // The ratio type is always Value here, and PriceRatio comes from the
                            // campaign's mobilePriceRate converted by ToDecimailF2.
                            paraPlan.EPriceRatioType = EPriceRatioType.Value;
                            result = t.mobilePriceRate.ToDecimailF2();
                            paraPlan.PriceRatio = result;

                            //计划状态
                            if (t.status == (int)EStatus.enable)
                                paraPlan.PlanState = (int)ECompleteStatus.ExistSucess;
                            else if (t.status == (int)EStatus.pause)
                                paraPlan.PlanState = (int)ECompleteStatus.PlanPauseStatus;
                            else
                                paraPlan.PlanState = (int)ECompleteStatus.DeleteStauts;
                            // Status mapping is enable to ExistSucess, pause to PlanPauseStatus,
                            // and every other status to DeleteStauts; the state, regions and ratio
                            // set above are cached, so later calls for this PlanId take the
                            // cache-hit branch.
                            BidInstancePara.SetMPlan(paraPlan);
                            return (ECompleteStatus)paraPlan.PlanState;
                        }


                    }
                    catch (WebException wex)
                    {
                        // A network failure costs one attempt and a 1 s wait; the loop condition
                        // stops the retries once the count reaches zero.
                        MaxRequestNum--;
                        Thread.Sleep(1000);
                        if (MaxRequestNum < 0)
                            throw wex;
                    }
                }
            }
            catch (WebException webEx)
            {
                // A WebException that escapes the loop maps to SystemErrorMsg, which keeps network
                // problems apart from data problems, which map to DataError.
                BidSogouLog.BidInstance.Print.Error("BaseInstance--GetVerifyCampaign()：", webEx);
                return ECompleteStatus.SystemErrorMsg;
            }
            catch (Exception ex)
            {
                BidSogouLog.BidInstance.Print.Error("BaseInstance--GetVerifyCampaign()：", ex);
                return ECompleteStatus.DataError;
            }
            // Reached only when the retry budget runs out without a definite answer.
            BidSogouLog.BidInstance.Print.Error("推广-----无法获得推广投放地域的原因，可能是请求失败！");
            return ECompleteStatus.DataError;
        }

        /// <summary>
        /// 推广溢价地域处理
        /// </summary>
        /// <param name="regions"></param>
        /// <param name="paraPlan"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void VerifyRegion(int[] regions, ParaPlan paraPlan)
        {
            // A campaign with no regions takes the account's settings: the account row supplies
            // both the default region and the full region array.
            if (regions == null || regions.Length == 0)
            {  //推广地域处理

                int[] RegionArr = null;
                paraPlan.DefaultRegion = Pro.BidSogou.Bll.BidData.BAccount.GetDefalutRegion(new DBKey() { Type = DBType.DirSys, Key = paraPlan.AccountId.ToString() }, out RegionArr);
                paraPlan.Regions = RegionArr.ToList();
            }
            else
            {
                // Otherwise the first listed region decides the path: a first value of 1 makes
                // 1000 the default and replaces the region list with every region known to
                // RegionBiddingManager.
                List<int> lists = regions.ToList();
                paraPlan.DefaultRegion = lists[0];
                if (paraPlan.DefaultRegion == 1)
                {//全国
                    paraPlan.DefaultRegion = 1000;
                    paraPlan.Regions = RegionBiddingManager.GetRegions();
                }
                else
                {
                    // For any other list, duplicates are dropped in first-seen order and the
                    // smallest code becomes the default; e.g. [310, 110, 310] gives Regions [310,
                    // 110] and DefaultRegion 110, before any city expansion below and before the
                    // stored default is considered.
                    List<int> listsTemp = new List<int>();
                    int tem = lists[0];
                    foreach (int i in lists)
                    {
                        if (!listsTemp.Contains(i)) listsTemp.Add(i);
                        if (tem > i)
                            tem = i;

                        #region 区县处理
                        //区县
                        MRegionCodeItem model = RegionBiddingManager.GetRegionItemByCode(i.ToString());
                        // A region whose item has an empty parentareacode counts as top-level, and
                        // its city regions from GetCityRegions are appended without duplicates;
                        // codes with no item (null) are kept but not expanded.
                        if (model != null && model.parentareacode == "")
                        {

                            List<RegionBiddingItemSogou> list = RegionBiddingManager.GetCityRegions(i.ToString());
                            if (list != null && list.Count > 0)
                                foreach (RegionBiddingItemSogou regionBidding in list)
                                {
                                    if (!listsTemp.Contains(regionBidding.Code))
                                        listsTemp.Add(regionBidding.Code);
                                }
                        }
                        #endregion
                    }
                    // The smallest code is only a candidate default, because VerifyDefalutRegion
                    // can still keep the plan's stored default instead.
                    paraPlan.DefaultRegion = tem;
                    paraPlan.Regions = listsTemp;
                }
            }

            //修改默认地域获取的方式和地域竞价一致
            paraPlan.DefaultRegion = VerifyDefalutRegion(paraPlan, paraPlan.DefaultRegion, paraPlan.Regions);
        }

        /// <summary>
        /// Reconciles the computed default region with the one stored on the plan row. The stored
        /// default is kept if it appears in the region list; otherwise the computed one replaces it
        /// and is written back with IsDefaultRegion set. E.g. with computed 110 and regions [310,
        /// 110], a stored 310 is kept, while a stored 200 is replaced by 110 and the row is
        /// updated. Equal values write nothing, and the plan row must already exist locally, since
        /// the first result is read without a check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int VerifyDefalutRegion(ParaPlan paraPlan, int DefaultRegion, List<int> lRegion)
        {
            bool IsExit = false;
            List<MPlan> list = new List<MPlan>();
            list = Pro.BidSogou.Bll.BidData.BPlan.GetListByPlanIds(new DBKey() { Type = DBType.DirSys, Key = paraPlan.AccountId.ToString() }, new List<string>() { paraPlan.PlanId.ToString() }, new ColumnName.EPlan[] { });
            int defaultregion = list[0].DefaultRegion.ToInt();
            if (defaultregion != DefaultRegion)
            {
                foreach (int i in lRegion)
                {
                    if (i == defaultregion)
                    {
                        IsExit = true;
                        break;
                    }
                }
                if (!IsExit)
                {
                    defaultregion = DefaultRegion;
                    list[0].SetDefaultRegion(defaultregion.ToString());
                    list[0].IsDefaultRegion = true;
                    Pro.BidSogou.Bll.BidData.BPlanBase.Update(new DBKey() { Type = DBType.DirSys, Key = paraPlan.AccountId.ToString() }, list[0]);
                }
            }
            return defaultregion;
        }
        #endregion

        #region 网站推广_单元验证

        /// <summary>
        /// 单元验证
        /// </summary>
        /// <param name="paraGroup"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ECompleteStatus GetVerifyAdGroup(ParaGroup paraGroup)
        {
            // Follows the same cache-then-service pattern as GetVerifyCampaign but with the group
            // service and group lock, its own status mapping and its own fallbacks: exceptions
            // other than WebException and a used-up retry budget both give RefuseStatus.
            try
            {
                //判断本地是否有数据，如果有，直接取值
                ParaGroup paraTemGroup = BidInstancePara.GetMGroup(paraGroup.GroupId);
                if (paraTemGroup != null)
                {
                    // On a cache hit both the group price and the ratio are copied, and no request
                    // is sent.
                    paraGroup.GroupPrice = paraTemGroup.GroupPrice;
                    paraGroup.PriceRatio = paraTemGroup.PriceRatio;
                    return (ECompleteStatus)paraGroup.GroupState;
                }
                int MaxRequestNum = MaxRequest;
                SogouAuthHeader authHead = AppGlobal.GetAuthHeader(paraGroup.AccountId);
                ServiceCpcGrp serviceCpcGrp = new ServiceCpcGrp(authHead);
                while (MaxRequestNum > 0)
                {

                    try
                    {
                        if (paraGroup.MCancle.IsCancle)
                            return ECompleteStatus.AbortStatus;

                        CpcGrpType[] typeCpcGrpTypes = new CpcGrpType[] { };
                        MyResHeader typeResHeader = null;
                        lock (ObjVerifyAdGroup)
                        {
                            // This re-check matters for the same reason as in the campaign check:
                            // a cancel that arrives while waiting for the group lock skips the
                            // service call.
                            if (paraGroup.MCancle.IsCancle)
                                return ECompleteStatus.AbortStatus;
                            typeResHeader = serviceCpcGrp.GetCpcGrpByCpcGrpId(new long[] { paraGroup.GroupId }, ref typeCpcGrpTypes);

                            //处理错误
                            if ((typeResHeader.failures != null))
                            {

                                if (typeResHeader.failures != null)
                                {
                                    if ((typeResHeader.failures != null) && (typeResHeader.failures.Count > 0))
                                    {
                                        // Only the first failure decides: codes 1000012 and
                                        // 1000016 are cached as DeleteStauts so the group is not
                                        // requested again, codes 1 and 3 are retried after 2 s
                                        // inside the lock, and any other code returns ErrorStatus
                                        // without caching.
                                        MyFailure failure = typeResHeader.failures[0];

                                        BidSogouLog.BidInstance.Print.Error("根据组ID获取组时返回错误代码:" + failure.code + "#//#:" + failure.message);

                                        //判断是否取消操作
                                        if (paraGroup.MCancle.IsCancle)
                                            return ECompleteStatus.AbortStatus;

                                        //判断组类型错误
                                        if (failure.code == 1000012 || failure.code == 1000016)
                                        {
                                            paraGroup.GroupState = (int)ECompleteStatus.DeleteStauts;
                                            BidInstancePara.SetMGroup(paraGroup);
                                            return ECompleteStatus.DeleteStauts;
                                        }

                                        //判断是否是错误代码
                                        if (IsExistValidCodes(failure.code))
                                        {
                                            MaxRequestNum--;
                                            System.Threading.Thread.Sleep(2000);
                                            continue;
                                        }

                                    }
                                    return ECompleteStatus.ErrorStatus;

                                }
                                BidSogouLog.BidInstance.Print.Error("根据组ID获取组时没有返回数据");
                                return ECompleteStatus.ErrorStatus;
                            }
                            if (typeCpcGrpTypes == null)
                            {
                                BidSogouLog.BidInstance.Print.Error("根据组ID获取组时没有返回数据");
                                return ECompleteStatus.ErrorStatus;
                            }
                            CpcGrpType t = typeCpcGrpTypes[0];
                            if (t == null)
                            {
                                BidSogouLog.BidInstance.Print.Error("找不到匹配的组ID");
                                return ECompleteStatus.ErrorStatus;
                            }
                            //单元溢价   0
                            paraGroup.PriceRatio = new decimal();

                            //单元状态
                            switch ((ModelStatus)System.Enum.Parse(typeof(ModelStatus), Convert.ToString(t.status)))
                            {
                                // The numeric status is turned into a ModelStatus by parsing its
                                // decimal string, so Enum.Parse accepts any number; only enable
                                // also records maxPrice as GroupPrice, and values without a named
                                // case fall to RefuseStatus.
                                case ModelStatus.enable:
                                    //定价
                                    paraGroup.GroupPrice = t.maxPrice.ToDecimailF2();
                                    //状态
                                    paraGroup.GroupState = (int)ECompleteStatus.ExistSucess;
                                    break;
                                case ModelStatus.pause: paraGroup.GroupState = (int)ECompleteStatus.GroupPauseStatus; break;
                                case ModelStatus.delete: paraGroup.GroupState = (int)ECompleteStatus.DeleteStauts; break;
                                case ModelStatus.planpause: paraGroup.GroupState = (int)ECompleteStatus.PlanPauseStatus; break;
                                default: paraGroup.GroupState = (int)ECompleteStatus.RefuseStatus; break;
                            }

                            // Every mapped state is cached, including pause and delete, together
                            // with the zero ratio set above.
                            BidInstancePara.SetMGroup(paraGroup);
                            return (ECompleteStatus)paraGroup.GroupState;
                        }
                    }
                    catch (WebException wex)
                    {
                        // A network failure costs one attempt and a 1 s wait, as in the campaign
                        // check.
                        MaxRequestNum--;
                        Thread.Sleep(1000);
                        if (MaxRequestNum < 0)
                            throw wex;
                    }
                }
            }
            catch (WebException webEx)
            {
                // Network errors give SystemErrorMsg, while any other exception gives
                // RefuseStatus.
                BidSogouLog.BidInstance.Print.Error("BaseInstance--GetVerifyAdGroup()：", webEx);
                return ECompleteStatus.SystemErrorMsg;
            }
            catch (Exception ex)
            {

                BidSogouLog.BidInstance.Print.Error("BaseInstance--GetVerifyAdGroup()：", ex);
                return ECompleteStatus.RefuseStatus;
            }
            // Reached when the retries run out without a definite answer.
            BidSogouLog.BidInstance.Print.Error("单元-----无法获得组的原因，请求失败！");
            return ECompleteStatus.RefuseStatus;
        }

        #endregion



        #region 网站推广_验证_创意URL
        /// <summary>
        /// 当前计划创意URL验证
        /// </summary>
        /// <param name="paraIdea"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ECompleteStatus GetIdeaUrls(ParaIdea paraIdea)
        {
            // Builds the list of hosts that the group's ads point to. The list comes from the
            // cache for GroupId, or else from the account's second-level URL settings and the
            // group's stored ideas. On a miss, results are appended to paraIdea.IdeaUrls without
            // clearing it, and duplicates are skipped.
            try
            {
                if (paraIdea.MCancle.IsCancle)
                    return ECompleteStatus.AbortStatus;
                //判断本地是否有数据，如果有，直接取值
                ParaIdea paraTemGroUrls = BidInstancePara.GetMGroupURLs(paraIdea.GroupId);
                if (paraTemGroUrls != null)
                {
                    // A cache hit replaces the caller's list rather than merging with it, and also
                    // copies the only-second-URL flag.
                    paraIdea.IdeaUrls.Clear();
                    paraIdea.IsOnlySecondUrl = paraTemGroUrls.IsOnlySecondUrl;
                    paraIdea.IdeaUrls.AddRange(paraTemGroUrls.IdeaUrls);
                    return ECompleteStatus.ExistSucess;
                }
                #region 二级域名

                MSecondUrl ms = BidSecondUrlConfig.GetSecondUrl(paraIdea.AccountId);
                if (ms != null)
                {
                    //只投放二级域名处理
                    if (ms.SecondUrls != null && ms.SecondUrls.Count > 0)
                    {
                        // When the account is set to use only its second-level URLs, those URLs
                        // are used as given (not reduced to hosts), the result is cached, and the
                        // idea rows are never read.
                        if (ms.IsOnlySecondUrl)
                        {
                            paraIdea.IdeaUrls.AddRange(ms.SecondUrls);
                            paraIdea.IsOnlySecondUrl = true;
                            BidInstancePara.SetMGroupURLs(paraIdea);
                            return ECompleteStatus.ExistSucess;
                        }
                        foreach (string sstr in ms.SecondUrls)
                        {
                            // Otherwise each second-level URL adds its host; empty hosts and hosts
                            // already in the list are skipped.
                            string url = UrlAdValidation.GetHostUrl(sstr);
                            if (!string.IsNullOrEmpty(url) && !paraIdea.IdeaUrls.Contains(url))
                                paraIdea.IdeaUrls.Add(url);
                        }
                    }

                    // The content regex list, flag and type are copied whenever settings exist,
                    // even if there are no second-level URLs.
                    if (ms.ContentRegex != null && ms.ContentRegex.Count > 0)
                    {
                        paraIdea.ContentRegex.AddRange(ms.ContentRegex);
                    }
                    paraIdea.IsContentRegex = ms.IsContentRegex;
                    paraIdea.RegexType = ms.RegexType;
                }
                #endregion



                if (paraIdea.MCancle.IsCancle)
                    return ECompleteStatus.AbortStatus;
                SqlWhere sqlWhere = new SqlWhere() { Connection = ConnectionSign.NONE, ColumnName = ColumnName.EIdea.GroupID.ToString(), Search = SearchSign.Equal, Value = paraIdea.GroupId };
                DBKey key = new DBKey() { Type = DBType.DirSys, Key = paraIdea.AccountId.ToString() };
                // All stored ideas of the group are read from the account's local store, with no
                // ordering, paging or further filter.
                List<MIdea> list = Pro.BidSogou.Bll.BidData.BIdeaBase.GetList(key, new List<SqlWhere>() { sqlWhere }, null, null, null, null);
                //推广都关闭时
                if (list == null || (!(list.Count > 0)))
                {
                    // A group with no stored ideas returns NotExist and is not cached, so the next
                    // call reads the store again.
                    return ECompleteStatus.NotExist;
                }
                // Both the display URL and the visit URL add their hosts; e.g. two ideas whose
                // four URLs share one host add that host once.
                foreach (MIdea m in list)
                {
                    if (!string.IsNullOrEmpty(m.ShowUrl))
                    {
                        string url = UrlAdValidation.GetHostUrl(m.ShowUrl);
                        if (!string.IsNullOrEmpty(url) && !paraIdea.IdeaUrls.Contains(url))
                            paraIdea.IdeaUrls.Add(url);
                    }
                    if (!string.IsNullOrEmpty(m.VisitUrl))
                    {
                        string url = UrlAdValidation.GetHostUrl(m.VisitUrl);
                        if (!string.IsNullOrEmpty(url) && !paraIdea.IdeaUrls.Contains(url))
                            paraIdea.IdeaUrls.Add(url);
                    }
                }
                // The merged list, including any second-level hosts added above, is cached for the
                // group.
                BidInstancePara.SetMGroupURLs(paraIdea);
                return ECompleteStatus.ExistSucess;
            }
            catch (Exception ex)
            {
                // Errors here go to the BidSogou log rather than the BidInstance log, and become
                // SystemErrorMsg.
                BidSogouLog.BidSogou.Print.Error("BaseInstance--GetIdeaUrls()：", ex);
                return ECompleteStatus.SystemErrorMsg;
            }
        }
        #endregion

        #region 网站推广_验证关键词

        /// <summary>
        /// 验证关键词，注意，此方法仅完成关键词重要内容验证，比如名称是否符合规格等。
        /// </summary>
        /// <param name="paraKeywrod">验证关键词时的入参</param>
        /// <returns>检查完关键词后的状态，必须是枚举指定的状态</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ECompleteStatus GetVerifyKeyword(ParaKeyword paraKeywrod)
        {
            // No check is made here, so every keyword passes unless a subclass overrides this.
            return ECompleteStatus.ExistSucess;
        }



        /// <summary>
        /// 获取账户下关键词id是否存在
        /// </summary>
        /// <param name="accountid"></param>
        /// <param name="keywordid"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool VerifyKeywordExist(long accountid, long keywordid)
        {
            try
            {
                // Existence is judged only from the account's local keyword store, not from the
                // service, and a lookup error counts as absent.
                DBKey key = new DBKey() { Type = DBType.DirSys, Key = accountid.ToString() };
                List<MBidKeyword> list = Pro.BidSogou.Bll.BidData.BBidKeyword.GetList(key, new List<long> { keywordid });
                if (list == null || (!(list.Count > 0)))
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                BidSogouLog.BidSogou.Print.Error("BaseInstance--GetVerifyKeyword方法：", ex);
                return false;
            }
        }
        #endregion



        #region 网站推广_更新关键词出价

        /// <summary>
        /// 更新关键词出价
        /// </summary>
        /// <param name="paraUpdateKPrice">更新入参</param>
        /// <returns>完成状态，必须是枚举指定的状态</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ECompleteStatus UpdateKeywodPrice(ParaUpdateKPrice paraUpdateKPrice)
        {
            try
            {
                // The account is validated first; any status other than ExistSucess is passed
                // straight back and no request is sent.
                MBidAccount account = AccountManager.AccountToken.BidGetAccountInf.GetValidAccountInf(paraUpdateKPrice.AccountId, false, false);
                if (account.BidStatus != ECompleteStatus.ExistSucess)
                    return account.BidStatus;

                int MaxRequestNum = MaxRequest;
                // Prices at or below 0.01 are raised to 0.01; e.g. 0 or 0.005 becomes 0.01, while
                // 0.02 is sent unchanged.
                if (paraUpdateKPrice.KeywordPrice <= 0.01)
                    paraUpdateKPrice.KeywordPrice = 0.01;
                MyResHeader typeResHeader = null;
                SogouAuthHeader authHead = AppGlobal.GetAuthHeader(paraUpdateKPrice.AccountId);
                ServiceCpc serviceCpc = new ServiceCpc(authHead);
                Jwsem.sogouapi.Sogou.CpcService.CpcType[] CpcTypes = null;
                while (MaxRequestNum > 0)
                {

                    try
                    {
                        // The one-item request array is rebuilt on every attempt, because
                        // UpdateCpc takes it by ref and can replace it.
                        lock (ObjIdeaVerify)
                        {
                            // 构建参数
                            CpcTypes = new Jwsem.sogouapi.Sogou.CpcService.CpcType[1];
                            CpcTypes[0] = new Jwsem.sogouapi.Sogou.CpcService.CpcType();
                            CpcTypes[0].cpcId = paraUpdateKPrice.KeywordId;
                            // The Specified flags must be true for the XML serializer to include
                            // the id and price in the request.
                            CpcTypes[0].cpcIdSpecified = true;
                            CpcTypes[0].price = paraUpdateKPrice.KeywordPrice;
                            CpcTypes[0].priceSpecified = true;

                            // 向服务器更新出价
                            typeResHeader = serviceCpc.UpdateCpc(ref CpcTypes);
                            // A null failures list is the only success signal; the array returned
                            // by ref is not inspected.
                            if (typeResHeader.failures == null)
                            {
                                return ECompleteStatus.ExistSucess;
                            }
                        }


                        //处理错误
                        if (typeResHeader != null && typeResHeader.failures != null && typeResHeader.failures.Count > 0)
                        {
                            // Failure handling runs after the lock is released, so the retry sleep
                            // below does not block other price updates.
                            MyFailure failure = typeResHeader.failures[0];
                            if (failure == null)
                            {
                                BidSogouLog.BidInstance.Print.Error("BaseInstance--UpdateKeywodPrice方法：出价失败，返回0");
                                return ECompleteStatus.ErrorStatus;
                            }

                            BidSogouLog.BidInstance.Print.Error("出价失败:" + failure.code + "#//#:" + failure.message);

                            //判断是没有足够账户余额报错
                            if (failure.code == 1020027)
                            {
                                // This code returns CariliouError at once and is never retried.
                                return ECompleteStatus.CariliouError;
                            }

                            //判断是否是错误代码
                            if (IsExistValidCodes(failure.code))
                            {
                                // Codes 1 and 3 cost one attempt and a 2 s wait, then the request
                                // is rebuilt and sent again.
                                MaxRequestNum--;
                                System.Threading.Thread.Sleep(2000);
                                continue;
                            }
                            return ECompleteStatus.ErrorStatus;
                        }
                        // A response whose failure list is present but empty ends here with
                        // ErrorStatus.
                        BidSogouLog.BidInstance.Print.Error("方法UpdateKeywodPrice：" +
                        "更新关键词出价失败---出价失败(无任务返回结果)");
                        return ECompleteStatus.ErrorStatus;
                    }
                    catch (WebException wex)
                    {
                        // A network failure costs one attempt and a 1 s wait before the next try.
                        MaxRequestNum--;
                        Thread.Sleep(1000);
                        if (MaxRequestNum < 0)
                            throw wex;
                    }
                }
            }
            catch (WebException webEx)
            {
                // A WebException that escapes the loop gives SystemErrorMsg, while any other
                // exception gives ErrorStatus.
                BidSogouLog.BidInstance.Print.Error("BaseInstance--UpdateKeywodPrice方法：", webEx);
                return ECompleteStatus.SystemErrorMsg;
            }
            catch (Exception ex)
            {
                BidSogouLog.BidInstance.Print.Error("BaseInstance--UpdateKeywodPrice方法：", ex);
                return ECompleteStatus.ErrorStatus;
            }
            // Reached when every attempt was used on retryable codes or network errors.
            BidSogouLog.BidInstance.Print.Error("方法UpdateKeywodPrice：" +
                "更新关键词出价失败---请求失败");
            return ECompleteStatus.ErrorStatus;
        }


        #endregion

        #region 获取搜索引擎推广位验证
        /// <summary>
        /// 获取搜索引擎推广位验证：暂时保留
        /// </summary>
        /// <param name="paraSearchAdPostion">搜索引擎推广位验证入参</param>
        /// <returns>查询状态</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ECompleteStatus GetAdPostionSearchEngine(ParaSearchAdPostion paraSearchAdPostion)
        {
            // Returns the zero value of ECompleteStatus, whichever member that is; a subclass must
            // override this to get a real check.
            return default(ECompleteStatus);
        }
        #endregion

        #region 验证找到该错误代码有效
        /// <summary>
        /// 验证找到该错误代码有效
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsExistValidCodes(long code)
        {
            // Codes 1 and 3 are the only failures that the retry loops in this class treat as
            // worth retrying; any other code ends the request.
            return ExistValidCodes.Contains(code);
        }



        /// <summary>
        /// Resolves a city code for a region whose code does not end in "00". It looks up the
        /// parent name in CityWebCodeDic and takes the value of any key contained in the region
        /// text, with the last matching key winning. On a match, CityCode is set, WebCode becomes
        /// "0" and true is returned; no match is logged and returns false. Codes ending in "00" are
        /// left unchanged and return true, e.g. 110100 passes directly while 110105 needs a match.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool IsNoNumberRegionBidding(RegionBiddingItemSogou o)
        {


            if (!o.Code.ToString().EndsWith("00"))
            {
                //省下的地域
                string n = "";
                // A parent name that is not in the dictionary leaves n empty, so the method logs
                // the mismatch and returns false.
                if (RegionBiddingManager.CityWebCodeDic.ContainsKey(o.ParentName))
                    foreach (string key in RegionBiddingManager.CityWebCodeDic[o.ParentName].Keys)
                    {
                        if (o.Text.Contains(key))
                        {
                            n = RegionBiddingManager.CityWebCodeDic[o.ParentName][key];
                        }
                    }
                if (!string.IsNullOrEmpty(n))
                {
                    o.CityCode = n;
                    o.WebCode = "0";
                }
                else
                {
                    BidSogouLog.BidInstance.Print.Error("出价账户地域:" + o.Text + "匹配出价地域错误");
                    return false;
                }
                return true;

            }
            else
                return true;

        }
        #endregion

    }
}
