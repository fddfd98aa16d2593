using System.Collections.Generic;
using Jwsem.sogouapi;
using Jwsem.sogouapi.Common;
using Sdk = Jwsem.sogouapi.Common.RegionBiddingManager;

// The region table as the desktop bidding (033) names it in the program's Sogou API client layer; each member hands on to
// the Sogou SDK client's table (Jwsem.sogouapi.Common.RegionBiddingManager, which the bid core 016 uses).

namespace Pro.API.Sogou
{
    public static class RegionBiddingManager
    {
        public static MRegionCodeItem AllRegionItem
        {
            get { return Sdk.AllRegionItem; }
        }

        public static MRegionCodeItem AccountRegionItem
        {
            get { return Sdk.AccountRegionItem; }
        }

        public static Dictionary<string, Dictionary<string, string>> CityWebCodeDic
        {
            get { return Sdk.CityWebCodeDic; }
        }

        public static List<MRegionCodeItem> AllRegionList
        {
            get { return Sdk.AllRegionList; }
        }

        public static MRegionCodeItem GetRegionItemByCode(string code)
        {
            return Sdk.GetRegionItemByCode(code);
        }

        public static MRegionCodeItem GetRegionItemByCode(int code)
        {
            return Sdk.GetRegionItemByCode(code);
        }

        public static string GetRegionText(string code)
        {
            MRegionCodeItem item = Sdk.GetRegionItemByCode(code);
            return item == null ? string.Empty : item.areaname;
        }

        public static RegionBiddingItemSogou GetRegionByCode(int code)
        {
            return Sdk.GetRegionByCode(code);
        }

        public static List<RegionBiddingItemSogou> GetCityRegions(string provinceCode)
        {
            return Sdk.GetCityRegions(provinceCode);
        }

        public static List<RegionBiddingItemSogou> GetCityRegions(int provinceCode)
        {
            return Sdk.GetCityRegions(provinceCode);
        }

        public static void LoadingCity()
        {
            Sdk.LoadingCity();
        }

        public static void SetSmallAccount(IEnumerable<string> accountIds)
        {
            Sdk.SetSmallAccount(accountIds);
        }

        /// <summary>
        /// Whether the platform opened that feature ("region_city": regions down to cities) to the account.
        /// </summary>
        public static bool isSmallAccount(long accountId, string feature)
        {
            return Sdk.isSmallAccount(accountId, feature);
        }
    }
}
