/*
 * Keeps a process-wide cache of bidding login accounts in step with the stored account rows and
 * with the login queue TQueueAccount. IniAddSpeedAccounts rebuilds the cache from stored rows
 * reconciled against AppGlobal.CurrentAccounts, inserting, deleting and queueing accounts as
 * needed. It has to run before the other methods can find anything, because each of them looks
 * accounts up in the cache by id. Unknown ids do nothing, except in BindSpeedAcount, which adds
 * them. Each public method catches and logs its own exceptions, so callers never see failures and
 * state may be left half-updated.
 */
using Pro.BidSogou.DBFactory.Model.BidConfig;
using Pro.BidSogou.Model.Config;
using System;
using System.Collections.Generic;
using System.Linq;
using Pro.BidSogou.Common;
using Pro.BidSogou.BidManager.Model;

namespace Pro.BidSogou.BidManager
{
    public class BidSpeedAccountManager
    {
        /// <summary>
        /// 报价加账户
        /// </summary>
        private static MBAccountAddViews _speedAccounts = new MBAccountAddViews();
        public static MBAccountAddViews SpeedAccounts
        {
            get
            {
                return _speedAccounts;
            }
        }

        /// <summary>
        /// 加载报价加账户
        /// </summary>
        public static void IniAddSpeedAccounts()
        {
            try
            {
                // Cleared first, so if a later step throws, the catch leaves the cache holding
                // only the accounts added before the failure, possibly none.
                _speedAccounts.Clear();
                // sids collects the ids of the current accounts, and decides below which stored
                // Account-type rows are stale.
                List<long> sids = new List<long>();
                List<long> sidsremove = new List<long>();
                MBAccountAddViews accounts = Pro.BidSogou.Bll.BidConfig.BidAddacountConfig.GetAddAccounts();

                foreach (var item in AppGlobal.CurrentAccounts)
                {
                    sids.Add(item.AccountId);
                    // The stored row already exists, so only the in-memory view is refreshed with
                    // the current name and password; no DB update is issued for it here.
                    if (accounts[item.AccountId] != null)  //已经存在
                    {
                        accounts[item.AccountId].AccountType = Bidding.Enum.BidEnum.EAccountType.Account;
                        accounts[item.AccountId].AccountID = item.AccountId;
                        accounts[item.AccountId].Password = item.Password;
                        accounts[item.AccountId].AccountName = item.AccountName;
                    }
                    else  //不存在插入db
                    {
                        // For a new account the row is inserted first, so that its returned item
                        // id can be kept on the view; DelSpeedAcount and UpdateSpeedAcountPause
                        // later address the row by that id.
                        MBAcountAddOfJeson addOfJeson = new MBAcountAddOfJeson()
                        {
                            AccountID = item.AccountId,
                            AccountName = item.AccountName,
                            Password = item.Password,
                            AccountType = Bidding.Enum.BidEnum.EAccountType.Account //不是服务的账户
                        };
                        string itemid = Pro.BidSogou.Bll.BidConfig.BidAddacountConfig.InsertAccountForId(addOfJeson);
                        MBAccountAddView addView = new MBAccountAddView();
                        addView.ItemuuId = itemid;
                        addView.AccountID = item.AccountId;
                        addView.AccountName = item.AccountName;
                        addView.Password = item.Password;
                        addView.AccountType = Bidding.Enum.BidEnum.EAccountType.Account;
                        addView.LoginStatus = Bidding.Enum.ESpeedAccountLoginStatus.FalseLogin;
                        accounts.Add(addView);
                    }
                }

                sidsremove = new List<long>();
                foreach (var item in accounts)
                {
                    // Only rows of type Account are pruned, so other types survive. Example:
                    // current ids {1,2} and stored rows 2 and 3 of type Account plus 4 of another
                    // type give this result: 2 is refreshed, 1 is inserted, 3 is deleted from the
                    // DB and from memory, and 4 is kept.
                    if (item.AccountType == Bidding.Enum.BidEnum.EAccountType.Account && !sids.Contains(item.AccountID))
                    {
                        Pro.BidSogou.Bll.BidConfig.BidAddacountConfig.DeleteAccount(item.ItemuuId);
                        sidsremove.Add(item.AccountID);
                    }
                }
                // Removal happens after the loop, so the collection is not changed while it is
                // being enumerated.
                foreach (var item in sidsremove)
                {
                    accounts.Remove(item);
                }

                if (accounts.Count > 0 && accounts != null)
                {
                    // OrderBy is stable, so accounts come out grouped by AccountType value and
                    // keep their load order within each group.
                    var sortaccounts = accounts.OrderBy(c => c.AccountType);
                    foreach (var item in sortaccounts)
                    {
                        // Every account enters the cache, but only those whose Pause is Start go
                        // to the login queue; paused accounts stay visible but are not logged in.
                        _speedAccounts.Add(item);
                        if (item.Pause != Bidding.Enum.BidEnum.EBiddingPause.Start)
                        {
                            continue;
                        }
                        MLoginAccount account = new MLoginAccount()
                        {
                            AccountId = item.AccountID,
                            AccountName = item.AccountName,
                            LoginName = item.AccountName,
                            LoginPassword = item.Password,
                            LoginType = item.AccountType,
                            Status = Enum.AccountState.Normal,
                            LoginMobile = item.LoginMobile,
                            Question = item.Question,
                            QuestionId = item.QuestionId
                        };
                        TQueueAccount.AddAccount(account);
                    }
                }
            }
            catch (Exception ex)
            {
                BidSogouLog.BidSogou.Print.Error("加Load添加账户失败", ex);
            }
        }

