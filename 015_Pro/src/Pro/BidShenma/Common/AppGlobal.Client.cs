using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Jw.Common;
using Jw.SDK;
using Jwsem.MainSDK.V2.MyEnums;
using Jwsem.MainSDK.V2.MyModels.DetailPermission;
using Pro.Bidding;
using Pro.Bidding.BidPermission;
using Pro.Bidding.Model.Common;
using Pro.BidShenma.BidManager;
using Pro.BidShenma.DBFactory.Model.BidConfig;
using Pro.Common.FileHelper;

namespace Pro.BidShenma.Common
{
    /// <summary>
    /// 竞价客户端的启动方式：独立启动，或作为编辑器的城市工具启动。
    /// </summary>
    public enum EProductStartType
    {
        Normal = 0,
        EditorCityTool = 1
    }

    /// <summary>
    /// 下载任务的进度池（账户下载、报表下载），界面的历史任务从这里读。
    /// </summary>
    public class ProgressPool : ObservableCollection<IProgress>
    {
        public IProgress GetPogressByKey(string key)
        {
            return this.FirstOrDefault(p => p != null && p.Key == key);
        }
    }

    /// <summary>
    /// 竞价权限的判断。
    /// </summary>
    public static class PermissionExtensions
    {
        /// <summary>关键词数量是否不受限（权限给出的上限为负数）。没有取到权限时上限为 0，即不能启动任何关键词。</summary>
        public static bool IsNoLimitKeyword(this Permission permission)
        {
            return permission != null && permission.KeywordAdCount < 0;
        }
    }

    /// <summary>
    /// 神马竞价客户端的全局状态：启动参数、用户权限（来自制造商的权限服务）、云备份容量、下载进度池。
    /// </summary>
    public partial class AppGlobal
    {
        /// <summary>宿主外壳给的本客户端标识。</summary>
        public static string AppUnique { get; set; } = string.Empty;

        /// <summary>宿主外壳主窗口的句柄。</summary>
        public static IntPtr HostHandle { get; set; } = IntPtr.Zero;

        /// <summary>启动时要打开的账户。</summary>
        public static long DefaultAccID { get; set; }

        public static EProductStartType EProductStartType { get; set; } = EProductStartType.Normal;

        /// <summary>作为编辑器内嵌的竞价启动。</summary>
        public static bool IsEditorBid { get; set; }

        /// <summary>单个关键词出价的下限（元）。</summary>
        public static double MinPrice { get; set; } = 0.3;

        /// <summary>文件名中的时间格式。</summary>
        public static string TimeHMSFormat { get; set; } = "yyyyMMddHHmmss";

        /// <summary>云备份的总容量（字节）。</summary>
        public static long CloudBackupCapacity { get; set; } = 100L * 1024 * 1024;

        /// <summary>权限服务确认绑定后要做的事（宿主外壳通知时调用一次）。</summary>
        public static Action Bid_AtiveBinding { get; set; }

        public static ProgressPool DownAccountPool { get; } = new ProgressPool();

        public static ProgressPool DownReportPool { get; } = new ProgressPool();

        /// <summary>已添加的快速账户。</summary>
        public static MBAccountAddViews AddSpeedAccounts { get; } = new MBAccountAddViews();

        /// <summary>账户搜索框列出的账户。</summary>
        public static List<MBidAccount> ListFolderAccount
        {
            get { return CurrentAccounts.ToList(); }
        }

        private static readonly Permission sellPermission = new Permission();

        /// <summary>竞价权限（并发数、关键词数）；没有从权限服务取到时全部为 0，不能竞价。</summary>
        public static Permission Permission
        {
            get { return sellPermission; }
        }

        private static bool trial;

        /// <summary>试用版。</summary>
        public static bool IsTrial
        {
            get { return trial; }
        }

        private static DateTime validEndDate = DateTime.MinValue;

        /// <summary>没有取到有效的权限，或权限已过期。</summary>
        public static bool IsExpried
        {
            get { return UserProductPermission == null || validEndDate.Date < CurrentTime.Date; }
        }

        private static long defaultLoadKey = -1L;

