/*
 * Works out which regions a set of plans bids in, starting either from keyword ids grouped by
 * account id or from plan ids. Plans are loaded per account database, and each plan's stored
 * region list, a JSON array of code strings, is resolved. An empty list or the account-region
 * marker falls back to the account's own regions, fetched once per account, and province codes are
 * widened to their cities. SerializeHelper keeps the codes shared by every plan that has specific
 * regions, or every known region when no plan has them, and groups them by province. GetPlanRegion
 * instead returns each plan's own codes and, through its out parameter, the keywords of each plan.
 */
using System.Collections.Generic;
using System.Linq;
using Jwsem.sogouapi;
using Jwsem.sogouapi.Common;
using Pro.Bidding.SQLite;
using Pro.BidSogou.Model.BidData.ColumnName;
using Pro.BidSqlite;
using Pro.Common;

namespace Pro.BidSogou.Common.BidOperation
{
    public class BidGetPlanRegions
    {
        /// <summary>
        /// 根据关键词，获取该关键词的计划地域
        /// </summary>
        /// <param name="dickeywordids"></param>
        /// <returns></returns>
        public static Dictionary<string, MRegionProvinceItem> GetRegionsByKeywordid(Dictionary<long, List<long>> dickeywordids)
        {
            var dicRegions = new Dictionary<string, MRegionProvinceItem>();
            try
            {
                if (dickeywordids == null)
                    return dicRegions;

                var planList = new List<Model.BidData.MPlan>();
                foreach (var key in dickeywordids.Keys)
                {
                    // The outer key is an account id, used as the account database key; its
                    // keyword ids filter that account's plans.
                    var plans = Bll.BidData.BPlan.GetListByKeyIdIdsFilter(new DBKey() { Type = DBType.Account, Key = key.ToString() }, dickeywordids[key].ToArray());
                    planList.AddRange(plans);
                }
                // When nothing was found, the method logs and returns an empty dictionary without
                // calling SerializeHelper, which would otherwise return every region.
                if (planList == null || planList.Count <= 0)
                {
                    BidSogouLog.BidSogou.Print.Error("获取计划地域planList== null || planList.Count <= 0");
                    return dicRegions;
                }
                return SerializeHelper(planList);
            }
            catch (System.Exception ex)
            {
                // Any exception, including one thrown inside SerializeHelper, is logged, and the
                // empty dictionary is returned.
                BidSogouLog.BidSogou.Print.Error("SerializeHelper", ex);
            }
            return dicRegions;
        }
        /// <summary>
        /// 根据重复的计划，获取该计划的地域
        /// </summary>
        /// <param name="adbkey"></param>
        /// <param name="Planids"></param>
        /// <returns></returns>
        public static Dictionary<string, MRegionProvinceItem> GetRepeatRegionsByPlanid(DBKey adbkey, List<long> Planids)
        {
            Dictionary<string, MRegionProvinceItem> agdic = new Dictionary<string, MRegionProvinceItem>();
            try
            {
                if (Planids == null)
                    return agdic;

                // All plan ids are looked up in the single database named by adbkey.
                var planList = Bll.BidData.BPlan.GetListByPlanidFilter(adbkey, Planids.ToArray());
                // Only null is rejected here. An empty list goes on to SerializeHelper, which then
                // finds no plan with specific regions and returns the full region tree.
                if (planList == null)
                {
                    BidSogouLog.BidSogou.Print.Error("获取计划地域planList== null || planList.Count <= 0");
                    return agdic;
                }
                return SerializeHelper(planList);
            }
            catch (System.Exception ex)
            {
                BidSogouLog.BidSogou.Print.Error("SerializeHelper", ex);
            }
            return agdic;
        }
        /// <summary>
        /// 序列化所有地域集合
        /// </summary>
        /// <param name="PlanList"></param>
        /// <returns></returns> 
        private static Dictionary<string, MRegionProvinceItem> SerializeHelper(List<Model.BidData.MPlan> PlanList)
        {
            // IsAllSignCount counts plans whose regions are listed code by code, so national and
            // skipped plans are not counted. Pricesdic counts, per code, how many of those plans
            // include it.
            int IsAllSignCount = 0;
            List<MRegionCodeItem> ChildRegions = new List<MRegionCodeItem>();
            Dictionary<string, int> Pricesdic = new Dictionary<string, int>();
            List<MRegionProvinceItem> ProvinceRegions = new List<MRegionProvinceItem>();
            Dictionary<string, MRegionProvinceItem> dicAllRegions = new Dictionary<string, MRegionProvinceItem>();
            // Caches each account's region JSON so the account is read only once, however many of
            // its plans use account regions.
            Dictionary<long, string> dicAccountRegionLjson = new Dictionary<long, string>();
            foreach (var item in PlanList)
            {
                List<string> Regions = new List<string>();
                List<string> regionljson = MyJson.Deserialize<List<string>>(item.Regions);
                // A plan whose region JSON doesn't deserialize is skipped and counts toward
                // nothing.
                if (regionljson == null)
                {
                    continue;
                }
                // An empty list, or a list holding only the account-region marker, means the plan
                // follows its account's regions, and those replace the plan's list.
                if (regionljson.Count == 0 || (regionljson.Count == 1 && regionljson[0] == RegionBiddingManager.AccountRegionItem.areacode))//选择账户地域
                {
                    if (!dicAccountRegionLjson.ContainsKey(item.AccountID))
                    {
                        Model.BidData.MAccount accountModel = Bll.BidData.BAccount.GetList(new DBKey() { Type = DBType.Account, Key = item.AccountID.ToString() });
                        dicAccountRegionLjson[item.AccountID] = accountModel.Regions;
                    }
                    regionljson = MyJson.Deserialize<List<string>>(dicAccountRegionLjson[item.AccountID]);
                }

                // A whole-country plan puts only that code into Regions. Counting happens only in
                // the else branch, so such a plan adds nothing to IsAllSignCount or Pricesdic and
                // never narrows the result.
                if (regionljson.Count == 1 && regionljson[0] == RegionBiddingManager.AllRegionItem.areacode)//选择全国
                {
                    if (!Regions.Contains(regionljson[0]))
                        Regions.Add(regionljson[0]);
                }
                else
                {
                    foreach (var stritem in regionljson)
                    {
                        if (!Regions.Contains(stritem))
                            Regions.Add(stritem);
                        // Codes containing "000" after the first character are treated as
                        // provinces and expanded to their cities, so a plan naming a province also
                        // matches its cities.
                        if (stritem.LastIndexOf("000") > 0)
                        {
                            List<RegionBiddingItemSogou> list = RegionBiddingManager.GetCityRegions(stritem);
                            if (list != null && list.Count > 0)
                            {
                                foreach (RegionBiddingItemSogou regionbidding in list)
                                {
                                    if (!Regions.Contains(regionbidding.Code.ToString()))
                                        Regions.Add(regionbidding.Code.ToString());
                                }
                            }
                        }
                    }
                    IsAllSignCount++;
                    // Regions belongs to one plan and is deduplicated, so a plan adds at most 1 to
                    // each code's count, even when a province's expansion repeats a city it also
                    // lists.
                    foreach (var acode in Regions)
                    {
                        if (!Pricesdic.ContainsKey(acode))
                            Pricesdic.Add(acode, 1);
                        else
                            Pricesdic[acode]++;
                    }
                }
            }
            //IsAllSignCount控制所有关键词地域相同，否则就需要遍历每个地域的价格
            if (IsAllSignCount == 0)
            {
                //没有单独的出价地域，则需要显示所有地域
                foreach (var aitem in RegionBiddingManager.AllRegionList)
                {

                    // The national entry is skipped because it has no province to sit under.
                    if (aitem.areacode == RegionBiddingManager.AllRegionItem.areacode)
                        continue;

                    // Province key replaces the last three characters with "000" (Beijing is
                    // 1000); the subcode check below compares the last three characters to "000".
                    string Provinceareacode = aitem.areacode.Substring(0, aitem.areacode.Length - 3) + "000";
                    // Each province entry is created once, on the first code that maps to it, with
                    // the province item and an empty city list. The code must have at least three
                    // characters, or Substring throws.
                    if (!dicAllRegions.ContainsKey(Provinceareacode))
                    {
                        MRegionProvinceItem province = new MRegionProvinceItem();
                        province.ProvinceItem = RegionBiddingManager.GetRegionItemByCode(Provinceareacode);
                        province.CityItems = new List<MRegionCodeItem>();
                        dicAllRegions[Provinceareacode] = province;
                    }
                    // The last three characters decide the case. A code ending in 000 is a
                    // province, so all its cities are loaded; any other code is added as a single
                    // city. Example: two codes that share a leading part, one ending in 005 and
                    // one in 000, both land under that leading part plus 000.
                    string subcode = aitem.areacode.Substring(aitem.areacode.Length - 3);
                    if (subcode == "000")
                    {
                        List<RegionBiddingItemSogou> list = RegionBiddingManager.GetCityRegions(MyConvert.ToInt(dicAllRegions[Provinceareacode].ProvinceItem.areacode));
                        // The 全省 entry carries the province's own code. Here it is appended, so
                        // cities of that province added earlier from AllRegionList stay in front
                        // of it.
                        if (list.Count > 0)
                        {
                            //插入一个全省
                            dicAllRegions[Provinceareacode].CityItems.Add(new MRegionCodeItem() { areacode = dicAllRegions[Provinceareacode].ProvinceItem.areacode, areaname = "全省" });
                        }
                        foreach (var _item in list)
                        {
                            // Checking Exists on areacode stops a city from being added twice when
                            // it is reached both through its province and as its own code.
                            if (!dicAllRegions[Provinceareacode].CityItems.Exists(obj => obj.areacode == _item.Code.ToString()))
                            {
                                dicAllRegions[Provinceareacode].CityItems.Add(new MRegionCodeItem()
                                {
                                    areacode = _item.Code.ToString(),
                                    areaname = _item.Text,
                                    parentareacode = _item.ParentCode.ToString()
                                });
                            }
                        }
                    }
                    else
                    {
                        if (!dicAllRegions[Provinceareacode].CityItems.Exists(obj => obj.areacode == aitem.areacode.ToString()))
                            dicAllRegions[Provinceareacode].CityItems.Add(RegionBiddingManager.GetRegionItemByCode(aitem.areacode));
                    }

                }
            }
            else
            {
                foreach (var acode in Pricesdic.Keys)
                {
                    // Only codes present in every counted plan survive, so the result is the
                    // intersection of their regions. Example: plan A with X and Y and plan B with
                    // X and Z give counts X=2, Y=1 and Z=1 against an IsAllSignCount of 2, so only
                    // X is kept. Because provinces were widened to cities, a province in one plan
                    // and one of its cities in another leave just that city.
                    if (Pricesdic[acode] != IsAllSignCount)
                        continue;

                    string Provinceareacode = acode.Substring(0, acode.Length - 3) + "000";
                    if (!dicAllRegions.ContainsKey(Provinceareacode))
                    {
                        MRegionProvinceItem province = new MRegionProvinceItem();
                        province.ProvinceItem = RegionBiddingManager.GetRegionItemByCode(Provinceareacode);
                        province.CityItems = new List<MRegionCodeItem>();
                        dicAllRegions[Provinceareacode] = province;
                    }

                    string subcode = acode.Substring(acode.Length - 3);
                    // A province code reaches this branch only when every counted plan covers the
                    // whole province; only then are its 全省 entry and all its cities shown.
                    if (subcode == "000")
                    {
                        List<RegionBiddingItemSogou> list = RegionBiddingManager.GetCityRegions(MyConvert.ToInt(dicAllRegions[Provinceareacode].ProvinceItem.areacode));
                        if (list.Count > 0)
                        {
                            //插入一个全省
                            dicAllRegions[Provinceareacode].CityItems.Insert(0, new MRegionCodeItem() { areacode = dicAllRegions[Provinceareacode].ProvinceItem.areacode, areaname = "全省" });
                        }
                        foreach (var item in list)
                        {
                            if (!dicAllRegions[Provinceareacode].CityItems.Exists(obj => obj.areacode == item.Code.ToString()))
                            {
                                dicAllRegions[Provinceareacode].CityItems.Add(new MRegionCodeItem()
                                {
                                    areacode = item.Code.ToString(),
                                    areaname = item.Text,
                                    parentareacode = item.ParentCode.ToString()
                                });
                            }
                        }
                    }
                    else
                    {
                        if (!dicAllRegions[Provinceareacode].CityItems.Exists(obj => obj.areacode == acode))
                            dicAllRegions[Provinceareacode].CityItems.Add(RegionBiddingManager.GetRegionItemByCode(acode));
                    }
                }
            }
            // Keys are province codes; each value holds the province item and the city items kept
            // under it.
            return dicAllRegions;
        }
        /// <summary>
        /// 根据关键词，获取该关键词的计划地域
        /// </summary>
        /// <param name="dickeywordids"></param>
        /// <returns></returns>
        public static Dictionary<long, List<int>> GetPlanRegion(Dictionary<long, List<long>> dickeywordids, out Dictionary<long, List<long>> kPlan)
        {
            // kPlan is assigned before the try, so callers always get a dictionary, which may be
            // partly filled if a later step throws.
            kPlan = new Dictionary<long, List<long>>();
            var dicRegions = new Dictionary<long, List<int>>();
            try
            {
                if (dickeywordids == null)
                    return dicRegions;

                var planList = new List<Model.BidData.MPlan>();
                foreach (var key in dickeywordids.Keys)
                {
                    // Only the KeywordID and PlanID columns are read for this account's keywords.
                    var bids = Bll.BidData.BBidKeyword.GetList(new DBKey() { Type = DBType.Account, Key = key.ToString() }, dickeywordids[key].ToList(), EBidKeyword.KeywordID, EBidKeyword.PlanID);
                    foreach (var bid in bids)
                    {
                        // kPlan maps each plan id to its keyword ids and keeps growing across all
                        // accounts.
                        if (kPlan.ContainsKey(bid.PlanID))
                            kPlan[bid.PlanID].Add(bid.KeywordID);
                        else
                            kPlan.Add(bid.PlanID, new List<long>() { bid.KeywordID });
                    }
                    // The IN filter uses every plan id in kPlan so far, including plans found
                    // under earlier accounts. Only the columns SerializeHelper2 needs are loaded.
                    var plans = Bll.BidData.BPlanBase.GetList(new DBKey() { Type = DBType.Account, Key = key.ToString() }, new List<SqlWhere>()
                    {
                        new SqlWhere(){ ColumnName = Model.BidData.ColumnName.EPlan.PlanId.ToString(),Search = SearchSign.In, Value =kPlan.Keys.ToArray() }
                     }, null, null, null, EPlan.PlanId, EPlan.Regions, EPlan.DefaultRegion, EPlan.IsAccountRegions);
                    // AccountID is not among the loaded columns, so it is set from the loop key;
                    // SerializeHelper2 needs it to fetch account regions.
                    foreach (var p in plans)
                        p.AccountID = key;
                    planList.AddRange(plans);
                }
                // An empty plan list is logged and returns an empty dictionary.
                if (planList == null || planList.Count <= 0)
                {
                    BidSogouLog.Common.Print.Error("获取计划地域planList== null || planList.Count <= 0");
                    return dicRegions;
                }
                return SerializeHelper2(planList);
            }
            catch (System.Exception ex)
            {
                // Exceptions from loading or from SerializeHelper2 are logged and give an empty
                // result, while kPlan keeps what was gathered before the failure.
                BidSogouLog.Common.Print.Error("SerializeHelper", ex);
            }
            return dicRegions;
        }
        /// <summary>
        /// 序列化所有地域集合
        /// </summary>
        /// <param name="PlanList"></param>
        /// <returns></returns> 
        private static Dictionary<long, List<int>> SerializeHelper2(List<Model.BidData.MPlan> PlanList)
        {
            // Keyed by plan id, each value is that plan's region codes as ints.
            Dictionary<long, List<int>> keywordregionCodes = new Dictionary<long, List<int>>();
            Dictionary<long, string> dicAccountRegionLjson = new Dictionary<long, string>();
            foreach (var item in PlanList)
            {
                var _RegionCodes = new List<int>();
                List<string> regionljson = MyJson.Deserialize<List<string>>(item.Regions);
                // A plan whose region JSON doesn't deserialize is skipped and has no entry in the
                // result.
                if (regionljson == null)
                {
                    continue;
                }
                // Uses the same account-region fallback as SerializeHelper, cached per account id.
                if (regionljson.Count == 0 || (regionljson.Count == 1 && regionljson[0] == RegionBiddingManager.AccountRegionItem.areacode))//选择账户地域
                {
                    if (!dicAccountRegionLjson.ContainsKey(item.AccountID))
                    {
                        Model.BidData.MAccount accountModel = Bll.BidData.BAccount.GetList(new DBKey() { Type = DBType.Account, Key = item.AccountID.ToString() });
                        dicAccountRegionLjson[item.AccountID] = accountModel.Regions;
                    }
                    regionljson = MyJson.Deserialize<List<string>>(dicAccountRegionLjson[item.AccountID]);
                }

                // A whole-country plan fills _RegionCodes but is never added to the result, since
                // the Add sits in the else branch, so callers see no entry for it.
                if (regionljson.Count == 1 && regionljson[0] == RegionBiddingManager.AllRegionItem.areacode.ToString())//选择全国
                {
                    _RegionCodes.Add(regionljson[0].ToInt());
                }
                else
                {
                    // Codes are converted with ToInt and not deduplicated, so a city listed both
                    // directly and through its province appears twice.
                    foreach (var stritem in regionljson)
                    {
                        _RegionCodes.Add(stritem.ToInt());
                        if (stritem.LastIndexOf("000") > 0)
                        {
                            List<RegionBiddingItemSogou> list = RegionBiddingManager.GetCityRegions(stritem);
                            if (list != null && list.Count > 0)
                            {
                                foreach (RegionBiddingItemSogou regionbidding in list)
                                {
                                    _RegionCodes.Add(regionbidding.Code);
                                }
                            }
                        }
                    }
                    // Dictionary.Add throws on a plan id already seen; GetPlanRegion catches that
                    // and returns an empty dictionary.
                    keywordregionCodes.Add(item.PlanId, _RegionCodes);
                }
            }

            return keywordregionCodes;
        }

    }
}
