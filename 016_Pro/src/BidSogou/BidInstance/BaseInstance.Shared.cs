using Jwsem.sogouapi;

namespace Pro.BidSogou.BidInstance
{
    public abstract partial class BaseInstance
    {
        /// <summary>
        /// 读关键词线上信息的 API 调用共用的锁：同一时刻只发一个这样的请求。
        /// </summary>
        protected static readonly object ApiLocker = new object();

        /// <summary>
        /// 与 ApiLocker 同一把锁（移动端实例的叫法）。
        /// </summary>
        protected static object ApiLock
        {
            get { return ApiLocker; }
        }

        /// <summary>
        /// 地域能用来取排名：有地域码、城市码和网页搜索用的地域编码。
        /// </summary>
        protected static bool CheckRegionItem(RegionBiddingItemSogou item)
        {
            return item != null && item.Code > 0 && !string.IsNullOrEmpty(item.CityCode) && !string.IsNullOrEmpty(item.WebCode);
        }

        /// <summary>
        /// 同 CheckRegionItem（移动端实例的叫法）。
        /// </summary>
        protected static bool IscheckValid(RegionBiddingItemSogou item)
        {
            return CheckRegionItem(item);
        }
    }
}
