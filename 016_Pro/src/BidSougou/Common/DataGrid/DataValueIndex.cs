using System;
using Pro.Common;
using Pro.BidSogou.Bll.BidTask;

namespace Pro.BidSogou.Common.DataGrid
{
    /// <summary>
    /// 数据表格Tag标识索引
    /// </summary>
    public class DataValueIndex
    {
        /// <summary>
        /// 获取设备Tag索引
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public static int GetDeviceIndex(Pro.Bidding.Enum.BidEnum.EDeviceType device)
        {
            // Grid tag indexes are the enum's underlying integer, so reordering or renumbering the
            // enum changes what stored tags mean.
            return (int)device;
        }
        /// <summary>
        /// 获取地域Tag索引
        /// </summary>
        /// <param name="type"></param>
        /// <param name="region"></param>
        /// <returns></returns>
        public static int GetRegionIndex(int type, int region)
        {
            // An unlimited region type stands in for any region value.
            if (type == (int)Pro.Bidding.Enum.BidEnum.ERegionType.Unlimited)
                return type;
            return region;
        }
        /// <summary>
        /// 获取地域Tag索引
        /// </summary>
        /// <param name="region"></param>
        /// <returns></returns>
        public static int GetRegionIndex(int region)
        {
            // Both paths return region unchanged; the check only marks the unlimited case.
            if (region == (int)Pro.Bidding.Enum.BidEnum.ERegion.Unlimited)
                return (int)Pro.Bidding.Enum.BidEnum.ERegion.Unlimited;
            return region;
        }
        /// <summary>
        /// 获取优先级Tag索引
        /// </summary>
        /// <param name="priority"></param>
        /// <returns></returns>
        public static int GetPriorityIndex(Pro.Bidding.Enum.BidEnum.EPriority priority)
        {
            return (int)priority;
        }

        /// <summary>
        /// 获取速度Tag索引
        /// </summary>
        /// <param name="speed"></param>
        /// <returns></returns>
        public static int GetSpeedIndex(Pro.Bidding.Enum.BidEnum.EEnableEstimate speed)
        {
            return (int)speed;
        }
        /// <summary>
        /// 获取排名情况Tag索引
        /// </summary>
        /// <param name="bidMode"></param>
        /// <returns></returns>
        public static int GetBidModeIndex(Pro.Bidding.Enum.BidEnum.ERankTypeState bidMode)
        {
            return (int)bidMode;
        }
        /// <summary>
        /// 获取竞价方式Tag索引
        /// </summary>
        /// <param name="way"></param>
        /// <returns></returns>
        public static int GetRunWayIndex(Pro.Bidding.Enum.BidEnum.EBiddingWays way)
        {
            return (int)way;
        }
        /// <summary>
        /// 获取排名方式Tag索引
        /// </summary>
        /// <param name="ranktype"></param>
        /// <param name="adrankbegin"></param>
        /// <param name="adrankend"></param>
        /// <returns></returns>
        public static int GetRankTargetIndex(Pro.Bidding.Enum.BidEnum.EBiddingRulesType ranktype,int adrankbegin, int adrankend /*广告排名结束*/)
        {
            // Decimal digits are joined, not added. E.g. type 1, begin 2, end 10 gives "1210", or
            // 1210. This is not unique: begin 21 with end 0 gives the same value.
            string str = string.Empty;
            str += (int)ranktype;
            str += adrankbegin;
            str += adrankend;
            // Long inputs can give a string too large for an int.
            return str.ToInt();
        }
        /// <summary>
        /// 获取价格Tag索引
        /// </summary>
        /// <param name="maxprice"></param>
        /// <returns></returns>
        public static int GetPriceIndex(double maxprice)
        {
            // Price is kept in cents after rounding to two decimals, e.g. 1.236 becomes 124.
            return Convert.ToInt32((maxprice.ToDoubleF2() * 100));
        }
        /// <summary>
        /// 返回进入还原时的上次价格
        /// </summary>
        /// <param name="overmaxprice"></param>
        /// <returns></returns>
        public static int GetOverMaxPriceIndex(int overmaxprice)
        {
            return overmaxprice;
        }
        /// <summary>
        /// 获取还原出价
        /// </summary>
        /// <param name="restorePrice"></param>
        /// <returns></returns>
        public static double GetRestorePrice(double restorePrice)
        {
            return restorePrice;
        }
        /// <summary>
        /// 获取暂停转换对象
        /// </summary>
        /// <param name="pause"></param>
        /// <returns></returns>
        public static int GetBiddingPauseIndex(Pro.Bidding.Enum.BidEnum.EBiddingPause pause)
        {
            return (int)pause;
        }
    }
}
