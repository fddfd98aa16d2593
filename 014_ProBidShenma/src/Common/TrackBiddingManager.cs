/*
 * Builds click and show tracking events for bidding modules and sends them through one shared
 * TrackService, with the work normally run on thread-pool threads. Each event gets a pnum made of
 * "114", the module code and the event number. Before each send, TrackTestPopTip checks once for
 * version\Log\TrackTest.log; if the file exists, each event is shown in a message box on the UI
 * thread. A first line of 1 suppresses the pop-ups. Exceptions inside each send are logged rather
 * than rethrown.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;

namespace Pro.BidShenma.Common
{
    /// <summary>
    /// 投标埋点
    /// </summary>
    public class TrackBiddingManager
    {
        /// <summary>The event tag of a plain click.</summary>
        public const string DO_CLICK = "click";

        /// <summary>
        /// One static instance serves every event, including events sent from several pool threads
        /// at once.
        /// </summary>
        private static Jwsem.MainSDK.V2.Api.TrackService aTrackApi = new Jwsem.MainSDK.V2.Api.TrackService();

        #region 点击

        // 标记：是否读取了TrackTest.log文件
        private static bool? bInfo_TrackTestFileRead = null;
        // 标记：TrackTest.log文件是用来屏蔽
        private static bool? bInfo_TrackTestShield = null;

        /// <summary>
        /// Both flags start as null, meaning not yet checked. After the first call they keep their
        /// values for the life of the process, so creating or editing the file later has no effect
        /// until restart.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void TrackTestPopTip(Jwsem.MainSDK.V2.MyModels.Track.SoftEvent aEvent)
        {
            try
            {
                if (bInfo_TrackTestFileRead == null)
                {
                    string sFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "version\\Log\\TrackTest.log");
                    if (File.Exists(sFilePath))
                    {
                        bInfo_TrackTestFileRead = true;
                        var lines = File.ReadAllLines(sFilePath);
                        // Only the first line counts, because the loop breaks after one pass. A
                        // first line that converts to 1 sets the shield; any other value leaves it
                        // null.
                        foreach (var line in lines)
                        {
                            if (Pro.Common.MyConvert.ToInt(line) == 1)
                            {
                                bInfo_TrackTestShield = true;
                            }
                            break;
                        }
                    }
                    else
                    {
                        bInfo_TrackTestFileRead = false;
                    }
                }

                // When the file is absent, nothing is shown, but the caller still sends the event.
                if (aEvent != null
                    && bInfo_TrackTestFileRead == true)
                {
                    // Every pnum built in this class starts with "114_", so a shield value of 1
                    // suppresses the pop-up for all of this class's events.
                    if (bInfo_TrackTestShield == true
                        && !string.IsNullOrEmpty(aEvent.pnum)
                        && aEvent.pnum.StartsWith("114_"))
                    {
                        return;
                    }
                    // With no running WPF application, the pop-up is skipped. Invoke runs
                    // synchronously and the message box is modal, so the sending thread waits
                    // until the box is dismissed before the event is sent.
                    if (Application.Current != null)
                    {
                        System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            string sMessage = "";
                            sMessage = $"事件名称: \"{aEvent.en.ToString()}\" \r\n栏位编号: \"{aEvent.pnum}\"\r\n";
                            if (!string.IsNullOrEmpty(aEvent.et))
                            {
                                sMessage += $"事件标签: \"{aEvent.et}\"\r\n";
                            }
                            if (!string.IsNullOrEmpty(aEvent.ed))
                            {
                                sMessage += $"事件标签: \"{aEvent.ed}\"\r\n";
                            }
                            MessageBox.Show(sMessage);
                        }));
                    }
                }

            }
            catch (Exception ex)
            {
                BidShenmaLog.BidShenma.Print.Error("TrackTestPopTip TrackTest.log失败.", ex);
            }
        }


        /// <summary>
        /// ClickV2 runs inline on its caller's thread, so calling it directly from the UI thread
        /// makes the send, and any test pop-up, block that thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClickV2(EBiddingModuleCodeV2 aModuleID, long aEventID, string aEventTag = "", string aData = "")
        {
            try
            {
                string pid = 114.ToString();
                var aEvent = new Jwsem.MainSDK.V2.MyModels.Track.SoftEvent();
                aEvent.en = Jwsem.MainSDK.V2.EventName.Click;
                aEvent.et = aEventTag;
                aEvent.ed = aData;
                aEvent.pid = pid;
                // Both numbers are zero-padded to at least three digits. For example, module value
                // 7 with event 12 gives "114_007_012", while event 1234 stays four digits.
                aEvent.pnum = string.Format("{0}_{1}_{2}", pid, ((int)aModuleID).ToString("d3"), aEventID.ToString("d3"));

                // 处理【TrackTest.log】
                TrackTestPopTip(aEvent);

                // Sending happens only after the test pop-up, if any, has closed.
                aTrackApi.EventSyn(aEvent);
            }
            catch (Exception ex)
            {
                BidShenmaLog.BidShenma.Print.Error("TrackBiddingManager_ClickV2 错误.", ex);
            }
        }

        /// <summary>
        /// 点击v2.5版本栏位，异步
        /// </summary>
        /// <param name="aModuleID"></param>
        /// <param name="aEventID"></param>
        /// <param name="aEventTag"></param>
        /// <param name="aData"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ClickV2Async(EBiddingModuleCodeV2 aModuleID, long aEventID, string aEventTag = "", string aData = "")
        {
            // The caller returns at once. Events queued this way carry no ordering guarantee among
            // themselves.
            ThreadPool.QueueUserWorkItem(o =>
            {
                ClickV2(aModuleID, aEventID, aEventTag, aData);
            });
        }
        #endregion


        #region 曝光
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ShowV2(EBiddingModuleCodeV2 aModuleID, long aEventID, string aEventTag = "", string aData = "")
        {
            // Unlike ClickV2, ShowV2 queues its own work item, so it already returns without
            // waiting.
            ThreadPool.QueueUserWorkItem(o =>
            {
                try
                {
                    string pid = 114.ToString();
                    var aEvent = new Jwsem.MainSDK.V2.MyModels.Track.SoftEvent();
                    aEvent.en = Jwsem.MainSDK.V2.EventName.Show;
                    aEvent.et = aEventTag;
                    aEvent.ed = aData;
                    aEvent.pid = pid;
                    aEvent.pnum = string.Format("{0}_{1}_{2}", pid, ((int)aModuleID).ToString("d3"), aEventID.ToString("d3"));

                    // 处理【TrackTest.log】
                    TrackTestPopTip(aEvent);

                    aTrackApi.EventSyn(aEvent);

                }
                catch (Exception ex)
                {
                    BidShenmaLog.BidShenma.Print.Error("TrackBiddingManager_show_v2 错误.", ex);
                }
            });
        }

        /// <summary>
        /// 曝光v2.5版本栏位，异步
        /// </summary>
        /// <param name="aModuleID"></param>
        /// <param name="aEventID"></param>
        /// <param name="aEventTag"></param>
        /// <param name="aData"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowV2Async(EBiddingModuleCodeV2 aModuleID, long aEventID, string aEventTag = "", string aData = "")
        {
            // This queues a work item that queues another inside ShowV2, so a show event passes
            // through the pool twice before it is sent.
            ThreadPool.QueueUserWorkItem(o =>
            {
                ShowV2(aModuleID, aEventID, aEventTag, aData);
            });
        }

        #endregion
    }
}