        /// <summary>上次打开的账户（存在用户数据目录的 BidConfig.ini 中）。</summary>
        public static long DefaultLoadKey
        {
            get
            {
                try
                {
                    if (defaultLoadKey == -1L)
                    {
                        IniFileHelper ini = new IniFileHelper(Path.Combine(ManagerFile.UserDataPath, "BidConfig.ini"));
                        long key;
                        defaultLoadKey = long.TryParse(ini.ReadString("DefaultLoad", "LoadKey_" + (CurrentUser == null ? 0 : CurrentUser.Uid), "0"), out key) ? key : 0;
                    }
                }
                catch (Exception ex)
                {
                    BidShenmaLog.Common.Print.Error("读取默认账户出错", ex);
                    defaultLoadKey = 0;
                }
                return defaultLoadKey;
            }
            set
            {
                defaultLoadKey = value;
                try
                {
                    IniFileHelper ini = new IniFileHelper(Path.Combine(ManagerFile.UserDataPath, "BidConfig.ini"));
                    ini.WriteString("DefaultLoad", "LoadKey_" + (CurrentUser == null ? 0 : CurrentUser.Uid), value.ToString());
                }
                catch (Exception ex)
                {
                    BidShenmaLog.Common.Print.Error("保存默认账户出错", ex);
                }
            }
        }

        /// <summary>
        /// 向制造商的权限服务取竞价神码的权限：取到时设置用户权限、并发数、关键词数与有效期并返回 true；
        /// 取不到（未登录、无授权）时返回 false，权限保持为空（不能竞价）。
        /// </summary>
        public static bool UpdateUserRight()
        {
            try
            {
                var result = APIServiceV2.GetPermissions(EProduct.BidShenma);
                if (result.status != ResutStatus.Success || result.body == null || result.body.Detail == null) return false;
                PermissionBid bid = result.body.Detail;
                UserProductPermission = bid;
                sellPermission.ThreadCount = bid.TC;
                sellPermission.KeywordAdCount = bid.KC;
                sellPermission.AccountCount = bid.BCC;
                sellPermission.IsSearch = bid.IsS;
                sellPermission.IsAPI = bid.IsA;
                sellPermission.IsMemory = bid.IsM;
                sellPermission.IsDecode = bid.IsDecode;
                sellPermission.IsNoRAd = bid.IsNoRAd;
                sellPermission.IsNoTipAd = bid.IsNoTipAd;
                sellPermission.IsDisNotBid = bid.IsDisNotBid;
                trial = bid.IsFree;
                validEndDate = result.body.EndDate;
                return true;
            }
            catch (Exception ex)
            {
                BidShenmaLog.Common.Print.Error("获取竞价权限出错", ex);
                return false;
            }
        }

        /// <summary>转化数据的权限随账户而定：只有当前用户的账户、且已取得权限时才有。</summary>
        public static void SetConvPermission(long accountId)
        {
            IsConv = UserProductPermission != null && CurrentAccounts.AccountIDs.Contains(accountId);
        }

        /// <summary>是否有关键词正在出价。</summary>
        public static bool CheckAccountTaskRuning()
        {
            return BidShenmaManager.CurrTaskDictionary.Count > 0;
        }

        /// <summary>当前用户是否为已登录的正式用户（不是游客）。</summary>
        public static bool ValidGuestUser(bool showTip)
        {
            bool valid = CurrentUser != null && CurrentUser.Uid > 0;
            if (!valid && showTip) BidShenmaLog.Common.Print.Error("游客不能使用此功能，请先登录");
            return valid;
        }

        /// <summary>重新取账户的授权令牌后记下。</summary>
        public static void UpdateAccountToken(long accountId, string accessToken)
        {
            MBidAccount account = CurrentAccounts[accountId];
            if (account != null) account.AccessToken = accessToken;
        }

        /// <summary>异步刷新所有（或一个）账户的状态：重新取账户列表。</summary>
        public static void AsyFreshAllAccountStatus(long accountId = 0)
        {
            System.Threading.ThreadPool.QueueUserWorkItem(o => FreshAccountList());
        }
    }
}
