using System;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Pro.BidQH360.Common
{
    /// <summary>
    /// 调价埋点：把界面上的点击、曝光报给用户服务的统计接口（栏位编号 产品_模块_事件）。
    /// </summary>
    public class TrackBiddingManager
    {
        /// <summary>
        /// One shared client serves every click and exposure event, including those sent from
        /// thread-pool threads.
        /// </summary>
        private static Jwsem.MainSDK.V2.Api.TrackService aTrackApi = new Jwsem.MainSDK.V2.Api.TrackService();

        private static void Send(Jwsem.MainSDK.V2.EventName name, EBiddingModuleCodeV2 aModuleID, long aEventID, string aEventTag, string aData)
        {
            try
            {
                string pid = ((int)Jw.Common.EProduct.BidQH360).ToString();
                var aEvent = new Jwsem.MainSDK.V2.MyModels.Track.SoftEvent();
                aEvent.en = name;
                aEvent.et = aEventTag;
                aEvent.ed = aData;
                aEvent.pid = pid;
                // Module and event ids are padded to three digits; larger values keep all their digits.
                aEvent.pnum = string.Format("{0}_{1}_{2}", pid, ((int)aModuleID).ToString("d3"), aEventID.ToString("d3"));
                aTrackApi.EventSyn(aEvent);
            }
            catch (Exception ex)
            {
                BidQH360Log.BidQH360.Print.Error("TrackBiddingManager " + name + " 错误.", ex);
            }
        }

        /// <summary>
        /// 点击v2.5版本栏位，异步
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ClickV2Async(EBiddingModuleCodeV2 aModuleID, long aEventID, string aEventTag = "", string aData = "")
        {
            ThreadPool.QueueUserWorkItem(o => Send(Jwsem.MainSDK.V2.EventName.Click, aModuleID, aEventID, aEventTag, aData));
        }

        /// <summary>
        /// 曝光v2.5版本栏位，异步
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowV2Async(EBiddingModuleCodeV2 aModuleID, long aEventID, string aEventTag = "", string aData = "")
        {
            ThreadPool.QueueUserWorkItem(o => Send(Jwsem.MainSDK.V2.EventName.Show, aModuleID, aEventID, aEventTag, aData));
        }
    }
}
