/*
 * Stores per-account cookies as detail rows in a SQLite config store and reloads them, discarding
 * an account's rows once one of them is seven or more days old. LoadAccountCookies first calls
 * EnsureHeaderConfig, which syncs the shared header index between RequestHead and one all-accounts
 * config row. It then rebuilds the account's Cookies map from its detail rows. SaveCookie looks up
 * the row for one cookie name and passes it to UpdateCookieDetails or InsertCookieDetails. All
 * methods share the static dbKey and allAccountConfig cache set up in the static constructor, and
 * failures are logged and turned into null or false.
 */
using FJk9sHegPhCKGPCEC5;
using Pro.Bidding.SQLite;
using Pro.BidSogou.Bll.Config;
using Pro.BidSogou.Model.Config;
using Pro.BidSqlite;
using Pro.Common;
using Pro.Common.HttpRequest;
using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.CompilerServices;

namespace AccountCookies
{
	/// <summary>
	/// 账号的 Cookie 配置信息
	/// </summary>
	internal class AccountCookieStore
	{
		/// <summary>
		/// One database key, built by the static constructor and used for every read and write in
		/// this class.
		/// </summary>
		private static Pro.Bidding.SQLite.DBKey dbKey;

		/// <summary>
		/// Cached all-accounts config; once it is set, EnsureHeaderConfig skips the database for
		/// the rest of the process.
		/// </summary>
		private static Pro.BidSogou.Model.Config.MConfig allAccountConfig;

		/// <summary>
		/// 根据账户最后一次更新时间,判断是否需要清除该账户缓存的 Cookie 信息
		/// </summary>
		/// <param name="accountName"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static MAccountCookieConfig LoadAccountCookies(string accountName)
		{
			try
			{
				if (!MAccountCookieConfig.IsExistsFile)
				{
					return null;
				}
				EnsureHeaderConfig();
				MAccountCookieConfig mAccountCookieConfig = new MAccountCookieConfig(accountName);
				List<MConfigDetails> list = BConfigDetails.pkDyHunVTb(dbKey, mAccountCookieConfig.Configuuid);
				// With no stored rows, the newly constructed config is returned as is, without
				// clearing its Cookies.
				if (list == null || !(list.Count > 0))
				{
					return mAccountCookieConfig;
				}
				// Cleared only once rows exist, so the map holds what the database has rather than
				// what the constructor put there.
				mAccountCookieConfig.Cookies.Clear();
				foreach (MConfigDetails details in list)
				{
					// Age in whole seconds: ticks / 10000 gives milliseconds and / 1000 gives
					// seconds, so a row created 8 days ago gives 691200.
					long num = Math.Abs((DateTime.Now - details.CreateTime).Ticks / 10000) / 1000;
					int num2 = 0;
					// An age beyond int.MaxValue seconds fails the parse, and the age check is
					// skipped for that row.
					if (int.TryParse(num.ToString(), out num2))
					{
						TimeSpan timeSpan = new TimeSpan(0, 0, num2);
						// 691200 seconds is 8 days, so this branch runs; any row aged 604800
						// seconds or more deletes all of the account's rows and returns at once,
						// keeping only the cookies read from earlier rows.
						if (!(Math.Abs(timeSpan.Days) < 7))
						{
							DeleteConfigDetails(mAccountCookieConfig.Configuuid);
							return mAccountCookieConfig;
						}
					}
					// Only names listed in ConfigCookies are loaded, keyed in lower case to match
					// how SaveCookie stores them.
					if (MAccountCookieConfig.ConfigCookies.Contains(details.ItemValue.ToLower()))
					{
						MAccountCookie value = Pro.Common.MyJson.Deserialize<MAccountCookie>(details.Description);
						mAccountCookieConfig.Cookies[details.ItemValue.ToLower()] = value;
					}
				}
				return mAccountCookieConfig;
			}
			catch (Exception ex)
			{
				Pro.BidSogou.Common.BidSogouLog.Bll.Print.Error(JiZGowReSs1mqkixJW.qJ5MUveioI(52912), ex);
				return null;
			}
		}

