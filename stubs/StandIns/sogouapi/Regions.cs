// Stand-in for the Sogou ad platform SDK client (Jwsem.sogouapi): the platform's region table (nationwide = 1, provinces
// 1000, 2000, ..., each ending in 000; cities under a province take its code plus 1..999) and the lookups the program makes on it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jwsem.sogouapi
{
    /// <summary>
    /// A region as the bidding (search preview) side sees it.
    /// </summary>
    public class RegionBiddingItemSogou : RegionBiddingItem
    {
        public int Code { get; set; }
        public string Text { get; set; }
        public int ParentCode { get; set; }
        public string ParentName { get; set; }
        public bool IsChecked { get; set; }
    }

    /// <summary>
    /// The codes a search-page preview of a region is asked with.
    /// </summary>
    public class RegionBiddingItem
    {
        public string CityCode { get; set; }
        public string WebCode { get; set; }
    }
}

namespace Jwsem.sogouapi.Common
{
    [Serializable]
    public class MRegionCodeItem
    {
        public string areacode { get; set; }
        public string areaname { get; set; }
        public string parentareacode { get; set; }
        public string arealevel { get; set; }

        public MRegionCodeItem Copy()
        {
            return (MRegionCodeItem)MemberwiseClone();
        }

        public override string ToString()
        {
            return areaname;
        }
    }

    public class MRegionProvinceItem
    {
        public MRegionCodeItem ProvinceItem { get; set; }
        public List<MRegionCodeItem> CityItems { get; set; }
    }

    /// <summary>
    /// A group of provinces (华北, 华东 ...) for the region picker.
    /// </summary>
    public class MRegionAreaItem
    {
        public MRegionCodeItem Area { get; set; }
        public List<MRegionProvinceItem> ProvinceItemList { get; set; }
    }

    public static class RegionBiddingManager
    {
        public static readonly MRegionCodeItem AllRegionItem = new MRegionCodeItem { areacode = "1", areaname = "全国", parentareacode = "0", arealevel = "0" };

        /// <summary>
        /// Stands for "the account's own regions" in a plan's region list.
        /// </summary>
        public static readonly MRegionCodeItem AccountRegionItem = new MRegionCodeItem { areacode = "-1", areaname = "使用账户地域", parentareacode = "0", arealevel = "0" };

        internal static readonly string[][] Areas =
        {
            new[] { "华北", "北京", "天津", "河北", "山西", "内蒙古" },
            new[] { "东北", "辽宁", "吉林", "黑龙江" },
            new[] { "华东", "上海", "江苏", "浙江", "安徽", "福建", "江西", "山东" },
            new[] { "华中", "河南", "湖北", "湖南" },
            new[] { "华南", "广东", "广西", "海南" },
            new[] { "西南", "重庆", "四川", "贵州", "云南", "西藏" },
            new[] { "西北", "陕西", "甘肃", "青海", "宁夏", "新疆" },
            new[] { "其他", "台湾", "香港", "澳门" }
        };

        private static readonly List<MRegionCodeItem> regions = new List<MRegionCodeItem>();

        /// <summary>
        /// Province name to (part of a city name, web code) pairs of the search pages; empty until filled.
        /// </summary>
        public static readonly Dictionary<string, Dictionary<string, string>> CityWebCodeDic = new Dictionary<string, Dictionary<string, string>>();

        static RegionBiddingManager()
        {
            regions.Add(AllRegionItem);
            int code = 1000;
            foreach (string[] area in Areas)
            {
                foreach (string province in area.Skip(1))
                {
                    regions.Add(new MRegionCodeItem { areacode = code.ToString(), areaname = province, parentareacode = AllRegionItem.areacode, arealevel = "1" });
                    code += 1000;
                }
            }
        }

        public static List<MRegionCodeItem> AllRegionList
        {
            get { lock (regions) return regions.ToList(); }
        }

        /// <summary>
        /// Adds (or replaces) a region, e.g. a city under a province.
        /// </summary>
        public static void AddRegion(MRegionCodeItem item)
        {
            lock (regions)
            {
                regions.RemoveAll(r => r.areacode == item.areacode);
                regions.Add(item);
            }
        }

        public static MRegionCodeItem GetRegionItemByCode(string code)
        {
            lock (regions) return regions.FirstOrDefault(r => r.areacode == code);
        }

