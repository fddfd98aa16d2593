/*
 * Works out the ad regions common to a set of Sogou plans, found either from keyword ids across
 * several account databases or from plan ids in one database. Both public entry points load the
 * plans with their stored regions and pass them to GetRegions. They return an empty map on null
 * input, when no plans are found, or when an exception is thrown and logged. GetRegions expands
 * each plan's regions, using the account's regions when needed and adding the cities under each
 * province. It counts how many plans hold each code and keeps only the codes found in every
 * counted plan. The result groups those codes by province, each with its list of city items.
 */
using System;
using System.Collections.Generic;
using Pro.API;
using Jwsem.sogouapi;
using Jwsem.sogouapi.Common;
using Pro.API.Sogou;
using RegionBiddingManager = Pro.API.Sogou.RegionBiddingManager;
using Pro.Bll.Sogou;
using Pro.Common;
using Pro.Log;
using Pro.Model;
using Pro.Model.Sogou;

namespace Pro.ProBiddingAd.Sogou.Common
{
    /// <summary>
    /// The class holds no state, and all of its members are static.
    /// </summary>
    public class BiddingGetPlanRegions
    {
        #region 用关键词获取最终的推广地域

        /// <summary>
        /// 用关键词的Id获取最终的推广地域
        /// </summary>
        /// <param name="dickeywordids"></param>
        /// <returns></returns>
        public static Dictionary<string, MRegionProvinceItem> GetRegionsByKeywordid(Dictionary<long, List<string>> dickeywordids)
        {
            // This empty map is returned on null input, when no plans are found, or when any step
            // throws.
            var final = new Dictionary<string, MRegionProvinceItem>();

            try
            {
                if (dickeywordids == null)
                {
                    return final;
                }

                List<MPlan> plans = new List<MPlan>();
                // Each key is an account database key that is wrapped as a Sqlite DBKey. Plans
                // from all the accounts are merged into one list before the intersection is
                // computed.
                foreach (long dbkey in dickeywordids.Keys)
                {
                    List<MPlan> items = BPlan.GetPlanRegionsByKeywordids(new DBKey { Type = Pro.Model.DBType.Sqlite, Key = dbkey.ToString() }, dickeywordids[dbkey].ToArray());
                    plans.AddRange(items);
                }

                // plans is created above and cannot be null here, so only the empty case applies.
                // An empty map is returned instead of the all-regions result of GetRegions.
                if (plans == null || plans.Count <= 0)
                {
                    MyLog.BiddingSogou.Print.Error("调价关键词推广计划地区不存在");
                    return final;
                }

                return GetRegions(plans);
            }
            catch (Exception e)
            {
                // The exception is logged and not rethrown, so the caller gets the empty map.
                MyLog.BiddingSogou.Print.Error("添加推广地域异常", e);
            }

            return final;
        }
        #endregion
        #region 用计划Planid获取最终的推广地域

        /// <summary>
        /// 用计划Planid获取最终的推广地域
        /// </summary>
        /// <param name="adbkey"></param>
        /// <param name="Planids"></param>
        /// <returns></returns>
        public static Dictionary<string, MRegionProvinceItem> GetRepeatRegionsByPlanid(DBKey adbkey, List<string> Planids)
        {
            var final = new Dictionary<string, MRegionProvinceItem>();

            try
            {
                // Only null is rejected here, and an empty list is still passed on to the plan
                // lookup.
                if (Planids == null)
                {
                    return final;
                }

                List<MPlan> plans = BPlan.GetPlanRegionsByPlanids(adbkey, Planids.ToArray());


                // If the lookup returns no plans, an error is logged and the result is empty
                // rather than the all-regions fallback.
                if (plans == null || plans.Count <= 0)
                {
                    MyLog.BiddingSogou.Print.Error("调价关键词推广计划地区不存在");
                    return final;
                }
                return GetRegions(plans);
            }
            catch (Exception e)
            {
                // The exception is logged and swallowed, and execution falls through to return the
                // empty map.
                MyLog.BiddingSogou.Print.Error("添加推广地域异常", e);
            }

            return final;
        }
        #endregion

