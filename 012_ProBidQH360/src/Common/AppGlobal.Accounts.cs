using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Jw.Common;
using Jwsem.MainSDK.V2.Api;
using Jwsem.MainSDK.V2.MyEnums;
using Jwsem.MainSDK.V2.MyModels.User;
using Pro.Bidding.Model.Common;
using Pro.BidQH360.AccountManager;

namespace Pro.BidQH360.Common
{
    /// <summary>
    /// The user's 360 accounts, as the maker's service keeps them for the 360 bid product.
    /// </summary>
    public partial class AppGlobal
    {
        /// <summary>
        /// The synchronisation context of the thread that first used this class (the UI thread in
        /// the program); the account lists, which the UI binds, are changed through it.
        /// </summary>
        private static readonly SynchronizationContext uiContext = SynchronizationContext.Current;

        private static void OnUIThread(Action action)
        {
            if (uiContext == null || uiContext == SynchronizationContext.Current) action();
            else uiContext.Send(_ => action(), null);
        }

        /// <summary>
        /// 添加账户后通知界面
        /// </summary>
        public static Action<AccountEventArgs> AccountAddUIHandler = null;

        /// <summary>
        /// 账户列表变化后通知界面
        /// </summary>
        public static Action UserAccountChanger = null;

        private static readonly List<ResAccList> userAccounts = new List<ResAccList>();

        /// <summary>
        /// 当前账户列表，包含账户登录需要的信息
        /// </summary>
        public static List<ResAccList> UserAccounts
        {
            get { return userAccounts; }
        }

        /// <summary>
        /// 重新取得用户的账户列表 (the 360 accounts of the 360 bid product).
        /// </summary>
        public static bool FreshAccountList()
        {
            try
            {
                var result = new UserService().AccList(new AccList
                {
                    Plats = new List<EPlatform> { EPlatform.QH360 },
                    Proids = new List<EProduct> { EProduct.BidQH360 }
                });
                if (result.status != ResutStatus.Susess)
                {
                    BidQH360Log.Common.Print.Error("刷新账户--账户列表获取失败:" + result.status);
                    return false;
                }
                SetUserAccounts(result.body ?? new List<ResAccList>());
                return true;
            }
            catch (Exception e)
            {
                BidQH360Log.Common.Print.Error("Global--FreshAccountList", e);
                return false;
            }
        }

        /// <summary>
        /// 设置当前用户的账户: an account keeps the platform token it already holds.
        /// </summary>
        public static bool SetUserAccounts(List<ResAccList> viewAccounts)
        {
            OnUIThread(() =>
            {
                lock (syncRoot)
                {
                    Dictionary<long, string> tokens = CurrentAccounts.ToDictionary(a => a.AccountId, a => a.AccessToken);
                    userAccounts.Clear();
                    userAccounts.AddRange(viewAccounts);
                    CurrentAccounts.Clear();
                    foreach (ResAccList a in viewAccounts)
                    {
                        // Duplicate account ids are dropped; the first one wins.
                        if (a == null || a.Aid <= 0 || CurrentAccounts.AccountIDs.Contains(a.Aid)) continue;
                        string token;
                        CurrentAccounts.Add(new MBidAccount
                        {
                            AccountId = a.Aid,
                            AccountInnerId = a.Id,
                            AccountName = a.AName,
                            LoginName = a.LName,
                            Password = a.LPwd,
                            AccessToken = tokens.TryGetValue(a.Aid, out token) ? token : null,
                            TokenOpenId = a.TokenOpenId
                        });
                    }
                }
            });
            UserAccountChanger?.Invoke();
            return true;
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
                    lock (syncRoot)
                    {
                        foreach (long accountId in accountIdList)
                        {
                            CurrentAccounts.Remove(accountId);
                            userAccounts.RemoveAll(a => a.Aid == accountId);
                        }
                    }
                });
                UserAccountChanger?.Invoke();
                return true;
            }
            catch (Exception e)
            {
                BidQH360Log.Common.Print.Error("Global-DeleteAccount", e);
                return false;
            }
        }
    }
}
