/*
 * Holds the application-wide static state for this client: the signed-in user, how many licence
 * days are left, the feature limits, the live ad accounts and the saved quick-add accounts.
 * SetIniEditor records the user and then calls SetCurrentUserProduct to derive the days left. It
 * copies the permission limits into Permission and posts the assignment of UserAccounts to the WPF
 * dispatcher. The UserAccounts setter merges the accounts into CurrentAccounts and starts
 * background threads that query each account's balance through the Sogou API and load history
 * accounts. Status results are written back on the dispatcher thread. DefaultLoadKey,
 * AddSpeedAccounts and AppSetting are filled on first read and then reused.
 */
using Jwsem.MainSDK;
using Jwsem.sogouapi.Api;
using Jwsem.sogouapi.Common;
using Jwsem.sogouapi.Sougou.AccountService;
using LumenWorks.Framework.IO.Csv;
using Pro.Bidding;
using Pro.Bidding.Common;
using Pro.Bidding.Enum;
using Pro.Bidding.Enum.BidEnum;
using Pro.Bidding.Model.Common;
using Pro.Bidding.SQLite;
using Pro.Bidding.ViewModel.Bidding;
using Pro.BidSogou.AccountManager.AccountHandler;
using Pro.BidSogou.BidManager.Enum;
using Pro.BidSogou.Bll.BidConfig;
using Pro.BidSogou.DBFactory.Model.BidConfig;
using Pro.BidSogou.Model.Config;
using Pro.BidSogou.Security;
using Pro.Common;
using Pro.Common.CloudProxy;
using Pro.Common.EventHandler;
using Pro.Common.FileHelper;
using Pro.Common.LogHelper;
using Pro.Common.Models.HttpProxyModel;
using Pro.Common.Models.ProxyModel;
using Pro.PlatformSogou;
using Pro.PlatformSogou.BidSearch;
using Pro.PlatformSogou.RuleBase.ScanItem;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Jwsem.MainSDK.Models.DetailPermission;
using Jwsem.MainSDK.V2.MyModels.Soft;
using PermissionBid = Jwsem.MainSDK.Models.DetailPermission.PermissionBid;
using ResGetAccList = Jwsem.MainSDK.Models.ResGetAccList;
using ResGetInfo = Jwsem.MainSDK.Models.ResGetInfo;
using ResPermissions = Jwsem.MainSDK.Models.ResPermissions;
namespace Pro.BidSogou.Common
{
	/// <summary>
	/// Every member is static; the public constructor creates nothing, and all state lives in the
	/// fields set up by the static constructor and field initializers.
	/// </summary>
	public class AppGlobal
	{
		public const EProduct EProductType = EProduct.SougouBidding;

		public const EPlatform EPlatformType = EPlatform.Sougou;

		public static string ProdctTitle;

		public const string ProductName = "小鹿竞价搜狗版";

		/// <summary>
		/// Guards VaildProductDate, IsExpried and the permission copy in SetPermissionBid; DaysLeft
		/// and the other properties are read without it.
		/// </summary>
		private static object syncObj;

		/// <summary>
		/// GetAuthHeaderFreshToken calls this to log an account in again; while it is null that
		/// method returns null for every account.
		/// </summary>
		public static Pro.BidSogou.AccountManager.AccountHandler.AccountCallBackHandler AccountCallBackHandler;

		/// <summary>
		/// DeleteAccount invokes this with the removed account after taking it out of
		/// CurrentAccounts.
		/// </summary>
		public static CallBackHandler AccountDeleteUIHandler;

		/// <summary>
		/// AddAccount invokes this only when the account id was not already in CurrentAccounts.
		/// </summary>
		public static CallBackHandler AccountAddUIHandler;

		/// <summary>
		/// SetIniEditor invokes this only when isChangeUser is true and the user was valid.
		/// </summary>
		public static Action UserAccountChanger;

		public static string ProgramVersion;

		public static bool IsOpenMobileBid;

		public static List<AboutData> SoftAboutUs;

		public static ConcurrentDictionary<string, string> CurrentWeiXinQRCode;

		public static ResGetInfo CurrentUser
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		/// <summary>
		/// -1 means "not read yet". A successful read, a parse failure or an exception each store a
		/// value of at least 0, so the ini file is read at most once per process, and a later
		/// change of CurrentUser does not re-read it.
		/// </summary>
		private static long defaultLoadKey = -1L;

