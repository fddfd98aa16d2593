/*
 * Works out the ad regions that a set of plans has in common, and also lists the regions of each
 * plan found through keywords. Plans are first loaded per account, with each account ID turned
 * into a user database key. GetRegionsByKeywordid, GetRepeatRegionsByPlanid and
 * GetRegionsByAccountDic pass their pooled plans to GetRegionsFromPlanSetting. That method keeps
 * only the regions every counted plan covers and groups them by province. GetPlanRegion maps
 * keywords to plans and passes the plans to GetPlanRegions, which returns each plan's own region
 * list. Every public method logs and swallows exceptions, returning whatever result it had built,
 * which is usually empty.
 */
using Pro.Bidding.SQLite;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;
using Pro.BidSqlite;
using Pro.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Pro.BidShenma.Common.BidOperation
{
    /// <summary>
    /// Holds only static methods and keeps no state between calls; the per-account region lookup in
    /// GetRegionsFromPlanSetting lives only for one call.
    /// </summary>
    public class BidGetPlanRegions
    {
        /// <summary>
        /// 根据关键词找计划地域
        /// </summary>
        /// <param name="dickeywordids"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<int, MRegionProvinceItem> GetRegionsByKeywordid(Dictionary<long, List<long>> dickeywordids)
        {
            // The result is created before the try, so null input, a failed lookup or an exception
            // all give an empty dictionary, never null.
            Dictionary<int, MRegionProvinceItem> result = new Dictionary<int, MRegionProvinceItem>();
            try
            {
                if (dickeywordids == null)
                {
                    return result;
                }
                List<MPlan> deal_rqPlan = new List<MPlan>();
                // Each key becomes a user database key, and the IDs in its list go to
                // BPlan.GetListByIds; plans from all accounts are pooled, so the common regions
                // span every account.
                foreach (long item in dickeywordids.Keys)
                {
                    List<MPlan> item_plan_list = BPlan.GetListByIds(new DBKey()
                    {
                        Type = DBType.User,
                        Key = item.ToString()
                    }, dickeywordids[item].ToArray());
                    deal_rqPlan.AddRange(item_plan_list);
                }
                // An empty pool returns an empty dictionary here, whereas GetRegionsByAccountDic
                // passes an empty pool on and gets every province back.
                if (deal_rqPlan == null || deal_rqPlan.Count <= 0)
                {
                    BidShenmaLog.Common.Print.Error("获取计划关键词投放地域关联关系数据失败");
                    return result;
                }
                result = GetRegionsFromPlanSetting(deal_rqPlan);
            }
            catch (Exception ex)
            {
                BidShenmaLog.Common.Print.Error("根据关键词找计划地域出错", ex);
            }
            return result;
        }


        /// <summary>
        /// 根据计划列表获得区域信息
        /// </summary>
        /// <param name="Planids"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<int, MRegionProvinceItem> GetRepeatRegionsByPlanid(DBKey adbkey, List<long> Planids)
        {
            Dictionary<int, MRegionProvinceItem> result = new Dictionary<int, MRegionProvinceItem>();
            try
            {
                if (Planids == null)
                {
                    return result;
                }
                // The caller supplies the database key, so all plan IDs are looked up in that one
                // database.
                List<MPlan> deal_rqPlan = BPlan.GetRepeatByPlanIds(adbkey, Planids.ToArray());
                // Only null stops here; an empty list goes on to GetRegionsFromPlanSetting, where
                // no counted plan means the result is every province with all its cities.
                if (deal_rqPlan == null)
                {
                    BidShenmaLog.Common.Print.Error("获取计划关键词投放地域关联关系数据失败");
                    return result;
                }
                result = GetRegionsFromPlanSetting(deal_rqPlan);
            }
            catch (Exception ex)
            {
                BidShenmaLog.Common.Print.Error("根据关键词找计划地域出错", ex);
            }
            return result;
        }

        /// <summary>
        /// 根据账户拼接的操作字典找账户的地域信息
        /// </summary>
        /// <param name="TarList"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<int, MRegionProvinceItem> GetRegionsByAccountDic(Dictionary<long, List<long>> TarList)
        {
            Dictionary<int, MRegionProvinceItem> result = new Dictionary<int, MRegionProvinceItem>();
            try
            {
                if (TarList == null)
                {
                    return result;
                }
                List<MPlan> deal_rqPlan = new List<MPlan>();
                // Same flow as GetRegionsByKeywordid: the key is the account ID used for the
                // database key, and the value is the IDs passed to BPlan.GetListByIds.
                foreach (KeyValuePair<long, List<long>> item in TarList)
                {
                    DBKey adbkey = new DBKey()
                    {
                        Type = DBType.User,
                        Key = item.Key.ToString()
                    };
                    deal_rqPlan.AddRange(BPlan.GetListByIds(adbkey, item.Value.ToArray()));
                }
                // deal_rqPlan is built locally, so an empty pool is passed on and comes back as
                // every province with all its cities.
                if (deal_rqPlan == null)
                {
                    BidShenmaLog.Common.Print.Error("获取计划关键词投放地域关联关系数据失败");
                    return result;
                }
                result = GetRegionsFromPlanSetting(deal_rqPlan);
            }
            catch (Exception ex)
            {
                BidShenmaLog.Common.Print.Error("根据关键词找计划地域出错", ex);
            }
            return result;
        }
        /// <summary>
        /// 根据关键词获得计划
        /// </summary>
        /// <param name="dickeywordids"></param>
        /// <param name="kPlan"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<long, List<int>> GetPlanRegion(Dictionary<long, List<long>> dickeywordids, out Dictionary<long, List<long>> kPlan)
        {
            Dictionary<long, List<int>> result = new Dictionary<long, List<int>>();
            // kPlan maps plan ID to keyword IDs and is set before the try, so callers always get a
            // non-null map; it may hold partial data if an exception occurs after some accounts
            // were read.
            kPlan = new Dictionary<long, List<long>>();//计划ID:关键词ID[k_p]
            try
            {
                if (dickeywordids == null)
                {
                    return result;
                }
                List<MPlan> deal_rqPlan = new List<MPlan>();
                foreach (long accountid in dickeywordids.Keys)
                {
                    // Only KeywordID and PlanID are loaded, which is all that grouping keywords by
                    // plan needs.
                    List<MBidKeyword> tmp_data = BBidKeyword.GetList(new DBKey()
                    {
                        Type = DBType.User,
                        Key = accountid.ToString()
                    }, dickeywordids[accountid].ToList(), new EBidKeyword[]
                    {
                        EBidKeyword.KeywordID,
                        EBidKeyword.PlanID
                    });
                    foreach (MBidKeyword item in tmp_data)
                    {
                        // Groups keywords under their plan, e.g. keywords 11 and 12 in plan 5 give
                        // kPlan[5] = [11, 12].
                        if (kPlan.ContainsKey(item.PlanID))
                        {
                            kPlan[item.PlanID].Add(item.KeywordID);
                        }
                        else
                        {
                            kPlan.Add(item.PlanID, new List<long>
                            {
                                item.KeywordID
                            });
                        }
                    }

                    // kPlan is shared across accounts, so the In filter for a later account also
                    // carries plan IDs gathered under earlier accounts; only the plan ID and
                    // region columns are loaded.
                    List<MPlan> item_tmp_Plan = BPlanBase.GetList(new DBKey()
                    {
                        Type = DBType.User,
                        Key = accountid.ToString()
                    }, new List<BidSqlite.SqlWhere>()
                    {
                        new BidSqlite.SqlWhere()
                        {
                            ColumnName = EPlan.PlanId.ToString(),
                            Search = SearchSign.In,
                            Value = kPlan.Keys.ToArray()
                        }
                    }, null, null, null, new EPlan[]
                        {
                            EPlan.PlanId,
                            EPlan.Regions,
                            EPlan.DefaultRegion,
                            EPlan.IsAccountRegions
                        });
                    deal_rqPlan.AddRange(item_tmp_Plan);
                }
                if (deal_rqPlan == null || deal_rqPlan.Count <= 0)
                {
                    BidShenmaLog.Common.Print.Error("获取计划关键词投放地域关联关系数据失败");
                    return result;
                }
                // Unlike GetRegionsFromPlanSetting, GetPlanRegions keeps one region list per plan
                // instead of intersecting them.
                result = GetPlanRegions(deal_rqPlan);
            }
            catch (Exception ex)
            {
                BidShenmaLog.Common.Print.Error("根据关键词找计划地域出错", ex);
            }
            return result;
        }
        /// <summary>
        /// 根据关键词处理计划地域print
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<long, List<int>> GetPlanRegions(List<MPlan> ds)
        {
            // Regions are read here as a JSON-style list of string codes and turned into ints.
            Dictionary<long, List<int>> dic = new Dictionary<long, List<int>>();
            Dictionary<long, string> defDic = new Dictionary<long, string>();//账户地域
            foreach (MPlan planitem in ds)
            {
                List<int> regions = new List<int>();//投放地域
                List<string> planRegions = planitem.Regions.Deserialize<List<string>>();
                if (planRegions == null) continue;
                // A plan whose only code is the whole-country code hits continue before dic.Add,
                // so it gets no entry in the returned map.
                if (planRegions.Count == 1 && planRegions[0] == RegionManagerSHC.AllRegionItem.areacode.ToString())
                {
                    regions.Add(planRegions[0].ToInt());
                    continue;//全国不缓存
                }
                foreach (string item in planRegions)
                {
                    regions.Add(item.ToInt());
                    MRegionCodeItem code = RegionManagerSHC.GetRegionItemByCode(item.ToInt());
                    if (code == null) continue;
                    // A province code (arealevel 0) is followed by all of its cities, e.g. Regions
                    // ["P"] with cities C1 and C2 gives [P, C1, C2].
                    if (code.arealevel == 0)
                    {
                        List<MRegionCodeItem> cityCodes = RegionManagerSHC.GetCityRegions(item.ToInt());
                        if (cityCodes != null && cityCodes.Count > 0)
                        {
                            foreach (MRegionCodeItem city in cityCodes)
                                regions.Add(city.areacode);
                        }
                    }
                }
                // Add throws on a repeated PlanId; GetPlanRegion catches and logs it and returns
                // its still-empty result.
                dic.Add(planitem.PlanId, regions);
            }
            return dic;
        }

        #region 计划关键词地域
        /// <summary>
        /// Intersects the regions of the given plans and returns them grouped as province code to
        /// province item with its cities; plans with empty regions fall back to their account's
        /// regions.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<int, MRegionProvinceItem> GetRegionsFromPlanSetting(List<MPlan> ds)
        {
            #region 默认地域
            int total = 0;
            List<MRegionCodeItem> defaultCodeList = new List<MRegionCodeItem>();
            Dictionary<int, int> receiveregionscount = new Dictionary<int, int>();
            List<MRegionProvinceItem> receivergionsrenyi = new List<MRegionProvinceItem>();
            Dictionary<int, MRegionProvinceItem> reciverslist = new Dictionary<int, MRegionProvinceItem>();
            Dictionary<long, string> defDic = new Dictionary<long, string>();//账户地域
            #endregion
            #region account region
            foreach (MPlan planitem in ds)
            {
                List<int> regions = new List<int>();//投放地域
                List<int> planRegions = planitem.Regions.Deserialize<List<int>>();
                // A plan whose regions deserialize to null is skipped and not counted, so it
                // places no limit on the intersection.
                if (planRegions == null) continue;
                // Empty plan regions mean the account's regions apply; they are read once per
                // account and cached in defDic for the rest of this call.
                if (planRegions.Count == 0)
                {
                    if (!defDic.ContainsKey(planitem.AccountID))
                    {
                        MAccount account = BAccount.GetList(new DBKey()
                        {
                            Type = DBType.User,
                            Key = planitem.AccountID.ToString()
                        }, new EAccount[] { });
                        defDic[planitem.AccountID] = account.Regions;
                    }
                    planRegions = defDic[planitem.AccountID].Deserialize<List<int>>();
                }
                // A whole-country plan continues before total++, so it limits nothing; if every
                // plan is whole-country, total stays 0.
                if (planRegions.Count == 1 && planRegions[0] == RegionManagerSHC.AllRegionCode)
                {
                    regions.Add(planRegions[0]);
                    continue;//全国不缓存
                }
                foreach (int item in planRegions)
                {
                    regions.Add(item);
                    MRegionCodeItem code = RegionManagerSHC.GetRegionItemByCode(item);
                    if (code == null) continue;
                    if (code.arealevel == 0)
                    {
                        List<MRegionCodeItem> cityCodes = RegionManagerSHC.GetCityRegions(item);
                        if (cityCodes != null && cityCodes.Count > 0)
                        {
                            foreach (MRegionCodeItem city in cityCodes)
                                regions.Add(city.areacode);
                        }
                    }
                }
                // total counts only plans that restrict regions; a code is kept later only if its
                // tally equals this.
                total++;
                // Tallies each code once per appearance in this plan's expanded list, including
                // cities added under a province.
                foreach (int item in regions)
                {
                    if (!receiveregionscount.ContainsKey(item))
                        receiveregionscount.Add(item, 1);
                    else
                        receiveregionscount[item]++;
                }
            }
            // With no restricting plan, the result is every province (arealevel 0) with copies of
            // all its cities.
            if (total == 0)
            {
                foreach (MRegionCodeItem item in RegionManagerSHC.AllRegionList)
                {
                    if (item.arealevel != 0) continue;
                    int acode = item.areacode;
                    if (!reciverslist.ContainsKey(acode))
                    {
                        MRegionProvinceItem provinceItem = new MRegionProvinceItem();
                        provinceItem.ProvinceItem = RegionManagerSHC.GetRegionItemByCode(acode);
                        provinceItem.CityItems = new List<MRegionCodeItem>();
                        reciverslist[acode] = provinceItem;
                    }
                    List<MRegionCodeItem> citys = RegionManagerSHC.GetCityRegions(reciverslist[acode].ProvinceItem.areacode);
                    foreach (MRegionCodeItem subitem in citys)
                    {
                        // The Exists check keeps each city code at most once per province.
                        if (!reciverslist[acode].CityItems.Exists(obj => obj.areacode == subitem.areacode))
                            reciverslist[acode].CityItems.Add(new MRegionCodeItem()
                            {
                                areacode = subitem.areacode,
                                areaname = subitem.areaname,
                                parentareacode = subitem.parentareacode
                            });
                    }
                }
            }
            else
            {
                foreach (int acode in receiveregionscount.Keys)
                {
                    // Keeps codes found in every counted plan. E.g. plan A [P] expands to P, C1,
                    // C2 and plan B is [C1], so total is 2 and the tallies are P 1, C1 2, C2 1;
                    // only C1 passes.
                    if (receiveregionscount[acode] != total) continue;
                    MRegionCodeItem code = RegionManagerSHC.GetRegionItemByCode(acode);
                    if (code == null) continue;
                    int pcode = code.areacode;
                    // A city (arealevel 1) is grouped under its parent province, and any other
                    // level uses its own code as the key; in the example C1 lands under P.
                    if (code.arealevel == 1)
                        pcode = code.parentareacode;

                    if (!reciverslist.ContainsKey(pcode))
                    {
                        MRegionProvinceItem provinceItem = new MRegionProvinceItem();
                        provinceItem.ProvinceItem = RegionManagerSHC.GetRegionItemByCode(pcode);
                        provinceItem.CityItems = new List<MRegionCodeItem>();
                        reciverslist[pcode] = provinceItem;
                    }
                    // A kept province brings in copies of all its cities, merged with any cities
                    // already added.
                    if (code.arealevel == 0)
                    {
                        List<MRegionCodeItem> citys = RegionManagerSHC.GetCityRegions(reciverslist[pcode].ProvinceItem.areacode);
                        foreach (MRegionCodeItem subitem in citys)
                        {
                            if (!reciverslist[pcode].CityItems.Exists(obj => obj.areacode == subitem.areacode))
                                reciverslist[pcode].CityItems.Add(new MRegionCodeItem()
                                {
                                    areacode = subitem.areacode,
                                    areaname = subitem.areaname,
                                    parentareacode = subitem.parentareacode
                                });
                        }
                    }
                    else
                    {
                        // A kept city is added to its province only if not already present, so a
                        // province entry can list just some of its cities.
                        if (!reciverslist[pcode].CityItems.Exists(obj => obj.areacode == acode))
                            reciverslist[pcode].CityItems.Add(RegionManagerSHC.GetRegionItemByCode(acode.ToInt()));
                    }
                }
            }
            #endregion
            // Keys are province codes. Each value holds the province item and the chosen cities,
            // or all cities when the whole province is common.
            return reciverslist;
        }
        #endregion
    }
}