        /// <summary>
        /// 报价添加账户
        /// </summary>
        public static void BindSpeedAcount(MBAcountAddOfJeson macount)
        {
            try
            {
                // This is an upsert keyed by AccountID: an unknown id creates a row, a cache entry
                // and a queue entry, and a known id updates all three.
                if (_speedAccounts[macount.AccountID] == null)  //不存在时添加
                {
                    MBAccountAddView addview = new MBAccountAddView();
                    addview.AccountID = macount.AccountID;
                    addview.AccountName = macount.AccountName;
                    addview.Password = macount.Password;
                    addview.LoginMobile = macount.LoginMobile;
                    addview.AccountType = macount.AccountType;
                    addview.LoginMobile = macount.LoginMobile;
                    addview.Question = macount.Question;
                    addview.QuestionId = macount.QuestionId;
                    addview.Pause = Bidding.Enum.BidEnum.EBiddingPause.Start;
                    addview.LoginStatus = Bidding.Enum.ESpeedAccountLoginStatus.FalseLogin;

                    #region 插入db

                    // The DB insert comes before the cache add so the view can carry the row id.
                    // If the insert throws, neither the cache nor the queue is touched.
                    string id = Pro.BidSogou.Bll.BidConfig.BidAddacountConfig.InsertAccountForId(macount);

                    #endregion
                    addview.ItemuuId = id;
                    _speedAccounts.Add(addview);

                    #region  主界面线程账户
                    // New accounts start with Pause set to Start, so they are always queued for
                    // login with status Normal.
                    MLoginAccount account = addview.CopyLoginAccount();
                    account.Status = Enum.AccountState.Normal;
                    TQueueAccount.AddAccount(account);
                    #endregion
                }
                else
                {
                    #region 更新内存 
                    _speedAccounts[macount.AccountID].AccountName = macount.AccountName;
                    _speedAccounts[macount.AccountID].Password = macount.Password;
                    _speedAccounts[macount.AccountID].AccountType = macount.AccountType;

                    // Credentials may have changed, so the last login no longer counts and the
                    // status drops back to FalseLogin.
                    _speedAccounts[macount.AccountID].LoginStatus = Bidding.Enum.ESpeedAccountLoginStatus.FalseLogin;

                    // Empty mobile or question values keep the stored ones instead of wiping them,
                    // and QuestionId is replaced only together with Question.
                    if (!string.IsNullOrEmpty(macount.LoginMobile))
                        _speedAccounts[macount.AccountID].LoginMobile = macount.LoginMobile;

                    if (!string.IsNullOrEmpty(macount.Question))
                    {
                        _speedAccounts[macount.AccountID].Question = macount.Question;
                        _speedAccounts[macount.AccountID].QuestionId = macount.QuestionId;
                    }

                    #region MQueue
                    // The merged values are written back into the caller's macount object. The
                    // queue update and the DB update below therefore both persist the kept mobile
                    // and question, not the empty ones passed in.
                    macount.LoginMobile = _speedAccounts[macount.AccountID].LoginMobile;
                    macount.Question = _speedAccounts[macount.AccountID].Question;
                    macount.QuestionId = _speedAccounts[macount.AccountID].QuestionId;
                    TQueueAccount.UpdateAccountPwd(macount.AccountID, macount.AccountName, macount.Password, macount.LoginMobile, macount.Question, macount.QuestionId);
                    TQueueAccount.UpdateAccountStatus(macount.AccountID, Pro.BidSogou.BidManager.Enum.AccountState.Normal);
                    #endregion

                    #endregion

                    #region 更新db

                    // The DB write runs last. If a queue call above throws, memory is already
                    // updated but the row is not.
                    Pro.BidSogou.Bll.BidConfig.BidAddacountConfig.UpdateAccount(_speedAccounts[macount.AccountID].ItemuuId, macount);

                    #endregion
                }
            }
            catch (Exception ex)
            {
                BidSogouLog.BidSogou.Print.Error("BindSpeedAcount添加账户失败", ex);
            }
        }