		public static long DefaultLoadKey
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				try
				{
					if (AppGlobal.defaultLoadKey == -1L)
					{
						string iniPath = Path.Combine(ManagerFile.UserDataPath, "BidConfig.ini");
						IniFileHelper iniFile = new IniFileHelper(iniPath);
						// The key joins the enum name with the user id, so user 42 reads
						// "LoadKey_SougouBidding42" from the DefaultLoad section, with "0" when
						// the key is absent. A null CurrentUser throws here and lands in the
						// catch.
						string value = iniFile.ReadString("DefaultLoad", "LoadKey_" + AppGlobal.EProductType.ToString() + AppGlobal.CurrentUser.Id, "0");
						long loadKey = -1L;
						if (long.TryParse(value, out loadKey))
						{
							AppGlobal.defaultLoadKey = loadKey;
						}
						else
						{
							// Non-numeric text such as "abc" fails TryParse and becomes 0 instead
							// of staying -1, so the read is not retried.
							AppGlobal.defaultLoadKey = 0L;
						}
					}
				}
				catch (Exception ex)
				{
					// Caching 0 here also stops later reads from retrying after an exception.
					AppGlobal.defaultLoadKey = 0L;
					BidSogouLog.BidSogou.Print.Error("读取默认加载项失败", ex);
				}
				return AppGlobal.defaultLoadKey;
			}
		}

		private static ResPermissions currentUserProduct;

		public static ResPermissions CurrentUserProduct
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return AppGlobal.currentUserProduct;
			}
		}

		/// <summary>
		/// Derives daysLeft and trialVersion from the permission record; the checks run in order,
		/// so editor mode wins over a null or trial record.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetCurrentUserProduct(ResPermissions _productViewModel)
		{
			AppGlobal.currentUserProduct = _productViewModel;
			if (AppGlobal.IsEditorBid)
			{
				// Editor mode fixes the count at 100, so IsExpried stays false whatever the record
				// says; trialVersion keeps its previous value in this branch and in the null
				// branch.
				AppGlobal.daysLeft = 100;
			}
			else if (_productViewModel == null)
			{
				AppGlobal.daysLeft = 0;
			}
			else if (_productViewModel.UT == EUserType.Trial)
			{
				// A trial gets 0 days, so IsExpried reports true for trial users as well.
				AppGlobal.daysLeft = 0;
				AppGlobal.trialVersion = true;
			}
			else
			{
				AppGlobal.trialVersion = false;
				// This first difference (CDate against BDate) is only a sanity check: a negative
				// result is logged and forces 0 days.
				AppGlobal.daysLeft = MyTools.GetDateTimeDaysDiff(_productViewModel.CDate, _productViewModel.BDate);
				if (AppGlobal.daysLeft < 0)
				{
					AppGlobal.daysLeft = 0;
					BidSogouLog.BidSogou.Print.Error("产品日期异常");
				}
				else
				{
					// The sanity value is overwritten: the remaining days come from EDate plus one
					// day against CDate, so the end date itself counts as a usable day.
					AppGlobal.daysLeft = MyTools.GetDateTimeDaysDiff(_productViewModel.EDate.AddDays(1.0), _productViewModel.CDate);
				}
			}
		}

		/// <summary>
		/// Starts as the time the type was initialised; only the locked property reads and writes
		/// it.
		/// </summary>
		private static DateTime vaildProductDate = DateTime.Now;

		private static bool trialVersion = false;

		private static int daysLeft = 0;

		public static DateTime VaildProductDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				lock (AppGlobal.syncObj)
				{
					return AppGlobal.vaildProductDate;
				}
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				lock (AppGlobal.syncObj)
				{
					AppGlobal.vaildProductDate = value;
				}
			}
		}

		public static bool IsExpried
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				lock (AppGlobal.syncObj)
				{
					// Expired means no days left: 0 from a null record, a trial or a bad date
					// range gives true, and 1 or more gives false.
					return AppGlobal.DaysLeft <= 0;
				}
			}
		}

		public static bool IsTrial
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return AppGlobal.trialVersion;
			}
		}

		/// <summary>
		/// Read without the lock, unlike IsExpried, which reads this same value under it.
		/// </summary>
		public static int DaysLeft
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return AppGlobal.daysLeft;
			}
		}

		private static List<ResGetAccList> userAccounts = new List<ResGetAccList>();

		public static List<ResGetAccList> UserAccounts
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return AppGlobal.userAccounts;
			}
			// Assigning a list does more than store it: it merges the list into CurrentAccounts
			// and starts two background threads, one to refresh balances and one to reload history
			// accounts.
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				AppGlobal.userAccounts = value;
				AppGlobal.SetCurrentAccountsAfterLogin(value);
				AppGlobal.AsySetHisBidAccounts();
			}
		}

		private static PermissionBid userProductPermission;

		public static PermissionBid UserProductPermission
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return AppGlobal.userProductPermission;
			}
		}

		/// <summary>
		/// Returns the same Permission instance every time; SetPermissionBid changes its fields in
		/// place rather than replacing it.
		/// </summary>
		public static Pro.Bidding.BidPermission.Permission Permission
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return AppGlobal.sellPermission;
			}
		}

		private static Pro.Bidding.BidPermission.Permission sellPermission = new Pro.Bidding.BidPermission.Permission();

		/// <summary>
		/// Keyed by account id. Callers treat a null from the indexer as "no such account", and
		/// accounts are only removed through DeleteAccount.
		/// </summary>
		private static MBidAccounts currentAccounts = new MBidAccounts();

		public static MBidAccounts CurrentAccounts
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return AppGlobal.currentAccounts;
			}
		}

		/// <summary>
		/// Adds accounts but never removes them, so accounts from an earlier list stay in
		/// CurrentAccounts after a new list is assigned. Always returns true.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool SetCurrentAccountsAfterLogin(List<ResGetAccList> accountViewList)
		{
			foreach (ResGetAccList current in accountViewList)
			{
				MBidAccount mBidAccount = AppGlobal.ToMBidAccount(current);
				if (mBidAccount != null)
				{
					// Skips ids that are already present, so assigning the same list twice adds
					// nothing.
					if (!AppGlobal.currentAccounts.AccountIDs.Contains(mBidAccount.AccountId))
					{
						AppGlobal.currentAccounts.Add(mBidAccount);
					}
				}
			}
			// The status refresh iterates UserAccounts on its own thread, and the setter has
			// already stored the new list by this point.
			AppGlobal.AsyFreshAllAccountStatus();
			return true;
		}

		/// <summary>
		/// Maps an API account record to the bidding model; AccName fills both AccountName and
		/// LoginName.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static MBidAccount ToMBidAccount(ResGetAccList account)
		{
			if (account == null)
			{
				return null;
			}
			MBidAccount mBidAccount = new MBidAccount
			{
				AccountId = account.AccID,
				AccountInnerId = account.Id,
				AccountName = account.AccName,
				Password = account.Pwd,
				AccessToken = account.AccessToken,
				LoginName = account.AccName
			};
			// Ids of 0 or below are rejected, so both callers skip or fail on such records.
			if (mBidAccount.AccountId <= 0L)
			{
				BidSogouLog.BidSogou.Print.Error("账户ID无效");
				return null;
			}
			return mBidAccount;
		}

		/// <summary>
		/// Returns the account stored under the id, or null when the indexer returns null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static MBidAccount GetCurrentAccount(long accountId)
		{
			MBidAccount mBidAccount = AppGlobal.currentAccounts[accountId];
			MBidAccount result;
			if (mBidAccount == null)
			{
				result = null;
			}
			else
			{
				result = mBidAccount;
			}
			return result;
		}

		/// <summary>
		/// Returns at once; each account's status is fetched one after another on a background
		/// thread that does not keep the process alive.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void AsyFreshAllAccountStatus()
		{
			new Thread(delegate()
			{
                try
                {
                    // A null list ends the thread quietly; any exception during the loop is logged
                    // and stops the remaining accounts.
                    if (AppGlobal.UserAccounts == null)
                    {
						return;
					}
					foreach (ResGetAccList current in AppGlobal.UserAccounts)
					{
						AppGlobal.UpdateCurrentAccountStatus(current.AccID);
					}
				}
                catch (Exception e)
                {
                    BidSogouLog.BidSogou.Print.Error(@"未知异常", e);
                }
			})
			{
				IsBackground = true
			}.Start();
		}

		/// <summary>
		/// Single-account variant. It has no try/catch of its own, but UpdateCurrentAccountStatus
		/// already catches and logs its own exceptions.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void AsyFreshAllAccountStatus(long accountid)
		{
			new Thread(delegate()
			{
				AppGlobal.UpdateCurrentAccountStatus(accountid);
			})
			{
				IsBackground = true
			}.Start();
		}

		/// <summary>
		/// Queries the balance of one account and posts the resulting status to the UI thread. It
		/// returns without change when the account is not in CurrentAccounts.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void UpdateCurrentAccountStatus(long accountId)
		{
			try
			{
				SogouAuthHeader authHeader = AppGlobal.GetAuthHeader(accountId);
				if (authHeader == null)
				{
					return;
				}
				ServiceAccount serviceAccount = new ServiceAccount(authHeader);
				AccountInfoType accountInfoType = new AccountInfoType();
				MyResHeader resh = serviceAccount.GetAccountInfo(ref accountInfoType);
				// A response counts as failed when it carries a failures list, even an empty one,
				// or when IsFail is set.
				if (resh.failures != null || resh.IsFail)
				{
					if (resh.failures != null && resh.failures.Count > 0)
					{
						// The status is written only when at least one failure code exists; an
						// empty failures list just logs.
						Application.Current.Dispatcher.BeginInvoke(new Action(delegate
						{
                            try
                            {
                                // The account is looked up again on the dispatcher thread because
                                // it may have been deleted between the request and this callback.
                                MBidAccount mBidAccount = AppGlobal.CurrentAccounts[accountId];
                                if (mBidAccount == null)
                                {
                                    return;
                                }
                                mBidAccount.AccountBalance = "未知";
                                // Only the first failure code decides: account-error codes give
                                // status 5, token-error codes give 6, and any other code gives 0.
                                if (ResHeaderError.DicUserAccountError.Contains(resh.failures[0].code))
                                {
                                    mBidAccount.AccountOnlineStatus = 5;
                                }
                                else if (ResHeaderError.DicUserTokenError.Contains(resh.failures[0].code))
                                {
                                    mBidAccount.AccountOnlineStatus = 6;
                                }
                                else
                                {
                                    mBidAccount.AccountOnlineStatus = 0;
                                }
                                // The description text comes from the enum value that matches the
                                // numeric status.
                                mBidAccount.AccountOnlineStatusDesc = ((EAccountOnlineStatus)mBidAccount.AccountOnlineStatus).GetAttachBinderData();
                            }
                            catch (Exception ex)
                            {
                                BidSogouLog.BidSogou.Print.Error("未知异常", ex);
                            }
						}));
					}
					// Logged for every failed response, whether or not the dispatcher update above
					// was queued.
					BidSogouLog.BidSogou.Print.Error("未知异常");
					return;
				}
				Application.Current.Dispatcher.BeginInvoke(new Action(delegate
				{
                    try
                    {
                        MBidAccount mBidAccount = AppGlobal.CurrentAccounts[accountId];
                        if (mBidAccount == null)
                        {
                            return;
                        }
                        // "F" formats with the culture's default decimal digits, so 123.456 shows
                        // as "123.46" under a two-digit culture.
                        mBidAccount.AccountBalance = accountInfoType.balance.ToString("F");
                        // A negative balance, for example -5.0, gives status 2; zero or above
                        // gives 1.
                        if (accountInfoType.balance < 0.0)
                        {
                            mBidAccount.AccountOnlineStatus = 2;
                        }
                        else
                        {
                            mBidAccount.AccountOnlineStatus = 1;
                        }
                        mBidAccount.AccountOnlineStatusDesc = ((EAccountOnlineStatus)mBidAccount.AccountOnlineStatus).GetAttachBinderData();
                    }
                    catch (Exception ex)
                    {
                        BidSogouLog.BidSogou.Print.Error("未知异常", ex);
                    }
				}));
			}
			catch (Exception ex)
			{
                BidSogouLog.BidSogou.Print.Error("未知异常", ex);
			}
		}

		/// <summary>
		/// Null means "not built yet"; SetHistoryAccountsByUserId fills it on the first call and
		/// never rebuilds it afterwards.
		/// </summary>
		private static MBAccountAddViews addSpeedAccounts = null;

		public static MBAccountAddViews AddSpeedAccounts
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Reading this property can write to the account store the first time, because the
				// build step inserts live accounts that are not yet saved.
				AppGlobal.SetHistoryAccountsByUserId();
				return AppGlobal.addSpeedAccounts;
			}
		}

		/// <summary>
		/// Adds a quick-add account only when its id is new; an existing id leaves both the store
		/// and the view untouched.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetAddSpeedAcount(MBAccountAddView mAountview)
		{
			AppGlobal.SetHistoryAccountsByUserId();
			if (AppGlobal.addSpeedAccounts[mAountview.AccountID] == null)
			{
				MBidAccount mBidAccount = new MBidAccount();
				mBidAccount.AccountId = mAountview.AccountID;
				mBidAccount.AccountName = mAountview.AccountName;
				mBidAccount.Password = mAountview.Password;
				// The store returns the id of the saved row, which is kept in ItemuuId so later
				// pause and password updates can find the row.
				string itemuuId = BidAddacountConfig.InsertAccountForId(mBidAccount);
				mAountview.ItemuuId = itemuuId;
				AppGlobal.addSpeedAccounts.Add(mAountview);
			}
		}

		/// <summary>
		/// Stores the raw permission and, when it is not null, copies its limits into the shared
		/// Permission object under the lock.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetPermissionBid(PermissionBid _permissionBid, int accountCount)
		{
			lock (AppGlobal.syncObj)
			{
				AppGlobal.userProductPermission = _permissionBid;
				// A null permission clears UserProductPermission but leaves the previous limits in
				// Permission unchanged.
				if (_permissionBid != null)
				{
					AppGlobal.sellPermission.KeywordAdCount = _permissionBid.KC;
					AppGlobal.sellPermission.ThreadCount = _permissionBid.TC;
					// The account limit comes from the caller, not from the permission record.
					AppGlobal.sellPermission.AccountCount = accountCount;
					AppGlobal.sellPermission.IsSearch = _permissionBid.IsS;
					AppGlobal.sellPermission.IsAPI = _permissionBid.IsA;
					AppGlobal.sellPermission.IsView = _permissionBid.IsP;
					AppGlobal.sellPermission.ApichanelCount = _permissionBid.BCC;
					AppGlobal.sellPermission.IsMemory = _permissionBid.IsM;
					AppGlobal.sellPermission.IsDecode = _permissionBid.IsDecode;
					AppGlobal.sellPermission.IsNoRAd = _permissionBid.IsNoRAd;
				}
			}
		}

		/// <summary>
		/// Does nothing for ids that are not in the quick-add list.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetAddSpeedAcountPause(long accountId, EBiddingPause pause)
		{
			AppGlobal.SetHistoryAccountsByUserId();
			if (AppGlobal.addSpeedAccounts[accountId] != null)
			{
				// The stored flag is true exactly when pause is EBiddingPause.True, and it is
				// saved before the in-memory view is changed.
				BidAddacountConfig.UpdateAccountEnabled(AppGlobal.addSpeedAccounts[accountId].ItemuuId, pause == EBiddingPause.True);
				AppGlobal.addSpeedAccounts[accountId].Pause = pause;
			}
		}

		/// <summary>
		/// Always records the login status. Credentials are rewritten only after a successful login
		/// whose name or password differs from the stored ones.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetAddSpeedAcountStatus(long accountId, string accountName, string accountPassword, string phone, ESpeedAccountLoginStatus status)
		{
			try
			{
				AppGlobal.SetHistoryAccountsByUserId();
				if (AppGlobal.addSpeedAccounts[accountId] != null)
				{
					AppGlobal.addSpeedAccounts[accountId].LoginStatus = status;
					if (status == ESpeedAccountLoginStatus.Succeed)
					{
						string trimmedName = accountName.Trim();
						// Names are compared after trimming, so " abc" and "abc" count as equal;
						// passwords are compared exactly as given.
						if (AppGlobal.addSpeedAccounts[accountId].AccountName.Trim() != trimmedName || AppGlobal.addSpeedAccounts[accountId].Password != accountPassword)
						{
							// The view keeps the trimmed name and password, while the saved item
							// below receives them as passed.
							AppGlobal.addSpeedAccounts[accountId].AccountName = accountName.ToString().Trim();
							AppGlobal.addSpeedAccounts[accountId].Password = accountPassword.ToString().Trim();
							AppGlobal.addSpeedAccounts[accountId].Phone = phone;
							// The saved record carries an empty token, so any token stored for the
							// row is replaced by an empty one.
							MBAcountAddOfJeson item = new MBAcountAddOfJeson
							{
								AccountID = accountId,
								AccountName = accountName,
								Password = accountPassword,
								Phone = phone,
								Token = string.Empty
							};
							BidAddacountConfig.UpdateAccountPassword(AppGlobal.addSpeedAccounts[accountId].ItemuuId, item);
						}
					}
				}
			}
			catch (Exception ex)
			{
				BidSogouLog.BidSogou.Print.Error("未知异常", ex);
			}
		}

		/// <summary>
		/// Filled by AsySetHisBidAccounts once the history request succeeds.
		/// </summary>
		private static List<ResGetAccList> userHistoryAccounts = new List<ResGetAccList>();

		public static List<ResGetAccList> UserHistoryAccounts
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// When the field is null a fresh empty list is returned each time, and additions
				// to it are not kept.
				if (AppGlobal.userHistoryAccounts == null)
				{
					return new List<ResGetAccList>();
				}
				return AppGlobal.userHistoryAccounts;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				AppGlobal.userHistoryAccounts = value;
			}
		}

		/// <summary>
		/// Returns true as soon as the thread starts, before the history has loaded, so readers may
		/// still see the old list for a while.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool AsySetHisBidAccounts()
		{
			new Thread(delegate()
			{
                try
                {
                    Result<List<ResGetAccList>> accListHistory = APIServiceV2.GetAccListHistory(EPlatform.Sougou);
                    if (accListHistory.Status == EResutStatus.Succeed)
                    {
                        // Only a successful result replaces the list; on failure the previous
                        // history stays in place.
                        AppGlobal.UserHistoryAccounts = accListHistory.Body;
                    }
                    else
                    {
                        BidSogouLog.BidSogou.Print.Error("加载历史账户失败" + accListHistory.Status);
                    }
                }
                catch (Exception ex)
                {
                    BidSogouLog.BidSogou.Print.Error("未知异常", ex);
                }
			})
			{
				IsBackground = true
			}.Start();
			return true;
		}

		/// <summary>
		/// Builds the quick-add list once by merging the saved accounts with the live
		/// CurrentAccounts; every later call does nothing while the field is non-null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void SetHistoryAccountsByUserId()
		{
			try
			{
				if (AppGlobal.addSpeedAccounts == null)
				{
					MBAccountAddViews accounts = BidAddacountConfig.GetAddAccounts();
					foreach (MBidAccount current in AppGlobal.CurrentAccounts)
					{
						// A live account that is already saved has its credentials overwritten
						// with the live values and is marked Enable.
						if (accounts[current.AccountId] != null)
						{
							accounts[current.AccountId].AccountType = EAccountType.Enable;
							accounts[current.AccountId].AccountID = current.AccountId;
							accounts[current.AccountId].Password = current.Password;
							accounts[current.AccountId].AccountName = current.AccountName;
						}
						else
						{
							// A live account that is not saved yet is written to the store first,
							// so it appears as an untested, enabled entry.
							MBidAccount mBidAccount = new MBidAccount();
							mBidAccount.AccountId = current.AccountId;
							mBidAccount.AccountName = current.AccountName;
							mBidAccount.Password = current.Password;
							string itemuuId = BidAddacountConfig.InsertAccountForId(mBidAccount);
							MBAccountAddView mBAccountAddView = new MBAccountAddView();
							mBAccountAddView.AccountID = current.AccountId;
							mBAccountAddView.AccountName = current.AccountName;
							mBAccountAddView.ItemuuId = itemuuId;
							mBAccountAddView.Password = current.Password;
							mBAccountAddView.Phone = current.Phone;
							mBAccountAddView.AccountType = EAccountType.Enable;
							mBAccountAddView.LoginStatus = ESpeedAccountLoginStatus.Untested;
							accounts.Add(mBAccountAddView);
						}
					}
					// Assigned before the empty check, so an empty result still counts as built.
					// An exception thrown before this line leaves the field null and the build is
					// tried again on the next call.
					AppGlobal.addSpeedAccounts = new MBAccountAddViews();
					if (accounts.Count <= 0 || accounts == null)
					{
						return;
					}
					// Sorting by AccountType descending groups entries by type, and LINQ ordering
					// keeps the saved order within each group.
					IOrderedEnumerable<MBAccountAddView> orderedEnumerable = from c in accounts
					orderby c.AccountType descending
					select c;
					foreach (MBAccountAddView current2 in orderedEnumerable)
					{
						AppGlobal.addSpeedAccounts.Add(current2);
					}
				}
			}
			catch (Exception ex)
			{
				BidSogouLog.BidSogou.Print.Error("未知异常", ex);
			}
		}

		/// <summary>
		/// Loaded from AppSystemCofig on the first read; SetAppSetting can replace it, and setting
		/// it to null makes the next read load it again.
		/// </summary>
		public static AppBidSettingItem AppSetting
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (AppGlobal.appSetting == null)
				{
					AppGlobal.appSetting = AppSystemCofig.GetAppSetting();
				}
				return AppGlobal.appSetting;
			}
		}

		private static AppBidSettingItem appSetting = null;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetAppSetting(AppBidSettingItem _msetting)
		{
			AppGlobal.appSetting = _msetting;
		}

		public static string UserPlatformKey
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		/// <summary>
		/// Sets up the signed-in session; it returns false when the user is missing or an exception
		/// is thrown, and true otherwise.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool SetIniEditor(ResGetInfo _tcurrentUser, List<ResGetAccList> accountViewList, ResPermissions productPermissions, PermissionBid bidPermission, bool isChangeUser = false)
		{
			bool result;
			try
			{
				ManagerFile.SetEproductType(EProduct.SougouBidding);
				// Set before the user check, so editor mode stays on even when this call returns
				// false.
				AppGlobal.isEditorBid = true;
				if (_tcurrentUser == null || _tcurrentUser.Id <= 0L)
				{
					BidSogouLog.Common.Print.Error("当前登录用户为空，请检查");
					result = false;
				}
				else
				{
					AppGlobal.CurrentUser = _tcurrentUser;
					// Because editor mode is already on, this always yields 100 days left.
					AppGlobal.SetCurrentUserProduct(productPermissions);
					List<ResGetAccList> tarAccList = new List<ResGetAccList>();
					if (accountViewList == null)
					{
						tarAccList = new List<ResGetAccList>();
					}
					else
					{
						foreach (ResGetAccList current in accountViewList)
						{
							// Only accounts whose SogouData.IsCloud equals 1 are kept; a null
							// SogouData throws and makes the whole call return false.
							if (current.SogouData.IsCloud == 1)
							{
								tarAccList.Add(current);
							}
						}
					}
					// The assignment runs later on the UI thread, so the account merge and its
					// threads may start after this method returns.
					Application.Current.Dispatcher.BeginInvoke(new Action(delegate
					{
						AppGlobal.UserAccounts = tarAccList;
					}));
					// The account limit is the user's total allowed for this platform, not the
					// number of accounts in the filtered list.
					AppGlobal.SetPermissionBid(bidPermission, _tcurrentUser.GetPerAccTotalCountByPT(EPlatform.Sougou));
					// The database key index follows the user id, so stored data is separated per
					// user.
					DBKey.UserNameIndex = AppGlobal.CurrentUser.Id;
					if (isChangeUser && AppGlobal.UserAccountChanger != null)
					{
						AppGlobal.UserAccountChanger();
					}
					result = true;
				}
			}
			catch (Exception ex)
			{
				BidSogouLog.Common.Print.Error("未知异常", ex);
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Returns true for a valid account even when its id already exists; only a new id fires
		/// AccountAddUIHandler.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool AddAccount(ResGetAccList accountInf)
		{
			bool result;
			try
			{
				MBidAccount mBidAccount = AppGlobal.ToMBidAccount(accountInf);
				if (mBidAccount == null)
				{
					result = false;
				}
				else
				{
					if (!AppGlobal.currentAccounts.AccountIDs.Contains(mBidAccount.AccountId))
					{
						AppGlobal.currentAccounts.Add(mBidAccount);
						if (AppGlobal.AccountAddUIHandler != null)
						{
							AppGlobal.AccountAddUIHandler(mBidAccount);
						}
					}
					result = true;
				}
			}
			catch (Exception ex)
			{
				BidSogouLog.BidSogou.Print.Error("未知异常", ex);
				result = false;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool DeletePreCheckAccount(long accountId)
		{
			bool result;
			try
			{
				result = true;
			}
			catch (Exception ex)
			{
				BidSogouLog.BidSogou.Print.Error("未知异常", ex);
				result = false;
			}
			return result;
		}

		/// <summary>
		/// The account is fetched before removal, so the handler gets the removed object, or null
		/// when the id was not present.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool DeleteAccount(long accountId)
		{
			bool result;
			try
			{
				MBidAccount mBidAccount = AppGlobal.currentAccounts[accountId];
				AppGlobal.currentAccounts.Remove(accountId);
				if (AppGlobal.AccountDeleteUIHandler != null)
				{
					AppGlobal.AccountDeleteUIHandler(mBidAccount);
				}
				result = true;
			}
			catch (Exception ex)
			{
				BidSogouLog.BidSogou.Print.Error("未知异常", ex);
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Returns false for an unknown id; otherwise the balance is formatted as in
		/// UpdateCurrentAccountStatus and the status description is refreshed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool UpdateAccount(long accountId, int status, double balance)
		{
			bool result;
			try
			{
				MBidAccount mBidAccount = AppGlobal.currentAccounts[accountId];
				if (mBidAccount == null)
				{
					result = false;
				}
				else
				{
					mBidAccount.AccountBalance = balance.ToString("F");
					mBidAccount.AccountOnlineStatus = status;
					mBidAccount.AccountOnlineStatusDesc = ((EAccountOnlineStatus)mBidAccount.AccountOnlineStatus).GetAttachBinderData();
					result = true;
				}
			}
			catch (Exception ex)
			{
				BidSogouLog.BidSogou.Print.Error("未知异常", ex);
				result = false;
			}
			return result;
		}

		private static bool isEditorBid = false;

		public static bool IsEditorBid
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return AppGlobal.isEditorBid;
			}
		}

		/// <summary>
		/// Builds API credentials from the stored name and password plus one shared token for every
		/// account; it returns null for an unknown id.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SogouAuthHeader GetAuthHeader(long accountId)
		{
			MBidAccount mBidAccount = AppGlobal.currentAccounts[accountId];
			SogouAuthHeader result;
			if (mBidAccount == null)
			{
				result = null;
			}
			else
			{
				SogouAuthHeader sogouAuthHeader = new SogouAuthHeader();
				sogouAuthHeader.Username = mBidAccount.AccountName;
				sogouAuthHeader.Password = mBidAccount.Password;
				sogouAuthHeader.Token = TokenLibrary.SogouUserToken;
				result = sogouAuthHeader;
			}
			return result;
		}

		/// <summary>
		/// Asks AccountCallBackHandler to log the account in again, optionally showing the login
		/// window, and builds a header only when that login succeeds.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SogouAuthHeader GetAuthHeaderFreshToken(long accountId, bool isShowLogin = false)
		{
			MBidAccount mBidAccount = AppGlobal.currentAccounts[accountId];
			SogouAuthHeader result;
			if (mBidAccount == null)
			{
				result = null;
			}
			else
			{
				// Without a registered handler no login can happen, so null is returned even for a
				// known account.
				if (AppGlobal.AccountCallBackHandler != null)
				{
					Pro.BidSogou.AccountManager.AccountHandler.LoginResult loginResult = AppGlobal.AccountCallBackHandler(new AccountCallbackHandlerEvent
					{
						IsShow = isShowLogin,
						AccountId = mBidAccount.AccountId,
						AccountName = mBidAccount.AccountName,
						LoginName = mBidAccount.LoginName,
						Password = mBidAccount.Password
					});
					if (loginResult.Status == Pro.BidSogou.AccountManager.AccountHandler.ResultStaus.Succeed)
					{
						// This header is built only from the name and password, unlike
						// GetAuthHeader, which also sets the shared token.
						SogouAuthHeader sogouAuthHeader = new SogouAuthHeader(mBidAccount.AccountName, mBidAccount.Password);
						result = sogouAuthHeader;
					}
					else
					{
						result = null;
					}
				}
				else
				{
					result = null;
				}
			}
			return result;
		}

		/// <summary>
		/// Delegates the whole permission refresh to the API service and passes its result through.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool UpdateUserRight()
		{
			return APIServiceV2.UpdateUserRight();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public AppGlobal()
		{
		}

		/// <summary>
		/// Runs after the field initializers, so defaultLoadKey is already -1 and the account
		/// collections already exist when these assignments happen.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static AppGlobal()
		{
			AppGlobal.ProdctTitle = "";
			// Created here and not at the field, so nothing may lock on it before this constructor
			// has run.
			AppGlobal.syncObj = new object();
			AppGlobal.AccountCallBackHandler = null;
			AppGlobal.AccountDeleteUIHandler = null;
			AppGlobal.AccountAddUIHandler = null;
			AppGlobal.UserAccountChanger = null;
			AppGlobal.ProgramVersion = "1.2.403.7056";
			AppGlobal.IsOpenMobileBid = true;
			AppGlobal.CurrentWeiXinQRCode = null;
		}
	}
}
