/*
 * Exposes the account, keyword, copy and paste, import, export, upload and download, and report
 * commands as methods that return true or false. Each command calls this class's worker method
 * (Add, Delete, Export, UploadData and so on), logs any exception and returns false instead of
 * throwing. Batch commands build a MyProgressBar sized to the selection, pass it a per-item worker
 * delegate and usually a completion callback, show it modally, and then read its ReturnResult or
 * ProgressArg.Tag. Report commands first ask BReportDay which dates still need downloading and
 * check the access token before any server work. MKey, ItemType and the shared progressBar field
 * are the state every command relies on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Pro.Analytics;
using Pro.Bll;
using Pro.Bll.Shenma;
using Pro.Common;
using Pro.Common.Extensions;
using MelriRio;
using MelriRio.Progress.ProgressHandler;
using Pro.Log;
using Pro.Model;
using Pro.Model.Common;
using Pro.Model.Enum;
using Pro.Model.Shenma;
using Pro.ProjectInterfaces;
using Pro.ProShenma.ImportExport;
using Pro.ProShenma.Manager;
using Pro.ProShenma.Selecter.View;
using Pro.PromotePlatformShenma;
using Pro.PromotePlatformShenma.MyClass;
using Pro.Model.ShenmaReport;
using ReportItemType = Pro.Model.Enum.ShenmaEnum.ReportItemType;

namespace Pro.ProShenma.Manager
{
    public partial class ComandManager
    {
        /// <summary>
        /// Chooses the entity the commands act on. It supplies the dialog title text through
        /// GetAttachBinderData, offsets the tracking ids, and picks the selector path in
        /// ImportComand.
        /// </summary>
        private DataType itemType;
        /// <summary>
        /// Holds the dialog of the latest batch command. Each command replaces it, so results must
        /// be read straight after ShowDialog returns and before another command runs.
        /// </summary>
        private MyProgressBar progressBar;
        /// <summary>
        /// Database key used for report lookups and for clearing material data. The constructor
        /// replaces it with its argument, which may be null.
        /// </summary>
        private DBKey mKey = new DBKey();
        public ComandManager(DBKey key, DataType itemType = DataType.all)
        {
            MKey = key;
            this.itemType = itemType;
        }

        public DataType ItemType
        {
            get { return itemType; }
            set { itemType = value; }
        }

        public DBKey MKey
        {
            get { return mKey; }
            set { mKey = value; }
        }

        /// <summary>
        /// Casts directly, so a non-T object throws InvalidCastException. The t argument is never
        /// read; it only lets the caller fix T by inference.
        /// </summary>
        private T ChangeType<T>(object obj, T t)
        {
            return (T) obj;
        }

        #region 登录相关

        /// <summary>
        /// 账户弹框登录
        /// </summary>
        public bool AccountPopLoginComand(ISettingItem user, AccountLogonType LogonType)
        {
            // Any exception from the popup login is logged at debug level and turns into false.
            bool b = false;
            try
            {
                b = PopAccountLogin(user, LogonType);
            }
            catch (Exception ex)
            {
                b = false;
                MyLog.Bll.Print.Debug("Error AccountLoginComand", ex);
            }
            return b;
        }

        /// <summary>
        ///     刷新AccessToken
        /// </summary>
        public List<ISettingItem> AccountReLoginComand(string uid, string refreshToken, out string message)
        {
            var result = new List<ISettingItem>();
            message = "";
            try
            {
                // Missing ids give an empty list and an empty message without any server call.
                if (string.IsNullOrEmpty(uid) || string.IsNullOrEmpty(refreshToken))
                {
                    return result;
                }
                var ret = new LogonResult();
                var ih = new LogonHelper();
                // On success the refreshed items are returned. On failure the list stays empty and
                // message carries the server's ErrorMessage.
                ret = ih.OauthTokenRefresh(uid, refreshToken);
                if (ret.Status == LogonStatus.Success)
                {
                    result = ret.ReturnItems;
                }
                else
                {
                    message = ret.ErrorMessage;
                }
                return result;
            }
            catch (Exception ex)
            {
                // Returns a fresh empty list; message keeps the empty value set before the try.
                MyLog.Bll.Print.Error("Error FreshAccessTokenComand", ex);
                return new List<ISettingItem>();
            }
        }

        #endregion

        #region 关键词

        /// <summary>
        /// 添加关键词
        /// </summary>
        public bool AddComand(string planuuid, string groupuuid)
        {
            bool b = false;
            try
            {
                // Passes the plan and group uuids straight through; exceptions become false.
                b = Add(planuuid, groupuuid);
            }
            catch (Exception ex)
            {
                b = false;
                MyLog.Bll.Print.Debug("Error AddComand", ex);
            }
            return b;
        }

        /// <summary>
        /// 智能新增
        /// </summary>
        public bool AddAutoComand(string planuuid, string groupuuid)
        {
            bool b = false;
            try
            {
                // Same wrapper pattern as AddComand, around the automatic add.
                b = AddAuto(planuuid, groupuuid);
            }
            catch (Exception ex)
            {
                b = false;
                MyLog.Bll.Print.Debug("Error AddAutoComand", ex);
            }
            return b;
        }

        /// <summary>
        /// 批量操作
        /// </summary>
        public bool BatchComand(string planuuid, string groupuuid, string valus = "")
        {
            bool b = false;
            try
            {
                // valus defaults to an empty string and is handed to Batch unchanged.
                b = Batch(planuuid, groupuuid, valus);
            }
            catch (Exception ex)
            {
                b = false;
                MyLog.Bll.Print.Debug("Error BatchComand", ex);
            }
            return b;
        }

        #endregion //关键词

        /// <summary>
        /// 判断AccessToken是否有效
        /// </summary>
        public bool CheckAccessTokenComand(ISettingItem user, bool showLoginDlg = true)
        {
            // Validates the token without a server call when one is already present. It refreshes
            // or shows the login popup only when it is missing. A null user returns false at once.
            bool b = false;
            if (user == null)
            {
                return false;
            }
            string s = "";
            object obj = "";
            // Builds the lock key from AgentName when set, else from AccountName. For example,
            // agent "a1" gives "a1CheckAccessTokenComand", so all accounts under one agent share
            // one lock.
            if (!string.IsNullOrEmpty(user.AgentName))
            {
                s = user.AgentName + "CheckAccessTokenComand";
            }
            else
            {
                s = user.AccountName + "CheckAccessTokenComand";
            }
            // The global lock only guards the get-or-create of the per-key object. The long work
            // then locks that object, so checks for the same key wait for each other while other
            // keys proceed.
            lock (LockCheckAccessToken)
            {
                if (!DicCheckAccessToken.TryGetValue(s, out obj))
                {
                    // The stored string becomes the lock object. Later callers get this same
                    // instance back from the dictionary, even if they built an equal but separate
                    // string.
                    obj = s;
                    DicCheckAccessToken[s] = obj;
                }
            }
            try
            {
                lock (obj)
                {
                    object obj1 = new object();
                    // An account listed in DicErrorClient skips token handling. It either goes to
                    // the popup login or, when showLoginDlg is false, returns false.
                    if (ShenmaLogon.DicErrorClient.TryGetValue(user.AccountName, out obj1))
                    {
                        b = false;
                        if (showLoginDlg)
                        {
                            b = AccountPopLoginComand(user, AccountLogonType.NoBatch);
                        }
                        return b;
                    }
                    var str = "";
                    // An empty AccessToken on the user is filled from ShenmaLogon's cached header
                    // token and written back. This lets later calls take the fast path.
                    if (string.IsNullOrEmpty(user.AccessToken))
                    {
                        str = ShenmaLogon.GetAuthHeaderTokenByName(user.AccountName);
                        user.AccessToken = str;
                    }
                    else
                    {
                        str = user.AccessToken;
                    }
                    // With no token cached anywhere, a refresh is tried first. On success the new
                    // header token is reloaded into the user. On failure the popup is offered only
                    // if showLoginDlg allows it.
                    if (string.IsNullOrEmpty(str))
                    {
                        bool flag;
                        flag = FreshAccessTokenComand(user);
                        if (!flag)
                        {
                            if (showLoginDlg)
                            {
                                flag = AccountPopLoginComand(user, AccountLogonType.NoBatch);
                            }
                        }
                        else
                        {
                            user.AccessToken = ShenmaLogon.GetAuthHeaderTokenByName(user.AccountName);
                        }
                        b = flag;
                    }
                    else
                    {
                        // A non-empty token is treated as valid without asking the server.
                        b = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions here, including ones raised by the popup, give false.
                b = false;
                MyLog.Bll.Print.Debug("Error CheckAccessTokenComand", ex);
            }
            return b;
        }

        #region 复制粘贴

        /// <summary>
        /// 复制数据
        /// </summary>
        public bool CopyComand(SelectedData selectedData)
        {
            bool b = false;
            try
            {
                // Copy runs before the selection is examined. An empty or null selection therefore
                // returns false even though Copy has already run.
                Copy();
                if (selectedData != null && selectedData.Count > 0)
                {
                    // Caps one copy at 2000 rows. With 2500 selected, GetRange(0, 2000) keeps the
                    // first 2000 uuids, a notice says the rest were ignored, and the other 500 are
                    // dropped.
                    if (selectedData.Count <= 2000)
                    {
                        // Export is given an empty path and true as its third argument.
                        Export(selectedData, string.Empty, true, null);
                    }
                    else
                    {
                        var selectedData_ = new SelectedData();
                        selectedData_.Uuids.AddRange(selectedData.Uuids.GetRange(0, 2000));
                        Export(selectedData_, string.Empty, true, null);
                        MessageDialog.Show("一次复制的数据量最大2000条,超过的已被忽略.请分多次操作.", "提示");
                    }
                    b = true;
                }
            }
            catch (Exception ex)
            {
                b = false;
                MyLog.Bll.Print.Debug("Error CopyComand", ex);
            }
            return b;
        }

        /// <summary>
        /// 剪切选中数据
        /// </summary>
        public bool CutComand()
        {
            bool b = false;
            try
            {
                // Wraps Cut; exceptions are logged and become false.
                b = Cut();
            }
            catch (Exception ex)
            {
                b = false;
                MyLog.Bll.Print.Debug("Error CutComand", ex);
            }
            return b;
        }

        #endregion //复制粘贴

        #region 删除

        /// <summary>
        /// 删除选中数据
        /// </summary>
        public bool DeleteComand(SelectedData SelectedData)
        {
            bool b = false;
            try
            {
                if (SelectedData != null && SelectedData.Count > 0)
                {
                    // The title is the verb plus the display text for ItemType, and the range runs
                    // from 0 to the selection count. ShowDialog's arguments must match what Delete
                    // unpacks from its object[] argument.
                    var title = "删除" + ItemType.GetAttachBinderData();
                    var longLengthRangeMax = (long) SelectedData.Count;
                    var delegateDo = new Action<object[]>(Delete);
                    var delegateFinal = new Action<ProgressArgs>(DeleteComplete);
                    progressBar = new MyProgressBar(title, 0, longLengthRangeMax, delegateDo,
                        delegateFinal);
                    progressBar.ShowDialog(SelectedData);
                    // ShowDialog is modal, so ReturnResult is final once it returns.
                    b = progressBar.ReturnResult;
                }
                else
                {
                    b = false;
                }
            }
            catch (Exception ex)
            {
                b = false;
                MyLog.Bll.Print.Debug("Error DeleteComand", ex);
            }
            return b;
        }

        #endregion

        #region 下载上传

        /// <summary>
        /// 下载数据
        /// </summary>
        public bool DownloadDataComand(ISettingItem user)
        {
            bool flag = false;
            if (user == null)
            {
                return false;
            }
            try
            {
                // The download outcome is recorded as an analytics event whose value is "True" or
                // "False". On an exception the error goes to analytics instead and no event is
                // recorded.
                flag = DownloadData(user);
                AnalyticsManager.RecordEvnet(EnumEvnet.DataDownload, flag.ToString());
            }
            catch (Exception ex)
            {
                flag = false;
                MyLog.Bll.Print.Debug("Error DownloadDataComand", ex);
                AnalyticsManager.SetErrorMessages(ex);
            }
            return flag;
        }

        #endregion

        #region 推广组-关键词修改

        public bool EditAdSearchComand(string SearchUuid)
        {
            bool b = false;
            try
            {
                // Wraps EditAdSearch for a single search uuid; exceptions become false.
                b = EditAdSearch(SearchUuid);
            }
            catch (Exception ex)
            {
                b = false;
                MyLog.Bll.Print.Debug("Error EditAdSearchComand", ex);
            }
            return b;
        }

        #endregion

        #region 通用的修改方法

        /// <summary>
        /// 通用的修改方法
        /// </summary>
        public bool EditComand<T1, T2>(SelectedData SelectedData, T1 model, T2 columns)
        {
            // T1 and T2 are unconstrained. The model and the columns reach Edit only as object[]
            // entries, so Edit must cast them back in the same order.
            bool b = false;
            try
            {
                if (SelectedData != null && SelectedData.Count > 0)
                {
                    var title = "修改" + ItemType.GetAttachBinderData();
                    var longLengthRangeMax = (long) SelectedData.Count;
                    var delegateDo = new Action<object[]>(Edit);
                    var delegateFinal = new Action<ProgressArgs>(EditComplete);
                    progressBar = new MyProgressBar(title, 0, longLengthRangeMax, delegateDo,
                        delegateFinal);
                    progressBar.ShowDialog(SelectedData, model, columns);
                    b = progressBar.ReturnResult;
                }
                else
                {
                    b = false;
                }
            }
            catch (Exception ex)
            {
                b = false;
                MyLog.Bll.Print.Debug("Error EditComand", ex);
            }
            return b;
        }

        #endregion

        #region 导出

        /// <summary>
        /// 导出数据
        /// </summary>
        public bool ExportComand(SelectedData SelectedData, string filePath)
        {
            bool b = false;
            try
            {
                // The tracking id is 400 plus the ItemType value, so an enum value of 3 gives 403.
                // The click is recorded even when the selection turns out to be empty.
                TrackingManager.Click2(TrackingModuleCode.ToolBar, 400 + (int) ItemType,
                    ItemType.GetAttachBinderData() + "导出", Jwsem.Tracking.EDepth.Control, "");
                if (SelectedData != null && SelectedData.Count > 0)
                {
                    var title = "导出" + ItemType.GetAttachBinderData();
                    switch (ItemType)
                    {
                        // Plans and groups are exported in one direct call with no progress
                        // dialog. They report true whenever Export returns without throwing.
                        case DataType.Plan:
                        case DataType.Group:
                        {
                            Export(SelectedData, filePath);
                            b = true;
                            return b;
                        }
                        default:
                        {
                            var longLengthRangeMax = (long) SelectedData.Count;
                            var delegateDo = new Action<object[]>(Export);
                            // Other types use a progress dialog with no completion callback, so
                            // the result comes from ReturnResult alone.
                            progressBar = new MyProgressBar(title, 0, longLengthRangeMax, delegateDo);
                            progressBar.ShowDialog(SelectedData, filePath);
                            b = progressBar.ReturnResult;
                            break;
                        }
                    }
                }
                else
                {
                    b = false;
                }
            }
            catch (Exception ex)
            {
                b = false;
                MyLog.Bll.Print.Debug("Error ExportComand", ex);
            }
            return b;
        }

        #endregion

        /// <summary>
        /// 刷新AccessToken
        /// </summary>
        public bool FreshAccessTokenComand(ISettingItem user)
        {
            // Uses the user's SessionToken as the refresh token. An empty one returns false
            // without a server call, and a null user throws inside the try and also gives false.
            bool b = false;
            try
            {
                var refreshToken = "";
                var userID = user.AccountID;
                refreshToken = user.SessionToken;
                if (string.IsNullOrEmpty(refreshToken))
                {
                    return false;
                }
                var ret = new LogonResult();
                var ih = new LogonHelper();
                ret = ih.OauthTokenRefresh(userID, refreshToken);
                if (ret.Status == LogonStatus.Success)
                {
                    // A success status alone is not enough: the refresh must also return at least
                    // one item.
                    if (ret.ReturnItems != null && ret.ReturnItems.Count > 0)
                    {
                        b = true;
                    }
                    else
                    {
                        b = false;
                    }
                }
                else
                {
                    // After a failed refresh the session token is cleared on the user and in
                    // ShenmaLogon's store. A later refresh attempt then finds no refresh token and
                    // returns false at once.
                    user.SessionToken = "";
                    ShenmaGlobal.CurrentUserList.Find(c => c.AccountID.Equals(user.AccountID));
                    if (user != null)
                    {
                        user.SessionToken = "";
                    }
                    ShenmaLogon.SetToken(user.AccountID, "", "");
                    b = false;
                }
                return b;
            }
            catch (Exception ex)
            {
                b = false;
                MyLog.Bll.Print.Debug("Error FreshAccessTokenComand", ex);
            }
            return b;
        }

        #region 报告

        /// <summary>
        /// 请求多日数据
        /// </summary>
        public bool GetAccountReportComand(ISettingItem user, DateTime startDate, DateTime endDate,
            out List<MReportDay> days, bool forceDownload = false, bool downLastReport = false)
        {
            // Builds placeholder rows, one per day inclusive. An end two days after the start
            // gives ts3.Days = 2 and three rows. An end before the start makes Days negative, so
            // the list stays empty.
            bool b = false;
            days = new List<MReportDay>();

            List<MReportDay> reportFalseDatas = new List<MReportDay>();
            TimeSpan ts3 = endDate.Subtract(startDate);

            for (int i = 0; i <= ts3.Days; i++)
            {
                MReportDay dd = new MReportDay();
                dd.RDateTime = startDate.AddDays(i);
                reportFalseDatas.Add(dd);
            }
            try
            {
                //对时间进行过滤
                Dictionary<DateTime, DateTime> dicDown;
                // dicDown receives the dates GetDownLoadDate reports for download. A non-empty
                // result means the server must be reached, so the token is checked first and a
                // failure returns the placeholders.
                BReportDay.GetDownLoadDate(MKey, startDate, endDate, ReportItemType.Account, false, out dicDown);

                if (dicDown.Count != 0)
                {
                    bool v;
                    v = false;
                    v = CheckAccessTokenComand(user);
                    if (!v)
                    {
                        days = reportFalseDatas;

                        return false;
                    }
                }

                // A forced download checks the token even when nothing is pending. On failure days
                // is still the empty list created at the top, not the placeholders.
                if (forceDownload) //如果是强制下载不返回本地数据直接去下载
                {
                    bool v = false;
                    v = CheckAccessTokenComand(user);
                    if (!v)
                    {
                        return false;
                    }
                }
                var title = "生成统计报告";
                TimeSpan ts = endDate.Subtract(startDate);
                // The range is the absolute day difference plus one, so six days apart gives 7.
                // The bar is indeterminate, so this only bounds the range.
                var longLengthRangeMax = (long) (Math.Abs(ts.Days) + 1);
                var delegateDo = new Action<object[]>(GetAccountReport);
                var delegateFinal = new Action<ProgressArgs>(GetReportDaysComplete);
                progressBar = new MyProgressBar(title, 0, longLengthRangeMax, delegateDo,
                    delegateFinal);
                progressBar.IsIndeterminate = true;
                progressBar.ShowDialog(user, startDate, endDate, forceDownload, downLastReport);
                // The completion callback is expected to leave a List<MReportDay> in Tag. Anything
                // else, or an empty list, is replaced by the placeholders, so callers always get
                // one row per day.
                days = progressBar.ProgressArg.Tag as List<MReportDay>;
                if (days == null || days.Count == 0) //如果数据异常返回假数据
                {
                    days = reportFalseDatas;
                }
                b = progressBar.ReturnResult;
            }
            catch (Exception ex)
            {
                b = false;
                MyLog.Bll.Print.Debug("Error GetReportDaysComand", ex);
            }
            return b;
        }

        /// <summary>
        /// 素材报告
        /// </summary>
        public bool GetMaterialsReportComand(ISettingItem user, DateTime startDate, DateTime endDate,
            bool forceDownload = false, bool downLastReport = false)
        {
            bool b = false;
            try
            {
                Dictionary<DateTime, DateTime> dicDown;
                // Same gating as the account report, except downLastReport is passed to
                // GetDownLoadDate. There are no placeholder rows because no data is returned.
                BReportDay.GetDownLoadDate(MKey, startDate, endDate, ReportItemType.MaterialReport, downLastReport, out dicDown);
                if (dicDown.Count != 0)
                {
                    b = false;
                    b = CheckAccessTokenComand(user);
                    if (!b)
                    {
                        return false;
                    }
                }
                if (forceDownload) //如果是强制下载不返回本地数据直接去下载
                {
                    b = false;
                    b = CheckAccessTokenComand(user);
                    if (!b)
                    {
                        return false;
                    }
                }
                var title = "生成统计报告";
                TimeSpan ts = endDate.Subtract(startDate);
                var longLengthRangeMax = (long) (Math.Abs(ts.Days) + 1);
                var delegateDo = new Action<object[]>(GetMaterialsReport);
                var delegateFinal = new Action<ProgressArgs>(GetReportDaysComplete);
                progressBar = new MyProgressBar(title, 0, longLengthRangeMax, delegateDo,
                    delegateFinal);
                progressBar.IsIndeterminate = true;
                progressBar.ShowDialog(user, startDate, endDate, forceDownload, downLastReport);
                // Success is read from Tag only when it holds a bool. On any failure the cached
                // material data for mKey is cleared, so stale partial results are not shown.
                if (progressBar.ProgressArg.Tag is bool)
                {
                    b = (bool) progressBar.ProgressArg.Tag;
                }
                else
                {
                    b = false;
                }
                if (!b)
                {
                    BReportDay.ClearMaterialsDatas(mKey);
                }
            }
            catch (Exception ex)
            {
                b = false;
                MyLog.Bll.Print.Debug("Error GetReportDaysComand", ex);
            }

            return b;
        }

        /// <summary>
        /// 请求趋势多日数据
        /// </summary>
        public bool GetQuShiReportDaysComand(ISettingItem user, DateTime startDate, DateTime endDate,
            out List<MReportDay> days)
        {
            bool b = false;
            days = new List<MReportDay>();

            List<MReportDay> reportFalseDatas = new List<MReportDay>();
            TimeSpan ts3 = endDate.Subtract(startDate);

            for (int i = 0; i <= ts3.Days; i++)
            {
                MReportDay dd = new MReportDay();
                dd.RDateTime = startDate.AddDays(i);
                reportFalseDatas.Add(dd);
            }
            try
            {
                var tokenOk = false;
                // The token is checked without the login popup. On failure days comes from the
                // locally stored Ad report for the range and the method returns false.
                tokenOk = CheckAccessTokenComand(user, false);
                if (!tokenOk)
                {
                    reportFalseDatas = BReportDay.GetReportDaysData(MKey, user, startDate, endDate,
                        ReportItemType.Ad);
                    days = reportFalseDatas;
                    return false;
                }

                BDownloadReport bll = new BDownloadReport(user);

                // Trend data is read locally through BReportDay. An empty result falls back to the
                // placeholders.
                days = BReportDay.GetQushiReportData(MKey, startDate, endDate);

                if (days.Count == 0) //如果数据异常返回假数据
                {
                    days = reportFalseDatas;
                }
                // Sorts ascending by RDateTime so callers can plot the days in order.
                days.Sort((x, y) => DateTime.Compare(x.RDateTime, y.RDateTime)); //按时间排序
                return true;
            }
            catch (Exception ex)
            {
                b = false;
                MyLog.Bll.Print.Debug("Error GetReportDaysComand", ex);
            }
            return b;
        }

        #endregion //报告

        #region 导入

        /// <summary>
        /// 导入数据
        /// </summary>
        public bool ImportComand(ISettingItem user, string selectPlanUuid = "", string selectGroupUuid = "")
        {
            bool b = false;
            // The key is built before the try, so a null user throws to the caller rather than
            // returning false.
            DBKey key = new DBKey
            {
                Key = user.AccountID,
                Type = DBType.Account
            };
            PlanSelector v1;
            GroupSelector v2;
            try
            {
                // The tracking id is 300 plus the ItemType value, mirroring the 400 offset used
                // for export.
                TrackingManager.Click2(TrackingModuleCode.ToolBar, 300 + (int) ItemType,
                    ItemType.GetAttachBinderData() + "导入", Jwsem.Tracking.EDepth.Control, "");
                switch (ItemType)
                {
                    // Account and plan imports are not tied to an existing plan or group, so any
                    // uuids the caller passed are discarded.
                    case DataType.Account:
                    case DataType.Plan:
                    {
                            selectPlanUuid = "";
                            selectGroupUuid = "";
                        break;
                    }
                    case DataType.Group:
                    {
                        // Group imports need a target plan. The plan comes from the current filter
                        // or from a PlanSelector dialog, and cancelling that dialog returns false.
                        if (ShenmaGlobal.FilterArgs.PlanUuid == "")
                        {
                            v1 = new PlanSelector(key) {Owner = Application.Current.MainWindow};
                            v1.ShowDialog();
                            if (v1.ReturnResult)
                            {
                                selectPlanUuid = v1.Planuuid;
                                selectGroupUuid = "";
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            selectPlanUuid = ShenmaGlobal.FilterArgs.PlanUuid;
                            selectGroupUuid = "";
                        }
                        break;
                    }
                    default:
                    {
                        // Other types need both a plan and a group. The GroupSelector is scoped to
                        // the filtered plan and to ShenmaGlobal.CurrentDBKey, not to the key built
                        // above.
                        if (ShenmaGlobal.FilterArgs.GroupUuid == "")
                        {
                            v2 = new GroupSelector(ShenmaGlobal.CurrentDBKey, ShenmaGlobal.FilterArgs.PlanUuid)
                            {
                                Owner = Application.Current.MainWindow
                            };
                            v2.ShowDialog();
                            if (v2.ReturnResult)
                            {
                                selectPlanUuid = v2.Planuuid;
                                selectGroupUuid = v2.Groupuuid;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            selectPlanUuid = ShenmaGlobal.FilterArgs.PlanUuid;
                            selectGroupUuid = ShenmaGlobal.FilterArgs.GroupUuid;
                        }
                        break;
                    }
                }

                // The import window receives the chosen uuids and the item type. Its ReturnResult
                // becomes the command's result.
                ImportWindow _window = new ImportWindow(user, selectPlanUuid, selectGroupUuid)
                {
                    Owner = Application.Current.MainWindow,
                    DataType = itemType
                };
                _window.ShowDialog();
                if (_window.ReturnResult)
                {
                    b = true;
                }
                else
                {
                    b = false;
                }
            }
            catch (Exception ex)
            {
                b = false;
                MyLog.Bll.Print.Debug("Error ImportComand", ex);
            }
            return b;
        }

        #endregion //导入

        #region 修改价格

        /// <summary>
        /// 修改价格
        /// </summary>
        public bool ModifyPriceComand(SelectedData SelectedData, MyPriceHelper PriceHelper)
        {
            bool b = false;
            try
            {
                if (SelectedData != null && SelectedData.Count > 0)
                {
                    // Same progress pattern as delete, with MyPriceHelper passed as the second
                    // worker argument.
                    var title = "修改" + ItemType.GetAttachBinderData() + "价格";
                    var longLengthRangeMax = (long) SelectedData.Count;
                    var delegateDo = new Action<object[]>(ModifyPrice);
                    var delegateFinal = new Action<ProgressArgs>(ModifyPriceComplete);
                    progressBar = new MyProgressBar(title, 0, longLengthRangeMax, delegateDo,
                        delegateFinal);
                    progressBar.ShowDialog(SelectedData, PriceHelper);
                    b = progressBar.ReturnResult;
                }
                else
                {
                    b = false;
                }
            }
            catch (Exception ex)
            {
                b = false;
                MyLog.Bll.Print.Debug("Error ModifyPriceComand", ex);
            }
            return b;
        }

        #endregion

        public bool PasteComand(CopyEditor ProCopyEditor)
        {
            bool b = false;
            try
            {
                // Only a null SourceData is rejected; an empty one still opens the dialog with a
                // zero range.
                if (ProCopyEditor != null && ProCopyEditor.SourceData != null)
                {
                    var title = "粘贴" + ItemType.GetAttachBinderData();
                    var longLengthRangeMax = (long) ProCopyEditor.SourceData.Count;
                    var delegateDo = new Action<object[]>(Paste);
                    var delegateFinal = new Action<ProgressArgs>(PasteComplete);
                    progressBar = new MyProgressBar(title, 0, longLengthRangeMax, delegateDo,
                        delegateFinal);
                    progressBar.ShowDialog(ProCopyEditor);
                }
                else
                {
                    b = false;
                }
            }
            catch (Exception ex)
            {
                b = false;
                MyLog.Bll.Print.Debug("Error EditComand", ex);
            }
            return b;
        }

        #region 恢复

        /// <summary>
        /// 还原选中数据
        /// </summary>
        public bool RestoreComand(SelectedData SelectedData)
        {
            bool b = false;
            try
            {
                // Same progress pattern as delete, with Restore and RestoreComplete as the worker
                // and callback.
                if (SelectedData != null && SelectedData.Count > 0)
                {
                    var title = "还原" + ItemType.GetAttachBinderData();
                    var longLengthRangeMax = (long) SelectedData.Count;
                    var delegateDo = new Action<object[]>(Restore);
                    var delegateFinal = new Action<ProgressArgs>(RestoreComplete);
                    progressBar = new MyProgressBar(title, 0, longLengthRangeMax, delegateDo,
                        delegateFinal);
                    progressBar.ShowDialog(SelectedData);
                    b = progressBar.ReturnResult;
                }
                else
                {
                    b = false;
                }
            }
            catch (Exception ex)
            {
                b = false;
                MyLog.Bll.Print.Debug("Error RestoreComand", ex);
            }
            return b;
        }

        #endregion

        #region 上传

        /// <summary>
        /// 上传数据
        /// </summary>
        public bool UploadDataComand(ISettingItem user, SelectedData SelectedData)
        {
            bool flag = false;
            if (user == null)
            {
                return false;
            }
            try
            {
                // The upload outcome is recorded as an analytics event. The selection is passed
                // through even when null, and only a null user stops the call early.
                flag = UploadData(user, SelectedData);
                AnalyticsManager.RecordEvnet(EnumEvnet.DataUpload, flag.ToString());
            }
            catch (Exception ex)
            {
                flag = false;
                MyLog.Bll.Print.Debug("Error UploadDataComand", ex);
                AnalyticsManager.SetErrorMessages(ex);
            }
            return flag;
        }

        #endregion

        #region 批量修改关键词

        //修改关键词
        public bool WordEditComand(SelectedData SelectedData, WordEditType EditType)
        {
            bool b = false;
            try
            {
                if (SelectedData != null && SelectedData.Count > 0)
                {
                    // Runs WordEdit directly with no progress dialog; the selection must be
                    // non-empty.
                    b = WordEdit(SelectedData, EditType);
                }
                else
                {
                    b = false;
                }
            }
            catch (Exception ex)
            {
                b = false;
                MyLog.Bll.Print.Debug("Error WordEditComand", ex);
            }
            return b;
        }

        #endregion
    }
}
