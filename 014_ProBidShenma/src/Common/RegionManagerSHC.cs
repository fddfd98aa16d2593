/*
 * Resolves region codes and names against a flat list of MRegionCodeItem records, which is parsed
 * from the localRegionData JSON string on first use. AllRegionList is the single source that every
 * lookup reads, and each lookup returns the first entry whose code or name matches exactly.
 * GetAPIRegionPrase turns target strings into codes through these lookups and logs the ones it
 * cannot resolve. GetContryArea builds a tree of areas, then provinces (entries with
 * parentareacode 0), then their direct children, and builds it only once.
 */
using System;
using System.Collections.Generic;
using TBO2CNQcJ1fTlmLpFWX;
namespace Pro.BidShenma.Common
{
	public static class RegionManagerSHC
	{
		/// <summary>
		/// Same value as allRegionItem's areacode, so GetRegionItemByCode can return that item for
		/// it.
		/// </summary>
		public static int AllRegionCode = 9999999;

		public static int DefaultRegionCode = 16842752;

		private static List<MRegionCodeItem> cachedRegionList = new List<MRegionCodeItem>();

		private static List<MRegionCodeItem> localRegionList = new List<MRegionCodeItem>();

		/// <summary>
		/// JSON text that AllRegionList parses; changing it after the first successful parse has no
		/// effect while localRegionList stays non-empty.
		/// </summary>
		public static string localRegionData = uI1a0yQFHan5K6JUElO.ugwVA7rvPl(130574);

		public static List<MRegionCodeItem> AllRegionList
		{
			get
			{
				// A non-empty cache wins; if the parse yields an empty list, it is repeated on
				// every access.
				if (cachedRegionList != null && cachedRegionList.Count > 0)
				{
					return cachedRegionList;
				}
				if (localRegionList == null || !(localRegionList.Count > 0))
				{
					localRegionList = Pro.Common.MyJson.Deserialize<List<MRegionCodeItem>>(localRegionData);
				}
				return localRegionList;
			}
		}

		private static MRegionCodeItem allRegionItem = new MRegionCodeItem
		{
			areacode = 9999999,
			areaname = uI1a0yQFHan5K6JUElO.ugwVA7rvPl(192144)
		};

		/// <summary>
		/// Filled only on the first call that finds regions; the same shared list instance is
		/// returned each time, so a caller's edits change later results.
		/// </summary>
		public static List<int> GetRegions()
		{
			if (!(regionCodeList.Count > 0))
			{
				foreach (MRegionCodeItem item in AllRegionList)
				{
					regionCodeList.Add(item.areacode);
				}
			}
			return regionCodeList;
		}

		public static MRegionCodeItem AllRegionItem
		{
			get
			{
				return allRegionItem;
			}
		}

		/// <summary>
		/// Code 0 gives an empty string, as does a code with no match; AllRegionCode is not
		/// special-cased here, unlike GetRegionItemByCode.
		/// </summary>
		public static string GetRegionText(int areacode)
		{
			if (areacode == 0)
			{
				return string.Empty;
			}
			List<MRegionCodeItem> list = AllRegionList.FindAll((MRegionCodeItem region) => region.areacode == areacode);
			if (list == null || !(list.Count > 0))
			{
				return string.Empty;
			}
			return list[0].areaname;
		}

		public static int GetRegionCode(string AreaName)
		{
			if (string.IsNullOrEmpty(AreaName))
			{
				return 0;
			}
			// String == compares ordinally, so the name must match exactly, including case.
			List<MRegionCodeItem> list = AllRegionList.FindAll((MRegionCodeItem region) => region.areaname == AreaName);
			if (list == null || !(list.Count > 0))
			{
				return 0;
			}
			return list[0].areacode;
		}

		/// <summary>
		/// Passing 0 returns the top-level (province) entries.
		/// </summary>
		public static List<MRegionCodeItem> GetCityRegions(int parentareacode)
		{
			return AllRegionList.FindAll((MRegionCodeItem item) => item.parentareacode == parentareacode);
		}

		public static MRegionCodeItem GetRegionItemByCode(int areacode)
		{
			if (areacode == 0)
			{
				return null;
			}
			if (areacode == AllRegionCode)
			{
				return AllRegionItem;
			}
			List<MRegionCodeItem> list = AllRegionList.FindAll((MRegionCodeItem region) => region.areacode == areacode);
			if (list == null || !(list.Count > 0))
			{
				return null;
			}
			return list[0];
		}

		public static MRegionCodeItem GetRegionItemByText(string areaName)
		{
			if (string.IsNullOrEmpty(areaName))
			{
				return null;
			}
			List<MRegionCodeItem> list = AllRegionList.FindAll((MRegionCodeItem region) => region.areaname == areaName);
			if (list == null || !(list.Count > 0))
			{
				return null;
			}
			return list[0];
		}

