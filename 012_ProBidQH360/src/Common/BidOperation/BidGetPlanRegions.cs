/*
 * Works out the target regions of bidding plans. The public methods take keyword ids grouped by a
 * key that becomes a unit-type DBKey, or plan ids under one DBKey. They load the matching MPlan
 * rows through BPlan, BBidKeyword and BPlanBase and pass them to one of two private builders.
 * GetPlanRegionDict returns each plan's own region codes, with provinces expanded into their
 * cities. Getres returns only the regions that every constraining plan shares, grouped by
 * province. All region lookups go through RegionBiddingManager, and every public method catches
 * its exceptions, logs them with Print.Error and returns an empty result.
 */
using static Pro.BidQH360.Common.BidQH360Log.Common;
using Jwsem.qh360api.Common;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidSqlite;
using Pro.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pro.BidQH360.Common.BidOperation
{
    /// <summary>
    /// 方案地域操作类
    /// </summary>
    public class BidGetPlanRegions
    {
        /// <summary>
        /// 根据基础词id获取方案地域
        /// </summary>
        /// <param name="dickeywordids"></param>
        /// <returns></returns>
        public static Dictionary<int, MRegionProvinceItem> GetRegionsByKeywordid(Dictionary<long, List<long>> dickeywordids)
        {
            // Created before the try so the catch can return it; it is only replaced by the final
            // Getres call, so any exception yields an empty dictionary.
            var res = new Dictionary<int, MRegionProvinceItem>();
            try
            {
                if (dickeywordids == null)
                    return res;
                var PlanList = new List<MPlan>();
                // Each key of the input names the unit database to read, so plans from several
                // units are merged into one list before the intersection is taken.
                foreach (var key in dickeywordids.Keys)
                {
                    var dbkey = new DBKey()
                    {
                        Type = DBType.Unit,
                        Key = key.ToString()
                    };
                    var listplan = BPlan.GetListByKeywordids(dbkey, dickeywordids[key].ToArray());
                    PlanList.AddRange(listplan);
                }
                // PlanList is never null here; an empty list returns an empty result, unlike
                // GetRegionsByAccountDic, where an empty plan list reaches Getres and comes back
                // as every province.
                if (PlanList == null || PlanList.Count <= 0)
                {
                    Print.Error("未获取到方案信息，进行下一步操作");
                    return res;
                }
                res = Getres(PlanList);
                return res;
            }
            catch (Exception ex)
            {
                Print.Error("获取方案的地域过程发生错误，请检查", ex);
                return res;
            }
        }

        /// <summary>
        /// 根据基础词id获取方案地域
        /// </summary>
        /// <param name="dickeywordids"></param>
        /// <returns></returns>
        public static Dictionary<long, List<int>> GetPlanRegion(Dictionary<long, List<long>> dickeywordids, out Dictionary<long, List<long>> kPlan)
        {
            var res = new Dictionary<long, List<int>>();
            // kPlan is assigned before the try because an out parameter must be set on every path,
            // including the early returns and the catch.
            kPlan = new Dictionary<long, List<long>>();
            try
            {
                if (dickeywordids == null)
                    return res;
                var PlanList = new List<MPlan>();
                foreach (var key in dickeywordids.Keys)
                {
                    var dbkey = new DBKey()
                    {
                        Type = DBType.Unit,
                        Key = key.ToString()
                    };
                    // Only the KeywordID and PlanID columns are requested; the rows are folded
                    // into kPlan so each plan id lists the keyword ids that bid under it.
                    var listplanBidkeyword = BBidKeyword.GetList(dbkey, dickeywordids[key].ToList(), EBidKeyword.KeywordID, EBidKeyword.PlanID);
                    foreach (var listbk in listplanBidkeyword)
                    {
                        if (kPlan.ContainsKey(listbk.PlanID))
                            kPlan[listbk.PlanID].Add(listbk.KeywordID);
                        else
                            kPlan.Add(listbk.PlanID, new List<long>() { listbk.KeywordID });
                    }
                    // The plan query filters with an In clause on all keys of kPlan and fetches
                    // only the four columns the region logic uses; kPlan is shared across loop
                    // passes, so for a later unit it also holds plan ids found under earlier
                    // units.
                    var listplan = BPlanBase.GetList(dbkey, new List<SqlWhere>() {
                        new SqlWhere()
                        {
                            ColumnName = EPlan.PlanId.ToString(),
                            Search = SearchSign.In,
                            Value =kPlan.Keys.ToArray()
                        }
                    }, null, null, null, EPlan.PlanId, EPlan.Regions, EPlan.DefaultRegion, EPlan.IsAccountRegions);
                    PlanList.AddRange(listplan);
                }
                if (PlanList == null || PlanList.Count <= 0)
                {
                    Print.Error("未获取到方案信息，进行下一步操作");
                    return res;
                }
                // GetPlanRegionDict adds each PlanId with Dictionary.Add, so a plan that appears
                // twice in PlanList throws, and the catch below logs and returns the still-empty
                // res.
                res = GetPlanRegionDict(PlanList);
                return res;
            }
            catch (Exception ex)
            {
                Print.Error("获取方案的地域过程发生错误，请检查", ex);
                return res;
            }
        }

        /// <summary>
        /// 根据方案list获取地域dic
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        private static Dictionary<long, List<int>> GetPlanRegionDict(List<MPlan> list)
        {
            var res = new Dictionary<long, List<int>>();
            foreach (var item in list)
            {
                var TlegionsList = new List<int>();
                // Regions is read as a JSON array of code strings; a null result leaves the plan
                // out of the dictionary entirely.
                var legions = MyJson.Deserialize<List<string>>(item.Regions);
                if (legions == null)
                {
                    continue;
                }
                // A lone entry equal to the all-region code is kept as that single code without
                // expansion, giving a one-item list for the plan.
                if (legions.Count == 1 && legions[0] == RegionBiddingManager.AllRegionItem.areacode.ToString())
                {
                    TlegionsList.Add(legions[0].ToInt());
                    res.Add(item.PlanId, TlegionsList);
                }
                else
                {
                    //先把填入的地域切分到区域，需要获取该省存在子地域，再确定当前id是省id还是市id
                    foreach (var legion in legions)
                    {
                        // The code itself is always kept; when it resolves to an item with
                        // arealevel "1", its city codes are appended after it, so a province with
                        // three cities yields four entries. Nothing is de-duplicated, so a city
                        // listed next to its province appears twice.
                        TlegionsList.Add(legion.ToInt());
                        //获取codeitem，可能为空
                        var codeitem = RegionBiddingManager.GetRegionItemByCode(legion);
                        if (codeitem != null && codeitem.arealevel == "1")
                        {
                            var citems = RegionBiddingManager.GetCityRegions(legion);
                            if (citems != null && citems.Count > 0)
                            {
                                foreach (var citem in citems)
                                    TlegionsList.Add(citem.areacode.ToInt());
                            }
                            continue;
                        }
                    }
                    res.Add(item.PlanId, TlegionsList);
                }
            }
            return res;
        }

        /// <summary>
        /// 根据planid获取方案重复地域（按省）
        /// </summary>
        /// <param name="adbkey"></param>
        /// <param name="Planids"></param>
        /// <returns></returns>
        public static Dictionary<int, MRegionProvinceItem> GetRepeatRegionsByPlanid(DBKey adbkey, List<long> Planids)
        {
            var res = new Dictionary<int, MRegionProvinceItem>();
            try
            {
                if (Planids == null)
                    return res;

                // Only a null list from BPlan stops here; an empty list goes on to Getres, where
                // having no constraining plans produces every province with all its cities.
                var PlanList = BPlan.GetListByPlanIds(adbkey, Planids.ToArray());

                if (PlanList == null)
                {
                    Print.Error("未获取到方案信息，进行下一步操作");
                    return res;
                }
                res = Getres(PlanList);
                return res;
            }
            catch (Exception ex)
            {
                Print.Error("获取方案的地域过程发生错误，请检查", ex);
                return res;
            }
        }
        /// <summary>
        /// 获取地域通用部分
        /// </summary>
        /// <param name="PlanList"></param>
        /// <returns></returns>
        private static Dictionary<int, MRegionProvinceItem> Getres(List<MPlan> PlanList)
        {
            // PlanCount counts the plans that constrain the regions, and Planregiondic counts, per
            // code string, how many of those plans include it; a code is in the intersection when
            // its count equals PlanCount.
            var PlanCount = 0;
            var Planregiondic = new Dictionary<string, int>();
            var res = new Dictionary<int, MRegionProvinceItem>();
            //地域交集算法
            //先去重 查询不同地域的交集 得出同一个省份的不同地域放在一起。
            foreach (var item in PlanList)
            {
                var TlegionsList = new List<int>();
                // Regions is read here as a JSON array of integers, unlike the string list in
                // GetPlanRegionDict; a null result skips the plan.
                var legions = MyJson.Deserialize<List<int>>(item.Regions);
                if (legions == null)
                {
                    continue;
                }
                // A plan covering all regions is neither counted nor tallied, since intersecting
                // with everything changes nothing; if every plan is like this, PlanCount stays 0.
                if (legions.Count == 1 && legions[0] == RegionBiddingManager.AllRegionItem.areacode.ToInt())
                {
                    TlegionsList.Add(legions[0]);
                }
                else
                {
                    //先把填入的地域切分到区域，需要获取该省存在子地域，再确定当前id是省id还是市id
                    foreach (var legion in legions)
                    {
                        // TlegionsList is kept distinct so that a plan naming both a province and
                        // one of its cities adds at most 1 to that city's tally.
                        if (!TlegionsList.Contains(legion))
                            TlegionsList.Add(legion);
                        var codeitem = RegionBiddingManager.GetRegionItemByCode(legion.ToString());
                        if (codeitem != null)
                        {
                            // A parent code of "1" or below zero marks a province, which is
                            // expanded into all its cities so it can match plans that list single
                            // cities.
                            if (codeitem.parentareacode == "1" || codeitem.parentareacode.ToInt() < 0)
                            {
                                var citems = RegionBiddingManager.GetCityRegions(legion.ToString());
                                if (citems != null && citems.Count > 0)
                                {
                                    foreach (var citem in citems)
                                    {
                                        if (!TlegionsList.Contains(citem.areacode.ToInt()))
                                            TlegionsList.Add(citem.areacode.ToInt());
                                    }

                                }
                            }
                        }
                        else
                        {
                            // An unknown code is logged but stays in TlegionsList and is still
                            // tallied; the continue only skips the expansion.
                            Print.Error("获取地域数据过程发生错误" + legion.ToString());
                            continue;
                        }

                    }
                    // Example: plan A lists province P, which has cities c1 and c2, and plan B
                    // lists c1. The tallies become P:1, c1:2, c2:1 with PlanCount 2, so only c1
                    // survives and the result is P with CityItems [c1].
                    PlanCount++;

                    foreach (var TleInt in TlegionsList)
                    {
                        if (!Planregiondic.ContainsKey(TleInt.ToString()))
                            Planregiondic.Add(TleInt.ToString(), 1);
                        else
                            Planregiondic[TleInt.ToString()]++;
                    }
                }
            }

            //取值
            if (PlanCount == 0)
            {
                // With no constraining plans, the result is every province in AllRegionList with
                // all its cities, excluding the all-region item itself.
                foreach (var region in RegionBiddingManager.AllRegionList)
                {
                    if (region.areacode == RegionBiddingManager.AllRegionItem.areacode)
                    {
                        continue;
                    }
                    else
                    {
                        var pid = 0;
                        // Only rows whose parent is "1" get a non-zero pid, so all other rows are
                        // skipped and each province's cities come from GetCityRegions instead.
                        if (region.parentareacode == "1")
                            pid = region.areacode.ToInt();
                        if (pid == 0)
                            continue;
                        else
                        {
                            if (!res.ContainsKey(pid))
                            {
                                var temmitem = new MRegionProvinceItem();
                                temmitem.ProvinceItem = RegionBiddingManager.GetRegionItemByCode(region.areacode);
                                temmitem.CityItems = new List<MRegionCodeItem>();
                                res[pid] = temmitem;
                            }
                            if (region.parentareacode == "1")
                            {
                                var cities = RegionBiddingManager.GetCityRegions(region.areacode);
                                foreach (var city in cities)
                                {
                                    // The areacode check keeps a city from being added twice under
                                    // the same province.
                                    if (!res[pid].CityItems.Exists(obj => obj.areacode == city.areacode.ToString()))
                                        res[pid].CityItems.Add(new MRegionCodeItem()
                                        {
                                            areacode = city.areacode.ToString(),
                                            areaname = city.areaname,
                                            parentareacode = city.parentareacode
                                        });
                                }
                            }
                            else
                            {
                                if (!res[pid].CityItems.Exists(obj => obj.areacode == region.areacode))
                                    res[pid].CityItems.Add(RegionBiddingManager.GetRegionItemByCode(region.areacode));
                            }
                        }

                    }
                }
            }
            else
            {
                foreach (var acode in Planregiondic.Keys)
                {
                    // Codes missing from at least one constraining plan are dropped here.
                    if (Planregiondic[acode] != PlanCount)
                        continue;
                    // Each surviving code must resolve to a region item; a null would throw here,
                    // and the public caller's catch would then return an empty dictionary.
                    var tItem = RegionBiddingManager.GetRegionItemByCode(acode);
                    var pid = tItem.parentareacode.ToInt();
                    // A parent of "1", or of 0 or less, means acode is itself a province. Every city of it is
                    // included, since each plan naming the province implies all its cities.
                    if (pid <= 0 || tItem.parentareacode == "1")
                    {
                        pid = acode.ToInt();
                        if (!res.ContainsKey(pid))
                        {
                            var temmitem = new MRegionProvinceItem();
                            temmitem.ProvinceItem = RegionBiddingManager.GetRegionItemByCode(tItem.areacode);
                            temmitem.CityItems = new List<MRegionCodeItem>();
                            res[pid] = temmitem;
                        }
                        var cities = RegionBiddingManager.GetCityRegions(acode);
                        foreach (var city in cities)
                        {
                            if (!res[pid].CityItems.Exists(obj => obj.areacode == city.areacode.ToString()))
                                res[pid].CityItems.Add(new MRegionCodeItem()
                                {
                                    areacode = city.areacode.ToString(),
                                    areaname = city.areaname,
                                    parentareacode = city.parentareacode.ToString()
                                });
                        }
                        continue;

                    }
                    else
                    {
                        // A surviving city is grouped under its parent province, whose item is
                        // looked up from pid even when the province code itself did not survive
                        // the intersection.
                        if (!res.ContainsKey(pid))
                        {
                            var temmitem = new MRegionProvinceItem();
                            temmitem.ProvinceItem = RegionBiddingManager.GetRegionItemByCode(pid.ToString());
                            temmitem.CityItems = new List<MRegionCodeItem>();
                            res[pid] = temmitem;
                            res[pid].CityItems.Add(RegionBiddingManager.GetRegionItemByCode(acode));
                        }
                        else
                        {
                            if (!res.ContainsKey(pid))
                            {
                                continue;
                            }
                            // The existence check matters because a surviving province, handled in
                            // the branch above, may already have added this city along with all
                            // its siblings, depending on the order of Planregiondic's keys.
                            if (!res[pid].CityItems.Exists(obj => obj.areacode == acode))
                                res[pid].CityItems.Add(RegionBiddingManager.GetRegionItemByCode(acode));
                        }
                        continue;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// 根据planid获取异步账户地域（按省）
        /// </summary>
        /// <param name="TarList"></param>
        /// <returns></returns>
        public static Dictionary<int, MRegionProvinceItem> GetRegionsByAccountDic(Dictionary<long, List<long>> TarList)
        {
            var res = new Dictionary<int, MRegionProvinceItem>();
            try
            {
                if (TarList == null)
                    return res;
                var planlist = new List<MPlan>();
                //获取planlist对象
                foreach (var pair in TarList)
                {
                    var dbkey = new DBKey()
                    {
                        Type = DBType.Unit,
                        Key = pair.Key.ToString()
                    };
                    // Plans are looked up by keyword id for each unit key, the same way as in
                    // GetRegionsByKeywordid.
                    planlist.AddRange(BPlan.GetListByKeywordids(dbkey, pair.Value.ToArray()));
                }
                // planlist is a fresh list and never null, so when no plans are found Getres runs
                // on an empty list and returns every province with all its cities rather than an
                // empty result.
                if (planlist == null)
                {
                    Print.Error("未获取到方案信息，进行下一步操作");
                    return res;
                }
                res = Getres(planlist);
                return res;
            }
            catch (Exception ex)
            {
                Print.Error("获取方案的地域过程发生错误，请检查", ex);
                return res;
            }
        }
    }
}
