/*
 * Holds the process-wide static state of the Sogou bidding client: the logged-in user, the server
 * clock, the product rights and remaining days, the accounts bound to the user, the platform's
 * full account list, the app settings and a set of UI callbacks. On login, SetIniEditor sets the
 * user and rights, keeps only cloud accounts, then fetches the server time. It then calls
 * SetUserAccounts, which rebuilds the bound list on the WPF dispatcher and starts background
 * status checks. Last it calls FreshPlatAccountList, which fetches all platform accounts on the
 * thread pool and splits them into bound and unbound against UserAccounts. Two orders matter:
 * CurrentTime must be set before accounts are converted, because conversion passes it to
 * SetAccTime. UserAccounts must be filled before SetPlatAccounts runs, or every platform account
 * comes out unbound. The account collections are changed through the dispatcher, while network
 * calls run on worker threads and post their results back.
 */
using Jw.Common;
using Jw.SDK.Xiaolu.V4;
using Jwsem.MainSDK.V2;
using Jwsem.MainSDK.V2.MyEnums;
using Jwsem.MainSDK.V2.MyModels.DetailPermission;
using Jwsem.MainSDK.V2.MyModels.Soft;
using Jwsem.MainSDK.V2.MyModels.User;
using Jwsem.sogouapi;
using Jwsem.TrackingReportSDK.Service;
using Pro.Bidding;
using Pro.Bidding.Common;
using Permission = Pro.Bidding.BidPermission.Permission;
using ResultStatus = Jwsem.MainSDK.V2.MyEnums.ResutStatus;
using Pro.Bidding.Enum;
using Pro.Bidding.Model.Common;
using Pro.BidSogou.AccountManager;
using Pro.BidSogou.AccountManager.AccountHandler;
using Pro.BidSogou.BidManager;
using Pro.BidSogou.BidManager.Enum;
using Pro.BidSogou.Model.Config;
using Pro.Common;
using Pro.Common.FileHelper;
using Pro.Bidding.SQLite;
using sogouapi = Jwsem.sogouapi;
using System;
using System.Collections.Generic;
using System.Collections.Concurrent; 
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Threading;
using System.Windows;
using System.Runtime.CompilerServices;
using System.Windows.Interop;

namespace Pro.BidSogou.Common
{
    /// <summary>
    ///     应用程序全局对象
    /// </summary>
    public partial class AppGlobal
    {
        public static string ProdctTitle = "";


        /// <summary>
        /// 账户购买统一标识
        /// </summary>
        public const string BuyAccountTag = "jw_搜狗竞价_账户购买";

        public const string BuyBidTag = "112";

        public const string ProductName = "小鹿竞价搜狗版";

        public const EProduct EProductType = EProduct.SougouBidding;

        public const EPlatform EPlatformType = EPlatform.Sougou;

        /// <summary>
        /// Lock object for the permission copy in SetRight and for the DaysLeft read in IsExpried.
        /// </summary>
        private static readonly object syncRoot = "";





        /// <summary>
        ///     账户回调方法
        /// </summary>
        public static AccountCallBackHandler AccountCallBackHandler = null;

        /// <summary>
        /// Raised by DeleteAccount once per removed id, with the account looked up before removal;
        /// it receives null when the id was not in the current list.
        /// </summary>
        public static Action<MBidAccount> AccountDeleteUIHandler = null;

        /// <summary>
        /// Raised by AddAccount only when a new account is actually added, not when its id is
        /// already present.
        /// </summary>
        public static Action<AccountEventArgs> AccountAddUIHandler = null;

        /// <summary>
        /// Called by SetIniEditor only when it is told the user changed.
        /// </summary>
        public static Action UserAccountChanger = null;

        public static Action Bid_AtiveBinding;

        /// <summary>
        ///     软件版本号
        /// </summary>
        public static string ProgramVersion = "1.2.1217.1305";

        public static Action<long, string, string> AccountTokenUpdater;

        public static Action Bid_GuestBinding;

        public const string PlatformFlag = "from:platform";


        #region 用户相关状态

        /// <summary>
        /// Has no setter, so CloudBackupCapacity always reports this value, which equals 1024 ×
        /// 1024 × 1024.
        /// </summary>
        private static long cloudBackupCapacity = 1073741824;

        /// <summary>
        ///     用户信息
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static MUserCache currentUser;
        /// <summary>
        /// Read by ValidGuestUser and DefaultLoadKey without a null check; SetIniEditor assigns it
        /// only after checking that the user is non-null with a positive Uid.
        /// </summary>
        public static MUserCache CurrentUser
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return currentUser; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { currentUser = value; }
        }

