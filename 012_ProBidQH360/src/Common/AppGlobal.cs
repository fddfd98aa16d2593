using System;
using System.Runtime.CompilerServices;
using Jwsem.MainSDK.V2.MyModels.DetailPermission;
using Jwsem.MainSDK.V2.MyModels.User;
using Jwsem.qh360api.Api.Management;
using Jwsem.qh360api.Common;
using Jwsem.qh360api.Model;
using Pro.Bidding.Common;
using Pro.Bidding.Model.Common;

namespace Pro.BidQH360.Common
{
    /// <summary>
    /// 应用程序全局对象: the accounts the 360 bid client works on, their platform sign-in, the
    /// user's rights and settings.
    /// </summary>
    public partial class AppGlobal
    {
        private static readonly object syncRoot = new object();

        /// <summary>
        /// 软件版本号
        /// </summary>
        public static string ProgramVersion = typeof(AppGlobal).Assembly.GetName().Version.ToString();

        /// <summary>
        /// The start parameters the maker's shell hands the client: its instance id, the window
        /// that hosts it and the account to open first.
        /// </summary>
        public static string AppUnique { get; set; }

        public static IntPtr HostHandle { get; set; }

        public static long DefaultAccID { get; set; }

        /// <summary>云备份的总容量（字节）。</summary>
        public static long CloudBackupCapacity { get; set; } = 100L * 1024 * 1024;

        /// <summary>转化报告（转化、客资、落地页）要下载。</summary>
        public static bool IsConv { get; set; }

        /// <summary>
        /// The signed-in user of the maker's service.
        /// </summary>
        public static MUserCache CurrentUser { get; set; }

        /// <summary>
        /// The ad accounts the client works on.
        /// </summary>
        public static MBidAccounts CurrentAccounts { get; } = new MBidAccounts();

        /// <summary>
        /// The user's rights, as the licence service granted them (none until it does).
        /// </summary>
        public static Permission Permission { get; } = new Permission();

        /// <summary>
        /// The product rights of the user's licence; null until the licence service answers.
        /// </summary>
        public static PermissionBid UserProductPermission { get; private set; }

        private static AppBidSettingItem appSetting = new AppBidSettingItem();

        public static AppBidSettingItem AppSetting
        {
            get { return appSetting; }
            set { appSetting = value ?? new AppBidSettingItem(); }
        }

        /// <summary>
        /// Asks the licence service for the user's rights in the 360 bid product; false (and the
        /// rights left as they were) when it refuses.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool UpdateUserRight()
        {
            try
            {
                var result = Jw.SDK.Xiaolu.V4.Permission.Get<PermissionBid>((int)Jw.Common.EProduct.BidQH360);
                if (result.Status != Jwsem.MainSDK.V2.MyEnums.ResutStatus.Susess || result.Data == null || result.Data.Detail == null)
                    return false;
                PermissionBid detail = result.Data.Detail;
                lock (syncRoot)
                {
                    UserProductPermission = detail;
                    Permission.KeywordAdCount = detail.KC;
                    Permission.ThreadCount = detail.TC;
                    Permission.IsAPI = detail.IsA;
                    Permission.IsView = detail.IsP;
                }
                return true;
            }
            catch (Exception e)
            {
                BidQH360Log.Common.Print.Error("UpdateUserRight", e);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MBidAccount GetCurrentAccount(long accountId)
        {
            lock (syncRoot) return CurrentAccounts[accountId];
        }

        /// <summary>
        /// The request header of an account: its name, password and platform token; the account
        /// signs in when it holds no token yet. Null for an account the client does not work on;
        /// a header without token when the platform refused the sign-in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static APIAuthHeader GetAuthHeader(long accountId)
        {
            MBidAccount account = GetCurrentAccount(accountId);
            if (account == null) return null;
            if (string.IsNullOrEmpty(account.AccessToken)) SignIn(account);
            return new APIAuthHeader(account.AccountId, account.AccountName, account.Password) { accessToken = account.AccessToken };
        }

        /// <summary>
        /// As GetAuthHeader, after signing the account in again (its token expired).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static APIAuthHeader GetAuthHeaderFreshToken(long accountId, bool isShowLogin = false)
        {
            MBidAccount account = GetCurrentAccount(accountId);
            if (account == null) return null;
            SignIn(account);
            return new APIAuthHeader(account.AccountId, account.AccountName, account.Password) { accessToken = account.AccessToken };
        }

        /// <summary>
        /// Signs the account in with its name and password and keeps the token it gets; a refused
        /// sign-in leaves it without token.
        /// </summary>
        private static void SignIn(MBidAccount account)
        {
            try
            {
                APIResult<loginRsp> result = new LoginService().login(account.AccountName, account.Password);
                if (result.status == ResultStatus.SUCCESS && result.body != null)
                {
                    account.AccessToken = result.body.accessToken;
                    account.UpdateTime = DateTime.Now;
                    return;
                }
                account.AccessToken = null;
                string reason = result.failures.Count > 0 ? result.failures[0].code + " " + result.failures[0].message : string.Empty;
                BidQH360Log.BidQH360.Print.Error("账户[" + account.AccountName + "]登录失败:" + reason);
            }
            catch (Exception ex)
            {
                account.AccessToken = null;
                BidQH360Log.BidQH360.Print.Error("账户[" + account.AccountName + "]登录失败", ex);
            }
        }
    }
}
