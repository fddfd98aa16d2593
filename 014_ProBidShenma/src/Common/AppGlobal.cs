using System;
using System.Collections.Generic;
using System.Threading;
using Jw.Common;
using Jwsem.MainSDK.V2.MyEnums;
using Jwsem.MainSDK.V2.MyModels.DetailPermission;
using Jwsem.MainSDK.V2.MyModels.Soft;
using Jwsem.MainSDK.V2.MyModels.User;
using Jwsem.shenmaapi;
using Pro.Bidding.Common;
using Pro.Bidding.Model.Common;
using Pro.BidShenma.AccountManager;

namespace Pro.BidShenma.Common
{
    /// <summary>
    /// The Shenma bid tool's global state: the signed-in user, its product rights, and the ad accounts it
    /// manages (the account manager's lists).
    /// </summary>
    public partial class AppGlobal
    {
        /// <summary>
        /// The synchronisation context of the thread that first used this class (the UI thread in the
        /// program); the account lists, which the UI binds, are changed through it.
        /// </summary>
        private static readonly SynchronizationContext uiContext = SynchronizationContext.Current;

        private static void OnUIThread(Action action)
        {
            if (uiContext == null || uiContext == SynchronizationContext.Current) action();
            else uiContext.Send(_ => action(), null);
        }

        #region 用户信息

        /// <summary>
        /// 程序版本
        /// </summary>
        public static string ProgramVersion = "1.0.0.0";

        /// <summary>
        /// 当前登录用户
        /// </summary>
        public static MUserCache CurrentUser { get; set; }

        /// <summary>
        /// 服务器时间
        /// </summary>
        public static DateTime CurrentTime { get; set; } = DateTime.Now;

        /// <summary>
        /// 当前用户的产品权限
        /// </summary>
        public static ResPers CurrentUserProduct { get; set; } = new ResPers();

        /// <summary>
        /// 当前用户的竞价权限
        /// </summary>
        public static PermissionBid UserProductPermission { get; set; }

        /// <summary>
        /// 是否有转化数据权限
        /// </summary>
        public static bool IsConv { get; set; }

        /// <summary>
        /// 关于我们
        /// </summary>
        public static List<AboutData> SoftAboutUs = null;

        /// <summary>
        /// 竞价设置
        /// </summary>
        public static AppBidSettingItem AppSetting { get; set; } = new AppBidSettingItem();

        #endregion

        #region 用户账户相关操作

        /// <summary>
        /// 添加账户后通知界面
        /// </summary>
        public static Action<AccountEventArgs> AccountAddUIHandler = null;

        /// <summary>
        /// 删除账户后通知界面
        /// </summary>
        public static Action<MBidAccount> AccountDeleteUIHandler = null;

        /// <summary>
        /// 账户列表变化后通知界面
        /// </summary>
        public static Action UserAccountChanger = null;

        private static readonly MBidAccounts currentAccounts = new MBidAccounts();

        /// <summary>
        /// 当前账户组信息
        /// </summary>
        public static MBidAccounts CurrentAccounts
        {
            get { return currentAccounts; }
        }

        private static readonly MBidAccounts currPlatAllAccounts = new MBidAccounts();

        /// <summary>
        /// 平台上用户的全部账户
        /// </summary>
        public static MBidAccounts CurrPlatAllAccounts
        {
            get { return currPlatAllAccounts; }
        }

        private static readonly List<ResAccList> userAccounts = new List<ResAccList>();

        /// <summary>
        /// 当前账户列表，包含账户登录需要的信息
        /// </summary>
        public static List<ResAccList> UserAccounts
        {
            get { return userAccounts; }
        }

        /// <summary>
        /// 重新取得用户的账户列表
        /// </summary>
        public static bool FreshAccountList()
        {
            try
            {
                var rest = APIServiceV2.CurrentTime();
                if (rest.status != ResutStatus.Success)
                {
                    BidShenmaLog.Common.Print.Error("竞价登录-获取当前服务器时间有问题");
                    return false;
                }
                CurrentTime = rest.body.ct;

                var resultAccs = APIServiceV2.GetAccList(EProduct.BidShenma, EPlatform.SM);
                if (resultAccs.status != ResutStatus.Success)
                {
                    BidShenmaLog.Common.Print.Error("刷新账户--账户列表获取失败");
                    return false;
                }
                SetUserAccounts(resultAccs.body ?? new List<ResAccList>());
                return true;
            }
            catch (Exception e)
            {
                BidShenmaLog.Common.Print.Error("Global--FreshAccountList", e);
                return false;
            }
        }

        /// <summary>
        /// 设置当前用户的账户
        /// </summary>
        public static bool SetUserAccounts(List<ResAccList> viewAccounts)
        {
            OnUIThread(() =>
            {
                userAccounts.Clear();
                userAccounts.AddRange(viewAccounts);
                currentAccounts.Clear();
                currPlatAllAccounts.Clear();
                foreach (var eachacc in viewAccounts)
                {
                    var mBidAccount = ConvertResultaccount2MBidAccount(eachacc);
                    // Duplicate account ids are dropped; the first one wins.
                    if (mBidAccount == null || currentAccounts.AccountIDs.Contains(mBidAccount.AccountId))
                        continue;
                    currentAccounts.Add(mBidAccount);
                    currPlatAllAccounts.Add(ConvertResultaccount2MBidAccount(eachacc));
                }
            });
            UserAccountChanger?.Invoke();
            return true;
        }

        private static MBidAccount ConvertResultaccount2MBidAccount(ResAccList account)
        {
            if (account == null)
                return null;
            if (account.Aid <= 0)
            {
                BidShenmaLog.BidShenma.Print.Error("账户ID信息有错");
                return null;
            }
            return new MBidAccount
            {
                AccountId = account.Aid,
                AccountInnerId = account.Id,
                AccountName = account.AName,
                LoginName = account.LName,
                Password = account.LPwd,
                AccessToken = account.AToken
            };
        }

        /// <summary>
        /// 得到一个用户账号信息
        /// </summary>
        public static MBidAccount GetCurrentAccount(long accountId)
        {
            return currentAccounts[accountId];
        }

        /// <summary>
        /// 删除账户
        /// </summary>
        public static bool DeleteAccount(List<long> accountIdList)
        {
            try
            {
                OnUIThread(() =>
                {
                    foreach (var accountId in accountIdList)
                    {
                        var acc = currentAccounts[accountId];
                        if (acc != null) currentAccounts.Remove(acc);
                        var platAcc = currPlatAllAccounts[accountId];
                        if (platAcc != null) currPlatAllAccounts.Remove(platAcc);
                        userAccounts.RemoveAll(a => a.Aid == accountId);
                        if (acc != null && AccountDeleteUIHandler != null)
                            AccountDeleteUIHandler(acc);
                    }
                });
                return true;
            }
            catch (Exception e)
            {
                BidShenmaLog.BidShenma.Print.Error("Global-DeleteAccount", e);
                return false;
            }
        }

        /// <summary>
        /// 调用神马接口的身份信息
        /// </summary>
        public static ApiHeader GetAuthHeader(long accountId)
        {
            var acc = currentAccounts[accountId];
            if (acc == null) return null;
            return new ApiHeader(accountId, acc.AccountName, acc.Password);
        }

        #endregion
    }
}