        public static MRegionCodeItem GetRegionItemByCode(int code)
        {
            return GetRegionItemByCode(code.ToString());
        }

        public static MRegionCodeItem GetRegionItemByText(string text)
        {
            lock (regions) return regions.FirstOrDefault(r => r.areaname == text);
        }

        public static string GetRegionText(int code)
        {
            MRegionCodeItem item = GetRegionItemByCode(code);
            return item == null ? string.Empty : item.areaname;
        }

        public static RegionBiddingItemSogou GetRegionByCode(int code)
        {
            MRegionCodeItem item = GetRegionItemByCode(code);
            return item == null ? null : ToBidding(item);
        }

        public static RegionBiddingItemSogou GetRegionByCode(string code)
        {
            int value;
            return int.TryParse(code, out value) ? GetRegionByCode(value) : null;
        }

        public static List<RegionBiddingItemSogou> GetCityRegions(string provinceCode)
        {
            lock (regions) return regions.Where(r => r.parentareacode == provinceCode && r.areacode != provinceCode).Select(ToBidding).ToList();
        }

        public static List<RegionBiddingItemSogou> GetCityRegions(int provinceCode)
        {
            return GetCityRegions(provinceCode.ToString());
        }

        /// <summary>
        /// Whether the platform opened that feature (e.g. "region_city") to the account.
        /// </summary>
        public static bool isSmallAccount(long accountId, string feature)
        {
            SogouPlatformAccount account = SogouPlatform.GetAccount(accountId);
            if (account == null) return false;
            lock (account.Features) return account.Features.Contains(feature);
        }

        /// <summary>
        /// The client fetches these accounts' features ahead of isSmallAccount; the in-memory platform answers
        /// isSmallAccount itself, so there is nothing to fetch.
        /// </summary>
        public static void SetSmallAccount(IEnumerable<string> accountIds)
        {
        }

        /// <summary>
        /// The client loads the platform's city list here; this table holds the regions it was given (AddRegion).
        /// </summary>
        public static void LoadingCity()
        {
        }

        /// <summary>
        /// Codes of every province (the whole country as a plan region list).
        /// </summary>
        public static List<int> GetRegions()
        {
            lock (regions) return regions.Where(r => r.arealevel == "1").Select(r => int.Parse(r.areacode)).ToList();
        }

        private static RegionBiddingItemSogou ToBidding(MRegionCodeItem item)
        {
            MRegionCodeItem parent = GetParent(item);
            return new RegionBiddingItemSogou
            {
                Code = int.Parse(item.areacode),
                Text = item.areaname,
                ParentCode = parent == null ? 0 : int.Parse(parent.areacode),
                ParentName = parent == null ? string.Empty : parent.areaname,
                CityCode = item.areacode,
                WebCode = item.areacode
            };
        }

        private static MRegionCodeItem GetParent(MRegionCodeItem item)
        {
            return regions.FirstOrDefault(r => r.areacode == item.parentareacode);
        }
    }

    /// <summary>
    /// The same region table grouped for the region picker.
    /// </summary>
    public static class RegionManager
    {
        public static MRegionCodeItem AllRegionItem
        {
            get { return RegionBiddingManager.AllRegionItem; }
        }

        /// <summary>
        /// The areas of the country, each named "area(province、province…)" with its provinces and their cities.
        /// </summary>
        public static List<MRegionAreaItem> GetContryArea()
        {
            List<MRegionAreaItem> list = new List<MRegionAreaItem>();
            int n = 0;
            foreach (string[] area in RegionBiddingManager.Areas)
            {
                MRegionAreaItem item = new MRegionAreaItem
                {
                    Area = new MRegionCodeItem { areacode = (--n).ToString(), areaname = area[0] + "(" + string.Join("、", area.Skip(1)) + ")", parentareacode = "-", arealevel = "-" },
                    ProvinceItemList = new List<MRegionProvinceItem>()
                };
                foreach (string province in area.Skip(1))
                {
                    MRegionCodeItem p = RegionBiddingManager.GetRegionItemByText(province);
                    item.ProvinceItemList.Add(new MRegionProvinceItem
                    {
                        ProvinceItem = p,
                        CityItems = RegionBiddingManager.GetCityRegions(p.areacode).Select(c => RegionBiddingManager.GetRegionItemByCode(c.Code)).ToList()
                    });
                }
                list.Add(item);
            }
            return list;
        }
    }
}
