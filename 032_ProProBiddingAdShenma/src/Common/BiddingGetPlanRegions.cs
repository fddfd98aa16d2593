/*
 * Turns the regions that Shenma plans target into a map from province code to that province and
 * its city items. Three entry points load plans from the ProShenma store, by keyword ids or by
 * plan ids, and pass them to GetRegions. GetRegions converts each plan's region names to codes and
 * falls back to the account's regions when a plan lists none. It keeps only the codes shared by
 * every plan that names specific regions. On null input or on any exception, each entry point
 * returns an empty map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pro.API;
using Pro.Bll.Shenma;
using Pro.Common;
using Pro.Log;
using Pro.Model;
using Pro.Model.Shenma;
using Pro.API.Shenma;

namespace Pro.ProBiddingAd.Shenma.Common
{
    /// <summary>
    /// 调价获取推广计划的地区
    /// </summary>
    public class BiddingGetPlanRegions
    {
        /// <summary>
        /// 根据关键词IDS获地区（调价的时候用）
        /// </summary>
        /// <param name="dickeywordids">key 是planid ,value 是关键词idlist</param>
        /// <returns></returns>
        public static Dictionary<string, MRegionProvinceItem> GetRegionsByKeywordid(Dictionary<long, List<string>> dickeywordids)
        {
            // This map is what comes back on null input, when no plans are found, and on any
            // exception.
            Dictionary<string, MRegionProvinceItem> dic = new Dictionary<string, MRegionProvinceItem>();
            try
            {
                if (dickeywordids == null)
                {
                    return dic;
                }

                List<MPlan> listAllPlans = new List<MPlan>();
                List<MPlan> plans;
                foreach (long planid in dickeywordids.Keys)
                {
                    // The dictionary key becomes the database key, so each key's keyword ids are
                    // looked up in that key's store.
                    DBKey dbKey = new DBKey() { Type = DBType.ProShenma, Key = planid.ToString() };
                    plans = BPlan.GetPlanRegionsByKeywordids(dbKey, dickeywordids[planid].ToArray());
                    listAllPlans.AddRange(plans);
                }
                // An empty result is logged and returns an empty map; if it reached GetRegions, it
                // would be treated as all regions.
                if (listAllPlans == null || listAllPlans.Count <= 0)
                {
                    MyLog.BiddingShenma.Print.Error("调价关键词推广计划地区不存在");
                    return dic;
                }

                return GetRegions(listAllPlans);
            }
            catch (Exception ex)
            {
                MyLog.BiddingShenma.Print.Error("添加推广地域异常", ex);
            }
            return dic;
        }

        /// <summary>
        /// 根据计划ID获地区(例外排除计划中使用)
        /// </summary>
        /// <param name="Planids">List计划id</param>
        /// <returns></returns>
        public static Dictionary<string, MRegionProvinceItem> GetRepeatRegionsByPlanid(DBKey adbkey, List<string> Planids)
        {
            Dictionary<string, MRegionProvinceItem> dic = new Dictionary<string, MRegionProvinceItem>();
            try
            {
                if (Planids == null)
                {
                    return dic;
                }
              
                // Only null is stopped here. An empty list goes on to GetRegions, where no plan is
                // counted and the all-regions map comes back.
                List<MPlan> plans = BPlan.GetPlanRegionsByPlanids(adbkey, Planids.ToArray());
                if (plans == null )
                {
                    MyLog.BiddingShenma.Print.Error("调价关键词推广计划地区不存在");
                    return dic;
                }
                return GetRegions(plans);
            }
            catch (Exception ex)
            {
                MyLog.BiddingShenma.Print.Error("添加推广地域异常", ex);
            }
            return dic;
        }

        /// <summary>
        /// 根据账户ID和关键词idlist 获地区(监控里面使用)
        /// </summary>
        /// <param name="TarList">dictionary 的Key 是 账户ID, value是 与 键同一账户的关键词ID列表</param>
        /// <returns></returns>
        public static Dictionary<string, MRegionProvinceItem> GetRegionsByAccountDic(Dictionary<long, List<string>> TarList)
        {
            Dictionary<string, MRegionProvinceItem> dic = new Dictionary<string, MRegionProvinceItem>();
            try
            {
                if (TarList == null)
                {
                    return dic;
                }

                List<MPlan> listAllPlans = new List<MPlan>();
                DBKey dbKey;
                foreach (KeyValuePair<long, List<string>> PairItem in TarList)
                {
                    // The account id serves as the database key for that account's keyword lookup.
                    dbKey = new DBKey() { Type = DBType.ProShenma, Key = PairItem.Key.ToString() };
                    // A null result from BPlan makes AddRange throw, which ends in the catch and
                    // returns the empty map.
                    listAllPlans.AddRange(BPlan.GetPlanRegionsByKeywordids(dbKey, PairItem.Value.ToArray()));
                }

                if (listAllPlans == null || listAllPlans.Count <= 0)
                {
                    MyLog.BiddingShenma.Print.Error("调价关键词推广计划地区不存在");
                    return dic;
                }

                return GetRegions(listAllPlans);
            }
            catch (Exception ex)
            {
                MyLog.BiddingShenma.Print.Error("添加推广地域异常", ex);
            }
            return dic;
        }

        /// <summary>
        /// 获取key为省份地区代码，value为下面城市代码list的地区
        /// </summary>
        /// <param name="plans"></param>
        /// <returns></returns>
        private static Dictionary<String, MRegionProvinceItem> GetRegions(List<MPlan> plans)
        {
            // The number of plans that named specific regions; a code survives only if it was
            // counted that many times.
            int dataCount = 0;
            //地区代码为key 出现的次数 为 value，用于统计各个地区的词次数 当为0 是就是所有地域
            Dictionary<String, int> dicRegionID = new Dictionary<string, int>();

            //地区代码为Key 地区item对象-即map为value
            Dictionary<String, MRegionProvinceItem> localReturn = new Dictionary<string, MRegionProvinceItem>();

            //存储计划账户对应的地域
            Dictionary<Int64, String> dicPlanAccount = new Dictionary<Int64, String>();

            foreach (MPlan plan in plans)
            {
                // A plan whose RegionsBackup deserializes to null is skipped and does not count
                // toward dataCount.
                List<string> tempList = MyJson.Deserialize<List<string>>(plan.RegionsBackup);
                if (tempList != null)
                {
                    // An empty list means the plan inherits its account's regions.
                    if (tempList.Count == 0)
                    {
                        //取账户的地区的地区
                        if (!dicPlanAccount.ContainsKey(plan.AccountID))
                        {
                            // dicPlanAccount caches each account's RegionsBackup, so each account
                            // row is read only once however many of its plans have no regions.
                            MAccount account = BAccount.GetMAccount(new DBKey{ Type = DBType.ProShenma,Key=plan.AccountID.ToString()});
                            dicPlanAccount[plan.AccountID] = account.RegionsBackup;
                        }

                        tempList = MyJson.Deserialize<List<string>>(dicPlanAccount[plan.AccountID]);
                        if (tempList == null)
                        {
                            continue;
                        }
                    }

                    //修改地区名为地区代码，没有城市的地区代码即是省份代码
                    List<string> regions = new List<string>();
                    // A single "所有地域" entry means unrestricted: the plan adds nothing to the
                    // counts and does not raise dataCount, so it never narrows the intersection.
                    if (tempList.Count == 1 && tempList[0] == "所有地域")
                    {
                        regions.Add(tempList[0]);
                    }
                    else
                    {
                        foreach (string area in tempList)
                        {
                            // For names like province-city, the text after the first '-' is looked
                            // up as a city; a city that cannot be found is dropped. A '-' in first
                            // position is handled as a bare province.
                            if (area.IndexOf("-") > 0)//地域名带城市的名字
                            {
                                //以城市名作为key
                                string cityName = area.Substring(area.IndexOf('-') + 1);

                                string cityCode = RegionManagerV3.GetRegionCode(cityName);  //根据城市名获取城市代码
                                if (!string.IsNullOrEmpty(cityCode))
                                {
                                    regions.Add(cityCode);
                                }
                            }
                            else//地域不带城市的名字
                            {
                                //以省份作为key
                                MRegionCodeItem regionItem = RegionManagerV3.GetRegionItemByName(area);
                                // A bare province adds its own code and every city code under it,
                                // so choosing a province counts the same as choosing all of its
                                // cities.
                                if (regionItem != null)
                                {
                                    regions.Add(regionItem.areacode);

                                    //根据省份获取该省份下所有的城市
                                    List<MRegionCodeItem> cityRegions = RegionManagerV3.GetCityRegionsByCode(regionItem.areacode);
                                    if (cityRegions != null && cityRegions.Count > 0)
                                    {
                                        foreach (MRegionCodeItem item in cityRegions)
                                        {
                                            regions.Add(item.areacode);
                                        }
                                    }
                                }
                            }
                        }
                        // Counted once per plan, after all of its names are converted. For
                        // example, if plan A gives P and C1 and plan B gives C1, then dataCount is
                        // 2; C1 has count 2 and survives, while P has count 1 and is dropped.
                        dataCount++;
                        foreach (string areaCode in regions)
                        {
                            if (!dicRegionID.ContainsKey(areaCode))
                            {
                                dicRegionID.Add(areaCode, 1);//初次添加地区 出现的地区加1
                            }
                            else
                            {
                                dicRegionID[areaCode]++; //每次出现的地区加1
                            }
                        }
                    }
                }
            }
            // No plan named specific regions, because all were unrestricted or skipped, so every
            // province is returned with all of its cities.
            if (dataCount == 0) //表示都是全地域下的
            {
                //遍历所有的地区
                foreach (MRegionCodeItem regionItem in RegionManagerV3.AllRegionList)
                {
                    if (regionItem.areacode != RegionManagerV3.AllRegionItem.areacode)//" 不是全地域，也就是省份或者城市
                    {
                        //转为省份对应的地区
                        string ProvinceCode = regionItem.areacode.Substring(0, regionItem.areacode.Length - 3) + "000";

                        // Each province is built once, with its full city list, the first time one
                        // of its codes is met; the overall all-regions item is left out.
                        if (!localReturn.ContainsKey(ProvinceCode)) //①地区不存在当前先遍历的省份中 添加该省份以及该省份下所有的城市
                        {
                            MRegionProvinceItem item = new MRegionProvinceItem();

                            item.ProvinceItem = RegionManagerV3.GetRegionItemByCode(ProvinceCode);
                            item.CityItems = new List<MRegionCodeItem>(); //避免为null

                            //根据省份获取城市列表
                            List<MRegionCodeItem> citysList = RegionManagerV3.GetCityRegionsByCode(ProvinceCode);
                            if (citysList != null && citysList.Count > 0)
                            {
                                item.CityItems.AddRange(citysList);
                            }
                            localReturn[ProvinceCode] = item;
                        }
                    }
                }
            }
            //dicRegionID的value 和地区个数相等，表明该item属于那个省份下的所有城市
            else
            {
                foreach (string areacode in dicRegionID.Keys)
                {
                    // Only codes that appear in every counted plan are kept.
                    if (dicRegionID[areacode] == dataCount)
                    {
                        // The province code is the area code with its last three characters
                        // replaced by 000, so 123456 becomes 123000; a province code maps to
                        // itself.
                        String ProvinceCode = areacode.Substring(0, areacode.Length - 3) + "000";
                        if (!localReturn.ContainsKey(ProvinceCode)) //地区代码对应的省份不存在，添加省份代码 ，不限城市 ：因为创建时候 省份代码如果没有选中，就不会保存到数据库
                        {
                            MRegionProvinceItem item = new MRegionProvinceItem();
                            item.ProvinceItem = RegionManagerV3.GetRegionItemByCode(ProvinceCode);
                            item.CityItems = new List<MRegionCodeItem>(); //避免为null
                            localReturn[ProvinceCode] = item;
                        }

                        if (areacode.Substring(areacode.Length - 3) == "000")//地区代码对应的省份（没有选择城市--不限）
                        {
                            //该省份下的所有城市
                            List<MRegionCodeItem> cityRegions = RegionManagerV3.GetCityRegionsByCode(areacode);
                            // Merges every city of the province and skips cities already added by
                            // earlier codes in this loop; each added item is fetched again by its
                            // code.
                            foreach (MRegionCodeItem item in cityRegions)
                            {
                                //每个index都要判断，  该省下的城市集合 是否已经包含,不包含则添加
                                if (!localReturn[ProvinceCode].CityItems.Exists(obj => obj.areacode == item.areacode))
                                {
                                    localReturn[ProvinceCode].CityItems.Add(RegionManagerV3.GetRegionItemByCode(item.areacode));
                                }
                            }
                        }
                        else  //地区代码对应的省份（选择了城市）
                        {
                            // A surviving city is added only once, whichever order its province
                            // and city codes arrive in.
                            if (!localReturn[ProvinceCode].CityItems.Exists(obj => obj.areacode == areacode))
                            {
                                localReturn[ProvinceCode].CityItems.Add(RegionManagerV3.GetRegionItemByCode(areacode));
                            }
                        }
                    }
                }
            }
            // Every province in the result has a non-null CityItems list.
            return localReturn;
        }

    }
}