		/// <summary>
		/// 更新/保存账户的 Cookie 信息到数据库中
		/// </summary>
		/// <param name="accountName"></param>
		/// <param name="cookie"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool SaveCookie(string accountName, Cookie cookie)
		{
			try
			{
				if (string.IsNullOrEmpty(accountName))
				{
					return false;
				}
				if (cookie == null)
				{
					return false;
				}
				// Names are trimmed and lower-cased before the list check and the lookup, so "SID
				// " and "sid" share one row; a null Name throws and ends in the catch, returning
				// false.
				if (!MAccountCookieConfig.ConfigCookies.Contains(cookie.Name.Trim().ToLower()))
				{
					return false;
				}
				MAccountCookieConfig mAccountCookieConfig = new MAccountCookieConfig(accountName);
				string configuuid = mAccountCookieConfig.Configuuid;
				// Two equality conditions joined by And select the row for this account and cookie
				// name.
				List<Pro.BidSqlite.SqlWhere> list = new List<Pro.BidSqlite.SqlWhere>();
				Pro.BidSqlite.SqlWhere item = new Pro.BidSqlite.SqlWhere();
				item.ColumnName = ColumnName.EConfig.Configuuid.ToString();
				item.Value = configuuid;
				item.Connection = ConnectionSign.And;
				item.Search = SearchSign.Equal;
				list.Add(item);
				item = new Pro.BidSqlite.SqlWhere();
				item.ColumnName = ColumnName.EConfig.ItemValue.ToString();
				item.Value = cookie.Name.Trim().ToLower();
				item.Search = SearchSign.Equal;
				item.Connection = ConnectionSign.And;
				list.Add(item);
				List<MConfigDetails> list2 = BConfigDetailsBase.GetList(dbKey, list);
				// A null result means the query failed; an empty list means there is no row yet
				// and leads to an insert.
				if (list2 == null)
				{
					return false;
				}
				MConfigDetails mConfigDetails = null;
				if (list2.Count > 0)
				{
					// If several rows match, only the first one is updated.
					mConfigDetails = list2[0];
				}
				MAccountCookie accountCookie = new MAccountCookie();
				accountCookie.SetCookie(cookie);
				return mConfigDetails == null ? InsertCookieDetails(configuuid, accountCookie) : UpdateCookieDetails(mConfigDetails, accountCookie);
			}
			catch (Exception ex)
			{
				Pro.BidSogou.Common.BidSogouLog.Bll.Print.Error(JiZGowReSs1mqkixJW.qJ5MUveioI(52938), ex);
				return false;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool UpdateCookieDetails(MConfigDetails mConfigDetails, MAccountCookie accountCookie)
		{
			mConfigDetails.Description = Pro.Common.MyJson.SerializeObject(accountCookie);
			mConfigDetails.UpdateTime = DateTime.Now;
			// CreateTime is reset too, which restarts the seven-day age that LoadAccountCookies
			// checks.
			mConfigDetails.CreateTime = DateTime.Now;
			return Pro.BidSogou.Bll.Config.BConfigDetails.Update(dbKey, mConfigDetails);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool InsertCookieDetails(string configuuid, MAccountCookie accountCookie)
		{
			MConfigDetails value = new MConfigDetails();
			value.Itemuuid = MyTools.NewGuid();
			value.Configuuid = configuuid;
			value.ItemValue = accountCookie.Name.ToLower();
			value.Description = Pro.Common.MyJson.SerializeObject(accountCookie);
			value.UpdateTime = DateTime.Now;
			value.CreateTime = DateTime.Now;
			return Pro.BidSogou.Bll.Config.BConfigDetailsBase.Insert(dbKey, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void EnsureHeaderConfig()
		{
			try
			{
				// After one successful load, later calls return here without touching the
				// database.
				if (allAccountConfig != null)
				{
					return;
				}
				allAccountConfig = BConfig.tMByLS6OQT(dbKey, MAccountCookieConfig.ConfigAllAccountuuid);
				// With no stored row, the current RequestHead.PCHeaderIndex is recorded as a new
				// row.
				if (allAccountConfig == null)
				{
					allAccountConfig = new MConfig();
					allAccountConfig.Configuuid = MAccountCookieConfig.ConfigAllAccountuuid;
					allAccountConfig.Index = RequestHead.PCHeaderIndex;
					BConfigBase.Insert(dbKey, allAccountConfig);
				}
				else if (allAccountConfig.Index >= RequestHead.PCHeaderCount)
				{
					// A stored index at or past PCHeaderCount is out of range, so it is
					// overwritten with the current in-memory index.
					allAccountConfig = new MConfig();
					allAccountConfig.Configuuid = MAccountCookieConfig.ConfigAllAccountuuid;
					allAccountConfig.Index = RequestHead.PCHeaderIndex;
					BConfig.Update(dbKey, allAccountConfig);
				}
				else
				{
					// A valid stored index takes priority and is pushed into RequestHead.
					RequestHead.PCHeaderIndex = allAccountConfig.Index;
				}
			}
			catch (Exception ex)
			{
				// Errors are only logged; if the load threw, the cache stays null and the next
				// call tries again.
				Pro.BidSogou.Common.BidSogouLog.Bll.Print.Error(JiZGowReSs1mqkixJW.qJ5MUveioI(52970), ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void DeleteConfigDetails(string configuuid)
		{
			Pro.BidSogou.Bll.Config.BConfigDetails.DeleteByConfiguuid(dbKey, configuuid);
		}

		static AccountCookieStore()
		{
			dbKey = new Pro.Bidding.SQLite.DBKey
			{
				Type = DBType.PC,
				Key = string.Empty
			};
			allAccountConfig = null;
		}
	}
}
