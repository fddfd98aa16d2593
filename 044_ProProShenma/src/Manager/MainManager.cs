/*
 * Connects the Shenma editor window to its data using static members only. Token refresh requests
 * from the API layer reach BllFreshToken through a delegate set in the static constructor, and
 * each account is gated separately. The filter methods write panel labels and
 * ShenmaGlobal.FilterArgs, and GetFilterSql reads that state back through four builders into one
 * SqlWhere list. FreshDisplay compares that list with the one each binding last loaded, using
 * EqualsWhereList, to choose between a full index reload and an in-place update. Main must be
 * assigned before any member that touches the window runs, because the tree and tab accessors
 * dereference it without checks.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Linq;
using System.Windows.Media.Media3D;

using Pro.ProjectInterfaces;
using Pro.Model;
using Pro.Model.Enum;
using Pro.Model.Common;
using Pro.Model.Shenma;
using Pro.Model.TreeModels;
using Pro.Bll;
using Pro.Bll.Shenma;
using Pro.Common;
using Pro.Common.Extensions;
using Pro.Log;
using MelriRio;
using MelriRio.Progress;
using ProgressHandler = MelriRio.Progress.ProgressHandler;
using ThreadContext = MelriRio.ThreadContext;
using Pro.Analytics;
using Pro.API.Shenma;
using Pro.PromotePlatformShenma;

using Pro.ProShenma;

namespace Pro.ProShenma.Manager
{
    /// <summary>
    /// Every member is static, so the window, tree, filter and token-refresh state held here is
    /// shared across the whole process.
    /// </summary>
    public class MainManager
    {
        /// <summary>
        /// Maps accountname + "BllFreshToken" to the object that a refresh locks on. An entry
        /// exists only while a refresh for that account is running. Its presence is what makes a
        /// second, concurrent call for the same account return false at once instead of waiting.
        /// </summary>
        public static Dictionary<string, object> DicBllFreshToken;
        /// <summary>
        /// A string instance created once in the static constructor and used only as the monitor
        /// for DicBllFreshToken. Dictionary has no internal synchronisation, so every check, insert
        /// and removal of refresh markers in BllFreshToken goes through this lock.
        /// </summary>
        public static string LockBllFreshToken;

        /// <summary>
        /// The window's root control. The accessors below read through it without null checks, so
        /// it must be set before any tree, tab or data-type member is used.
        /// </summary>
        public static MainControl Main { get; set; }
        /// <summary>
        /// Expression-bodied, so each access re-reads Main and picks up a reassigned control
        /// instead of caching the first tree view.
        /// </summary>
        public static Pro.ProShenma.Tree.View.ProTreeView MainTree => Main.LeftRecordView;
        public static Pro.ProShenma.Tree.View.ProTreeView SearchTree => Main.LeftSearchView;

        /// <summary>
        /// Root and account nodes of the editor tree, read live. InitTreeData assigns a new
        /// RootNode, so a reference kept from before a rebuild points at the old tree.
        /// </summary>
        public static TreeBaseModel TreeRootView => MainTree.RootNode;
        public static TreeBaseModel TreeAccountView => MainTree.AccountNode;

        /// <summary>
        /// The tab type currently shown, read from Main at each access.
        /// </summary>
        public static DataType CurrentDataType => Main.CurrentTabType;
        /// <summary>
        /// Owner window for the download prompt shown in DownGridData.
        /// </summary>
        public static Window MainWindow { get; set; }
        public static ResourceManager Resources { get; set; }


        /// <summary>
        /// Runs once, the first time any MainManager member is touched. Only then is BllFreshToken
        /// registered with ShenmaAPIEvent, so token refresh requests from the API layer reach this
        /// class only after something has used it.
        /// </summary>
        static MainManager()
        {
            // Starts empty: no account has a refresh in progress.
            DicBllFreshToken = new Dictionary<string, object>();
            LockBllFreshToken = MyTools.NewGuid();

            // Registers the handler the API layer calls with an account name and a dialog flag.
            // Whatever it returns is what the API side gets back.
            ShenmaAPIEvent.FreshAccessTokenDelegate = BllFreshToken;
        }

        /// <summary>
        /// Invalidates one account's tokens when a refresh is requested. It blanks the access and
        /// session tokens and marks the account as logging in, both on the in-memory user entry and
        /// in stored settings. Concurrent calls for the same account collapse into one: the first
        /// registers a marker in DicBllFreshToken, and later ones see it and return false at once.
        /// blntruce is never set to true here, so every path returns false.
        /// </summary>
        private static bool BllFreshToken(string accountname, bool showdlg)
        {
            bool blntruce = false;

            // Per-account key. Accounts "a" and "b" give "aBllFreshToken" and "bBllFreshToken", so
            // different accounts proceed in parallel, while two calls for "a" collide on the same
            // entry.
            string lockstr = accountname + "BllFreshToken";
            object key = "";
            object oldvalue = null;

            // The global lock covers only the dictionary's check-and-insert and removal. That keeps
            // the time spent under it short, and the account work below happens outside it.
            lock (LockBllFreshToken)
            {
                // A hit means another thread is already refreshing this account. Returning false
                // skips the work entirely rather than waiting for the other call to finish.
                if (DicBllFreshToken.TryGetValue(lockstr, out key))
                {
                    return false;
                }
                else
                {
                    // The key string itself becomes the value stored in the dictionary and serves
                    // as the per-account lock object below.
                    key = lockstr;
                    DicBllFreshToken[lockstr] = key;
                }
            }

            try
            {
                // Serialises the token-clearing block per account on the object registered above,
                // so the global lock is not held during the user-list and settings calls.
                object lockBllMethods = key;

                lock (lockBllMethods)
                {
                    //非常重要的赋值
                    ISettingItem item = ShenmaGlobal.CurrentUserList.Find(c => c.AccountName.Equals(accountname));
                    // The lookup matches AccountName with string Equals, which is ordinal and
                    // case-sensitive. A name that is not in CurrentUserList skips the in-memory
                    // reset, but the stored settings below are still updated.
                    if (item != null)
                    {
                        // Both tokens are blanked on the shared list entry itself, so any code
                        // holding this ISettingItem reference sees the empty values straight away.
                        item.AccessToken = "";
                        item.SessionToken = "";
                        // The status is set together with the blanked tokens, so readers never see
                        // an entry with empty tokens and the old status.
                        item.Logonstatus = UserLogonStatus.Logining;
                    }

                    //数据库也要赋值(数据库赋值是异步)
                    ISettingItem logonitem = ShenmaLogon.GetSettingByUserName(accountname);
                    // Stored settings are looked up separately by user name. When found, its
                    // tokens and status are written by AccountID, which keeps the stored copy in
                    // line with the in-memory entry.
                    if (logonitem != null)
                    {
                        // Both tokens are written as empty strings; the session token is cleared
                        // here as well as in memory.
                        ShenmaLogon.SetToken(logonitem.AccountID, "", "");
                        ShenmaLogon.SetLogonstatus(logonitem.AccountID, UserLogonStatus.Logining);
                    }
                }

                // The entry is removed under the global lock. The next refresh for this account
                // can only start once this removal has run.
                lock (LockBllFreshToken)
                {
                    // The marker is removed only after the per-account block has finished, so a
                    // second refresh for the account cannot overlap the token clearing.
                    if (DicBllFreshToken.TryGetValue(lockstr, out oldvalue))
                    {
                        DicBllFreshToken.Remove(lockstr);
                    }
                }

                // Normal completion; blntruce still holds its initial false.
                return blntruce;
            }
            catch (Exception ex)
            {
                // An exception removes the marker the same way, so a failed refresh does not leave
                // the account blocked from every later refresh.
                lock (LockBllFreshToken)
                {
                    if (DicBllFreshToken.TryGetValue(lockstr, out oldvalue))
                    {
                        DicBllFreshToken.Remove(lockstr);
                    }
                }
                // The error is logged and not rethrown; the caller receives false.
                MyLog.Shenma.Print.Error("BllFreshToken", ex);
            }

            // Reached only after the catch block.
            return blntruce;
        }
        /// <summary>
        /// A fuller refresh flow. Besides blanking tokens, it re-checks the access token through
        /// ComandManager.CheckAccessTokenComand on Main's thread. On success it copies the
        /// refreshed tokens back into the in-memory entry; on failure it blanks the session token
        /// and the stored tokens. The return value is the outcome of that check, false when the
        /// account is not found in stored settings or an exception is caught.
        /// </summary>
        private static bool BllFreshTokenOld(string accountname, bool showdlg)
        {
            bool truce = false;

            // Same per-account key format as BllFreshToken, so both methods share one gate in
            // DicBllFreshToken.
            string lockstr = accountname+"BllFreshToken";
            object key="";
            object oldvalue = null;

            // Same duplicate-call gate as BllFreshToken: while this call runs, another call for
            // the same account returns false.
            lock (LockBllFreshToken)
            {
                if (DicBllFreshToken.TryGetValue(lockstr, out key))
                {
                    return false;
                }
                else
                {
                    key = lockstr;
                    DicBllFreshToken[lockstr] = key;
                }
            }

            try
            {
                object lockBllMethods = key;

                // Per-account serialisation on the registered key object, the same scheme
                // BllFreshToken uses.
                lock (lockBllMethods)
                {
                    Action afterAction = null;

                    //非常重要的赋值
                    ISettingItem item = ShenmaGlobal.CurrentUserList.Find(c => c.AccountName.Equals(accountname));
                    if (item != null)
                    {
                        // The in-memory token is blanked before the check, so the command below
                        // starts from a logged-out entry.
                        item.AccessToken = "";
                        item.Logonstatus = UserLogonStatus.Logining;
                    }

                    //数据库也要赋值(数据库赋值是异步)
                    ISettingItem logonitem = ShenmaLogon.GetSettingByUserName(accountname);
                    if (logonitem != null)
                    {
                        logonitem.AccessToken = "";
                        ShenmaLogon.SetToken(logonitem.AccountID, "", item.AccessToken);
                        ShenmaLogon.SetLogonstatus(logonitem.AccountID, UserLogonStatus.Logining);
      
                        //自动更新token
                        if (afterAction == null)
                            afterAction = () =>
                            {
                                // The account-scoped key is rebuilt from the stored AccountID, so
                                // the command works on that account's local data.
                                DBKey dbkey = new DBKey()
                                {
                                    Key = logonitem.AccountID.ToString(),
                                    Type = DBType.Account
                                };

                                ComandManager cm = new ComandManager(dbkey, DataType.User);
                                // The lambda assigns the captured truce, which is how the result
                                // computed on Main's thread reaches the code after InvokeOnCheck.
                                truce = cm.CheckAccessTokenComand(logonitem, showdlg);
                            };
                        // The check is routed through Main's thread context. truce is read
                        // immediately afterwards, so the branch below depends on the lambda having
                        // run by the time this call returns.
                        ThreadContext.InvokeOnCheck(afterAction, Main);

                        // On success the tokens now on the stored settings object are mirrored
                        // into the in-memory entry, and the status stays Logining.
                        if (truce)
                        {
                            if (item != null)
                            {
                                // Copies from logonitem, which CheckAccessTokenComand received by
                                // reference, so any tokens it set on that object are carried over
                                // here.
                                item.AccessToken = logonitem.AccessToken;
                                item.SessionToken = logonitem.SessionToken;
                                item.Logonstatus = UserLogonStatus.Logining;
                            }
                        }
                        else
                        {
                            // On failure the session token is blanked and both stored tokens are
                            // cleared, leaving the account with no credentials.
                            item.SessionToken = "";
                            ShenmaLogon.SetToken(logonitem.AccountID, "", "");
                        }
                    }
                }

                // The marker is removed so later refreshes for this account are admitted again.
                if (DicBllFreshToken.TryGetValue(lockstr, out oldvalue))
                {
                    DicBllFreshToken.Remove(lockstr);
                }

                // True only if the lambda ran and CheckAccessTokenComand reported success.
                return truce;
            }
            catch (Exception ex)
            {
                if (DicBllFreshToken.TryGetValue(lockstr, out oldvalue))
                {
                    DicBllFreshToken.Remove(lockstr);
                }
                MyLog.Shenma.Print.Error("BllFreshToken", ex);
            }

            return truce;
        }

        #region 方法

        /// <summary>
        /// 清空界面数据
        /// </summary>
        public static void ClearDisplay()
        {
            //数据准备
            ThreadContext.InvokeOnCheck(() =>
            {
                // The whole reset runs through Main's dispatcher. Until the window has finished
                // loading there are no grids to reset, so it exits.
                if (!Main.IsLoadedDone)
                {
                    return;
                }

                // Filters are cleared with a null key, so no account is selected in the tree.
                // After that the navigation bar's account text is blanked.
                ClearFilterAll(null);
                Main.Navigate_Control.Model.Account = "";
                //账户
                BAccount.BindingDataClear();

                // The account editor re-reads its now-empty binding data, and the account report
                // is cleared.
                Main.AccountCenter.Edit_Account.RefreshData();
                Main.AccountCenter.ClearReport();

                // Binding data for every other type is emptied before each editor refreshes below,
                // so editors that re-read their data find no rows. Each grid's ItemsSource is then
                // detached.
                BPlan.BindingDataClear();
                BGroup.BindingDataClear();
                BIdea.BindingDataClear();
                BSublink.BindingDataClear();
                BAPP.BindingDataClear();
                BAdvancedAPP.BindingDataClear();
                BAdvancedCss.BindingDataClear();
                BAdvancedGolden.BindingDataClear();
                BAdvancedImgLink.BindingDataClear();
                BKeyWord.BindingDataClear();
                BPhone.BindingDataClear();
                BProducts.BindingDataClear();
                //计划
                Main.PlanCenter.Edit_Plan.RefreshData();
                ((ItemsControl)(Main.PlanCenter.CenterPlanGrid)).ItemsSource = null;
                //组
                Main.GroupCenter.Edit_Group.RefreshData();
                ((ItemsControl)(Main.GroupCenter.CenterGroupGrid)).ItemsSource = null;
                //创意
                Main.IdeaCenter.Edit_Idea.RefreshData();
                ((ItemsControl)(Main.IdeaCenter.CenterIdeaGrid)).ItemsSource = null;
                //子链接
                Main.SublinkCenter.Edit_Sublink.RefreshData();
                ((ItemsControl)(Main.SublinkCenter.CenterSublinkGrid)).ItemsSource = null;
                //app下载
                Main.APPCenter.Edit_APP.RefreshData();
                ((ItemsControl)(Main.APPCenter.CenterAPPGrid)).ItemsSource = null;
                //高级app下载
                Main.AdvancedAPPCenter.Edit_AdvancedAPP.RefreshData();
                ((ItemsControl)(Main.AdvancedAPPCenter.CenterAdvancedAPPGrid)).ItemsSource = null;
                //高级css
                Main.AdvancedCssCenter.Edit_AdvancedCss.RefreshData();
                ((ItemsControl)(Main.AdvancedCssCenter.CenterAdvancedCssGrid)).ItemsSource = null;
                //高级黄金展位
                Main.AdvancedGoldenCenter.Edit_AdvancedGolden.RefreshData();
                ((ItemsControl)(Main.AdvancedGoldenCenter.CenterAdvancedGoldenGrid)).ItemsSource = null;
                //高级图片链接
                Main.AdvancedImgLinkCenter.Edit_AdvancedImgLink.RefreshData();
                ((ItemsControl)(Main.AdvancedImgLinkCenter.CenterAdvancedImgLinkGrid)).ItemsSource = null;
                //移动电话
                Main.PhoneCenter.Edit_Phone.RefreshData();
                ((ItemsControl)(Main.PhoneCenter.CenterPhoneGrid)).ItemsSource = null;
                //关键词
                Main.KeyWordCenter.Edit_KeyWord.RefreshData();
                ((ItemsControl)(Main.KeyWordCenter.CenterKeyWordGrid)).ItemsSource = null;
                //产品
                Main.ProductsCenter.Edit_Products.RefreshData();
                ((ItemsControl)(Main.ProductsCenter.CenterGroupGrid)).ItemsSource = null;

            }, Main);
        }

        /// <summary>
        /// 桥接数据变更的刷新
        /// </summary>
        public static void FreshDisplay(ProgressHandler.ProgressArgs e)
        {
            // The refresh always targets ShenmaGlobal.CurrentDBKey. Nothing in the progress event
            // chooses which database is used.
            DBKey dbkey = ShenmaGlobal.CurrentDBKey;
            // A missing event, no current key, no window, or a window still loading all make this
            // call a no-op.
            if (e == null || dbkey == null || Main == null || !Main.IsLoadedDone)
            {
                return;
            }
            
            // Dispatches on the changed data type. Types without a case here, NegativeWord among
            // them, are ignored.
            switch (e.DataType)
            {
                case DataType.Account:
                    // Account rows are re-read into the binding index. The editor refresh is then
                    // marshalled to the account editor's own thread.
                    BAccount.GetBindingDataIndex(dbkey, null, null);
                    ThreadContext.InvokeOnCheck(() =>
                    {
                        Main.AccountCenter.Edit_Account.RefreshData();
                    }, Main.AccountCenter.Edit_Account);
                    break;
                case DataType.Plan:
                    // IsOnlyUpdated means existing rows changed in place, so the plan binding is
                    // refreshed without altering which rows it holds. Otherwise the event's added
                    // and deleted keys are applied: AddedKeys of two plans and DeletedKeys of one
                    // inserts the two and drops the one.
                    if (e.IsOnlyUpdated)
                    {
                        BPlan.BindingDataUpdate(dbkey);
                    }
                    else
                    {
                        // Both key collections come straight from the progress event and are
                        // passed unchanged.
                        BPlan.BindingDataAddAndDelete(dbkey, e.AddedKeys, e.DeletedKeys);
                    }
                    break;
                case DataType.Group:
                    // Groups use the same split between in-place update and membership change as
                    // plans.
                    if (e.IsOnlyUpdated)
                    {
                        BGroup.BindingDataUpdate(dbkey);
                    }
                    else
                    {
                        BGroup.BindingDataAddAndDelete(dbkey, e.AddedKeys, e.DeletedKeys);
                    }
                    break;
                case DataType.Idea:
                    if (e.IsOnlyUpdated)
                    {
                        // Ideas, and each case below, repeat the plan pattern against their own
                        // binding class.
                        BIdea.BindingDataUpdate(dbkey);
                    }
                    else
                    {
                        BIdea.BindingDataAddAndDelete(dbkey, e.AddedKeys, e.DeletedKeys);
                    }
                    break;
                case DataType.Sublink:
                    if (e.IsOnlyUpdated)
                    {
                        // Sublink changes go to BSublink with the same two paths.
                        BSublink.BindingDataUpdate(dbkey);
                    }
                    else
                    {
                        BSublink.BindingDataAddAndDelete(dbkey, e.AddedKeys, e.DeletedKeys);
                    }
                    break;
                case DataType.APP:
                    if (e.IsOnlyUpdated)
                    {
                        // APP changes go to BAPP with the same two paths.
                        BAPP.BindingDataUpdate(dbkey);
                    }
                    else
                    {
                        BAPP.BindingDataAddAndDelete(dbkey, e.AddedKeys, e.DeletedKeys);
                    }
                    break;
                case DataType.AdvancedAPP:
                    if (e.IsOnlyUpdated)
                    {
                        // AdvancedAPP changes go to BAdvancedAPP with the same two paths.
                        BAdvancedAPP.BindingDataUpdate(dbkey);
                    }
                    else
                    {
                        BAdvancedAPP.BindingDataAddAndDelete(dbkey, e.AddedKeys, e.DeletedKeys);
                    }
                    break;
                case DataType.AdvancedCss:
                    if (e.IsOnlyUpdated)
                    {
                        // AdvancedCss changes go to BAdvancedCss with the same two paths.
                        BAdvancedCss.BindingDataUpdate(dbkey);
                    }
                    else
                    {
                        BAdvancedCss.BindingDataAddAndDelete(dbkey, e.AddedKeys, e.DeletedKeys);
                    }
                    break;
                case DataType.AdvancedGolden:
                    if (e.IsOnlyUpdated)
                    {
                        // AdvancedGolden changes go to BAdvancedGolden with the same two paths.
                        BAdvancedGolden.BindingDataUpdate(dbkey);
                    }
                    else
                    {
                        BAdvancedGolden.BindingDataAddAndDelete(dbkey, e.AddedKeys, e.DeletedKeys);
                    }
                    break;
                case DataType.AdvancedImgLink:
                    if (e.IsOnlyUpdated)
                    {
                        // AdvancedImgLink changes go to BAdvancedImgLink with the same two paths.
                        BAdvancedImgLink.BindingDataUpdate(dbkey);
                    }
                    else
                    {
                        BAdvancedImgLink.BindingDataAddAndDelete(dbkey, e.AddedKeys, e.DeletedKeys);
                    }
                    break;
                case DataType.Phone:
                    if (e.IsOnlyUpdated)
                    {
                        // Phone changes go to BPhone with the same two paths.
                        BPhone.BindingDataUpdate(dbkey);
                    }
                    else
                    {
                        BPhone.BindingDataAddAndDelete(dbkey, e.AddedKeys, e.DeletedKeys);
                    }
                    break;
                case DataType.KeyWord:
                    if (e.IsOnlyUpdated)
                    {
                        // Keyword changes go to BKeyWord with the same two paths.
                        BKeyWord.BindingDataUpdate(dbkey);
                    }
                    else
                    {
                        BKeyWord.BindingDataAddAndDelete(dbkey, e.AddedKeys, e.DeletedKeys);
                    }
                    break;
                case DataType.Products:
                    if (e.IsOnlyUpdated)
                    {
                        // Product changes go to BProducts with the same two paths.
                        BProducts.BindingDataUpdate(dbkey);
                    }
                    else
                    {
                        BProducts.BindingDataAddAndDelete(dbkey, e.AddedKeys, e.DeletedKeys);
                    }
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// 重新加载界面数据
        /// </summary>
        /// <param name="key"></param>
        public static void FreshDisplay(DBKey key)
        {
            // A null key, a missing window or a window still loading means nothing is rebuilt.
            if (key == null || Main == null || !Main.IsLoadedDone)
            {
                return;
            }

            // Account, plan and group selections are captured before ClearFilterAll runs below,
            // because that call empties ShenmaGlobal.FilterArgs. Read afterwards, they would be
            // the cleared values.
            Int64 accoutid = ShenmaGlobal.FilterArgs.AccountId.ToLong();
            var planId = ShenmaGlobal.FilterArgs.PlanUuid;
            var groupId = ShenmaGlobal.FilterArgs.GroupUuid;
            //重建树 
            InitTreeData();
            // The tree is rebuilt just before this call, so the account selection that
            // ClearFilterAll makes from key.Key is applied to the new tree.
            ClearFilterAll(key);

            // The helper receives the captured ids together with ShenmaGlobal.CurrentDBKey. The
            // key argument only gates entry and drives the tree selection.
            LoadIndexHelper helper = new LoadIndexHelper(ShenmaGlobal.CurrentDBKey,accoutid,planId,groupId);
            helper.LoadIndex();
        }

        /// <summary>
        /// 重新加载界面数据
        /// </summary>
        /// <param name="key"></param>
        public static void FreshDisplay(DBKey key,DataType type,Model.Event.FilterEventArgs filter,bool force = true)
        {
            //单人编辑不需要确认
            ThreadContext.InvokeOnCheck(() =>
            {
                if (key != null && Main != null && !Main.IsLoadedDone)
                {
                    return;
                }
            },Main);
            //字符串
            var stringSearch = GetFilterSql(type, filter);

            // The where list built just above is both the load filter and the value compared with
            // each binding's SourceWheres. Every data type makes the same choice: reload the whole
            // index when force is set, when nothing is loaded yet, or when the key or filter
            // differs from the last load; otherwise refresh only the rows already bound.
            switch (type)
            {
                case DataType.Account:
                    // Account ignores force and the filter and always re-reads its index.
                    BAccount.GetBindingDataIndex(key,null,null);
                    ThreadContext.InvokeOnCheck(() =>
                    {
                        Main.AccountCenter.Edit_Account.RefreshData();
                    }, Main.AccountCenter.Edit_Account);
                    break;
                case DataType.Plan:
                    // Example: force false and BPlan holds 30 rows loaded for the same key with
                    // wheres [planuuid = p]. If the new list is also [planuuid = p],
                    // EqualsWhereList returns true and only BindingDataUpdate runs. After a text
                    // filter is added the lists differ in length, so the index reloads.
                    // EqualsWhereList also sorts both lists as a side effect.
                    if (force || BPlan.BindingDataIndex.GetCount() == 0 || !EqualsWhereList(BPlan.SourceDBKey, key, BPlan.SourceWheres, stringSearch))
                    {
                        // The reload combines the new where list with the plan binding's stored
                        // sort order, so the grid keeps its current sorting.
                        LoadIndexHelper planhelper = new LoadIndexHelper(ShenmaGlobal.CurrentDBKey,stringSearch,BPlan.SourceLoadSorts,DataType.Plan);
                        planhelper.LoadIndex();
                    }
                    else
                    {
                        // Same key and same filter as the last load: the existing plan rows are
                        // refreshed in place rather than rebuilt through LoadIndexHelper.
                        BPlan.BindingDataUpdate(key);
                    }
                    break;
                case DataType.Group:
                    // Groups use the same three reload triggers and reuse BGroup's stored sort
                    // order.
                    if (force || BGroup.BindingDataIndex.GetCount() == 0 || !EqualsWhereList(BGroup.SourceDBKey, key, BGroup.SourceWheres, stringSearch))
                    {
                        LoadIndexHelper grouphelper = new LoadIndexHelper(ShenmaGlobal.CurrentDBKey,stringSearch,BGroup.SourceLoadSorts,DataType.Group);
                        grouphelper.LoadIndex();
                    }
                    else
                    {
                        BGroup.BindingDataUpdate(key);
                    }
                    break;
                case DataType.KeyWord:
                    // Keywords follow the same rule against BKeyWord's last-loaded key and wheres.
                    if (force || BKeyWord.BindingDataIndex.GetCount() == 0 || !EqualsWhereList(BKeyWord.SourceDBKey, key, BKeyWord.SourceWheres, stringSearch))
                    {
                        LoadIndexHelper helper = new LoadIndexHelper(ShenmaGlobal.CurrentDBKey, stringSearch, BKeyWord.SourceLoadSorts, DataType.KeyWord);
                        helper.LoadIndex();
                    }
                    else
                    {
                        BKeyWord.BindingDataUpdate(key);
                    }
                    break;
                case DataType.Idea:
                    // Ideas follow the same rule against BIdea's last-loaded key and wheres.
                    if (force || BIdea.BindingDataIndex.GetCount() == 0 || !EqualsWhereList(BIdea.SourceDBKey, key, BIdea.SourceWheres, stringSearch))
                    {
                        LoadIndexHelper helper = new LoadIndexHelper(ShenmaGlobal.CurrentDBKey, stringSearch, BIdea.SourceLoadSorts, DataType.Idea);
                        helper.LoadIndex();
                    }
                    else
                    {
                        BIdea.BindingDataUpdate(key);
                    }
                    break;
                case DataType.Sublink:
                    // Sublinks follow the same rule against BSublink's last-loaded key and wheres.
                    if (force || BSublink.BindingDataIndex.GetCount() == 0 || !EqualsWhereList(BSublink.SourceDBKey, key, BSublink.SourceWheres, stringSearch))
                    {
                        LoadIndexHelper helper = new LoadIndexHelper(ShenmaGlobal.CurrentDBKey, stringSearch, BSublink.SourceLoadSorts, DataType.Sublink);
                        helper.LoadIndex();
                    }
                    else
                    {
                        BSublink.BindingDataUpdate(key);
                    }
                    break;
                case DataType.APP:
                    // APP follows the same rule against BAPP's last-loaded key and wheres.
                    if (force || BAPP.BindingDataIndex.GetCount() == 0 || !EqualsWhereList(BAPP.SourceDBKey, key, BAPP.SourceWheres, stringSearch))
                    {
                        LoadIndexHelper helper = new LoadIndexHelper(ShenmaGlobal.CurrentDBKey, stringSearch, BAPP.SourceLoadSorts, DataType.APP);
                        helper.LoadIndex();
                    }
                    else
                    {
                        BAPP.BindingDataUpdate(key);
                    }
                    break;
                case DataType.AdvancedAPP:
                    // AdvancedAPP follows the same rule against BAdvancedAPP's last-loaded key and
                    // wheres.
                    if (force || BAdvancedAPP.BindingDataIndex.GetCount() == 0 || !EqualsWhereList(BAdvancedAPP.SourceDBKey, key, BAdvancedAPP.SourceWheres, stringSearch))
                    {
                        LoadIndexHelper helper = new LoadIndexHelper(ShenmaGlobal.CurrentDBKey, stringSearch, BAdvancedAPP.SourceLoadSorts, DataType.AdvancedAPP);
                        helper.LoadIndex();
                    }
                    else
                    {
                        BAdvancedAPP.BindingDataUpdate(key);
                    }
                    break;
                case DataType.AdvancedCss:
                    // AdvancedCss follows the same rule against BAdvancedCss's last-loaded key and
                    // wheres.
                    if (force || BAdvancedCss.BindingDataIndex.GetCount() == 0 || !EqualsWhereList(BAdvancedCss.SourceDBKey, key, BAdvancedCss.SourceWheres, stringSearch))
                    {
                        LoadIndexHelper helper = new LoadIndexHelper(ShenmaGlobal.CurrentDBKey, stringSearch, BAdvancedCss.SourceLoadSorts, DataType.AdvancedCss);
                        helper.LoadIndex();
                    }
                    else
                    {
                        BAdvancedCss.BindingDataUpdate(key);
                    }
                    break;
                case DataType.Phone:
                    // Phone follows the same rule against BPhone's last-loaded key and wheres.
                    if (force || BPhone.BindingDataIndex.GetCount() == 0 || !EqualsWhereList(BPhone.SourceDBKey, key, BPhone.SourceWheres, stringSearch))
                    {
                        LoadIndexHelper helper = new LoadIndexHelper(ShenmaGlobal.CurrentDBKey, stringSearch, BPhone.SourceLoadSorts, DataType.Phone);
                        helper.LoadIndex();
                    }
                    else
                    {
                        BPhone.BindingDataUpdate(key);
                    }
                    break;
                case DataType.AdvancedGolden:
                    // AdvancedGolden follows the same rule against BAdvancedGolden's last-loaded
                    // key and wheres.
                    if (force || BAdvancedGolden.BindingDataIndex.GetCount() == 0 || !EqualsWhereList(BAdvancedGolden.SourceDBKey, key, BAdvancedGolden.SourceWheres, stringSearch))
                    {
                        LoadIndexHelper helper = new LoadIndexHelper(ShenmaGlobal.CurrentDBKey, stringSearch, BAdvancedGolden.SourceLoadSorts, DataType.AdvancedGolden);
                        helper.LoadIndex();
                    }
                    else
                    {
                        BAdvancedGolden.BindingDataUpdate(key);
                    }
                    break;
                case DataType.AdvancedImgLink:
                    // AdvancedImgLink follows the same rule against BAdvancedImgLink's last-loaded
                    // key and wheres.
                    if (force || BAdvancedImgLink.BindingDataIndex.GetCount() == 0 || !EqualsWhereList(BAdvancedImgLink.SourceDBKey, key, BAdvancedImgLink.SourceWheres, stringSearch))
                    {
                        LoadIndexHelper helper = new LoadIndexHelper(ShenmaGlobal.CurrentDBKey, stringSearch, BAdvancedImgLink.SourceLoadSorts, DataType.AdvancedImgLink);
                        helper.LoadIndex();
                    }
                    else
                    {
                        BAdvancedImgLink.BindingDataUpdate(key);
                    }
                    break;
                case DataType.Products:
                    // Products follow the same rule against BProducts' last-loaded key and wheres.
                    if (force || BProducts.BindingDataIndex.GetCount() == 0 || !EqualsWhereList(BProducts.SourceDBKey, key, BProducts.SourceWheres, stringSearch))
                    {
                        LoadIndexHelper helper = new LoadIndexHelper(ShenmaGlobal.CurrentDBKey, stringSearch, BProducts.SourceLoadSorts, DataType.Products);
                        helper.LoadIndex();
                    }
                    else
                    {
                        BProducts.BindingDataUpdate(key);
                    }
                    break;
                // Types without a case, NegativeWord among them, leave every binding untouched.
                default:
                    break;
            }
        }


        /// <summary>
        /// 得到过滤字符串
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static List<SqlWhere> GetFilterSql(DataType type, Model.Event.FilterEventArgs filter)
        {
            // Clauses from the four sources are concatenated in a fixed order: editor-tree
            // selection, search template, typed text, then column headers. Each builder
            // dereferences filter without a null check, so callers must pass a FilterEventArgs.
            List<SqlWhere> list = new List<SqlWhere>();

            var listEditor = GetEditorTreeSelect(type, filter);
            // All four builders in this class return a non-null list; these checks skip the empty
            // ones.
            if (listEditor != null && listEditor.Count > 0)
            {
                list.AddRange(listEditor);
            }
            // Template clauses come from BShenmaSearch, based on the same filter argument.
            var listSearch = GetSearchTreeSelect(type, filter);
            if (listSearch != null && listSearch.Count > 0)
            {
                list.AddRange(listSearch);
            }
            // Typed-text clauses arrive wrapped in at most one And group.
            var listText = GetTextSelect(type, filter);
            if (listText != null && listText.Count > 0)
            {
                list.AddRange(listText);
            }
            // Header clauses come last.
            var listHeader = GetHeaderSelect(type, filter);
            if (listHeader != null && listHeader.Count > 0)
            {
                list.AddRange(listHeader);
            }
            // Returned as a new list each call, but the SqlWhere objects inside come from the
            // builders.
            return list;
        }

        /// <summary>
        /// Decides whether two load requests are the same. The database keys must be equal by
        /// Equals, and the where trees must match entry by entry, recursing into each entry's
        /// nested Wheres. The fields compared are ColumnName, Connection, Search, Value, Tag and
        /// Wheres; TableName is not compared. A null list on one side equals an empty list on the
        /// other: old null with new [] gives true, old null with new [x] gives false.
        /// </summary>
        private static bool EqualsWhereList(DBKey keyOld, DBKey keyNew, List<SqlWhere> wheresOld, List<SqlWhere> wheresNew)
        {
            // Any null key, or keys that differ, means a different source, so a reload is needed.
            if (keyOld == null || keyNew == null || !keyOld.Equals(keyNew))
            {
                return false;
            }

            // Old null against a non-empty new list differs. Old null against an empty new list
            // falls through and ends up true.
            if (wheresOld == null && wheresNew != null && wheresNew.Count > 0)
            {
                return false;
            }

            // Non-empty old against a null new list differs; an empty old list with a null new one
            // is treated as equal.
            if (wheresOld != null && wheresOld.Count > 0 && wheresNew == null)
            {
                return false;
            }

            if (wheresOld != null && wheresNew != null)
            {

                // Both lists are sorted in place by column name before the pairwise walk. The
                // caller's lists, including a binding's stored SourceWheres, are therefore
                // reordered after this call. Sorting lines up two lists that hold the same clauses
                // added in a different order.
                wheresOld.Sort(delegate (SqlWhere x, SqlWhere y)
                {
                    if (x.ColumnName == null || y.ColumnName == null) return 1; return x.ColumnName.CompareTo(y.ColumnName);
                });
                wheresNew.Sort(delegate (SqlWhere x, SqlWhere y)
                {
                    if (x.ColumnName == null || y.ColumnName == null) return 1; return x.ColumnName.CompareTo(y.ColumnName);
                });

                // Different lengths after sorting means a clause was added or removed.
                if (wheresOld.Count != wheresNew.Count)
                {
                    return false;
                }
                int count = wheresOld.Count;
                for (int i = 0; i < count; i++)
                {
                    // Column names match when both are null or both are equal; exactly one null
                    // counts as a difference.
                    if (wheresOld[i].ColumnName != null && wheresNew[i].ColumnName != null && !wheresOld[i].ColumnName.Equals(wheresNew[i].ColumnName))
                    {
                        return false;
                    }
                    else if (wheresOld[i].ColumnName == null && wheresNew[i].ColumnName == null)
                    { }
                    else
                    {
                        if (wheresOld[i].ColumnName == null || wheresNew[i].ColumnName == null)
                        {
                            return false;
                        }
                    }

                    // Switching And to Or, or Equal to Like, on the same column is enough to force
                    // a reload.
                    if (wheresOld[i].Connection != wheresNew[i].Connection)
                    {
                        return false;
                    }
                    if (wheresOld[i].Search != wheresNew[i].Search)
                    {
                        return false;
                    }
                    // Values use Equals when both are present. Strings compare by content. The
                    // string arrays built for In searches compare by reference, so two separately
                    // built arrays holding the same texts count as different.
                    if (wheresOld[i].Value != null && wheresNew[i].Value != null && !wheresOld[i].Value.Equals(wheresNew[i].Value))
                    {
                        return false;
                    }
                    else if (wheresOld[i].Value == null && wheresNew[i].Value == null)
                    { }
                    else
                    {
                        if (wheresOld[i].Value == null || wheresNew[i].Value == null)
                        {
                            return false;
                        }
                    }
                    //比较Tag
                    if (wheresOld[i].Tag == null && wheresNew[i].Tag == null)
                    { }
                    else
                    {
                        // Tag follows the same null rules as Value: exactly one null differs, both
                        // null match, and when both are present Equals decides.
                        if (wheresOld[i].Tag == null || wheresNew[i].Tag == null)
                        {
                            return false;
                        }
                    }

                    // Tag values are compared with Equals, by content for strings and by the
                    // type's own rules otherwise.
                    if (wheresOld[i].Tag != null && wheresNew[i].Tag != null && !wheresOld[i].Tag.Equals(wheresNew[i].Tag))
                    {
                        return false;
                    }
                    //比较Wheres
                    if (EqualsWhereList(keyOld, keyNew, wheresOld[i].Wheres, wheresNew[i].Wheres) == false)
                    {
                        // Nested wrap groups are compared recursively. Leaf clauses built in this
                        // class leave Wheres null on both sides, which passes.
                        return false;
                    }
                }
            }

            // Every pair matched, or the lists were null or empty in one of the combinations
            // accepted above.
            return true;
        }

        #region 编辑器树
        /// <summary>
        /// 过滤是编辑器树搜索
        /// </summary>
        /// <returns></returns>
        private static List<SqlWhere> GetEditorTreeSelect(DataType type, Model.Event.FilterEventArgs filter)
        {
            // Turns the plan and group selected in the editor tree into equality clauses. Example:
            // with PlanUuid p and GroupUuid g, the Plan type gets one clause planuuid = p, and the
            // KeyWord type gets planuuid = p and groupuuid = g. A GroupUuid without a PlanUuid
            // adds nothing, because the group check sits inside the plan check.
            List<SqlWhere> wheres = new List<SqlWhere>();

            switch (type)
            {
                // The plan grid is narrowed by plan only; any group selection is ignored for this
                // type.
                case DataType.Plan:
                    {
                        if (!string.IsNullOrEmpty(filter.PlanUuid))
                        {
                            // Column name comes from the EPlan enum member's name, and TableName
                            // records the data type's name.
                            wheres.Add(new SqlWhere
                            {
                                ColumnName = EPlan.planuuid.ToString(),
                                Search = SearchSign.Equal,
                                Connection = ConnectionSign.And,
                                Value = filter.PlanUuid,
                                TableName = type.ToString()
                            });
                        }
                    }
                    break;
                // Every other type, Account included, gets the plan clause and, nested under it,
                // the group clause.
                default:
                    {
                        if (!string.IsNullOrEmpty(filter.PlanUuid))
                        {
                            wheres.Add(new SqlWhere
                            {
                                ColumnName = EPlan.planuuid.ToString(),
                                Search = SearchSign.Equal,
                                Connection = ConnectionSign.And,
                                Value = filter.PlanUuid,
                                TableName = type.ToString()
                            });
                            // Checked only after a plan uuid was found, so a group selection is
                            // always paired with its plan clause.
                            if (!string.IsNullOrEmpty(filter.GroupUuid))
                            {
                                wheres.Add(new SqlWhere
                                {
                                    ColumnName = EGroup.groupuuid.ToString(),
                                    Search = SearchSign.Equal,
                                    Connection = ConnectionSign.And,
                                    Value = filter.GroupUuid,
                                    TableName = type.ToString()
                                });
                            }
                        }
                    }
                    break;
            }

            return wheres;
        }
        #endregion

        #region 标题搜索
        /// <summary>
        /// Reads the column-header filters stored for this type in filter.HeaderSearchs, keyed by
        /// tag, and passes their values to BShenmaSearch.GetHeaderWheres. A missing entry, an empty
        /// dictionary or an empty result each yields a new empty list, never null.
        /// </summary>
        static private List<SqlWhere> GetHeaderSelect(DataType type, Model.Event.FilterEventArgs filter)
        {
            // These initial values are replaced by TryGetValue's out assignment; only found values
            // are used.
            Dictionary<string, MSearchs> dicProtlinkSearch = new Dictionary<string, MSearchs>();
            List<MSearchs> searchs = new List<MSearchs>();
            //过滤
            if (filter.HeaderSearchs.TryGetValue(type, out dicProtlinkSearch))
            {
                if (dicProtlinkSearch.Count > 0)
                {
                    // Only the MSearchs values are passed on; the tag keys are dropped here.
                    searchs = dicProtlinkSearch.Values.ToList<MSearchs>();
                    var wheres = Pro.ProShenma.CommonClass.BShenmaSearch.GetHeaderWheres(type, searchs);
                    if (wheres != null && wheres.Count > 0)
                    {
                        return wheres;
                    }
                    else
                    {
                        return new List<SqlWhere>();
                    }
                }
                else
                {
                    return new List<SqlWhere>();
                }
            }
            else
            {
                return new List<SqlWhere>();
            }
        }

        #endregion

        #region 模板搜索
        private static List<SqlWhere> GetSearchTreeSelect(DataType type, Model.Event.FilterEventArgs filter)
        {
            // The active search template's clauses come from BShenmaSearch.GetTemplateWheres. A
            // null or empty result becomes an empty list so GetFilterSql can append without
            // further checks.
            var listsql = Pro.ProShenma.CommonClass.BShenmaSearch.GetTemplateWheres(type,filter);
            if (listsql != null && listsql.Count > 0)
            {
                return listsql;
            }
            else
            {
                return new List<SqlWhere>();
            }
        }


        /// <summary>
        /// Fills where with a contains match on one column. where becomes an And wrap whose
        /// children are Or LIKE clauses, each value trimmed and wrapped in percent signs, so " red
        /// " becomes %red%. Lists of more than 500 values are split into two Or wrap groups. With
        /// 600 values the counter runs from 1 to 600: positions 1 to 499 go to the first group (499
        /// clauses) and 500 to 600 to the second (101 clauses).
        /// </summary>
        private static void GetSqlStringLike(ref SqlWhere where,string ColumnName,List<string> ValueList)
        {
            where.Wheres = new List<SqlWhere>();
            where.Search = SearchSign.Wrap;
            where.Connection = ConnectionSign.And;
            // The test is strictly greater than 500, so exactly 500 values take the flat branch
            // below.
            if (ValueList.Count > 500)
            {
                // The first nested group, holding positions below 500.
                SqlWhere wheresql1 = new SqlWhere();
                wheresql1.Wheres = new List<SqlWhere>();
                wheresql1.Search = SearchSign.Wrap;
                wheresql1.Connection = ConnectionSign.Or;

                // The second nested group, holding position 500 onward.
                SqlWhere wheresql2 = new SqlWhere();
                wheresql2.Wheres = new List<SqlWhere>();
                wheresql2.Search = SearchSign.Wrap;
                wheresql2.Connection = ConnectionSign.Or;

                int index = 0;
                foreach (var item in ValueList)
                {
                    // index is incremented before the test, so the first group stops at 499
                    // entries.
                    index++;
                    SqlWhere sql = new SqlWhere();
                    sql.Connection = ConnectionSign.Or;
                    sql.ColumnName = ColumnName;
                    sql.Search = SearchSign.Like;
                    // Trim removes surrounding whitespace before the percent signs are added, so
                    // spaces typed around a word do not become part of the pattern.
                    sql.Value = "%" + item.Trim() + "%";
                    if (index < 500)
                    {
                        wheresql1.Search = SearchSign.Wrap;
                        wheresql1.Connection = ConnectionSign.Or;
                        wheresql1.Wheres.Add(sql);
                    }
                    else
                    {
                        wheresql2.Search = SearchSign.Wrap;
                        wheresql2.Connection = ConnectionSign.Or;
                        wheresql2.Wheres.Add(sql);
                    }
                }
                where.Wheres.Add(wheresql1);
                where.Wheres.Add(wheresql2);
            }
            else
            {
                // Up to 500 values: each LIKE clause becomes a direct child of where.
                foreach (var item in ValueList)
                {
                    SqlWhere sql = new SqlWhere();
                    sql.Connection = ConnectionSign.Or;
                    sql.ColumnName = ColumnName;
                    sql.Search = SearchSign.Like;
                    sql.Value = "%" + item.Trim() + "%";
                    where.Wheres.Add(sql);
                }
            }
        }

        /// <summary>
        /// Multi-column variant: one Or wrap per column, each holding a LIKE clause per value, all
        /// under an And wrap. For columns title and description and values a and b, the tree is
        /// And-wrap{Or-wrap{title %a%, title %b%}, Or-wrap{description %a%, description %b%}}. The
        /// 500-value split applies inside each column's group.
        /// </summary>
        private static void GetSqlStringLike(ref SqlWhere where, string[] ColumnNames, List<string> ValueList)
        {
            where.Wheres = new List<SqlWhere>();
            where.Search = SearchSign.Wrap;
            where.Connection = ConnectionSign.And;
            foreach (var ColumnName in ColumnNames)
            {
                // A fresh Or wrap for every column keeps each column's clauses grouped together.
                SqlWhere wheresql = new SqlWhere();
                wheresql.Wheres = new List<SqlWhere>();
                wheresql.Search = SearchSign.Wrap;
                wheresql.Connection = ConnectionSign.Or;
                // Same split as the single-column overload: above 500 values, the first 499 go to
                // one nested group and the rest to another.
                if (ValueList.Count > 500)
                {
                    SqlWhere wheresql1 = new SqlWhere();
                    wheresql1.Wheres = new List<SqlWhere>();
                    wheresql1.Search = SearchSign.Wrap;
                    wheresql1.Connection = ConnectionSign.Or;

                    SqlWhere wheresql2 = new SqlWhere();
                    wheresql2.Wheres = new List<SqlWhere>();
                    wheresql2.Search = SearchSign.Wrap;
                    wheresql2.Connection = ConnectionSign.Or;

                    int index = 0;
                    foreach (var item in ValueList)
                    {
                        index++;
                        SqlWhere sql = new SqlWhere();
                        sql.Connection = ConnectionSign.Or;
                        sql.ColumnName = ColumnName;
                        sql.Search = SearchSign.Like;
                        sql.Value = "%" + item.Trim() + "%";
                        if (index < 500)
                        {
                            wheresql1.Search = SearchSign.Wrap;
                            wheresql1.Connection = ConnectionSign.Or;
                            wheresql1.Wheres.Add(sql);
                        }
                        else
                        {
                            wheresql2.Search = SearchSign.Wrap;
                            wheresql2.Connection = ConnectionSign.Or;
                            wheresql2.Wheres.Add(sql);
                        }
                    }
                    wheresql.Wheres.Add(wheresql1);
                    wheresql.Wheres.Add(wheresql2);
                } 
                else
                {
                    foreach (var item in ValueList)
                    {
                        // Up to 500 values: the LIKE clauses sit directly inside the column's
                        // wrap.
                        SqlWhere sql = new SqlWhere();
                        sql.Connection = ConnectionSign.Or;
                        sql.ColumnName = ColumnName;
                        sql.Search = SearchSign.Like;
                        sql.Value = "%" + item.Trim() + "%";
                        wheresql.Wheres.Add(sql);
                    }
                }
                where.Wheres.Add(wheresql);
            }
        }
        #endregion

        #region 文本搜索

        /// <summary>
        /// Builds the typed-text filter for one type from filter.DicTextSearch. Every clause goes
        /// under one And wrap, whereComm, which is appended to the result only when a branch adds
        /// something. In exact mode one text becomes an Equal clause and several become a single In
        /// clause with an array value. In fuzzy mode GetSqlStringLike produces contains matches. A
        /// type with no entry in DicTextSearch yields an empty list.
        /// </summary>
        static private List<SqlWhere> GetTextSelect(DataType type, Model.Event.FilterEventArgs filter)
        {
            List<SqlWhere> list = new List<SqlWhere>();
            // Replaced by TryGetValue's out value; this fresh instance never reaches the query.
            MTextSearch searchs = new MTextSearch();
            //过滤
            if (filter.DicTextSearch.TryGetValue(type, out searchs))
            {
                //完全匹配
                SqlWhere whereComm = new SqlWhere();
                whereComm.Connection = ConnectionSign.And;//号，保证and 和 or顺序
                whereComm.Search = SearchSign.Wrap;
                whereComm.Wheres = new List<SqlWhere>();
                // SearchIsAccurate selects exact matching; false falls through to the fuzzy
                // branch.
                if (searchs.SearchIsAccurate)
                {
                    switch (type)
                    {
                        case DataType.Plan:
                            {
                                // With no texts, break leaves the plan case without appending
                                // whereComm, so no text clause is produced.
                                if (searchs.SearchText.Count == 0)
                                {
                                    break;
                                }
                                else if (searchs.SearchText.Count == 1)
                                {
                                    // One text gives name = text. Example: SearchText [spring]
                                    // gives name Equal spring.
                                    whereComm.Wheres.Add(
                                    new SqlWhere()
                                    {
                                        ColumnName = EPlan.name.ToString(),
                                        Value = searchs.SearchText[0],
                                        Connection = ConnectionSign.And,
                                        Search = SearchSign.Equal
                                    });
                                    // whereComm is appended only here and in the branch below, so
                                    // an empty search never adds an empty wrap.
                                    list.Add(whereComm);
                                }
                                else if (searchs.SearchText.Count > 1)
                                {
                                    // Several texts give one In clause. Example: [a, b, c] gives
                                    // name In (a, b, c), with a fresh array as Value.
                                    whereComm.Wheres.Add(
                                        new SqlWhere()
                                        {
                                            ColumnName = EPlan.name.ToString(),
                                            Value = searchs.SearchText.ToArray(),
                                            Connection = ConnectionSign.And,
                                            Search = SearchSign.In
                                        });
                                    list.Add(whereComm);
                                }
                            }
                            break;
                        case DataType.Group:
                            {
                                // Groups mirror the plan case on the group name column.
                                if (searchs.SearchText.Count == 0)
                                {
                                    break;
                                }
                                else if (searchs.SearchText.Count == 1)
                                {
                                    whereComm.Wheres.Add(
                                    new SqlWhere()
                                    {
                                        ColumnName = EGroup.name.ToString(),
                                        Value = searchs.SearchText[0],
                                        Connection = ConnectionSign.And,
                                        Search = SearchSign.Equal
                                    });
                                    list.Add(whereComm);
                                }
                                else if (searchs.SearchText.Count > 1)
                                {
                                    whereComm.Wheres.Add(
                                        new SqlWhere()
                                        {
                                            ColumnName = EGroup.name.ToString(),
                                            Value = searchs.SearchText.ToArray(),
                                            Connection = ConnectionSign.And,
                                            Search = SearchSign.In
                                        });
                                    list.Add(whereComm);
                                }
                            }
                            break;
                        case DataType.KeyWord:
                            {
                                // Keywords match on the word column.
                                if (searchs.SearchText.Count == 0)
                                {
                                    break;
                                }
                                else if (searchs.SearchText.Count == 1)
                                {
                                    whereComm.Wheres.Add(
                                    new SqlWhere()
                                    {
                                        ColumnName = EKeyWord.word.ToString(),
                                        Value = searchs.SearchText[0],
                                        Connection = ConnectionSign.And,
                                        Search = SearchSign.Equal
                                    });
                                    list.Add(whereComm);
                                }
                                else if (searchs.SearchText.Count > 1)
                                {
                                    whereComm.Wheres.Add(
                                        new SqlWhere()
                                        {
                                            ColumnName = EKeyWord.word.ToString(),
                                            Value = searchs.SearchText.ToArray(),
                                            Connection = ConnectionSign.And,
                                            Search = SearchSign.In
                                        });
                                    list.Add(whereComm);
                                }
                            }
                            break;
                        case DataType.Idea:
                            {
                                // From here the multi-column types give their clauses Or
                                // connections rather than And.
                                if (searchs.SearchText.Count == 0)
                                {
                                    break;
                                }

                                if (searchs.SearchText.Count == 1)
                                {
                                    // With one text, the same value is tested against title and
                                    // against description.
                                    whereComm.Wheres.Add(
                                    new SqlWhere()
                                    {
                                        ColumnName = EIdea.title.ToString(),
                                        Value = searchs.SearchText[0],
                                        Connection = ConnectionSign.Or,
                                        Search = SearchSign.Equal
                                    });
                                    whereComm.Wheres.Add(
                                    new SqlWhere()
                                    {
                                        ColumnName = EIdea.description.ToString(),
                                        Value = searchs.SearchText[0],
                                        Connection = ConnectionSign.Or,
                                        Search = SearchSign.Equal
                                    });
                                    list.Add(whereComm);
                                }
                                else if (searchs.SearchText.Count > 1)
                                {
                                    // Each column gets its own In clause, and each clause holds
                                    // its own array built by ToArray.
                                    whereComm.Wheres.Add(
                                        new SqlWhere()
                                        {
                                            ColumnName = EIdea.title.ToString(),
                                            Value = searchs.SearchText.ToArray(),
                                            Connection = ConnectionSign.Or,
                                            Search = SearchSign.In
                                        });
                                    whereComm.Wheres.Add(
                                        new SqlWhere()
                                        {
                                            ColumnName = EIdea.description.ToString(),
                                            Value = searchs.SearchText.ToArray(),
                                            Connection = ConnectionSign.Or,
                                            Search = SearchSign.In
                                        });
                                    list.Add(whereComm);
                                }
                            }
                            break;
                        case DataType.AdvancedImgLink:
                            {
                                // Image-link items search the description and link columns.
                                if (searchs.SearchText.Count == 0)
                                {
                                    break;
                                }

                                if (searchs.SearchText.Count == 1)
                                {
                                    whereComm.Wheres.Add(
                                    new SqlWhere()
                                    {
                                        ColumnName = EAdvancedImgLink.imgdes.ToString(),
                                        Value = searchs.SearchText[0],
                                        Connection = ConnectionSign.Or,
                                        Search = SearchSign.Equal
                                    });
                                    whereComm.Wheres.Add(
                                    new SqlWhere()
                                    {
                                        ColumnName = EAdvancedImgLink.imglink.ToString(),
                                        Value = searchs.SearchText[0],
                                        Connection = ConnectionSign.Or,
                                        Search = SearchSign.Equal
                                    });
                                    list.Add(whereComm);
                                }
                                else if (searchs.SearchText.Count > 1)
                                {
                                    whereComm.Wheres.Add(
                                        new SqlWhere()
                                        {
                                            ColumnName = EAdvancedImgLink.imgdes.ToString(),
                                            Value = searchs.SearchText.ToArray(),
                                            Connection = ConnectionSign.Or,
                                            Search = SearchSign.In
                                        });
                                    whereComm.Wheres.Add(
                                        new SqlWhere()
                                        {
                                            ColumnName = EAdvancedImgLink.imglink.ToString(),
                                            Value = searchs.SearchText.ToArray(),
                                            Connection = ConnectionSign.Or,
                                            Search = SearchSign.In
                                        });
                                    list.Add(whereComm);
                                }
                            }
                            break;
                        case DataType.AdvancedGolden:
                            {
                                // AdvancedGolden items compare the text against five columns: two
                                // descriptions and three text-link titles.
                                if (searchs.SearchText.Count == 0)
                                {
                                    break;
                                }

                                if (searchs.SearchText.Count == 1)
                                {
                                    whereComm.Wheres.Add(
                                    new SqlWhere()
                                    {
                                        ColumnName = EAdvancedGolden.description1.ToString(),
                                        Value = searchs.SearchText[0],
                                        Connection = ConnectionSign.Or,
                                        Search = SearchSign.Equal
                                    });
                                    whereComm.Wheres.Add(
                                    new SqlWhere()
                                    {
                                        ColumnName = EAdvancedGolden.description2.ToString(),
                                        Value = searchs.SearchText[0],
                                        Connection = ConnectionSign.Or,
                                        Search = SearchSign.Equal
                                    });
                                    whereComm.Wheres.Add(
                                    new SqlWhere()
                                    {
                                        ColumnName = EAdvancedGolden.textlink1title.ToString(),
                                        Value = searchs.SearchText[0],
                                        Connection = ConnectionSign.Or,
                                        Search = SearchSign.Equal
                                    });
                                    whereComm.Wheres.Add(
                                    new SqlWhere()
                                    {
                                        ColumnName = EAdvancedGolden.textlink2title.ToString(),
                                        Value = searchs.SearchText[0],
                                        Connection = ConnectionSign.Or,
                                        Search = SearchSign.Equal
                                    });
                                    whereComm.Wheres.Add(
                                    new SqlWhere()
                                    {
                                        ColumnName = EAdvancedGolden.textlink3title.ToString(),
                                        Value = searchs.SearchText[0],
                                        Connection = ConnectionSign.Or,
                                        Search = SearchSign.Equal
                                    });
                                    list.Add(whereComm);
                                }
                                else if (searchs.SearchText.Count > 1)
                                {
                                    // Five In clauses, each with its own array, one per column
                                    // listed above.
                                    whereComm.Wheres.Add(
                                        new SqlWhere()
                                        {
                                            ColumnName = EAdvancedGolden.description1.ToString(),
                                            Value = searchs.SearchText.ToArray(),
                                            Connection = ConnectionSign.Or,
                                            Search = SearchSign.In
                                        });
                                    whereComm.Wheres.Add(
                                        new SqlWhere()
                                        {
                                            ColumnName = EAdvancedGolden.description2.ToString(),
                                            Value = searchs.SearchText.ToArray(),
                                            Connection = ConnectionSign.Or,
                                            Search = SearchSign.In
                                        });
                                    whereComm.Wheres.Add(
                                        new SqlWhere()
                                        {
                                            ColumnName = EAdvancedGolden.textlink1title.ToString(),
                                            Value = searchs.SearchText.ToArray(),
                                            Connection = ConnectionSign.Or,
                                            Search = SearchSign.In
                                        });
                                    whereComm.Wheres.Add(
                                        new SqlWhere()
                                        {
                                            ColumnName = EAdvancedGolden.textlink2title.ToString(),
                                            Value = searchs.SearchText.ToArray(),
                                            Connection = ConnectionSign.Or,
                                            Search = SearchSign.In
                                        });
                                    whereComm.Wheres.Add(
                                        new SqlWhere()
                                        {
                                            ColumnName = EAdvancedGolden.textlink3title.ToString(),
                                            Value = searchs.SearchText.ToArray(),
                                            Connection = ConnectionSign.Or,
                                            Search = SearchSign.In
                                        });
                                    list.Add(whereComm);
                                }
                            }
                            break;
                        case DataType.AdvancedAPP:
                            {
                                // AdvancedAPP items search the app name and the shown description.
                                if (searchs.SearchText.Count == 0)
                                {
                                    break;
                                }

                                if (searchs.SearchText.Count == 1)
                                {
                                    whereComm.Wheres.Add(
                                    new SqlWhere()
                                    {
                                        ColumnName = EAdvancedAPP.appname.ToString(),
                                        Value = searchs.SearchText[0],
                                        Connection = ConnectionSign.Or,
                                        Search = SearchSign.Equal
                                    });
                                    whereComm.Wheres.Add(
                                    new SqlWhere()
                                    {
                                        ColumnName = EAdvancedAPP.showdescription.ToString(),
                                        Value = searchs.SearchText[0],
                                        Connection = ConnectionSign.Or,
                                        Search = SearchSign.Equal
                                    });
                                    list.Add(whereComm);
                                }
                                else if (searchs.SearchText.Count > 1)
                                {
                                    whereComm.Wheres.Add(
                                        new SqlWhere()
                                        {
                                            ColumnName = EAdvancedAPP.appname.ToString(),
                                            Value = searchs.SearchText.ToArray(),
                                            Connection = ConnectionSign.Or,
                                            Search = SearchSign.In
                                        });
                                    whereComm.Wheres.Add(
                                        new SqlWhere()
                                        {
                                            ColumnName = EAdvancedAPP.showdescription.ToString(),
                                            Value = searchs.SearchText.ToArray(),
                                            Connection = ConnectionSign.Or,
                                            Search = SearchSign.In
                                        });
                                    list.Add(whereComm);
                                }
                            }
                            break;
                        case DataType.AdvancedCss:
                            {
                                // AdvancedCss items search four columns, including
                                // supplyofficialstore and marketpriceshow.
                                if (searchs.SearchText.Count == 0)
                                {
                                    break;
                                }

                                if (searchs.SearchText.Count == 1)
                                {
                                    whereComm.Wheres.Add(
                                    new SqlWhere()
                                    {
                                        ColumnName = EAdvancedCss.description1.ToString(),
                                        Value = searchs.SearchText[0],
                                        Connection = ConnectionSign.Or,
                                        Search = SearchSign.Equal
                                    });
                                    whereComm.Wheres.Add(
                                    new SqlWhere()
                                    {
                                        ColumnName = EAdvancedCss.description2.ToString(),
                                        Value = searchs.SearchText[0],
                                        Connection = ConnectionSign.Or,
                                        Search = SearchSign.Equal
                                    });
                                    whereComm.Wheres.Add(
                                    new SqlWhere()
                                    {
                                        ColumnName = EAdvancedCss.supplyofficialstore.ToString(),
                                        Value = searchs.SearchText[0],
                                        Connection = ConnectionSign.Or,
                                        Search = SearchSign.Equal
                                    });
                                    whereComm.Wheres.Add(
                                    new SqlWhere()
                                    {
                                        ColumnName = EAdvancedCss.marketpriceshow.ToString(),
                                        Value = searchs.SearchText[0],
                                        Connection = ConnectionSign.Or,
                                        Search = SearchSign.Equal
                                    });
                                    list.Add(whereComm);
                                }
                                else if (searchs.SearchText.Count > 1)
                                {
                                    whereComm.Wheres.Add(
                                        new SqlWhere()
                                        {
                                            ColumnName = EAdvancedCss.description1.ToString(),
                                            Value = searchs.SearchText.ToArray(),
                                            Connection = ConnectionSign.Or,
                                            Search = SearchSign.In
                                        });
                                    whereComm.Wheres.Add(
                                        new SqlWhere()
                                        {
                                            ColumnName = EAdvancedCss.description2.ToString(),
                                            Value = searchs.SearchText.ToArray(),
                                            Connection = ConnectionSign.Or,
                                            Search = SearchSign.In
                                        });
                                    whereComm.Wheres.Add(
                                        new SqlWhere()
                                        {
                                            ColumnName = EAdvancedCss.supplyofficialstore.ToString(),
                                            Value = searchs.SearchText.ToArray(),
                                            Connection = ConnectionSign.Or,
                                            Search = SearchSign.In
                                        });
                                    whereComm.Wheres.Add(
                                        new SqlWhere()
                                        {
                                            ColumnName = EAdvancedCss.marketpriceshow.ToString(),
                                            Value = searchs.SearchText.ToArray(),
                                            Connection = ConnectionSign.Or,
                                            Search = SearchSign.In
                                        });
                                    list.Add(whereComm);
                                }
                            }
                            break;
                        case DataType.APP:
                            {
                                // APP searches one column and keeps the And connection used by the
                                // plan case.
                                if (searchs.SearchText.Count == 0)
                                {
                                    break;
                                }
                                else if (searchs.SearchText.Count == 1)
                                {
                                    whereComm.Wheres.Add(
                                    new SqlWhere()
                                    {
                                        ColumnName = EAPP.appname.ToString(),
                                        Value = searchs.SearchText[0],
                                        Connection = ConnectionSign.And,
                                        Search = SearchSign.Equal
                                    });
                                    list.Add(whereComm);
                                }
                                else if (searchs.SearchText.Count > 1)
                                {
                                    whereComm.Wheres.Add(
                                        new SqlWhere()
                                        {
                                            ColumnName = EAPP.appname.ToString(),
                                            Value = searchs.SearchText.ToArray(),
                                            Connection = ConnectionSign.And,
                                            Search = SearchSign.In
                                        });
                                    list.Add(whereComm);
                                }
                            }
                            break;
                        case DataType.Phone:
                            {
                                // Phone searches its mtitle column alone, with an And connection.
                                if (searchs.SearchText.Count == 0)
                                {
                                    break;
                                }
                                else if (searchs.SearchText.Count == 1)
                                {
                                    whereComm.Wheres.Add(
                                    new SqlWhere()
                                    {
                                        ColumnName = EPhone.mtitle.ToString(),
                                        Value = searchs.SearchText[0],
                                        Connection = ConnectionSign.And,
                                        Search = SearchSign.Equal
                                    });
                                    list.Add(whereComm);
                                }
                                else if (searchs.SearchText.Count > 1)
                                {
                                    whereComm.Wheres.Add(
                                        new SqlWhere()
                                        {
                                            ColumnName = EPhone.mtitle.ToString(),
                                            Value = searchs.SearchText.ToArray(),
                                            Connection = ConnectionSign.And,
                                            Search = SearchSign.In
                                        });
                                    list.Add(whereComm);
                                }
                            }
                            break;
                        case DataType.Sublink:
                            {
                                // Sublinks nest their five Or clauses in an extra Or wrap inside
                                // whereComm. The other multi-column types add their clauses to
                                // whereComm directly.
                                if (searchs.SearchText.Count == 0)
                                {
                                    break;
                                }
                                else if (searchs.SearchText.Count == 1)
                                {
                                    // The inner wrap that holds the five equality clauses below.
                                    var wheresubsql = new SqlWhere();
                                    wheresubsql.Connection = ConnectionSign.Or;
                                    wheresubsql.Search = SearchSign.Wrap;

                                    var listwheresql = new List<SqlWhere>();
                                    var wheresql1 = new SqlWhere();
                                    wheresql1.ColumnName = ESublink.title.ToString();
                                    wheresql1.Connection = ConnectionSign.Or;
                                    wheresql1.Search = SearchSign.Equal;
                                    wheresql1.Value = searchs.SearchText[0];
                                    listwheresql.Add(wheresql1);

                                    var wheresql2 = new SqlWhere();
                                    wheresql2.ColumnName = ESublink.backupTitle1.ToString();
                                    wheresql2.Connection = ConnectionSign.Or;
                                    wheresql2.Search = SearchSign.Equal;
                                    wheresql2.Value = searchs.SearchText[0];
                                    listwheresql.Add(wheresql2);

                                    var wheresql3 = new SqlWhere();
                                    wheresql3.ColumnName = ESublink.backupTitle2.ToString();
                                    wheresql3.Connection = ConnectionSign.Or;
                                    wheresql3.Search = SearchSign.Equal;
                                    wheresql3.Value = searchs.SearchText[0];
                                    listwheresql.Add(wheresql3);

                                    var wheresql4 = new SqlWhere();
                                    wheresql4.ColumnName = ESublink.description1.ToString();
                                    wheresql4.Connection = ConnectionSign.Or;
                                    wheresql4.Search = SearchSign.Equal;
                                    wheresql4.Value = searchs.SearchText[0];
                                    listwheresql.Add(wheresql4);

                                    var wheresql5 = new SqlWhere();
                                    wheresql5.ColumnName = ESublink.description2.ToString();
                                    wheresql5.Connection = ConnectionSign.Or;
                                    wheresql5.Search = SearchSign.Equal;
                                    wheresql5.Value = searchs.SearchText[0];
                                    listwheresql.Add(wheresql5);

                                    // The five clauses are attached to the inner wrap, which then
                                    // becomes whereComm's only child.
                                    wheresubsql.Wheres = listwheresql;
                                    whereComm.Wheres.Add(wheresubsql);
                                    list.Add(whereComm);
                                }
                                else if (searchs.SearchText.Count > 1)
                                {
                                    // One array is shared by all five In clauses.
                                    var listtextin = searchs.SearchText.ToArray();
                                    var wheresubsql = new SqlWhere();
                                    wheresubsql.Connection = ConnectionSign.Or;
                                    wheresubsql.Search = SearchSign.Wrap;

                                    var listwheresql = new List<SqlWhere>();
                                    var wheresql1 = new SqlWhere();
                                    wheresql1.ColumnName = ESublink.title.ToString();
                                    wheresql1.Connection = ConnectionSign.Or;
                                    wheresql1.Search = SearchSign.In;
                                    wheresql1.Value = listtextin;
                                    listwheresql.Add(wheresql1);

                                    var wheresql2 = new SqlWhere();
                                    wheresql2.ColumnName = ESublink.backupTitle1.ToString();
                                    wheresql2.Connection = ConnectionSign.Or;
                                    wheresql2.Search = SearchSign.In;
                                    wheresql2.Value = listtextin;
                                    listwheresql.Add(wheresql2);

                                    var wheresql3 = new SqlWhere();
                                    wheresql3.ColumnName = ESublink.backupTitle2.ToString();
                                    wheresql3.Connection = ConnectionSign.Or;
                                    wheresql3.Search = SearchSign.In;
                                    wheresql3.Value = listtextin;
                                    listwheresql.Add(wheresql3);

                                    var wheresql4 = new SqlWhere();
                                    wheresql4.ColumnName = ESublink.description1.ToString();
                                    wheresql4.Connection = ConnectionSign.Or;
                                    wheresql4.Search = SearchSign.In;
                                    wheresql4.Value = listtextin;
                                    listwheresql.Add(wheresql4);

                                    var wheresql5 = new SqlWhere();
                                    wheresql5.ColumnName = ESublink.description2.ToString();
                                    wheresql5.Connection = ConnectionSign.Or;
                                    wheresql5.Search = SearchSign.In;
                                    wheresql5.Value = listtextin;
                                    listwheresql.Add(wheresql5);

                                    wheresubsql.Wheres = listwheresql;
                                    whereComm.Wheres.Add(wheresubsql);
                                    list.Add(whereComm);
                                }
                            }
                            break;
                        // Products, and any type not listed, add nothing in exact mode.
                        default:
                            break;
                    }

                }
                else //模糊匹配
                {
                    // Fuzzy mode: each case checks for texts, then lets GetSqlStringLike rebuild
                    // whereComm's children as contains matches.
                    switch (type)
                    {
                        case DataType.Plan:
                            {
                                if (searchs.SearchText.Count != 0)
                                {
                                    // Single-column overload: plan name LIKE %text% for each text.
                                    GetSqlStringLike(ref whereComm, EPlan.name.ToString(), searchs.SearchText);
                                    list.Add(whereComm);
                                }
                            }
                            break;
                        case DataType.Group:
                            {
                                if (searchs.SearchText.Count != 0)
                                {
                                    GetSqlStringLike(ref whereComm, EGroup.name.ToString(), searchs.SearchText);
                                    list.Add(whereComm);
                                }
                            }
                            break;
                        case DataType.KeyWord:
                            {
                                if (searchs.SearchText.Count != 0)
                                {
                                    GetSqlStringLike(ref whereComm, EKeyWord.word.ToString(), searchs.SearchText);
                                    list.Add(whereComm);
                                }
                            }
                            break;
                        case DataType.Idea:
                            {
                                if (searchs.SearchText.Count != 0)
                                {
                                    // Idea fuzzy search covers the same title and description
                                    // columns as the exact branch.
                                    GetSqlStringLike(
                                        ref whereComm, 
                                        new string[]
                                        {
                                            EIdea.title.ToString(),
                                            EIdea.description.ToString()
                                        },
                                        searchs.SearchText);
                                    list.Add(whereComm);
                                }
                            }
                            break;
                        case DataType.Sublink:
                            {
                                if (searchs.SearchText.Count != 0)
                                {
                                    // Fuzzy sublink matching uses the same five columns as exact
                                    // mode, but with no extra nesting wrap.
                                    GetSqlStringLike(
                                        ref whereComm,
                                        new string[] 
                                        { 
                                            ESublink.title.ToString(), 
                                            ESublink.backupTitle1.ToString(), 
                                            ESublink.backupTitle2.ToString(),
                                            ESublink.description1.ToString(),
                                            ESublink.description2.ToString()
                                        }, 
                                        searchs.SearchText);
                                    list.Add(whereComm);
                                }
                            }
                            break;
                        case DataType.APP:
                            {
                                if (searchs.SearchText.Count != 0)
                                {
                                    // The array overload with one column still adds a per-column
                                    // Or wrap, unlike the single-column overload used for plans.
                                    GetSqlStringLike(
                                        ref whereComm, 
                                        new string[] { EAPP.appname.ToString() }, 
                                        searchs.SearchText);
                                    list.Add(whereComm);
                                }
                            }
                            break;
                        case DataType.AdvancedAPP:
                            {
                                if (searchs.SearchText.Count != 0)
                                {
                                    // Here the fuzzy column set differs from the exact branch:
                                    // articlefirst is searched only in fuzzy mode.
                                    GetSqlStringLike(
                                        ref whereComm, 
                                        new string[] 
                                        { 
                                            EAdvancedAPP.appname.ToString(),
                                            EAdvancedAPP.showdescription.ToString(),
                                            EAdvancedAPP.articlefirst.ToString()
                                        }, 
                                        searchs.SearchText);
                                    list.Add(whereComm);
                                }
                            }
                            break;
                        case DataType.AdvancedCss:
                            {
                                if (searchs.SearchText.Count != 0)
                                {
                                    // Same four columns as the exact AdvancedCss branch.
                                    GetSqlStringLike(
                                        ref whereComm, 
                                        new string[] 
                                        { 
                                            EAdvancedCss.description1.ToString(),
                                            EAdvancedCss.description2.ToString(),
                                            EAdvancedCss.supplyofficialstore.ToString(),
                                            EAdvancedCss.marketpriceshow.ToString()
                                        }, 
                                        searchs.SearchText);
                                    list.Add(whereComm);
                                }
                            }
                            break;
                        case DataType.AdvancedGolden:
                            {
                                if (searchs.SearchText.Count != 0)
                                {
                                    // Fuzzy AdvancedGolden search uses description1, title and
                                    // description2, not the five columns used in exact mode.
                                    GetSqlStringLike(
                                        ref whereComm,
                                        new string[] 
                                        { 
                                            EAdvancedGolden.description1.ToString(),
                                            EAdvancedGolden.title.ToString(),
                                            EAdvancedGolden.description2.ToString()
                                        }, 
                                        searchs.SearchText);
                                    list.Add(whereComm);
                                }
                            }
                            break;
                        case DataType.AdvancedImgLink:
                            {
                                if (searchs.SearchText.Count != 0)
                                {
                                    // Adds marketprice and productid to the two columns used in
                                    // exact mode.
                                    GetSqlStringLike(
                                        ref whereComm,
                                        new string[] 
                                        { 
                                            EAdvancedImgLink.imgdes.ToString(),
                                            EAdvancedImgLink.imglink.ToString(),
                                            EAdvancedImgLink.marketprice.ToString(),
                                            EAdvancedImgLink.productid.ToString()
                                        }, 
                                        searchs.SearchText);
                                    list.Add(whereComm);
                                }
                            }
                            break;
                        case DataType.Phone:
                            {
                                if (searchs.SearchText.Count != 0)
                                {
                                    // Phone uses the array overload with its single title column.
                                    GetSqlStringLike(
                                        ref whereComm,
                                        new string[] 
                                        { 
                                            EPhone.mtitle.ToString()
                                        }, 
                                        searchs.SearchText);
                                    list.Add(whereComm);
                                }
                            }
                            break;
                        case DataType.Products:
                            {
                                if (searchs.SearchText.Count != 0)
                                {
                                    // Products match on codes rather than on the typed text.
                                    // GetType maps each text to zero or more codes, and those
                                    // codes become the LIKE values.
                                    GetSqlStringLike(
                                        ref whereComm,
                                        EProducts.product.ToString(),
                                        GetType(searchs.SearchText));
                                    list.Add(whereComm);
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
            }

            // An empty list when the type has no text entry, when there are no texts, or when the
            // type has no case.
            return list;
        }

        /// <summary>
        /// 获取产品类型
        /// </summary>
        /// <param name="inputText"></param>
        /// <returns></returns>
        private static List<string> GetType(List<string> inputText)
        {
            // Each input text is tested against four character groups in turn. A text containing
            // any character of a group appends that group's code. Codes are appended in the order
            // 0, 2, 1, 3 because that is the order of the checks. One text can add several codes,
            // and repeated texts add repeated codes: a text with characters from the first and
            // fourth groups adds 0 then 3.
            List<string> list = new List<string>();
            foreach (string item in inputText)
            {
                // Contains tests single characters, so one matching character anywhere in the text
                // is enough.
                if (item.Contains("爆") || item.Contains("款") || item.Contains("展") || item.Contains("台"))
                {
                    list.Add("0");
                }

                if (item.Contains("星") || item.Contains("云") || item.Contains("横") || item.Contains("幅"))
                {
                    list.Add("2");
                }

                if (item.Contains("服") || item.Contains("务") || item.Contains("预") || item.Contains("定"))
                {
                    list.Add("1");
                }

                if (item.Contains("产") || item.Contains("品") || item.Contains("详") || item.Contains("情"))
                {
                    list.Add("3");
                }
            }

            // May be empty when no text contains any listed character.
            return list;
        }
        #endregion


        /// <summary>
        /// Adds an account to CurrentUserList. If an entry with the same AccountID is already
        /// there, it hands off to UpdateUser and stops. New entries are inserted, the list is
        /// re-sorted by AccountName, and the account node is added to the tree, with
        /// BAccount.GetAccountChildren supplying its children.
        /// </summary>
        public static void AddUser(ISettingItem item)
        {
            if (ShenmaGlobal.CurrentUserList == null)
            {
                // When the list has to be created, the duplicate check is skipped because the new
                // list is empty.
                ShenmaGlobal.CurrentUserList = new List<ISettingItem>();
            }
            else
            {
                // Duplicates are found by AccountID with Equals, not by name.
                ISettingItem itemold = ShenmaGlobal.CurrentUserList.Find(m => m.AccountID.Equals(item.AccountID));
                if (itemold != null)
                {
                    // An existing account is refreshed in place rather than added twice, and no
                    // tree node is added.
                    UpdateUser(item);
                    return;
                }
            }

            // A null item is not added to the list, but execution still continues to the sort and
            // the tree call.
            if (item != null)
            ShenmaGlobal.CurrentUserList.Add(item);

            // string.Compare with no options is culture-sensitive, so "abc" sorts before "Abd",
            // whereas an ordinal comparison would put "Abd" first.
            ShenmaGlobal.CurrentUserList.Sort((x, y) =>
            {
                return string.Compare(x.AccountName, y.AccountName);
            });

            // The tree node is added after the list update, so the list already holds the account
            // when the tree is notified.
            TreeViewManager.AddAccount(item, BAccount.GetAccountChildren, null);
        }

        //无授权
        public static bool LogonAndInit(ISettingItem user)
        {
            // Validates the account's access token without a dialog and returns false on failure,
            // before any sync. On success it syncs account info into local storage. It then builds
            // an auth header from the user's name, password and AccessToken as they stand after
            // the check, and fetches template creatives.
            bool result = false;
            
            // Account-scoped key built from AccountID, with DBType.Account as its type.
            DBKey key = new DBKey()
            {
                Key = user.AccountID.ToString(),
                Type = DBType.Account
            };

            ComandManager cm = new ComandManager(key, DataType.User);
            // The second argument is the dialog flag, passed as false here.
            result = cm.CheckAccessTokenComand(user, false);
            if (!result)
                return false;

            // Runs only after a successful token check, with the same key and user object.
            BAccount.SynAccountInfo(key, user, false);
            ShenmaAuthHeader auth = new ShenmaAuthHeader()
            {
                Username = user.AccountName,
                Password = user.AccountPassword,
                Token = user.AccessToken
            };

            // Uses the header built just above and the numeric AccountID.
            AccountFormat.GetTemplateCreative(auth, user.AccountID.ToLong());

            // Always true at this point; failures have already returned.
            return result;
        }

        /// <summary>
        /// Removes an account by AccountID: the tree node first, then the list entry. The display
        /// is cleared when no accounts remain or when the removed account is the one the current
        /// filter points at.
        /// </summary>
        public static void RemoveUser(ISettingItem item)
        {
            if (ShenmaGlobal.CurrentUserList == null)
            {
                ShenmaGlobal.CurrentUserList = new List<ISettingItem>();
            }

            // FindIndex starts at 0 and compares each entry's stringified AccountID with
            // item.AccountID through Equals; -1 means no match and nothing happens.
            int index = ShenmaGlobal.CurrentUserList.FindIndex(0, u => u.AccountID.ToString().Equals(item.AccountID));
            if (index != -1)
            {
                var itemold = ShenmaGlobal.CurrentUserList[index];
                // The tree is given the list's own entry, not the argument, so the node registered
                // for that instance is the one removed.
                TreeViewManager.RemoveAccount(itemold);

                ShenmaGlobal.CurrentUserList.RemoveAt(index);

                // itemold is still referenced after RemoveAt, so its AccountID remains available
                // for this check.
                if (ShenmaGlobal.CurrentUserList.Count() == 0 || ShenmaGlobal.FilterArgs.AccountId.Equals(itemold.AccountID))
                {
                    ClearDisplay();
                }
            }
        }
        /// <summary>
        /// Copies tokens and credentials onto the existing list entry instead of replacing it, so
        /// every holder of that ISettingItem reference sees the change. It then refreshes the tree
        /// node. A null item or a missing list returns early.
        /// </summary>
        public static void UpdateUser(ISettingItem item)
        {
            if (item == null || ShenmaGlobal.CurrentUserList == null)
            {
                return;
            }

            // Matching compares each entry's stringified AccountID with item.AccountID through
            // Equals.
            ISettingItem itemold = ShenmaGlobal.CurrentUserList.Find(m=> m.AccountID.ToString().Equals(item.AccountID));
            if (itemold != null)
            {
                // Only tokens, account credentials and agent credentials are copied; status fields
                // such as Logonstatus and Datastatus keep their current values.
                itemold.AccessToken = item.AccessToken;
                itemold.SessionToken = item.SessionToken;
                itemold.AccountName = item.AccountName;
                itemold.AccountPassword = item.AccountPassword;
                itemold.AgentName = item.AgentName;
                itemold.AgentPassword = item.AgentPassword;
                // The tree is refreshed from the updated existing instance.
                TreeViewManager.UpdateAccount(itemold);
            }
        }

        /// <summary>
        /// Queues a prompt on Main's dispatcher and returns without waiting for it. Answering yes
        /// downloads the account's online data through ComandManager and marks the user HaveData
        /// only if the download reports success. Answering no reloads the display from the current
        /// key. Either way, both report date selectors are reinitialised afterwards.
        /// </summary>
        public static void DownGridData(ISettingItem user)
        {
            ThreadContext.BeginInvoke(() =>
            {
                // The prompt text and caption both carry the account name, so the user can tell
                // which account is meant.
                string txt = string.Format("账号:{0}首次使用需要下载线上数据，现在进行下载?", user.AccountName);
                string caption = string.Format("账号:{0}", user.AccountName);
                if (MessageBoxResult.Yes == MessageDialog.Show(MainWindow, txt, caption, MessageBoxButton.YesNo))
                {
                    DBKey key = new DBKey()
                    {
                        Key = user.AccountID.ToString(),
                        Type = DBType.Account
                    };

                    ComandManager cm = new ComandManager(key, DataType.User);
                    // A failed download leaves Datastatus unchanged.
                    if (cm.DownloadDataComand(user))
                    {
                        user.Datastatus = DataStatus.HaveData;
                    }
                }
                else
                {
                    // Declining still refreshes the display, so the window shows whatever local
                    // data exists.
                    FreshDisplay(ShenmaGlobal.CurrentDBKey);
                }

                // Runs after either branch, inside the same queued action.
                Main.AccountCenter.InitReportDateComboBoxSource(null);
                Main.InitReportDateComboBoxSource(null);
            }, Main);
            

        }

        /// <summary>
        /// 初始化Excel树，一次加载
        /// </summary>
        public static void InitExportTreeData()
        {
            // Runs through ThreadContext.Invoke on the tree's thread. It builds a single export
            // root for the current account and loads it in one pass. ShenmaGlobal.CurrentAccount
            // must be set, because its name and uuid are read without a check.
            ThreadContext.Invoke(() =>
            {
                ExportTreeModel root = new ExportTreeModel(
                    ShenmaGlobal.CurrentDBKey,
                    null,
                    TreeItemType.Account,
                    ShenmaGlobal.CurrentAccount.AccountName,
                    ShenmaGlobal.CurrentAccount.Accountuuid);

                // Loading replaces whatever the main tree showed before with this export root.
                MainTree.Loading(root);
            }, MainTree);
        }

        /// <summary>
        /// Fills the navigation bar from two sources: account name and uuid from the tree's account
        /// node, blank when there is none, and plan and group from the current filter.
        /// </summary>
        public static void InitMainNavigate()
        { 
            if (MainTree.AccountNode != null)
            {
                Main.Navigate_Control.Model.Account = MainTree.AccountNode.Name;
                Main.Navigate_Control.Model.Accountuuid = MainTree.AccountNode.Uuid;
            }
            else
            {
                Main.Navigate_Control.Model.Account = "";
                Main.Navigate_Control.Model.Accountuuid = "";
            }
            // Plan and group fields are copied even when empty, so calling this after the filter
            // is cleared blanks them.
            Main.Navigate_Control.Model.Planuuid = ShenmaGlobal.FilterArgs.PlanUuid;
            Main.Navigate_Control.Model.Plan = ShenmaGlobal.FilterArgs.PlanName;
            Main.Navigate_Control.Model.Groupuuid = ShenmaGlobal.FilterArgs.GroupUuid;
            Main.Navigate_Control.Model.Group = ShenmaGlobal.FilterArgs.GroupName;
        }

        /// <summary>
        /// 初始化模板树，一次加载
        /// </summary>
        public static void InitSearchTreeData()
        {
            // Search-template tree root with no parent and no name.
            // BShenmaSearch.GetSearchChildren supplies its children when the tree loads it.
            SearchTreeModel root = new SearchTreeModel(
                null,
                TreeItemType.Search,
                "",
                "",null,0, Pro.ProShenma.CommonClass.BShenmaSearch.GetSearchChildren);

            // Loads into the search tree, which CloseFilterTemplate later deselects.
            SearchTree.Loading(root);
        }

        /// <summary>
        /// 初始化编辑树，一次加载
        /// </summary>
        public static void InitTreeData()
        {
            //根节点
            EditorTreeModel root = new EditorTreeModel(
                null,
                null, 
                TreeItemType.Root,
                "", 
                "", 
                "",
                BUser.GetShenmaUserChildren,null,
                TreeEnum.StateType.NoChildrenIsOpend,
                0);

            // Children are loaded on the calling thread; only the assignment to the tree view is
            // marshalled to the tree's thread.
            TreeViewManager.LoadChildern(root);

            ThreadContext.InvokeOnCheck(()=> {
                // Both branches install the root and bind its children, so the root node itself is
                // never displayed as an item.
                if(root.ItemType == TreeItemType.Root)
                {
                    //树显示根节点子节点
                    MainTree.RootNode = root;
                    ((TreeView)(MainTree.MyTreeView)).ItemsSource = root.Children;
                }
                else
                {
                    MainTree.RootNode = root;
                    ((TreeView)(MainTree.MyTreeView)).ItemsSource = root.Children;
                }

            },MainTree);         
        }

        /// <summary>
        /// 初始化编辑树，一次加载
        /// </summary>
        public static void InitTreeData(DBKey key)
        {
            // Builds and loads the root on the tree's thread through Invoke, then queues
            // AsyncFreshAllTreeViewFlag with BeginInvoke on the same thread, so the flag refresh
            // for key is queued after the load call.
            ThreadContext.Invoke(() =>
            {
                //根节点
                EditorTreeModel root = new EditorTreeModel(
                    null,
                    null,
                    TreeItemType.Root,
                    "",
                    "",
                    "", 
                    BUser.GetShenmaUserChildren,null,
                    TreeEnum.StateType.NoChildrenIsOpend,
                    0);

                // Loading takes the root itself, unlike the parameterless overload, which binds
                // Children directly.
                MainTree.Loading(root);
            }, MainTree);          

            ThreadContext.BeginInvoke(() => 
            {
                //更新树，异步查询linsence后更新授权查询数据库 
                TreeViewManager.AsyncFreshAllTreeViewFlag(key);
            }, MainTree);
        }

        /// <summary>
        /// 选择tabItem
        /// </summary>
        /// <param name="dataType"></param>
        public static void SelectTab(DataType dataType)
        {
            // Switches the centre tab for a data type on Main's thread. Types without a case,
            // NegativeWord among them, fall back to the account tab.
            ThreadContext.InvokeOnCheck(() =>
            {
                // Nothing changes until CenterTabControl exists.
                if (Main.CenterTabControl != null)
                {
                    switch (dataType)
                    {
                        case DataType.Account:
                            Main.CenterTabControl.SelectedItem = Main.AccountTab;
                            break;
                        case DataType.Plan:
                            Main.CenterTabControl.SelectedItem = Main.PlanTab;
                            break;
                        case DataType.Group:
                            Main.CenterTabControl.SelectedItem = Main.GroupTab;
                            break;
                        case DataType.KeyWord:
                            Main.CenterTabControl.SelectedItem = Main.KeywordTab;
                            break;
                        case DataType.Idea:
                            Main.CenterTabControl.SelectedItem = Main.IdeaTab;
                            break;
                        case DataType.Sublink:
                            Main.CenterTabControl.SelectedItem = Main.SublinkTab;
                            break;
                        case DataType.APP:
                            Main.CenterTabControl.SelectedItem = Main.APPTab;
                            break;
                        case DataType.Phone:
                            Main.CenterTabControl.SelectedItem = Main.PhoneTab;
                            break;
                        case DataType.AdvancedAPP:
                            Main.CenterTabControl.SelectedItem = Main.AdvancedAPPTab;
                            break;
                        case DataType.AdvancedCss:
                            Main.CenterTabControl.SelectedItem = Main.AdvancedCssTab;
                            break;
                        case DataType.AdvancedGolden:
                            Main.CenterTabControl.SelectedItem = Main.AdvancedGoldenTab;
                            break;
                        case DataType.AdvancedImgLink:
                            Main.CenterTabControl.SelectedItem = Main.AdvancedImgLinkTab;
                            break;
                        case DataType.Products:
                            Main.CenterTabControl.SelectedItem = Main.ProductsCenter;
                            break;
                        default:
                            Main.CenterTabControl.SelectedItem = Main.AccountTab;
                            break;
                    }
                }
            }, Main);
        }


        #region Filter界面
        /// <summary>
        /// Resets every filter. It optionally selects key's account in the editor tree, clears
        /// FilterArgs and the template, then closes the header and text filters for thirteen types.
        /// The default null key, used by ClearDisplay, skips the tree selection.
        /// </summary>
        public static void ClearFilterAll(DBKey key = null)
        {
            ThreadContext.InvokeOnCheck(()=> 
            { 
                if (Main != null && !Main.IsLoadedDone)
                {
                    return;
                }
            },Main);

            //过滤关闭，上级节点选中
            if (key != null)
            {
                // key.Key holds the account id as text, as the DBKey builders in this class set
                // it; ToLong converts it for the tree lookup.
                TreeViewManager.SelectAccount(key.Key.ToLong());
            }

            // ClearAll empties the shared filter. FreshDisplay(DBKey) reads the account, plan and
            // group ids before calling this for that reason.
            ShenmaGlobal.FilterArgs.ClearAll();
            ShenmaGlobal.FilterArgs.TemplateSearchs = null;

            //模板关闭，同时模板treeview必须初始化
            CloseFilterTemplate();
            // These close methods edit ShenmaGlobal.FilterArgs, so they change GetFilterSql's
            // output only when FilterArgs is the filter later passed to it.
            CloseFilterHeader(DataType.Plan, null);
            CloseFilterHeader(DataType.Group, null);
            CloseFilterHeader(DataType.Idea, null);
            // NegativeWord is closed too, but it has no case in either close method's switch, so
            // only its stored filter is reset.
            CloseFilterHeader(DataType.NegativeWord, null);
            CloseFilterHeader(DataType.Sublink, null);
            CloseFilterHeader(DataType.Phone, null);
            CloseFilterHeader(DataType.APP, null);
            CloseFilterHeader(DataType.AdvancedAPP, null);
            CloseFilterHeader(DataType.AdvancedCss, null);
            CloseFilterHeader(DataType.AdvancedGolden, null);
            CloseFilterHeader(DataType.AdvancedImgLink, null);
            CloseFilterHeader(DataType.KeyWord, null);
            CloseFilterHeader(DataType.Products, null);
            //文本关闭
            CloseFilterText(DataType.Plan);
            CloseFilterText(DataType.Group);
            CloseFilterText(DataType.Idea);
            CloseFilterText(DataType.NegativeWord);
            CloseFilterText(DataType.Sublink);
            CloseFilterText(DataType.Phone);
            CloseFilterText(DataType.APP);
            CloseFilterText(DataType.AdvancedAPP);
            CloseFilterText(DataType.AdvancedCss);
            CloseFilterText(DataType.AdvancedGolden);
            CloseFilterText(DataType.AdvancedImgLink);
            CloseFilterText(DataType.KeyWord);
            CloseFilterText(DataType.Products);
        }

        /// <summary>
        /// 关闭过滤
        /// </summary>
        /// <param name="key"></param>
        /// <param name="type"></param>
        public static void CloseFilterAll(DBKey key, DataType type)
        {
            ThreadContext.InvokeOnCheck(() =>
            {
                if (Main != null && !Main.IsLoadedDone)
                {
                    return;
                }
            }, Main);
            // The template is closed for every type, but header and text filters only for the
            // given type.
            CloseFilterTemplate();
            CloseFilterHeader(type, null);
            CloseFilterText(type);
        }


        /// <summary>
        /// Removes header filters for a type: a null tag clears all of them, and any other tag
        /// removes only that entry. The label update uses IsNullOrEmpty, so an empty tag hides
        /// every header label while the dictionary step only tries to remove the entry keyed by the
        /// empty string.
        /// </summary>
        public static void CloseFilterHeader(DataType type, string tag)
        {
            ThreadContext.InvokeOnCheck(() =>
            {
                if (Main != null && !Main.IsLoadedDone)
                {
                    return;
                }
            }, Main);
            Dictionary<string, MSearchs> dicProtlinkSearch = new Dictionary<string, MSearchs>();

            //标题赋值
            if (ShenmaGlobal.FilterArgs.HeaderSearchs.TryGetValue(type, out dicProtlinkSearch))
            {
                // A type with no header dictionary yet skips straight to the label update.
                if (tag == null)
                {
                    // Clearing empties the type's existing dictionary rather than removing it, so
                    // later lookups still find an entry.
                    dicProtlinkSearch.Clear();
                }
                else
                {
                    MSearchs searchold = null;
                    if (dicProtlinkSearch.TryGetValue(tag, out searchold))
                    {
                        // An unknown tag leaves the dictionary unchanged but still hides the label
                        // for that tag below.
                        dicProtlinkSearch.Remove(tag);
                    }
                }
            }

            // Only the given type's panel changes; Account and NegativeWord have no case.
            switch (type)
            {
                case DataType.Plan:                    
                    //界面改变
                    if (string.IsNullOrEmpty(tag))
                    {
                        // With no tag, every header label on the panel is hidden.
                        Main.PlanCenter.Filter_LabelControl.FilterHeaderVisibilityAll(Visibility.Hidden);
                    }
                    else
                    {
                        // With a tag, only the matching header label is hidden.
                        Main.PlanCenter.Filter_LabelControl.FilterHeaderVisibility(Visibility.Hidden, tag);
                    }
                    break;
                case DataType.Group:
                    if (string.IsNullOrEmpty(tag))
                    {
                        Main.GroupCenter.Filter_LabelControl.FilterHeaderVisibilityAll(Visibility.Hidden);
                    }
                    else
                    {
                        Main.GroupCenter.Filter_LabelControl.FilterHeaderVisibility(Visibility.Hidden, tag);
                    }
                    break;
                case DataType.KeyWord:
                    if (string.IsNullOrEmpty(tag))
                    {
                        Main.KeyWordCenter.Filter_LabelControl.FilterHeaderVisibilityAll(Visibility.Hidden);
                    }
                    else
                    {
                        Main.KeyWordCenter.Filter_LabelControl.FilterHeaderVisibility(Visibility.Hidden, tag);
                    }
                    break;
                case DataType.Idea:
                    if (string.IsNullOrEmpty(tag))
                    {
                        Main.IdeaCenter.Filter_LabelControl.FilterHeaderVisibilityAll(Visibility.Hidden);
                    }
                    else
                    {
                        Main.IdeaCenter.Filter_LabelControl.FilterHeaderVisibility(Visibility.Hidden, tag);
                    }
                    break;
                case DataType.Sublink:
                    if (string.IsNullOrEmpty(tag))
                    {
                        Main.SublinkCenter.Filter_LabelControl.FilterHeaderVisibilityAll(Visibility.Hidden);
                    }
                    else
                    {
                        Main.SublinkCenter.Filter_LabelControl.FilterHeaderVisibility(Visibility.Hidden, tag);
                    }
                    break;
                case DataType.APP:
                    if (string.IsNullOrEmpty(tag))
                    {
                        Main.APPCenter.Filter_LabelControl.FilterHeaderVisibilityAll(Visibility.Hidden);
                    }
                    else
                    {
                        Main.APPCenter.Filter_LabelControl.FilterHeaderVisibility(Visibility.Hidden, tag);
                    }
                    break;
                case DataType.Phone:
                    if (string.IsNullOrEmpty(tag))
                    {
                        Main.PhoneCenter.Filter_LabelControl.FilterHeaderVisibilityAll(Visibility.Hidden);
                    }
                    else
                    {
                        Main.PhoneCenter.Filter_LabelControl.FilterHeaderVisibility(Visibility.Hidden, tag);
                    }
                    break;
                case DataType.AdvancedAPP:
                    if (string.IsNullOrEmpty(tag))
                    {
                        Main.AdvancedAPPCenter.Filter_LabelControl.FilterHeaderVisibilityAll(Visibility.Hidden);
                    }
                    else
                    {
                        Main.AdvancedAPPCenter.Filter_LabelControl.FilterHeaderVisibility(Visibility.Hidden, tag);
                    }
                    break;
                case DataType.AdvancedCss:
                    if (string.IsNullOrEmpty(tag))
                    {
                        Main.AdvancedCssCenter.Filter_LabelControl.FilterHeaderVisibilityAll(Visibility.Hidden);
                    }
                    else
                    {
                        Main.AdvancedCssCenter.Filter_LabelControl.FilterHeaderVisibility(Visibility.Hidden, tag);
                    }
                    break;
                case DataType.AdvancedGolden:
                    if (string.IsNullOrEmpty(tag))
                    {
                        Main.AdvancedGoldenCenter.Filter_LabelControl.FilterHeaderVisibilityAll(Visibility.Hidden);
                    }
                    else
                    {
                        Main.AdvancedGoldenCenter.Filter_LabelControl.FilterHeaderVisibility(Visibility.Hidden, tag);
                    }
                    break;
                case DataType.AdvancedImgLink:
                    if (string.IsNullOrEmpty(tag))
                    {
                        Main.AdvancedImgLinkCenter.Filter_LabelControl.FilterHeaderVisibilityAll(Visibility.Hidden);
                    }
                    else
                    {
                        Main.AdvancedImgLinkCenter.Filter_LabelControl.FilterHeaderVisibility(Visibility.Hidden, tag);
                    }
                    break;
                case DataType.Products:
                    if (string.IsNullOrEmpty(tag))
                    {
                        Main.ProductsCenter.Filter_LabelControl.FilterHeaderVisibilityAll(Visibility.Hidden);
                    }
                    else
                    {
                        Main.ProductsCenter.Filter_LabelControl.FilterHeaderVisibility(Visibility.Hidden, tag);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Deselects the template in the search tree, clears TemplateSearchs, and hides the
        /// template label on all twelve data panels, because one template applies across types.
        /// </summary>
        public static void CloseFilterTemplate()
        {
            ThreadContext.InvokeOnCheck(() =>
            {
                if (Main != null && !Main.IsLoadedDone)
                {
                    return;
                }
            }, Main);
            //树模板必须选中
            if(SearchTree.SelectedItem != null)
                SearchTree.SelectedItem.IsSelected = false;

            //模板赋值
            ShenmaGlobal.FilterArgs.TemplateSearchs = null;

            // Template labels are hidden on twelve panels, the same set SetFilterTemplate fills.
            Main.PlanCenter.Filter_LabelControl.FilterTemplateVisibility = Visibility.Hidden;
            Main.GroupCenter.Filter_LabelControl.FilterTemplateVisibility = Visibility.Hidden;
            Main.KeyWordCenter.Filter_LabelControl.FilterTemplateVisibility = Visibility.Hidden;
            Main.IdeaCenter.Filter_LabelControl.FilterTemplateVisibility = Visibility.Hidden;
            Main.SublinkCenter.Filter_LabelControl.FilterTemplateVisibility = Visibility.Hidden;
            Main.PhoneCenter.Filter_LabelControl.FilterTemplateVisibility = Visibility.Hidden;
            Main.AdvancedAPPCenter.Filter_LabelControl.FilterTemplateVisibility = Visibility.Hidden;
            Main.AdvancedCssCenter.Filter_LabelControl.FilterTemplateVisibility = Visibility.Hidden;
            Main.AdvancedGoldenCenter.Filter_LabelControl.FilterTemplateVisibility = Visibility.Hidden;
            Main.AdvancedImgLinkCenter.Filter_LabelControl.FilterTemplateVisibility = Visibility.Hidden;
            Main.APPCenter.Filter_LabelControl.FilterTemplateVisibility = Visibility.Hidden;
            Main.ProductsCenter.Filter_LabelControl.FilterTemplateVisibility = Visibility.Hidden;
        }

        /// <summary>
        /// Resets the type's text search to non-exact with an empty text list, creating the entry
        /// if the type has none. GetTextSelect then finds zero texts and adds no clause. Finally
        /// the type's text label is hidden.
        /// </summary>
        public static void CloseFilterText(DataType type)
        {
            ThreadContext.InvokeOnCheck(() =>
            {
                if (Main != null && !Main.IsLoadedDone)
                {
                    return;
                }
            }, Main);
            MTextSearch searchs = new MTextSearch();
            //标题赋值
            if (ShenmaGlobal.FilterArgs.DicTextSearch.TryGetValue(type, out searchs))
            {
                // The existing instance is reset in place, so other holders of this MTextSearch
                // see the cleared state.
                searchs.SearchIsAccurate = false;
                searchs.SearchText = new List<string>();
                searchs.SearchTextString = "";
            }
            else
            {
                // A type seen for the first time gets an entry in the same cleared state.
                searchs = new MTextSearch();
                searchs.SearchIsAccurate = false;
                searchs.SearchText = new List<string>();
                searchs.SearchTextString = "";

                // Add cannot hit an existing key here, because TryGetValue has just reported none
                // for this type.
                ShenmaGlobal.FilterArgs.DicTextSearch.Add(type, searchs);
            }

            // Only the text label visibility changes; the label's text and exact marker are left
            // as they were.
            switch (type)
            {
                case DataType.Plan:
                    Main.PlanCenter.Filter_LabelControl.FilterTextVisibility = Visibility.Hidden;
                    break;
                case DataType.Group:
                    Main.GroupCenter.Filter_LabelControl.FilterTextVisibility = Visibility.Hidden;
                    break;
                case DataType.KeyWord:
                    Main.KeyWordCenter.Filter_LabelControl.FilterTextVisibility = Visibility.Hidden;
                    break;
                case DataType.Idea:
                    Main.IdeaCenter.Filter_LabelControl.FilterTextVisibility = Visibility.Hidden;
                    break;
                case DataType.Sublink:
                    Main.SublinkCenter.Filter_LabelControl.FilterTextVisibility = Visibility.Hidden;
                    break;
                case DataType.Phone:
                    Main.PhoneCenter.Filter_LabelControl.FilterTextVisibility = Visibility.Hidden;
                    break;
                case DataType.AdvancedAPP:
                    Main.AdvancedAPPCenter.Filter_LabelControl.FilterTextVisibility = Visibility.Hidden;
                    break;
                case DataType.AdvancedCss:
                    Main.AdvancedCssCenter.Filter_LabelControl.FilterTextVisibility = Visibility.Hidden;
                    break;
                case DataType.AdvancedGolden:
                    Main.AdvancedGoldenCenter.Filter_LabelControl.FilterTextVisibility = Visibility.Hidden;
                    break;
                case DataType.AdvancedImgLink:
                    Main.AdvancedImgLinkCenter.Filter_LabelControl.FilterTextVisibility = Visibility.Hidden;
                    break;
                case DataType.APP:
                    Main.APPCenter.Filter_LabelControl.FilterTextVisibility = Visibility.Hidden;
                    break;
                case DataType.Products:
                    Main.ProductsCenter.Filter_LabelControl.FilterTextVisibility = Visibility.Hidden;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Records a tracking click coded 600 plus the type's enum value, so a type whose value is
        /// 3 logs 603. It then hands the header name and tag to that type's label control and
        /// returns the control's result.
        /// </summary>
        public static bool SetFilterHeader(DBKey key, DataType type, string tag, string aname)
        {
            //添加统计
            TrackingManager.Click(Analytics.TrackingModuleCode.SoftWareView, 600 + (int)type, type.GetAttachBinderData() + "标题搜索", Jwsem.Tracking.EDepth.One);
            //单人编辑不需要确认
            ThreadContext.InvokeOnCheck(() =>
            {
                if (key != null && Main != null && !Main.IsLoadedDone)
                {
                    return;
                }
            }, Main);

            // Nothing is written to FilterArgs here; only the label control is updated.
            switch (type)
            {
                case DataType.Plan:
                    //界面改变
                    return Main.PlanCenter.Filter_LabelControl.FilterHeaderContext(aname, tag);
                case DataType.Group:
                    //界面改变
                    return Main.GroupCenter.Filter_LabelControl.FilterHeaderContext(aname, tag);
                case DataType.KeyWord:
                    //界面改变
                    return Main.KeyWordCenter.Filter_LabelControl.FilterHeaderContext(aname, tag);
                case DataType.Idea:
                    //界面改变
                    return Main.IdeaCenter.Filter_LabelControl.FilterHeaderContext(aname, tag);
                case DataType.Sublink:
                    //界面改变
                    return Main.SublinkCenter.Filter_LabelControl.FilterHeaderContext(aname, tag);
                case DataType.Phone:
                    //界面改变
                    return Main.PhoneCenter.Filter_LabelControl.FilterHeaderContext(aname, tag);
                case DataType.APP:
                    //界面改变
                    return Main.APPCenter.Filter_LabelControl.FilterHeaderContext(aname, tag);
                case DataType.AdvancedAPP:
                    //界面改变
                    return Main.AdvancedAPPCenter.Filter_LabelControl.FilterHeaderContext(aname, tag);
                case DataType.AdvancedCss:
                    //界面改变
                    return Main.AdvancedCssCenter.Filter_LabelControl.FilterHeaderContext(aname, tag);
                case DataType.AdvancedGolden:
                    //界面改变
                    return Main.AdvancedGoldenCenter.Filter_LabelControl.FilterHeaderContext(aname, tag);
                case DataType.AdvancedImgLink:
                    //界面改变
                    return Main.AdvancedImgLinkCenter.Filter_LabelControl.FilterHeaderContext(aname, tag);
                case DataType.Products:
                    //界面改变
                    return Main.ProductsCenter.Filter_LabelControl.FilterHeaderContext(aname, tag);
                default:
                    // Types without a panel, Account and NegativeWord among them, return false.
                    return false;
            }
        }

        /// <summary>
        /// Shows the active template's name on all twelve panels. With no template set, the labels
        /// keep whatever text they had.
        /// </summary>
        public static void SetFilterTemplate(DBKey key)
        {
            ThreadContext.InvokeOnCheck(() =>
            {
                if (key != null && Main != null && !Main.IsLoadedDone)
                {
                    return;
                }
            }, Main);
            //模板赋值

            string templatestr = "";
            if (ShenmaGlobal.FilterArgs.TemplateSearchs != null)
            {
                // The same name string is given to every panel.
                templatestr = ShenmaGlobal.FilterArgs.TemplateSearchs.Name;
                Main.PlanCenter.Filter_LabelControl.FilterTemplateContext = templatestr;
                Main.GroupCenter.Filter_LabelControl.FilterTemplateContext = templatestr;
                Main.KeyWordCenter.Filter_LabelControl.FilterTemplateContext = templatestr;
                Main.IdeaCenter.Filter_LabelControl.FilterTemplateContext = templatestr;
                Main.SublinkCenter.Filter_LabelControl.FilterTemplateContext = templatestr;
                Main.PhoneCenter.Filter_LabelControl.FilterTemplateContext = templatestr;
                Main.AdvancedCssCenter.Filter_LabelControl.FilterTemplateContext = templatestr;
                Main.AdvancedAPPCenter.Filter_LabelControl.FilterTemplateContext = templatestr;
                Main.AdvancedGoldenCenter.Filter_LabelControl.FilterTemplateContext = templatestr;
                Main.AdvancedImgLinkCenter.Filter_LabelControl.FilterTemplateContext = templatestr;
                Main.APPCenter.Filter_LabelControl.FilterTemplateContext = templatestr;
                Main.ProductsCenter.Filter_LabelControl.FilterTemplateContext = templatestr;
            }
        }

        /// <summary>
        /// Logs a tracking click coded 700 plus the type's enum value, stores the texts and exact
        /// flag for the type, and updates that panel's label. The label text joins the texts with a
        /// full-width comma when the entry already exists, but with a space when the entry is
        /// created here: [a, b] shows as "a，b" or "a b".
        /// </summary>
        public static void SetFilterText(DBKey key, DataType type, List<string> searchTexts, bool isAccurate)
        {
            //添加统计
            TrackingManager.Click(Analytics.TrackingModuleCode.SoftWareView, 700 + (int)type, type.GetAttachBinderData() + "文本搜索", Jwsem.Tracking.EDepth.One);
            //单人编辑不需要确认
            ThreadContext.InvokeOnCheck(() =>
            {
                if (key != null && Main != null && !Main.IsLoadedDone)
                {
                    return;
                }
            }, Main);
            MTextSearch searchs = new MTextSearch();
            //标题赋值
            if (ShenmaGlobal.FilterArgs.DicTextSearch.TryGetValue(type, out searchs))
            {
                // Null or empty input still stores the flag and the list as given, but the label
                // text is blank.
                if(searchTexts == null || searchTexts.Count == 0)
                {
                    searchs.SearchIsAccurate = isAccurate;
                    // The caller's list is stored by reference, so later changes to it also change
                    // the stored search.
                    searchs.SearchText = searchTexts;
                    searchs.SearchTextString = "";
                }
                else
                {
                    searchs.SearchIsAccurate = isAccurate;
                    searchs.SearchText = searchTexts;
                    // Full-width comma join for an entry that already exists.
                    searchs.SearchTextString = string.Join("，", searchTexts.ToArray());
                }
            }
            else
            {
                // A type seen for the first time gets a new entry, filled below.
                searchs = new MTextSearch();             
                if (searchTexts == null || searchTexts.Count == 0)
                {
                    searchs.SearchIsAccurate = isAccurate;
                    searchs.SearchText = searchTexts;
                    searchs.SearchTextString = "";
                }
                else
                {
                    searchs.SearchIsAccurate = isAccurate;
                    searchs.SearchText = searchTexts;
                    // Space join for a newly created entry.
                    searchs.SearchTextString = string.Join(" ", searchTexts.ToArray());
                }

                // New entries are stored in FilterArgs, so GetTextSelect finds them on the next
                // FreshDisplay that passes FilterArgs.
                ShenmaGlobal.FilterArgs.DicTextSearch.Add(type, searchs);
            }
            //界面改变
            switch (type)
            {
                case DataType.Plan:
                    // Empty input hides the label and clears the exact marker. Non-empty input
                    // sets the text and the marker but leaves visibility as it was.
                    if (searchTexts == null || searchTexts.Count == 0)
                    {
                        Main.PlanCenter.Filter_LabelControl.FilterTextContext = "";
                        Main.PlanCenter.Filter_LabelControl.FilterTextVisibility = Visibility.Hidden;
                        Main.PlanCenter.Filter_LabelControl.IsExact = false;
                    }
                    else
                    {
                        // The label shows the joined text stored on the entry, not the raw list.
                        Main.PlanCenter.Filter_LabelControl.FilterTextContext = searchs.SearchTextString;
                        Main.PlanCenter.Filter_LabelControl.IsExact = isAccurate;
                    }
                    break;
                case DataType.Group:
                    if (searchTexts == null || searchTexts.Count == 0)
                    {
                        Main.GroupCenter.Filter_LabelControl.FilterTextContext = "";
                        Main.GroupCenter.Filter_LabelControl.FilterTextVisibility = Visibility.Hidden;
                        Main.GroupCenter.Filter_LabelControl.IsExact = false;
                    }
                    else
                    {
                        Main.GroupCenter.Filter_LabelControl.FilterTextContext = searchs.SearchTextString;
                        Main.GroupCenter.Filter_LabelControl.IsExact = isAccurate;
                    }
                    break;
                case DataType.KeyWord:
                    if (searchTexts == null || searchTexts.Count == 0)
                    {
                        Main.KeyWordCenter.Filter_LabelControl.FilterTextContext = "";
                        Main.KeyWordCenter.Filter_LabelControl.FilterTextVisibility = Visibility.Hidden;
                        Main.KeyWordCenter.Filter_LabelControl.IsExact = false;
                    }
                    else
                    {
                        Main.KeyWordCenter.Filter_LabelControl.FilterTextContext = searchs.SearchTextString;
                        Main.KeyWordCenter.Filter_LabelControl.IsExact = isAccurate;
                    }
                    break;
                case DataType.Idea:
                    if (searchTexts == null || searchTexts.Count == 0)
                    {
                        Main.IdeaCenter.Filter_LabelControl.FilterTextContext = "";
                        Main.IdeaCenter.Filter_LabelControl.FilterTextVisibility = Visibility.Hidden;
                        Main.IdeaCenter.Filter_LabelControl.IsExact = false;
                    }
                    else
                    {
                        Main.IdeaCenter.Filter_LabelControl.FilterTextContext = searchs.SearchTextString;
                        Main.IdeaCenter.Filter_LabelControl.IsExact = isAccurate;
                    }
                    break;
                case DataType.Sublink:
                    if (searchTexts == null || searchTexts.Count == 0)
                    {
                        Main.SublinkCenter.Filter_LabelControl.FilterTextContext = "";
                        Main.SublinkCenter.Filter_LabelControl.FilterTextVisibility = Visibility.Hidden;
                        Main.SublinkCenter.Filter_LabelControl.IsExact = false;
                    }
                    else
                    {
                        Main.SublinkCenter.Filter_LabelControl.FilterTextContext = searchs.SearchTextString;
                        Main.SublinkCenter.Filter_LabelControl.IsExact = isAccurate;
                    }
                    break;
                case DataType.Phone:
                    if (searchTexts == null || searchTexts.Count == 0)
                    {
                        Main.PhoneCenter.Filter_LabelControl.FilterTextContext = "";
                        Main.PhoneCenter.Filter_LabelControl.FilterTextVisibility = Visibility.Hidden;
                        Main.PhoneCenter.Filter_LabelControl.IsExact = false;
                    }
                    else
                    {
                        Main.PhoneCenter.Filter_LabelControl.FilterTextContext = searchs.SearchTextString;
                        Main.PhoneCenter.Filter_LabelControl.IsExact = isAccurate;
                    }
                    break;
                case DataType.AdvancedAPP:
                    if (searchTexts == null || searchTexts.Count == 0)
                    {
                        Main.AdvancedAPPCenter.Filter_LabelControl.FilterTextContext = "";
                        Main.AdvancedAPPCenter.Filter_LabelControl.FilterTextVisibility = Visibility.Hidden;
                        Main.AdvancedAPPCenter.Filter_LabelControl.IsExact = false;
                    }
                    else
                    {
                        Main.AdvancedAPPCenter.Filter_LabelControl.FilterTextContext = searchs.SearchTextString;
                        Main.AdvancedAPPCenter.Filter_LabelControl.IsExact = isAccurate;
                    }
                    break;
                case DataType.AdvancedCss:
                    if (searchTexts == null || searchTexts.Count == 0)
                    {
                        Main.AdvancedCssCenter.Filter_LabelControl.FilterTextContext = "";
                        Main.AdvancedCssCenter.Filter_LabelControl.FilterTextVisibility = Visibility.Hidden;
                        Main.AdvancedCssCenter.Filter_LabelControl.IsExact = false;
                    }
                    else
                    {
                        Main.AdvancedCssCenter.Filter_LabelControl.FilterTextContext = searchs.SearchTextString;
                        Main.AdvancedCssCenter.Filter_LabelControl.IsExact = isAccurate;
                    }
                    break;
                case DataType.AdvancedGolden:
                    if (searchTexts == null || searchTexts.Count == 0)
                    {
                        Main.AdvancedGoldenCenter.Filter_LabelControl.FilterTextContext = "";
                        Main.AdvancedGoldenCenter.Filter_LabelControl.FilterTextVisibility = Visibility.Hidden;
                        Main.AdvancedGoldenCenter.Filter_LabelControl.IsExact = false;
                    }
                    else
                    {
                        Main.AdvancedGoldenCenter.Filter_LabelControl.FilterTextContext = searchs.SearchTextString;
                        Main.AdvancedGoldenCenter.Filter_LabelControl.IsExact = isAccurate;
                    }
                    break;
                case DataType.AdvancedImgLink:
                    if (searchTexts == null || searchTexts.Count == 0)
                    {
                        Main.AdvancedImgLinkCenter.Filter_LabelControl.FilterTextContext = "";
                        Main.AdvancedImgLinkCenter.Filter_LabelControl.FilterTextVisibility = Visibility.Hidden;
                        Main.AdvancedImgLinkCenter.Filter_LabelControl.IsExact = false;
                    }
                    else
                    {
                        Main.AdvancedImgLinkCenter.Filter_LabelControl.FilterTextContext = searchs.SearchTextString;
                        Main.AdvancedImgLinkCenter.Filter_LabelControl.IsExact = isAccurate;
                    }
                    break;
                case DataType.APP:
                    if (searchTexts == null || searchTexts.Count == 0)
                    {
                        Main.APPCenter.Filter_LabelControl.FilterTextContext = "";
                        Main.APPCenter.Filter_LabelControl.FilterTextVisibility = Visibility.Hidden;
                        Main.APPCenter.Filter_LabelControl.IsExact = false;
                    }
                    else
                    {
                        Main.APPCenter.Filter_LabelControl.FilterTextContext = searchs.SearchTextString;
                        Main.APPCenter.Filter_LabelControl.IsExact = isAccurate;
                    }
                    break;
                case DataType.Products:
                    if (searchTexts == null || searchTexts.Count == 0)
                    {
                        Main.ProductsCenter.Filter_LabelControl.FilterTextContext = "";
                        Main.ProductsCenter.Filter_LabelControl.FilterTextVisibility = Visibility.Hidden;
                        Main.ProductsCenter.Filter_LabelControl.IsExact = false;
                    }
                    else
                    {
                        // Products follow the same label rules as the other panels.
                        Main.ProductsCenter.Filter_LabelControl.FilterTextContext = searchs.SearchTextString;
                        Main.ProductsCenter.Filter_LabelControl.IsExact = isAccurate;
                    }
                    break;
                default:
                    break;
            }
        }

        #endregion
        #endregion

    }
}