        /// <summary>
        /// 修改账户登录状态
        /// </summary>
        public static void UpdateSpeedAcountStatus(long accountId, Bidding.Enum.ESpeedAccountLoginStatus status)
        {
            try
            {
                // This changes memory only; the login status is neither written to the DB nor sent
                // to the queue.
                if (_speedAccounts[accountId] == null) return;
                _speedAccounts[accountId].LoginStatus = status;
            }
            catch (Exception ex)
            {
                BidSogouLog.BidSogou.Print.Error("BindSpeedAcount修改账户登录状态失败", ex);
            }
        }

        /// <summary>
        /// 修改账户暂停状态
        /// </summary>
        public static void UpdateSpeedAcountPause(long accountId, Bidding.Enum.BidEnum.EBiddingPause pauseStatus)
        {
            try
            {
                if (_speedAccounts[accountId] == null) return;
                _speedAccounts[accountId].Pause = pauseStatus;
                // The second argument is true exactly when pausing. Stop moves the queued account
                // to DisLogin, and any other value restores Normal.
                Pro.BidSogou.Bll.BidConfig.BidAddacountConfig.UpdateAccountEnabled(_speedAccounts[accountId].ItemuuId, (pauseStatus == Bidding.Enum.BidEnum.EBiddingPause.Stop ? true : false));
                if (pauseStatus == Bidding.Enum.BidEnum.EBiddingPause.Stop)
                    TQueueAccount.UpdateAccountStatus(accountId, Pro.BidSogou.BidManager.Enum.AccountState.DisLogin);
                else
                    TQueueAccount.UpdateAccountStatus(accountId, Pro.BidSogou.BidManager.Enum.AccountState.Normal);
            }
            catch (Exception ex)
            {
                BidSogouLog.BidSogou.Print.Error("修改账户暂停状态失败", ex);
            }
        }

        /// <summary>
        /// 删除账户
        /// </summary>
        public static void DelSpeedAcount(long accountId)
        {
            try
            {
                // The row is deleted before the cache entry is removed. The login queue is not
                // updated here.
                if (_speedAccounts[accountId] == null) return;
                Pro.BidSogou.Bll.BidConfig.BidAddacountConfig.DeleteAccount(_speedAccounts[accountId].ItemuuId);
                _speedAccounts.Remove(accountId);
            }
            catch (Exception ex)
            {
                BidSogouLog.BidSogou.Print.Error("DelSpeedAcount删除账户失败", ex);
            }
        }
    }
}