        /// <summary>
        ///     服务端当前时间
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static DateTime currentTime;
        /// <summary>
        /// Server time taken from APIServiceV2.CurrentTime; ConvertResultaccount2MBidAccount passes
        /// it to SetAccTime, so it should be set before any account list is converted.
        /// </summary>
        public static DateTime CurrentTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return AppGlobal.currentTime; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { AppGlobal.currentTime = value; }
        }


        /// <summary>
        ///     是否转换上报     IsConv
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static bool isConv;
        /// <summary>
        /// Set by SetConvPermission; a failed request there leaves the previous value in place.
        /// </summary>
        public static bool IsConv
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return AppGlobal.isConv; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { AppGlobal.isConv = value; }
        }



        public static long CloudBackupCapacity
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return cloudBackupCapacity; }
        }

        /// <summary>
        ///     用户权限
        /// </summary>
        private static ResPers currentUserProduct;
        /// <summary>
        /// Replaced on every SetRight call, including with null, which also resets DaysLeft to 0.
        /// </summary>
        public static ResPers CurrentUserProduct
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return currentUserProduct; }
        }

        /// <summary>
        ///     是否已过期
        /// </summary>
        public static bool IsExpried
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Because trial users get a DaysLeft of 0 in SetRight, this reports a trial as
                // expired, and it does the same for a null product record.
                lock (syncRoot)
                {
                    return DaysLeft <= 0;
                }

            }
        }

        /// <summary>
        ///     是否试用版
        /// </summary>
        private static bool isTrial = false;
        /// <summary>
        /// Becomes true only when the permission detail marks the product as free, and false again
        /// when SetRight runs on a paid record.
        /// </summary>
        public static bool IsTrial
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isTrial; }
        }


        /// <summary>
        /// Always kept at 0 or above by SetRight: free, missing or not-yet-started products all end
        /// at 0.
        /// </summary>
        private static int daysLeft = 0;

        /// <summary>
        ///     剩余天数
        /// </summary>
        public static int DaysLeft
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return daysLeft; }
        }

        /// <summary>
        ///     产品权限
        /// </summary>
        private static PermissionBid userProductPermission;
        /// <summary>
        /// Assigned in SetRight outside the lock, before the flags are copied into permission.
        /// </summary>
        public static PermissionBid UserProductPermission
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return userProductPermission; }
        }

        /// <summary>
        ///     User用户权限
        /// </summary>
        private static Permission permission = new Permission();
        /// <summary>
        /// One shared instance that SetRight updates field by field, so callers holding the
        /// reference see new flags without fetching it again.
        /// </summary>
        public static Permission Permission
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return permission; }
        }


        /// <summary>
        /// Fetches the product permission from the server, wraps its dates and identifiers in a
        /// ResPers, and applies it through SetRight. The detail object is kept both as a JSON
        /// string in Details and as the live PermissionBid. Returns false on a non-success status
        /// or on any exception, which is logged; BidFreshUIPerission is raised only on success.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool UpdateUserRight()
        {
            try
            {
                var tresult = APIServiceV2.GetPermissions(EProductType);

                if (tresult.status != ResultStatus.Success)
                {
                    return false;
                }
                var tuPers = new ResPers
                {
                    CDate = tresult.body.CurrentDate,
                    BDate = tresult.body.StartDate,
                    EDate = tresult.body.EndDate,
                    PerName = tresult.body.PerName,
                    PerId = tresult.body.PermissionId,
                    ProId = (EProduct)tresult.body.AppId,
                    ProName = tresult.body.AppName,
                    Details = MyJson.SerializeObject(tresult.body.Detail)
                };

                // The ResPers and the detail must be applied together, since SetRight reads dates
                // from one and the free flag from the other.
                SetRight(tuPers, tresult.body.Detail);

                if (BidFreshUIPerission != null)
                {
                    BidFreshUIPerission();
                }

                return true;
            }
            catch (Exception e)
            {
                BidSogouLog.Common.Print.Error("UpdateUserRight", e);
                return false;
            }
        }

        /// <summary>
        /// Applies a product record and its permission detail to the shared state: flags go into
        /// permission, and days remaining and the trial flag are derived from the record's dates.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetRight(ResPers itempers, PermissionBid tdetail)
        {
            userProductPermission = tdetail;

            lock (syncRoot)
            {
                // A null detail leaves the permission flags as they were, although
                // userProductPermission above has already been set to null.
                if (tdetail != null)
                {
                    permission.KeywordAdCount = tdetail.KC;
                    permission.ThreadCount = tdetail.TC;
                    permission.IsSearch = tdetail.IsS;
                    permission.IsAPI = tdetail.IsA;
                    permission.IsView = tdetail.IsP;
                    permission.ApichanelCount = tdetail.BCC;
                    permission.IsMemory = tdetail.IsM;
                    permission.IsDecode = tdetail.IsDecode;
                    permission.IsNoRAd = tdetail.IsNoRAd;
                    permission.IsNoTipAd = tdetail.IsNoTipAd;
                    permission.IsDisNotBid = tdetail.IsDisNotBid;
                }
            }
            currentUserProduct = itempers;
            // No product record means no rights: zero days, and isTrial keeps its old value.
            if (itempers == null)
            {
                daysLeft = 0;
                return;
            }
            // Free products skip the date math: zero days and trial mode, which IsExpried then
            // reports as expired.
            if (tdetail.IsFree == true)
            {
                daysLeft = 0;
                isTrial = true;
                return;
            }

            isTrial = false;

            // First checks the gap between the current date and the start date; a negative result
            // means the product has not started yet, so it is logged and treated as zero days.
            daysLeft = MyTools.GetDateTimeDaysDiff(itempers.CDate, itempers.BDate);
            if (daysLeft < 0)
            {
                daysLeft = 0;
                BidSogouLog.BidSogou.Print.Error("获取权限有问题 剩余天数小于0");
                return;
            }

            // The real count is the gap from the current date to the day after the end date, so
            // the end date itself is counted as one remaining day.
            daysLeft = MyTools.GetDateTimeDaysDiff(itempers.EDate.AddDays(1), itempers.CDate);
        }

        /// <summary>
        /// Asks the tracking-report service whether conversion reporting is allowed for the given
        /// account.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetConvPermission(long aid)
        {
            try
            {
                //判断是否有效是否转换上报
                var taccountSer = new AccountService();
                var tresultconv = taccountSer.Permission(new Jwsem.TrackingReportSDK.Model.Request.Req_Permission { accountId = aid, plat = 2 });
                // IsConv becomes true only when the status is 200, the body is non-null and the
                // body converts to true; every other reply sets it false.
                IsConv = tresultconv.status == 200 && tresultconv.body != null ? tresultconv.body.ToBool() : false;
            }
            catch (Exception e)
            {
                BidSogouLog.Bll.Print.Error("调用是否转换允许获取失败", e);
            }
        }


        #endregion

        #region ActivatePlatform 账户相关操作
        public static Action ActivatePlatform;
        /// <summary>
        ///     当前平台已绑定账户列表
        /// </summary>
        private static MBidAccounts currPlatAllAccounts = new MBidAccounts();
        /// <summary>
        /// Every platform account from the last SetPlatAccounts run, bound or not, each with IsBind
        /// set when it is in UserAccounts.
        /// </summary>
        public static MBidAccounts CurrPlatAllAccounts
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return currPlatAllAccounts; }
        }

        /// <summary>
        ///     当前平台未绑定账户列表
        /// </summary>
        private static MBidAccounts currPlatAccounts = new MBidAccounts();

        /// <summary>
        /// Subset of CurrPlatAllAccounts holding only the accounts whose IsBind is false, i.e. not
        /// in UserAccounts.
        /// </summary>
        public static MBidAccounts CurrPlatAccounts
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return currPlatAccounts; }
        }

        /// <summary>
        ///  服务端和本地绑定账户/未绑定公用
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static List<ResAccList> allResAccList;
        /// <summary>
        /// Raw platform list from the last successful FreshPlatAccountList fetch; it may be null
        /// when the server body was null, and DeleteAccount removes entries from it.
        /// </summary>
        public static List<ResAccList> AllResAccList
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return allResAccList; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { allResAccList = value; }
        }
        public static Action<ResAccList> Bidding_AddAccount;


        /// <summary>
        /// 把服务器获取的平台账户赋值到指定的账户列表 
        /// </summary>
        /// <param name="mAccountList">账户列表</param>
        /// <returns>成功/失败</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SetPlatAccounts(List<ResAccList> mAccountList)
        {
            // Both lists are cleared first, so accounts missing from the new server list disappear
            // from the UI.
            CurrPlatAllAccounts.Clear();
            CurrPlatAccounts.Clear();

            foreach (var acc in mAccountList)
            {

                // Binding is judged only by Aid presence in UserAccounts, so SetUserAccounts must
                // have run for this user first.
                var tseaAccBind = UserAccounts.Find(uacc => uacc.Aid == acc.Aid);
                MBidAccount item = null;
                if (tseaAccBind != null)
                {
                    item = ConvertResultaccount2MBidAccount(acc);
                    item.IsBind = true;
                }
                else
                {
                    item = ConvertResultaccount2MBidAccount(acc);
                }

                // Entries that are null or have a non-positive Aid convert to null and are
                // skipped, so they appear in neither list.
                if (item == null)
                    continue;

                currPlatAllAccounts.Add(item);
                // For example, with server accounts A, B and C and only B in UserAccounts, all
                // three go into CurrPlatAllAccounts and only A and C into CurrPlatAccounts.
                if (item.IsBind == false)
                    currPlatAccounts.Add(item);
            }

            return true;
        }

        /// <summary>
        /// 异步刷新平台账户
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool FreshPlatAccountList()
        {
            //刷新账户界面
            ThreadPool.QueueUserWorkItem(obj =>
            {
                try
                {
                    // Queries by platform only, with the product left at its default enum value,
                    // so accounts of all products on Sogou are returned.
                    var result = APIServiceV2.GetAccList(default(EProduct), AppGlobal.EPlatformType);
                    if (result.status != ResultStatus.Success)
                    {
                        BidSogouLog.Common.Print.Error("搜狗验证账户失败：" + result.GetFirstErroMsg());
                        return;
                    }
                    // Stored before the null check, so AllResAccList itself can be null while
                    // SetPlatAccounts gets an empty list.
                    AllResAccList = result.body;
                    var mAccountList = result.body;
                    if (mAccountList == null) mAccountList = new List<ResAccList>();
                    // BeginInvoke queues the rebuild on the UI thread without waiting; the worker
                    // thread ends right after posting it.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        SetPlatAccounts(mAccountList);
                    }));
                }
                catch (Exception e)
                {
                    BidSogouLog.Common.Print.Error("搜狗验证账户失败", e);
                }

            });

            return true;
        }

        #endregion

        #region 用户账户相关操作
        /// <summary>
        ///     当前账户组信息
        /// </summary>
        private static MBidAccounts currentAccounts = new MBidAccounts();
        /// <summary>
        /// Accounts bound to the current user and keyed by account id; status checks, auth headers,
        /// token updates and deletions all look accounts up here.
        /// </summary>
        public static MBidAccounts CurrentAccounts
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return currentAccounts; }
        }

        /// <summary>
        ///     当前账户列表 包含账户登录需要的信息  用于跨平台下线使用
        /// </summary>
        private static List<ResAccList> userAccounts = new List<ResAccList>();
        /// <summary>
        /// Raw login records for the bound accounts, used by the status refresh and by
        /// SetPlatAccounts to decide IsBind.
        /// </summary>
        public static List<ResAccList> UserAccounts
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return userAccounts; }
        }

        /// <summary>
        ///     获取当前用户账户全局信息
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SetUserAccounts(List<ResAccList> viewAccounts)
        {
            // Filled directly on the calling thread before the dispatcher call, so the later
            // status thread already sees the new list.
            userAccounts.Clear();
            userAccounts.AddRange(viewAccounts);

            // Invoke waits for the UI thread to rebuild currentAccounts, so the collection is
            // complete before the status thread starts below.
            Application.Current.Dispatcher.Invoke((Action)(() =>
            {
                currentAccounts.Clear();
                currentAccounts.AccountIDs.Clear();
                foreach (var eachacc in viewAccounts)
                {
                    var mBidAccount = ConvertResultaccount2MBidAccount(eachacc);
                    // Skips null conversions and repeated account ids: the first record with a
                    // given id wins.
                    if (mBidAccount == null || currentAccounts.AccountIDs.Contains(mBidAccount.AccountId))
                        continue;
                    mBidAccount.IsBind = true;
                    currentAccounts.Add(mBidAccount);
                }



            }));
            // Runs after the rebuild, so status updates find their accounts in currentAccounts.
            AsyFreshAllAccountStatus();
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static MBidAccount ConvertResultaccount2MBidAccount(ResAccList a)
        {
            if (a == null)
                return null;
            var account = new MBidAccount
            {
                AccountId = a.Aid,
                AccountInnerId = a.Id,
                AccountName = a.AName,
                Password = a.LPwd,
                AccessToken = a.AToken,
                LoginName = a.LName,
                PType = (int)a.PType,
                TokenOpenId = a.TokenOpenId
            };
            account.SetAccTime(a.BDate, a.EDate, CurrentTime);
            if (account.AccountId <= 0)
            {
                BidSogouLog.BidSogou.Print.Error("账户ID信息有错");
                return null;
            }
            return account;
        }

        /// <summary>
        ///     得到一个用户账号信息
        /// </summary>
        /// <param name="accountId"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MBidAccount GetCurrentAccount(long accountId)
        {
            // Relies on the collection indexer, which yields null for an id it does not hold; in
            // that case null is returned.
            var tbidAccount = currentAccounts[accountId];
            if (tbidAccount == null)
                return null;
            return tbidAccount;
        }

        /// <summary>
        /// 异步刷新所有账户状态
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsyFreshAllAccountStatus()
        {
            var thread = new System.Threading.Thread(() =>
            {
                try
                {
                    if (UserAccounts == null)
                        return;
                    foreach (var eachaccount in UserAccounts)
                    {
                        UpdateCurrentAccountStatus(eachaccount.Aid);
                    }
                }
                catch (Exception e)
                {
                    BidSogouLog.BidSogou.Print.Error("获取所有账号在线状态失败", e);
                }
            });
            // Background threads do not keep the process alive when the app exits.
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// 异步刷新所有账户状态
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsyFreshAllAccountStatus(long accountid)
        {
            var thread = new System.Threading.Thread(() =>
            {
                UpdateCurrentAccountStatus(accountid);
            });
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// 异步刷新单个账户状态
        /// </summary>
        /// <param name="accountId">账户ID</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UpdateCurrentAccountStatus(long accountId)
        {
            try
            {
                var header = GetAuthHeader(accountId);
                if (header == null)
                    return;
                var accountService = new sogouapi.Api.AccountService(header);
                // Blocking network call, which is why the callers above run this method off the UI
                // thread.
                var resh = accountService.getAccountInfo(true);

                if (resh.status != sogouapi.MyEnum.ResultStatus.Success || resh.body == null)
                {
                    // Only the first failure code is used to pick the status; when the reply has
                    // no failures, only the log line below is written.
                    if (resh.failures.Count > 0)
                    {
                        var item = resh.failures[0];
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            try
                            {
                                var acc = currentAccounts[accountId];
                                if (acc == null)
                                    return;
                                // Sets balance to "0", then picks the status by the first
                                // failure's code. A code in the user-account error set gives 5 and
                                // is checked first, so it wins over the token error set, which
                                // gives 6; any other code gives 0.
                                acc.AccountBalance = "0";
                                //状态优先级 用户账户验证 token失效
                                if (sogouapi.Common.ResHeaderError.DicUserAccountError.Contains(item.code))
                                    acc.AccountOnlineStatus = 5; //用户账号验证失败
                                else if (sogouapi.Common.ResHeaderError.DicUserTokenError.Contains(item.code))
                                    acc.AccountOnlineStatus = 6; //token失效
                                else acc.AccountOnlineStatus = 0;//状态未知
                                acc.AccountOnlineStatusDesc = ((EAccountOnlineStatus)acc.AccountOnlineStatus).GetAttachBinderData();
                            }
                            catch (Exception e)
                            {
                                BidSogouLog.BidSogou.Print.Error("GlobalParams--AsyUpdateCurrentAccountStatus", e);
                            }
                        }));
                    }
                    BidSogouLog.BidSogou.Print.Error("GlobalParams--AsyUpdateCurrentAccountStatus");
                    return;
                }
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    try
                    {
                        var acc = currentAccounts[accountId];
                        if (acc == null)
                            return;
                        // A null balance shows as "0.0", and values are rounded to one decimal,
                        // e.g. 12.34 becomes "12.3".
                        acc.AccountBalance = (resh.body.balance ?? 0).ToString("F1");
                        // A missing or negative balance marks the account with status 2; anything
                        // from zero up gives status 1.
                        if (resh.body.balance == null || resh.body.balance < 0)
                            acc.AccountOnlineStatus = 2;
                        else acc.AccountOnlineStatus = 1;
                        acc.AccountOnlineStatusDesc = ((EAccountOnlineStatus)acc.AccountOnlineStatus).GetAttachBinderData();
                    }
                    catch (Exception e)
                    {
                        BidSogouLog.BidSogou.Print.Error("GlobalParams--AsyUpdateCurrentAccountStatus", e);
                    }
                }));
            }
            catch (Exception e)
            {
                BidSogouLog.BidSogou.Print.Error("Thread-->AsyUpdateCurrentAccountStatus", e);
            }
        }

        #endregion

        #region 竞价相关

        /// <summary>
        /// 程序配置信息
        /// </summary>
        public static AppBidSettingItem AppSetting
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Loads the settings once on first read and caches them; SetAppSetting replaces
                // the cache, and setting it to null makes the next read load them again.
                return appSetting ?? (appSetting = AppSystemCofig.GetAppSetting());
            }
        }

        /// <summary>
        /// 设置程序配置信息参数
        /// </summary>
        /// <param name="_msetting"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetAppSetting(AppBidSettingItem _msetting)
        {
            appSetting = _msetting;

        }

        private static AppBidSettingItem appSetting = null;


        /// <summary>
        ///     设置编辑前用户信息
        /// </summary>
        /// <param name="_tcurrentUser"></param>
        /// <param name="accountViewList"></param>
        /// <param name="productPermissions"></param>
        /// <param name="isChangeUser">是否改变了用户</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SetIniEditor(MUserCache _tcurrentUser, List<ResAccList> accountViewList, ResPers productPermissions, PermissionBid bidPermission, bool isChangeUser = false)
        {
            try
            {
                ManagerFile.SetEproductType(EFileProductType.Sougou);

                // Set before the user check, so it stays true even when this call returns false.
                isEditorBid = true;

                if (_tcurrentUser == null || _tcurrentUser.Uid <= 0)
                {
                    BidSogouLog.Common.Print.Error("SetInieditor 用户为空");
                    return false;
                }

                CurrentUser = _tcurrentUser;
                // Rights are applied before the accounts, so DaysLeft and the permission flags are
                // ready by the time the account UI refreshes.
                SetRight(productPermissions, bidPermission);

                //获取该平台下该账户列表
                var tarAccList = new List<ResAccList>();
                if (accountViewList != null)
                {
                    foreach (var acc in accountViewList)
                    {
                        // Only records whose SogouData.IsCloud equals 1 become bound accounts; a
                        // null accountViewList yields an empty bound list.
                        if (acc.SogouData.IsCloud != 1)
                            continue;

                        tarAccList.Add(acc);
                    }
                }



                //获取服务器时间
                var rest = APIServiceV2.CurrentTime();
                if (rest.status != ResultStatus.Success)
                {
                    BidSogouLog.Common.Print.Error("竞价登录-获取当前服务器时间有问题:" + rest.GetFirstErroMsg());
                    return false;
                }

                //保存服务器时间   
                CurrentTime = rest.body.ct;
                // SetUserAccounts already dispatches its own collection work; calling it through
                // Invoke here makes the whole rebuild run and finish on the UI thread before this
                // method goes on.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    SetUserAccounts(tarAccList);
                }));

                // Uses the user id as the database key index, so later database access works under
                // this user's id.
                DBKey.UserNameIndex = CurrentUser.Uid;

                //更改用户信息
                if (isChangeUser && UserAccountChanger != null)
                    UserAccountChanger();
                //刷新账户界面  
                return FreshPlatAccountList();
            }
            catch (Exception e)
            {
               BidSogouLog.Common.Print.Error("SetInieditor...编辑前设置错误", e);
               return false;
            }
        }

        /// <summary>
        ///     同步刷新服务对象
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool FreshAccountList()
        {
            try
            {
                //获取服务器时间
                var rest = APIServiceV2.CurrentTime();
                if (rest.status != ResultStatus.Success)
                {
                    BidSogouLog.Common.Print.Error("竞价登录-获取当前服务器时间有问题:" + rest.GetFirstErroMsg());
                    return false;
                }
                CurrentTime = rest.body.ct;

                //得到平台账户
                var resultAccs = APIServiceV2.GetAccList(EProduct.SougouBidding, EPlatform.Sougou);
                if (resultAccs.status != ResultStatus.Success)
                {
                    BidSogouLog.Common.Print.Error("刷新账户--账户列表获取失败" + resultAccs.GetFirstErroMsg());
                    return false;
                }
                var mAccountList = resultAccs.body;
                if (mAccountList == null) mAccountList = new List<ResAccList>();

                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    SetUserAccounts(mAccountList);
                }));

                //刷新账户界面
                return FreshPlatAccountList();
            }
            catch (Exception e)
            {
               BidSogouLog.Common.Print.Error("Global--FreshAccountList", e);
               return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool FreshAccountList(Func<bool> FreshPlatAccountList)
        {
            try
            {
                //获取服务器时间
                var rest = APIServiceV2.CurrentTime();
                if (rest.status != ResultStatus.Success)
                {
                    BidSogouLog.Common.Print.Error("竞价登录-获取当前服务器时间有问题:" + rest.GetFirstErroMsg());
                    return false;
                }
                CurrentTime = rest.body.ct;

                //得到平台账户
                var resultAccs = APIServiceV2.GetAccList(EProduct.SougouBidding, EPlatform.Sougou);
                if (resultAccs.status != ResultStatus.Success)
                {
                    BidSogouLog.Common.Print.Error("刷新账户--账户列表获取失败" + resultAccs.GetFirstErroMsg());
                    return false;
                }
                var mAccountList = resultAccs.body;
                if (mAccountList == null) mAccountList = new List<ResAccList>();

                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    SetUserAccounts(mAccountList);
                }));

                //刷新账户界面
                return FreshPlatAccountList != null ? FreshPlatAccountList() : true;
            }
            catch (Exception e)
            {
               BidSogouLog.Common.Print.Error("Global--FreshAccountList", e);
               return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool AddAccount(ResAccList accountInf)
        {
            try
            {
                var account = ConvertResultaccount2MBidAccount(accountInf);
                if (account == null)
                    return false;

                // An id already present counts as success, without binding again or raising
                // AccountAddUIHandler.
                if (currentAccounts.AccountIDs.Contains(account.AccountId))
                {
                    return true;
                }
                // Added on the caller's thread with no dispatcher call, and UserAccounts is not
                // changed here.
                currentAccounts.Add(account);
                var cAcountAdd = new MBAcountAddOfJeson
                {
                    AccountID = account.AccountId,
                    AccountName = account.AccountName,
                    AccountType = BidEnum.EAccountType.Speedbid,
                    Password = account.Password
                };

                BidSpeedAccountManager.BindSpeedAcount(cAcountAdd);


                if (AccountAddUIHandler != null)
                {
                    var ev = new AccountEventArgs()
                    {
                        Account = account,
                        IsFirstAdd = true,//是否是第一次添加账户
                        IsShowDownLoadTip = false//是否在导入账户时只需要下载关键词就提示
                    };

                    // IsFirstAdd is true and IsShowDownLoadTip false for every account added this
                    // way.
                    AccountAddUIHandler(ev);
                }

                return true;
            }
            catch (Exception e)
            {
                BidSogouLog.BidSogou.Print.Error("Globa1-AddAccount", e);
                return false;
            }
        }


        /// <summary>
        /// 删除操作前检查
        /// </summary>
        /// <param name="accountId"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool DeletePreCheckAccount(long accountId)
        {
            // Returns true for every account id.
            try
            {
                return true;

            }
            catch (Exception e)
            {
                BidSogouLog.BidSogou.Print.Error("Globa1-AddAccount", e);
                return false;
            }
        }

        /// <summary>
        /// 得到账户ID列表，并且批量删除账户及其相关的全部数据
        /// </summary>
        /// <param name="accountIdList">账户ID列表</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool DeleteAccount(List<long> accountIdList)
        {
            // Removes each id from the bound list and from both platform lists, unbinds it from
            // speed bidding and removes it from AllResAccList. All of this runs synchronously on
            // the UI thread. Ids not present pass through with nulls where they are looked up.
            try
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    foreach (var accountId in accountIdList)
                    {
                        // Read before Remove so the delete handler still gets the account object.
                        var acc = currentAccounts[accountId];
                        currentAccounts.Remove(accountId);
                        //删除账号绑定速度竞价
                        BidSpeedAccountManager.DelSpeedAcount(accountId);
                        // 同时注销界面上已修改的账户
                        if (AccountDeleteUIHandler != null)
                            AccountDeleteUIHandler(acc);
                        if (currPlatAllAccounts != null)
                            currPlatAllAccounts.Remove(accountId);
                        if (currPlatAccounts != null)
                            currPlatAccounts.Remove(accountId);

                        if (AllResAccList != null)
                        {
                            // Only the first raw record with this Aid is removed.
                            var itememove = AllResAccList.Find(a => a.Aid == accountId);
                            if (itememove != null)
                                AllResAccList.Remove(itememove);
                        }
                    }
                }));


                return true;
            }
            catch (Exception e)
            {
                BidSogouLog.BidSogou.Print.Error("Globa1-AddAccount", e);
                return false;
            }
        }

        /// <summary>
        ///     检测账户在线
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="status"></param>
        /// <param name="balance"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool UpdateAccount(long accountId, int status, double balance)
        {
            // Writes a balance and status given by the caller into the bound account, on the
            // caller's thread; the balance is rounded to one decimal. Returns false when the id is
            // not bound or anything throws.
            try
            {
                var acc = currentAccounts[accountId];
                if (acc == null)
                    return false;
                acc.AccountBalance = balance.ToString("F1");
                acc.AccountOnlineStatus = status;
                acc.AccountOnlineStatusDesc = ((EAccountOnlineStatus)acc.AccountOnlineStatus).GetAttachBinderData();
                return true;
            }
            catch (Exception e)
            {
                BidSogouLog.BidSogou.Print.Error("GlobalParams-UpdateAccount", e);
                return false;
            }
        }

        /// <summary>
        ///     检测账户是否存在任务
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CheckAccountTaskRuning()
        {
            try
            {
                // True while the bid manager's current task dictionary has any entry; an exception
                // while reading it gives false.
                return BidSougouManager.CurrTaskDictionary.Count > 0;
            }
            catch (Exception e)
            {
                BidSogouLog.Common.Print.Error("Globa1-AddAccount", e);
                return false;
            }
        }

        /// <summary>
        ///     设置鉴权账户请求头 不刷新token
        /// </summary>
        /// <param name="accountId">账户ID</param>
        /// <param name="tokenType">不刷新token</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ApiHeader GetAuthHeader(long accountId, ETokenType tokenType = ETokenType.Default)
        {
            var acc = currentAccounts[accountId];

            if (acc == null) return null;

            // An empty password is first fetched from the server and cached on the account, so
            // later calls skip the request.
            if (string.IsNullOrEmpty(acc.Password))
            {
                var pass = APIServiceV2.GetPassword(accountId);
                if (!string.IsNullOrEmpty(pass))
                {
                    acc.Password = pass;
                }
                else
                {
                    // When the server has no password either, a header is still built, with the
                    // literal "1" in the password position.
                    return new ApiHeader(accountId, acc.AccountName, "1", tokenType);
                }
            }

            return new ApiHeader(accountId, acc.AccountName, acc.Password, tokenType);
        }

        /// <summary>
        ///     设置鉴权账户请求头  刷新token
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="isShowLogin"></param>
        /// <param name="tokenType"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ApiHeader GetAuthHeaderFreshToken(long accountId, bool isShowLogin = false, ETokenType tokenType = ETokenType.Default)
        {
            var acc = currentAccounts[accountId];

            if (acc == null) return null;

            if (AccountCallBackHandler != null)
            {
                var result = AccountCallBackHandler(new AccountCallbackHandlerEvent
                {
                    IsShow = isShowLogin,
                    AccountId = acc.AccountId,
                    AccountName = acc.AccountName,
                    LoginName = acc.LoginName,
                    Password = acc.Password
                });
                if (result.Status == ResultStaus.Succeed)
                {
                    // Name and password are read after the callback returns, so any change the
                    // callback makes to this account object goes into the header.
                    return new ApiHeader(accountId, acc.AccountName, acc.Password, tokenType);
                }
            }

            return null;
        }

        /// <summary>
        ///     更新账户访问token相关信息
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="accountName"></param>
        /// <param name="longinName"></param>
        /// <param name="password"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool UpdateAccountToken(long accountId, string accountName, string longinName, string password)
        {
            try
            {
                if (string.IsNullOrEmpty(accountName)) return false;
                if (string.IsNullOrEmpty(password)) return false;
                if (currentAccounts[accountId] == null) return false;

                currentAccounts[accountId].LoginName = longinName;
                currentAccounts[accountId].AccountName = accountName;
                currentAccounts[accountId].Password = password;

                foreach (var a in UserAccounts)
                {
                    if (a.Aid == accountId)
                    {
                        a.AName = accountName;
                        a.LName = longinName;
                        a.LPwd = password;

                        AsyFreshAllAccountStatus(a.Aid);
                        break;
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                BidSogouLog.Common.Print.Error("GlobalParams-UpdateAccount", e);
                return false;
            }
        }



        /// <summary>
        ///     是否游客版 bool
        /// </summary>
        public static bool IsEditorBid
        {
            // True once SetIniEditor has been called, whether or not that call succeeded; nothing
            // in this file sets it back.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isEditorBid; }
        }

        private static bool isEditorBid = false;
        /// <summary>
        /// Treats a user with no mobile number as a guest: returns true and, unless isEditor is
        /// set, raises Bid_GuestBinding. Users with a mobile get false. A null CurrentUser throws
        /// inside the try and also yields false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ValidGuestUser(bool isEditor = false)
        {
            try
            {
                if (string.IsNullOrEmpty(CurrentUser.Mobile))
                {
                    if (isEditor == false && Bid_GuestBinding != null)
                        Bid_GuestBinding();
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
               BidSogouLog.BidSogou.Print.Error("Global--ValidGuestUser..游客验证失败.", e);
               return false;
            }
        }

        #endregion



        #region UI相关
        /// <summary>
        /// Raised by UpdateUserRight after new rights are applied.
        /// </summary>
        public static Action BidFreshUIPerission;



        public static WindowState CurrWindowState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return AppGlobal.currWindowState;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                AppGlobal.currWindowState = value;
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static WindowState currWindowState;

        /// <summary>
        /// Starts null and is not filled here, so readers must check for null.
        /// </summary>
        public static List<AboutData> SoftAboutUs = null;
        /// <summary>
        /// Starts null and is not created here; the concurrent dictionary type allows access from
        /// several threads once it is assigned.
        /// </summary>
        public static ConcurrentDictionary<string, string> CurrentWeiXinQRCode = null;


        public static string UserPlatformKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return AppGlobal.userPlatformKey;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                AppGlobal.userPlatformKey = value;
            }
        }



        /// <summary>
        /// 默认展现的id
        /// </summary>
        public static long DefaultLoadKey
        {
            // Reads the value fresh from the user's INI file on every access; nothing is cached.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                try
                {
                    var tinipath = System.IO.Path.Combine(ManagerFile.UserDataPath, ManagerFile.ConfigurationFileName);

                    var tiniHelper = new IniFileHelper(tinipath);

                    // The key joins a fixed prefix, the product enum name and the user id, e.g.
                    // "isVisitedLordatoSougouBidding42" for user 42, so each user and product has
                    // its own entry. A missing key returns "undefined", which fails to parse.
                    var uconv = tiniHelper.ReadString("Convert", "isVisitedLordato" + AppGlobal.EProductType.ToString() + CurrentUser.Uid, "undefined");

                    long checkGuide = -1;

                    // A numeric value is returned as is, even a negative one; a missing or
                    // non-numeric value gives 0, as does any exception, such as CurrentUser being
                    // null.
                    if (long.TryParse(uconv, out checkGuide))
                        return checkGuide;

                    return 0;

                }
                catch (Exception e)
                {
                    BidSogouLog.BidSogou.Print.Error("DefaultLoadKey", e);
                    return 0;
                }

            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static string userPlatformKey;

        public static EProduct EProductStartType = 0;

        public static long DefaultAccID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return AppGlobal.defaultAccId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                AppGlobal.defaultAccId = value;
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static long defaultAccId;


        /// <summary>
        /// MainWindowHandle
        /// </summary>
        public static IntPtr HostHandle
        {
            // Stored handle set from outside, separate from SelfHandle, which is read from this
            // app's own main window.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return AppGlobal.hostHandle;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                AppGlobal.hostHandle = value;
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static IntPtr hostHandle;

        /// <summary>
        /// 本程序唯一字符串  用户上报后台用户操作
        /// </summary>
        public static string AppUnique
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return AppGlobal.appUnique;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                AppGlobal.appUnique = value;
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static string appUnique;


        public static IntPtr SelfHandle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns IntPtr.Zero when there is no WPF application or main window;
                // WindowInteropHelper also gives zero when the window has not been created yet.
                if (Application.Current != null && Application.Current.MainWindow != null)
                {
                    return new WindowInteropHelper(Application.Current.MainWindow).Handle;
                }
                else
                {
                    return IntPtr.Zero;
                }
            }
        }

        #endregion


        public static ELogonWayType LogonWayType = 0;
    }


}
