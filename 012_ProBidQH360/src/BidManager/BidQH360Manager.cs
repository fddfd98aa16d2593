using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Pro.Bidding.BidHandler;
using Pro.BidQH360.Common;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.BidQH360.BidManager
{
    /// <summary>
    /// 360 竞价任务管理器：持有竞价权限（并发数）与正在出价的关键词（每个关键词一个出价算法，Pro.Bidding 的 BidAlgorithm），
    /// 停止出价时向正在出价的关键词发出取消。取任务出价的一侧在 360 平台接口（Pro.QH360API）之上，不在本程序中。
    /// </summary>
    public static class BidQH360Manager
    {
        /// <summary>竞价权限（并发数）。</summary>
        private static Permission mBidPermissions = new Permission();

        /// <summary>正在出价的关键词。</summary>
        public static ConcurrentDictionary<long, BidAlgorithm> CurrTaskDictionary = new ConcurrentDictionary<long, BidAlgorithm>();

        /// <summary>设定竞价权限（并发数以它为准）。</summary>
        public static void IniBidingTask(Permission permission)
        {
            if (permission == null) BidQH360Log.Common.Print.Error("未设定账号权限");
            else mBidPermissions = permission;
        }

        /// <summary>停止关键词的出价：正在出价的关键词收到取消（取消的方式为 pauseType）。</summary>
        public static void StopBidingTask(List<long> keywordIds, EPasueType pauseType)
        {
            try
            {
                foreach (long keywordId in keywordIds ?? new List<long>())
                {
                    BidAlgorithm bidTask;
                    if (!CurrTaskDictionary.TryGetValue(keywordId, out bidTask)) continue;
                    bidTask.MCancle.CancleType = pauseType;
                    bidTask.MCancle.IsCancle = true;
                }
            }
            catch (Exception ex)
            {
                BidQH360Log.Common.Print.Error("StopBidingTask:", ex);
            }
        }
    }
}
