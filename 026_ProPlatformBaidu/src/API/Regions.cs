using System.Collections.Generic;
using System.Linq;

namespace Pro.API
{
    /// <summary>
    /// 竞价（推广预览）用的地域：地域代码与实况页面用的代码
    /// </summary>
    public class RegionBiddingItem
    {
        public int Code { get; set; }
        public string Name { get; set; }
        public string WebCode { get; set; }
    }
}

namespace Pro.API.Baidu
{
    public class RegionBiddingItemBaidu : RegionBiddingItem
    {
    }

    /// <summary>
    /// 百度推广预览的省级地域（代码为省序号乘 1000）
    /// </summary>
    public static class RegionBiddingManager
    {
        private static readonly string[] Provinces =
        {
            "北京", "上海", "天津", "广东", "福建", "重庆", "安徽", "海南", "贵州", "甘肃", "广西", "河北",
            "河南", "黑龙江", "湖北", "湖南", "吉林", "江苏", "江西", "辽宁", "内蒙古", "宁夏", "青海", "山东",
            "山西", "陕西", "四川", "西藏", "新疆", "云南", "浙江", "香港", "澳门", "台湾"
        };

        private static readonly List<RegionBiddingItemBaidu> Regions = Provinces
            .Select((name, i) => new RegionBiddingItemBaidu { Code = (i + 1) * 1000, Name = name, WebCode = ((i + 1) * 1000).ToString() })
            .ToList();

        /// <summary>
        /// 按地域代码查找；没有该代码时为 null
        /// </summary>
        public static RegionBiddingItemBaidu GetRegionByCode(int code)
        {
            return Regions.FirstOrDefault(r => r.Code == code);
        }
    }
}
