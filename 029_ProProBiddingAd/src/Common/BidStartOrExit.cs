/*
 * Process-wide static switches record which search platforms (Baidu, 360, Sogou, Shenma) have
 * bidding turned on, and GetBidCount adds up the running tasks of the enabled ones while caching
 * each platform's own count. The flags are set from outside. The per-platform counts are read-only
 * and refresh only as a side effect of GetBidCount, so they stay zero until it has run.
 */
using Pro.Bll;
using Pro.Bll.Bidding;
using Pro.Common;
using Pro.Log;
using Pro.Model;
using Pro.Model.Bidding;
using System;
using System.Collections.Generic;

namespace Pro.ProBiddingAd.Common
{
    public class BidStartOrExit
    {
        /// <summary>
        /// 是否开启百度竞价
        /// </summary>
        static bool _isBidStartBaidu = false;
        public static bool IsBidStartBaidu
        {
            get { return _isBidStartBaidu; }
            set { _isBidStartBaidu = value; }
        }

        /// <summary>
        /// Cached running-task count for Baidu. It is written only inside GetBidCount while Baidu
        /// is enabled, so after Baidu is switched off it keeps its last value instead of going back
        /// to zero; the other platform counts behave the same way.
        /// </summary>
        static int _BaiduBidCount = 0;
        public static int BaiduBidCount
        {
            get { return _BaiduBidCount; }
        }
        static int _SogouBidCount = 0;
        public static int SogouBidCount
        {
            get { return _SogouBidCount; }
        }
        static int _Qh360BidCount = 0;
        public static int Qh360BidCount
        {
            get { return _Qh360BidCount; }
        }


        /// <summary>
        /// 是否开启搜狗
        /// </summary>
        static bool _isBidStartSogou = false;
        public static bool IsBidStartSogou
        {
            get { return _isBidStartSogou; }
            set { _isBidStartSogou = value; }
        }

        /// <summary>
        /// 是否开启奇虎360
        /// </summary>
        static bool _isBidStartQH360 = false;
        public static bool IsBidStartQH360
        {
            get { return _isBidStartQH360; }
            set { _isBidStartQH360 = value; }
        }

        static bool _isBidStartShenma = false;
        public static bool IsBidStartShenma
        {
            get { return _isBidStartShenma; }
            set { _isBidStartShenma = value; }
        }
        static int _ShenmaBidCount = 0;
        public static int ShenmaBidCount
        {
            get { return _ShenmaBidCount; }
        }

        /// <summary>
        /// 获得竞价数量
        /// </summary>
        /// <returns></returns>
        public static int GetBidCount()
        {
            // Platforms are checked in order Baidu, 360, Sogou, Shenma, and disabled ones are
            // skipped and add nothing. Example: Baidu on with 3 tasks, 360 off, Sogou on with 2
            // returns 5, and Qh360BidCount keeps whatever value it had before.
            int bidCount = 0;
            if (BidStartOrExit.IsBidStartBaidu)
            {
                // Each enabled platform costs one separate lookup keyed by its own DBType, so the
                // work grows with the number of enabled platforms.
                List<string> bdTasks = BTask.GetRunningTasks(new DBKey() { Type = DBType.BiddingBaidu });
                _BaiduBidCount = bdTasks.Count;
                if (bdTasks.Count > 0)
                {
                    bidCount += bdTasks.Count;
                }
            }
            if (BidStartOrExit.IsBidStartQH360)
            {
                List<string> QH360Tasks = BTask.GetRunningTasks(new DBKey() { Type = DBType.BiddingQH360 });
                _Qh360BidCount = QH360Tasks.Count;
                if (QH360Tasks.Count > 0)
                {
                    bidCount += QH360Tasks.Count;
                }
            }
            if (BidStartOrExit.IsBidStartSogou)
            {
                List<string> SogouTasks = BTask.GetRunningTasks(new DBKey() { Type = DBType.BiddingSogou });
                _SogouBidCount = SogouTasks.Count;
                if (SogouTasks.Count > 0)
                {
                    bidCount += SogouTasks.Count;
                }
            }
            if (BidStartOrExit.IsBidStartShenma)
            {
                List<string> shenmaTasks = BTask.GetRunningTasks(new DBKey() { Type = DBType.BiddingShenma });
                _ShenmaBidCount = shenmaTasks.Count;
                if (shenmaTasks.Count > 0)
                {
                    bidCount += shenmaTasks.Count;
                }
            }
            return bidCount;
        }
    }

}