		/// <summary>
		/// returnRegions is never null; it may hold fewer codes than the input because unresolved
		/// entries are logged and skipped.
		/// </summary>
		public static void GetAPIRegionPrase(List<string> regionTarget, out List<int> returnRegions)
		{
			returnRegions = new List<int>();
			if (regionTarget == null || !(regionTarget.Count > 0))
			{
				return;
			}
			// The sentinel string means every region only when it is the sole entry; among other
			// entries it goes through name lookup.
			if (regionTarget.Count == 1 && regionTarget[0] == uI1a0yQFHan5K6JUElO.ugwVA7rvPl(130184))
			{
				returnRegions.Add(AllRegionCode);
				return;
			}
			foreach (string item in regionTarget)
			{
				MRegionCodeItem mRegionCodeItem = null;
				if (item == uI1a0yQFHan5K6JUElO.ugwVA7rvPl(130196))
				{
					mRegionCodeItem = GetRegionItemByCode(17236480);
				}
				else if (item == uI1a0yQFHan5K6JUElO.ugwVA7rvPl(130210))
				{
					mRegionCodeItem = GetRegionItemByCode(17235968);
				}
				else
				{
					string areaName = item;
					// Only the text after the first '-' is used as the name, e.g. "X-Y" looks up
					// "Y" and "A-B-C" looks up "B-C".
					if (item.IndexOf('-') >= 0)
					{
						areaName = item.Substring(item.IndexOf('-') + 1);
					}
					mRegionCodeItem = GetRegionItemByText(areaName);
				}
				if (mRegionCodeItem == null)
				{
					BidShenmaLog.Common.Print.Error(uI1a0yQFHan5K6JUElO.ugwVA7rvPl(130218) + item);
				}
				else
				{
					returnRegions.Add(mRegionCodeItem.areacode);
				}
			}
		}

		public static List<MRegionAreaItem> GetContryArea()
		{
			// Built lazily on the first call, then the same list is returned.
			if (countryAreaList == null)
			{
				countryAreaList = CreateCountryAreas();
			}
			return countryAreaList;
		}

		private static List<MRegionAreaItem> CreateCountryAreas()
		{
			List<string> list = new List<string>();
			list.Add(uI1a0yQFHan5K6JUElO.ugwVA7rvPl(130254));
			list.Add(uI1a0yQFHan5K6JUElO.ugwVA7rvPl(130300));
			list.Add(uI1a0yQFHan5K6JUElO.ugwVA7rvPl(130334));
			list.Add(uI1a0yQFHan5K6JUElO.ugwVA7rvPl(130390));
			list.Add(uI1a0yQFHan5K6JUElO.ugwVA7rvPl(130422));
			list.Add(uI1a0yQFHan5K6JUElO.ugwVA7rvPl(130454));
			list.Add(uI1a0yQFHan5K6JUElO.ugwVA7rvPl(130498));
			list.Add(uI1a0yQFHan5K6JUElO.ugwVA7rvPl(130542));
			List<MRegionAreaItem> list2 = new List<MRegionAreaItem>();
			foreach (string item in list)
			{
				MRegionAreaItem mRegionAreaItem = new MRegionAreaItem();
				// Area records are synthetic: code 0 and parent 0, carrying just the area name.
				mRegionAreaItem.Area = new MRegionCodeItem
				{
					areacode = 0,
					areaname = item,
					parentareacode = 0
				};
				LoadAreaProvinces(mRegionAreaItem);
				list2.Add(mRegionAreaItem);
			}
			return list2;
		}

		private static void LoadAreaProvinces(MRegionAreaItem newitem)
		{
			newitem.ProvinceItemList = new List<MRegionProvinceItem>();
			foreach (MRegionCodeItem myRegionItem in AllRegionList)
			{
				string myRegionName = myRegionItem.areaname;
				// The province name must occur in the area name at an index above 0, so a name at
				// the very start of the area name, or an empty name, never matches.
				if (newitem.Area.areaname.IndexOf(myRegionName) > 0 && myRegionItem.parentareacode == 0)
				{
					MRegionProvinceItem mRegionProvinceItem = new MRegionProvinceItem();
					mRegionProvinceItem.ProvinceItem = myRegionItem;
					mRegionProvinceItem.CityItems = new List<MRegionCodeItem>();
					// Only direct children are collected; deeper levels are not walked.
					List<MRegionCodeItem> list = AllRegionList.FindAll((MRegionCodeItem region) => region.parentareacode == myRegionItem.areacode);
					if (list != null && list.Count > 0)
					{
						mRegionProvinceItem.CityItems.AddRange(list);
					}
					newitem.ProvinceItemList.Add(mRegionProvinceItem);
				}
			}
		}

		private static List<MRegionAreaItem> countryAreaList = null;

		private static List<int> regionCodeList = new List<int>();
	}
}
