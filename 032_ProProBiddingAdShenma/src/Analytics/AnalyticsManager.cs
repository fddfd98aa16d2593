using System;
using System.IO;
using Jwsem.Tracking;
using Pro.Bidding.Log;

namespace Pro.Analytics
{
    /// <summary>
    /// The events the program counts.
    /// </summary>
    public enum EnumEvnet
    {
        SoftLogin, PageIntoRegister, RegisterCancel, RegisterSucc, DataDownload, DataUpload, DBbidding, BiddingInfo,
        BiddingUpdate, BIDDING_CLICK_CancelBidding, MobileAddBiddingTask, MobileUpdateBiddingTask, bid_rule_add, bid_rule_edit,
        SogouService_Bidding_AddBiddingWithRule, SogouService_Bidding_ModifyBiddingWithRule,
        账户管理新增百度用户, 账户管理新增搜狗用户, 账户管理新增360用户, 账户管理删除用户
    }

    /// <summary>
    /// The program's usage statistics: starts, sign-ins, closes, counted events and unhandled
    /// errors, each a line of the log channel "Analytics" under this install's id (SoftID).
    /// </summary>
    public static class AnalyticsManager
    {
        static MyLogParent log;
        static string softId;

        /// <summary>
        /// The file that keeps this install's id; tests set it.
        /// </summary>
        public static string SoftIdPath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Pro", "SoftID");

        public static void Initialize()
        {
            if (log == null)
                log = new MyLogParent(LogLevel.INFO, null, "Analytics");
            GetSoftID();
        }

        /// <summary>
        /// This install's id: made once and kept in SoftIdPath.
        /// </summary>
        public static string GetSoftID()
        {
            if (softId != null)
                return softId;
            try
            {
                if (File.Exists(SoftIdPath))
                    softId = File.ReadAllText(SoftIdPath).Trim();
                if (string.IsNullOrEmpty(softId))
                {
                    softId = Guid.NewGuid().ToString("N");
                    Directory.CreateDirectory(Path.GetDirectoryName(SoftIdPath));
                    File.WriteAllText(SoftIdPath, softId);
                }
            }
            catch (IOException)
            {
                softId = softId ?? Guid.NewGuid().ToString("N");
            }
            return softId;
        }

        public static void RecordOpenSoft()
        {
            Record("OpenSoft", string.Empty);
        }

        public static void RecordCloseSoft()
        {
            Record("CloseSoft", string.Empty);
        }

        public static void RecordLogonSoft(string userId, string mail)
        {
            Record("LogonSoft", userId + " " + mail);
        }

        public static void RecordEvnet(EnumEvnet evnet, string value = null)
        {
            Record(evnet.ToString(), value);
        }

        public static void SetErrorMessages(Exception ex)
        {
            if (ex != null)
                Record("Error", ex.ToString());
        }

        internal static void Record(string name, string value)
        {
            Initialize();
            log.Print.Info(GetSoftID() + " " + name + " " + value);
        }
    }

    /// <summary>
    /// The modules whose clicks and views are counted.
    /// </summary>
    public enum TrackingModuleCode
    {
        AdjustPC, BaiduItem, BaseBiddingEditor, BiddingBaidu, BiddingManagerPC, DingJia, ProShenma, Shenma, ShenmaAccountReport,
        Shenma_Center, Shenma_PlanOperationCode, SoftWareView, Sogou, ToolBar, bidingmodle, 调价管理插件, 搜狗P4P_调价设置, 创意拓展, Sogou调价
    }

    /// <summary>
    /// Counts the clicks on and views of the program's controls, as AnalyticsManager lines.
    /// </summary>
    public static class TrackingManager
    {
        public static void Click(TrackingModuleCode module, long id, string name, EDepth depth = default(EDepth))
        {
            AnalyticsManager.Record("Click", module + " " + id + " " + name + " " + depth);
        }

        /// <summary>
        /// A click counted with its depth in the module and a value.
        /// </summary>
        public static void Click2(TrackingModuleCode module, long id, string name, EDepth depth = default(EDepth), string value = "")
        {
            AnalyticsManager.Record("Click", module + " " + id + " " + name + " " + depth + " " + value);
        }

        public static void Show(TrackingModuleCode module, long id, string name)
        {
            AnalyticsManager.Record("Show", module + " " + id + " " + name);
        }
    }
}