        /// <summary>
        /// 创建最终的计划Plan dicregion列表
        /// </summary>
        /// <param name="plans"></param>
        /// <returns></returns>
        private static Dictionary<string, MRegionProvinceItem> GetRegions(List<MPlan> plans)
        {
            // countPlan counts only the plans that restrict regions. regioncount holds, for each
            // region code, how many of those plans include it, so a code is in every counted plan
            // when its count equals countPlan.
            var countPlan = 0;
            Dictionary<string, int> regioncount = new Dictionary<string, int>();

            Dictionary<string, MRegionProvinceItem> BiddingUnitRegions = new Dictionary<string, MRegionProvinceItem>();
            // Caches each account's raw RegionsBackup JSON by AccountID, so each account is read
            // once however many of its plans fall back to it.
            Dictionary<long, string> RegionListOfAccount = new Dictionary<long, string>();
            //得到地区交集
            foreach (MPlan keywordplan in plans)
            {
                // This list is built fresh for each plan and checked for duplicates, so a plan
                // adds at most one to the count of any region.
                List<string> RegionListofPlan = new List<string>();
                List<string> AccountRegion = MyJson.Deserialize<List<string>>(keywordplan.RegionsBackup);
                // A plan whose stored regions deserialize to null is skipped entirely and takes no
                // part in the intersection.
                if (AccountRegion != null)
                {
                    //账户地区覆盖
                    if (AccountRegion.Count == 0 || (AccountRegion.Count == 1 && AccountRegion[0] == RegionBiddingManager.AccountRegionItem.areacode))
                    {
                        if (!RegionListOfAccount.ContainsKey(keywordplan.AccountID))
                        {
                            //获取当前账户地区
                            var account = Bll.Sogou.BAccount.GetMAccount(new DBKey { Type = Pro.Model.DBType.Sqlite, Key = keywordplan.AccountID.ToString() });
                            RegionListOfAccount[keywordplan.AccountID] = account.RegionsBackup;
                        }
                        AccountRegion = MyJson.Deserialize<List<string>>(RegionListOfAccount[keywordplan.AccountID]);
                    }
                    // A plan covering all regions is not counted and adds nothing to regioncount,
                    // so it does not narrow the result. If every plan is like this, countPlan
                    // stays 0.
                    if (AccountRegion.Count == 1 && AccountRegion[0] == RegionBiddingManager.AllRegionItem.areacode)
                    {
                        if (!RegionListofPlan.Contains(AccountRegion[0]))
                        {
                            RegionListofPlan.Add(AccountRegion[0]);
                        }
                    }
                    else
                    {

                        foreach (string s in AccountRegion)
                        {
                            if (!RegionListofPlan.Contains(s))
                            {
                                RegionListofPlan.Add(s);
                            }
                            //当前地区如果是省，找到他底下的所有市,并添加到当前计划
                            if (s.LastIndexOf("000") > 0)
                            {
                                List<RegionBiddingItemSogou> arealist = RegionBiddingManager.GetCityRegions(s);
                                if (arealist != null && arealist.Count > 0)
                                {
                                    foreach (var _item in arealist)
                                    {
                                        if (!RegionListofPlan.Contains(_item.Code.ToString()))
                                        {
                                            RegionListofPlan.Add(_item.Code.ToString());
                                        }
                                    }
                                }
                            }
                        }
                        // For example, if plan A holds X and Y and plan B holds only Y, countPlan
                        // ends at 2, X counts 1 and Y counts 2, so only Y is kept.
                        countPlan++;
                        foreach (string region in RegionListofPlan)
                        {
                            if (!regioncount.ContainsKey(region))
                            {
                                regioncount.Add(region, 1);
                            }
                            else
                            {
                                regioncount[region]++;
                            }
                        }
                    }
                }
            }
            #region 构造最终地区列表
            // No plan restricted regions, so every known region except the all-region item is
            // returned, grouped by province.
            if (countPlan == 0)
            {
                foreach (var item in RegionBiddingManager.AllRegionList)
                {
                    if (item.areacode != RegionBiddingManager.AllRegionItem.areacode)
                    {
                        // The province code is the region code with its last three characters
                        // replaced by 000. For a code such as 123456 this gives 123000, and
                        // because the suffix 456 is not 000 the code is handled as a city.
                        var provincecode = item.areacode.Substring(0, item.areacode.Length - 3) + "000";
                        //把省建立起来
                        if (!BiddingUnitRegions.ContainsKey(provincecode))
                        {
                            var provinceItem = new MRegionProvinceItem();
                            provinceItem.ProvinceItem = RegionBiddingManager.GetRegionItemByCode(provincecode);
                            provinceItem.CityItems = new List<MRegionCodeItem>();
                            BiddingUnitRegions[provincecode] = provinceItem;
                        }
                        var citoryedcode = item.areacode.Substring(item.areacode.Length - 3);
                        //如果是省，
                        if (citoryedcode == "000")
                        {
                            // A province that has cities gets an entry labelled as all, carrying
                            // the province's own code, followed by each city that is not already
                            // present. In this branch the entry is appended, so it comes after any
                            // cities of that province added earlier.
                            List<RegionBiddingItemSogou> cities = RegionBiddingManager.GetCityRegions(BiddingUnitRegions[provincecode].ProvinceItem.areacode.ToInt());

                            if (cities.Count > 0)
                            {
                                BiddingUnitRegions[provincecode].CityItems.Add(new MRegionCodeItem() { areacode = BiddingUnitRegions[provincecode].ProvinceItem.areacode, areaname = "全部" });
                            }

                            foreach (var _item in cities)
                            {
                                if (!BiddingUnitRegions[provincecode].CityItems.Exists(obj => obj.areacode == _item.Code.ToString()))
                                {
                                    BiddingUnitRegions[provincecode].CityItems.Add(new MRegionCodeItem()
                                    {
                                        areacode = _item.Code.ToString(),
                                        areaname = _item.Text,
                                        parentareacode = _item.ParentCode.ToString()
                                    });
                                }
                            }
                            // The city step below is skipped, since the province is already
                            // covered by its own entry.
                            continue;
                        }
                        if (!BiddingUnitRegions[provincecode].CityItems.Exists(obj => obj.areacode == item.areacode.ToString()))
                        {
                            // A city is added under its province only once, even when its province
                            // was expanded earlier.
                            BiddingUnitRegions[provincecode].CityItems.Add(RegionBiddingManager.GetRegionItemByCode(item.areacode));
                        }
                    }
                }
            }
            else
            {
                foreach (string acode in regioncount.Keys)
                {
                    // Only codes found in every counted plan are kept, and all other codes are
                    // dropped.
                    if (regioncount[acode] == countPlan)
                    {
                        var provincecode = acode.Substring(0, acode.Length - 3) + "000";
                        //把省建立起来
                        if (!BiddingUnitRegions.ContainsKey(provincecode))
                        {
                            var item = new MRegionProvinceItem();
                            item.ProvinceItem = RegionBiddingManager.GetRegionItemByCode(provincecode);
                            item.CityItems = new List<MRegionCodeItem>();
                            BiddingUnitRegions[provincecode] = item;
                        }
                        var citoryedcode = acode.Substring(acode.Length - 3);
                        //如果是省，
                        if (citoryedcode == "000")
                        {

                            List<RegionBiddingItemSogou> cities = RegionBiddingManager.GetCityRegions(BiddingUnitRegions[provincecode].ProvinceItem.areacode.ToInt());
                            if (cities.Count > 0)
                            {
                                // The entry is inserted at index 0, so the all item leads the city
                                // list even when cities of this province were added in earlier
                                // passes.
                                BiddingUnitRegions[provincecode].CityItems.Insert(0, new MRegionCodeItem() { areacode = BiddingUnitRegions[provincecode].ProvinceItem.areacode, areaname = "全部" });
                            }

                            foreach (var item in cities)
                            {
                                if (!BiddingUnitRegions[provincecode].CityItems.Exists(obj => obj.areacode == item.Code.ToString()))
                                {
                                    BiddingUnitRegions[provincecode].CityItems.Add(new MRegionCodeItem()
                                    {
                                        areacode = item.Code.ToString(),
                                        areaname = item.Text,
                                        parentareacode = item.ParentCode.ToString()
                                    });
                                }
                            }
                            continue;
                        }
                        // A city kept by the intersection is added under its province unless it is
                        // already there, for example from expanding that province.
                        if (!BiddingUnitRegions[provincecode].CityItems.Exists(obj => obj.areacode == acode))
                        {
                            BiddingUnitRegions[provincecode].CityItems.Add(RegionBiddingManager.GetRegionItemByCode(acode));
                        }
                    }
                }

            }
            #endregion

            // The map is keyed by province code. A province appears whenever any of its codes was
            // kept, even if only one of its cities was.
            return BiddingUnitRegions;
        }

    }
}
