using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text;
using Pro.API.Shenma;
using Pro.Common;
using Pro.DalSqlite.Common;
using Pro.DalSqlite.Shenma;
using Pro.Log;
using Pro.Model;
using Pro.Model.Enum;
using Pro.Model.Shenma;
using Pro.Model.ShenmaReport;
using Pro.ProjectInterfaces;
using ResultStatus = Pro.API.Shenma.MyEnum.ResultStatus;
using ReportState = Pro.API.Shenma.MyEnum.ReportState;
using Result = Pro.API.Shenma.Model.Result;
using ReportRequestType = Pro.API.Shenma.Model.ReportRequestType;
using MyAsyncResult = Pro.Model.Common.MyAsyncResult;

namespace Pro.Bll.Shenma
{
    /// <summary>
    /// The entry points of the Shenma account module (044) into the day reports: download a report
    /// from the platform into the account database (rows of table MyReportall), the days still
    /// missing there, the stored days for the account panel and the trend chart, the material
    /// totals and the summed export. The readers of the report files and the row writers of the
    /// per-day export are in the other BReportDay files.
    /// </summary>
    public partial class BReportDay
    {
        /// <summary>The table of the material totals (one row per material and kind over the last material run).</summary>
        internal const string MaterialTable = "Shenma_MaterialReport";

        /// <summary>
        /// The keyword report's columns in the order its reader (GetKeywordReports) numbers them:
        /// the platform's header names of each slot (a downloaded file is rewritten to the reader's
        /// header names, so the reader finds every column).
        /// </summary>
        private static readonly string[][] KeywordSlots =
        {
            new[] { "时间", "日期" },
            new[] { "账户ID" },
            new[] { "账户", "账户名称" },
            new[] { "推广计划ID", "计划ID" },
            new[] { "推广计划", "推广计划名称", "计划名称" },
            new[] { "推广单元ID", "推广组ID", "单元ID" },
            new[] { "推广单元", "推广组", "推广单元名称" },
            new[] { "关键词ID" },
            new[] { "关键词" },
            new[] { "展现量", "展现" },
            new[] { "点击量", "点击" },
            new[] { "消费" },
            new[] { "平均点击价格" }
        };

        private static readonly int[] KeywordSlotCodes = { 200962, 200970, 200982, 200990, 201006, 201018, 201034, 201046, 201060, 201070, 201080, 201090, 201098 };

        #region download

        /// <summary>
        /// Downloads the account's day report for the dates (byGuideDate: the whole range again;
        /// otherwise only the days not stored yet, see GetDownLoadDate) and rebuilds the stored
        /// rows of those days. isLogisticDay asks for the last day again even when it is stored.
        /// False when the platform refused or a write failed (the old rows then stay).
        /// </summary>
        public static bool DownloadAccountReport(DBKey key, DateTime begin, DateTime end, bool byGuideDate, bool isLogisticDay)
        {
            Dictionary<DateTime, DateTime> ranges;
            if (byGuideDate)
            {
                ranges = new Dictionary<DateTime, DateTime> { { begin.Date, end.Date } };
            }
            else
            {
                GetDownLoadDate(key, begin, end, ShenmaEnum.ReportItemType.Account, isLogisticDay, out ranges);
            }
            if (ranges.Count == 0) return true;
            return DownloadRanges(key, ranges);
        }

        /// <summary>
        /// Downloads the day report of the dates (as DownloadAccountReport) and then sums the
        /// material totals of the range (keywords, creatives, sublinks, phones, apps, advanced
        /// creatives, per group) into the material table.
        /// </summary>
        public static bool DownloadMaterialsReport(DBKey key, DateTime begin, DateTime end, bool byGuideDate, bool isLogisticDay)
        {
            if (!DownloadAccountReport(key, begin, end, byGuideDate, isLogisticDay)) return false;
            SQLiteConnection connection = ManagerConnection.GetSQLiteConnection(DShenmaBatch.AccountKey(key), AcquireType.Write);
            if (connection == null) return false;
            try
            {
                EnsureMaterialTable(connection);
                DReportDay.Table(null).EnsureOn(connection);
                ReportRebuildState state = new ReportRebuildState { connection = connection, beginDate = begin.Date, endDate = end.Date };
                state.RebuildReportData();
                return state.ReturnResult;
            }
            finally
            {
                ManagerConnection.ReleaseSQLiteConnection(connection);
            }
        }

        private static bool DownloadRanges(DBKey key, Dictionary<DateTime, DateTime> ranges)
        {
            ISettingItem user = UserOf(key);
            if (user == null)
            {
                MyLog.Bll.Print.Error("下载神马报告：没有账户 " + (key == null ? "" : key.Key));
                return false;
            }
            DateTime first = ranges.Keys.Min();
            DateTime last = ranges.Values.Max();
            string file = Path.Combine(Path.GetTempPath(), "shenma_report_" + user.AccountID + "_" + Guid.NewGuid().ToString("N") + ".csv");
            try
            {
                ShenmaAuthHeader header = new ShenmaAuthHeader(MyConvert.ToLong(user.AccountID),
                    string.IsNullOrEmpty(user.LoginName) ? user.AccountName : user.LoginName, user.AccountPassword, user.AccessToken);
                ReportingService service = new ReportingService(header);
                ReportRequestType request = new ReportRequestType
                {
                    startDate = first.ToString("yyyy-MM-dd"),
                    endDate = last.ToString("yyyy-MM-dd"),
                    reportType = (int)ShenmaEnum.ReportItemType.Keyword,
                    unitOfTime = 5
                };
                long reportId = 0;
                Result result = service.getReport(request, ref reportId);
                if (result == null || result.Status != ResultStatus.SUCCESS) return Refused("getReport", result);
                string fileId = null;
                ReportState state = ReportState.FINISHED;
                result = service.getTaskState(reportId, ref fileId, ref state);
                if (result == null || result.Status != ResultStatus.SUCCESS || state != ReportState.FINISHED) return Refused("getTaskState", result);
                result = service.download(fileId, file);
                if (result == null || result.Status != ResultStatus.SUCCESS) return Refused("download", result);

                string keywordFile = NormalizeKeywordReport(key, file, ranges);
                SQLiteConnection connection = ManagerConnection.GetSQLiteConnection(DShenmaBatch.AccountKey(key), AcquireType.Write);
                if (connection == null) return false;
                try
                {
                    DReportDay.Table(null).EnsureOn(connection);
                    ReportSyncContext context = new ReportSyncContext
                    {
                        connection = connection,
                        DateTimeList = ranges,
                        currentUser = user,
                        aEnCoding = Encoding.UTF8,
                        CurrentTime = DateTime.Now,
                        keywordpath = keywordFile
                    };
                    context.RebuildDayReports();
                    return context.ReturnResult;
                }
                finally
                {
                    ManagerConnection.ReleaseSQLiteConnection(connection);
                    TryDelete(keywordFile);
                }
            }
            catch (Exception ex)
            {
                MyLog.Bll.Print.Error("下载神马报告", ex);
                return false;
            }
            finally
            {
                TryDelete(file);
            }
        }

        private static bool Refused(string call, Result result)
        {
            MyLog.Bll.Print.Error("下载神马报告：" + call + " 失败 " + (result == null || result.Res == null || result.Res.failures == null ? "" : string.Join(";", result.Res.failures.Select(f => f.code + " " + f.message))));
            return false;
        }

        private static void TryDelete(string file)
        {
            try
            {
                if (!string.IsNullOrEmpty(file) && File.Exists(file)) File.Delete(file);
            }
            catch (IOException)
            {
            }
        }

        /// <summary>
        /// The account of a key: the signed-in user of that account id, else the current user.
        /// </summary>
        private static ISettingItem UserOf(DBKey key)
        {
            string id = key == null ? null : key.Key;
            ISettingItem user = ShenmaGlobal.CurrentUserList == null ? null : ShenmaGlobal.CurrentUserList.FirstOrDefault(u => u != null && u.AccountID == id);
            if (user == null && ShenmaGlobal.CurrentUser != null && (string.IsNullOrEmpty(id) || ShenmaGlobal.CurrentUser.AccountID == id)) user = ShenmaGlobal.CurrentUser;
            return user;
        }

        /// <summary>
        /// Rewrites the platform's keyword report into the layout the keyword reader reads: its
        /// header names in the reader's slot order, the rows of the requested days only, and the
        /// plan/group names the file lacks taken from the account's stored plans and groups.
        /// </summary>
        private static string NormalizeKeywordReport(DBKey key, string file, Dictionary<DateTime, DateTime> ranges)
        {
            string target = file + ".kw.csv";
            ReadCSV csv = new ReadCSV();
            string[] lines = File.ReadAllLines(file, Encoding.UTF8);
            Dictionary<long, string> plans = null;
            Dictionary<long, string> groups = null;
            using (StreamWriter writer = new StreamWriter(target, false, Encoding.UTF8))
            {
                writer.WriteLine(string.Join(",", KeywordSlotCodes.Select(c => CsvField(ResourceStrings.LookupStrings.GetString(c)))));
                int[] at = null;
                foreach (string line in lines)
                {
                    string[] fields = csv.GetReadLine(line);
                    if (fields == null || fields.Length == 0) continue;
                    if (at == null)
                    {
                        at = KeywordSlots.Select(names => Array.FindIndex(fields, f => names.Contains((f ?? string.Empty).Trim()))).ToArray();
                        continue;
                    }
                    string[] slots = at.Select(i => i >= 0 && i < fields.Length ? fields[i] : string.Empty).ToArray();
                    DateTime day = MyConvert.ToDateTime(slots[0]).Date;
                    if (!ranges.Any(r => day >= r.Key.Date && day <= r.Value.Date)) continue;
                    if (string.IsNullOrEmpty(slots[4]))
                    {
                        if (plans == null) plans = ShenmaTables.TableOf<VPlan>(key).GetList(null, null).GroupBy(p => p.PlanId).ToDictionary(g => g.Key, g => g.First().PlanName);
                        string name;
                        plans.TryGetValue(MyConvert.ToLong(slots[3]), out name);
                        slots[4] = name ?? string.Empty;
                    }
                    if (string.IsNullOrEmpty(slots[6]))
                    {
                        if (groups == null) groups = ShenmaTables.TableOf<VGroup>(key).GetList(null, null).GroupBy(g => g.GroupID).ToDictionary(g => g.Key, g => g.First().GroupName);
                        string name;
                        groups.TryGetValue(MyConvert.ToLong(slots[5]), out name);
                        slots[6] = name ?? string.Empty;
                    }
                    writer.WriteLine(string.Join(",", slots.Select(CsvField)));
                }
            }
            return target;
        }

        private static string CsvField(string text)
        {
            text = text ?? string.Empty;
            return text.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0 ? "\"" + text.Replace("\"", "\"\"") + "\"" : text;
        }

        #endregion

        #region stored days

        /// <summary>
        /// The date ranges of [start, end] that have no stored report row yet (consecutive missing
        /// days make one range; a range's key is its first day, its value its last). downLast adds
        /// the last day even when it is stored (a day's figures keep changing until it is over).
        /// </summary>
        public static void GetDownLoadDate(DBKey key, DateTime start, DateTime end, ShenmaEnum.ReportItemType type, bool downLast, out Dictionary<DateTime, DateTime> ranges)
        {
            ranges = new Dictionary<DateTime, DateTime>();
            if (end.Date < start.Date) return;
            HashSet<DateTime> stored = new HashSet<DateTime>(StoredRows(key, start, end).Select(r => r.RDateTime.Date));
            DateTime? open = null;
            DateTime previous = start.Date;
            for (DateTime day = start.Date; day <= end.Date; day = day.AddDays(1))
            {
                bool missing = !stored.Contains(day) || (downLast && day == end.Date) || day >= DateTime.Today;
                if (missing && open == null) open = day;
                if (!missing && open != null)
                {
                    ranges[open.Value] = previous;
                    open = null;
                }
                previous = day;
            }
            if (open != null) ranges[open.Value] = end.Date;
        }

        /// <summary>
        /// The stored rows of the account in the date range (both days included).
        /// </summary>
        private static List<MyReportall> StoredRows(DBKey key, DateTime start, DateTime end)
        {
            try
            {
                List<MyReportall> all = DataAccessLayer.DalRegistry.ShenmaReportDay.GetModelReportAll(key, key == null ? null : key.Key) ?? new List<MyReportall>();
                return all.Where(r => r.RDateTime.Date >= start.Date && r.RDateTime.Date <= end.Date).ToList();
            }
            catch (Exception ex)
            {
                MyLog.Bll.Print.Error("读取神马日报", ex);
                return new List<MyReportall>();
            }
        }

        /// <summary>
        /// The stored days of the account for the panel: for the account-wide kinds (Account,
        /// AccountItem, All, Ad, MaterialReport) one row per day of the range with the day's
        /// totals (the account rows when stored, else the sum of the keyword rows; zero for a day
        /// without rows), for another kind the stored rows of that kind. The callback, when given,
        /// gets the list as a finished MyAsyncCallbackModel (Tag).
        /// </summary>
        public static List<MReportDay> GetReportDaysData(DBKey key, ISettingItem user, DateTime start, DateTime end, ShenmaEnum.ReportItemType type, AsyncCallback callback = null)
        {
            DBKey account = key;
            if (user != null && (key == null || string.IsNullOrEmpty(key.Key))) account = new DBKey { Type = DBType.Shenma, Key = user.AccountID };
            List<MyReportall> rows = StoredRows(account, start, end);
            List<MReportDay> result;
            switch (type)
            {
                case ShenmaEnum.ReportItemType.AccountReport:
                case ShenmaEnum.ReportItemType.All:
                case ShenmaEnum.ReportItemType.Ad:
                case ShenmaEnum.ReportItemType.MaterialReport:
                    result = DayTotals(rows, start, end);
                    break;
                default:
                    result = rows.Where(r => r.RType == (long)type).OrderBy(r => r.RDateTime).Select(r => ToDay(r)).ToList();
                    break;
            }
            if (callback != null)
            {
                callback(new MyAsyncResult(new MyAsyncCallbackModel
                {
                    State = MyAsyncCallbackModel.StateType.Success,
                    Tag = result,
                    Totality = result.Count,
                    CurrentNumber = result.Count
                }));
            }
            return result;
        }

        /// <summary>
        /// The trend chart's days: the account's totals per day of the range, oldest first.
        /// </summary>
        public static List<MReportDay> GetQushiReportData(DBKey key, DateTime start, DateTime end)
        {
            return DayTotals(StoredRows(key, start, end), start, end);
        }

        private static List<MReportDay> DayTotals(List<MyReportall> rows, DateTime start, DateTime end)
        {
            List<MReportDay> days = new List<MReportDay>();
            for (DateTime day = start.Date; day <= end.Date; day = day.AddDays(1))
            {
                List<MyReportall> ofDay = rows.Where(r => r.RDateTime.Date == day).ToList();
                List<MyReportall> accountRows = ofDay.Where(r => r.RType == (long)ShenmaEnum.ReportItemType.Account).ToList();
                List<MyReportall> used = accountRows.Count > 0 ? accountRows : ofDay.Where(r => r.RType == (long)ShenmaEnum.ReportItemType.Keyword).ToList();
                MReportDay d = Sum(used);
                d.RDateTime = day;
                d.RType = (long)ShenmaEnum.ReportItemType.Account;
                days.Add(d);
            }
            return days;
        }

        private static MReportDay Sum(IEnumerable<MyReportall> rows)
        {
            MReportDay d = new MReportDay();
            foreach (MyReportall r in rows)
            {
                d.RClick += r.RClick;
                d.RImpression += r.RImpression;
                d.RCost += r.RCost;
            }
            d.RCpc = d.RClick == 0 ? 0 : d.RCost / d.RClick;
            d.RCpm = d.RImpression == 0 ? 0 : d.RCost / d.RImpression * 1000;
            d.RCtr = d.RImpression == 0 ? 0 : (long)((decimal)d.RClick / d.RImpression * MyTools.CtrMultiples);
            return d;
        }

        private static MReportDay ToDay(MyReportall r)
        {
            MReportDay d = Sum(new[] { r });
            d.RCpc = r.RCpc;
            d.RDateTime = r.RDateTime;
            d.RType = r.RType;
            d.PlanID = r.PlanID;
            return d;
        }

        #endregion

        #region material totals

        private static void EnsureMaterialTable(DbConnection connection)
        {
            using (DbCommand command = connection.CreateCommand())
            {
                command.CommandText = "CREATE TABLE IF NOT EXISTS [" + MaterialTable + "] ([MyID] INTEGER, [DataType] INTEGER, [RCost] DOUBLE, [RCpc] DOUBLE, [RClick] INTEGER, [RImpression] INTEGER, [RCtr] INTEGER)";
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Empties the material totals of the account (after a failed material run, so no half
        /// result is shown).
        /// </summary>
        public static bool ClearMaterialsDatas(DBKey key)
        {
            SQLiteConnection connection = ManagerConnection.GetSQLiteConnection(DShenmaBatch.AccountKey(key), AcquireType.Write);
            if (connection == null) return false;
            try
            {
                ClearMaterialsState state = new ClearMaterialsState { connection = connection };
                state.ClearMaterialsInTransaction();
                return state.ReturnResult;
            }
            finally
            {
                ManagerConnection.ReleaseSQLiteConnection(connection);
            }
        }

        /// <summary>
        /// Empties the material totals on the caller's connection (inside the caller's transaction).
        /// </summary>
        public static void ClearMaterialsDatas(DbConnection connection)
        {
            EnsureMaterialTable(connection);
            using (DbCommand command = connection.CreateCommand())
            {
                command.CommandText = "DELETE FROM [" + MaterialTable + "]";
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The INSERT of one material's totals (the material's id and kind); its values are the
        /// parameters GetModelReportOtherParameters gives for the same type and model.
        /// </summary>
        public static string GetModelReportOther(DataType type, MyReportModel model)
        {
            return "INSERT INTO [" + MaterialTable + "] ([MyID], [DataType], [RCost], [RCpc], [RClick], [RImpression], [RCtr]) VALUES (@MyID, @DataType, @RCost, @RCpc, @RClick, @RImpression, @RCtr)";
        }

        public static DbParameter[] GetModelReportOtherParameters(DataType type, MyReportModel model)
        {
            return new DbParameter[] { new SQLiteParameter("@MyID", model.MyID), new SQLiteParameter("@DataType", (long)type), new SQLiteParameter("@RCost", model.RCost),
                new SQLiteParameter("@RCpc", model.RCpc), new SQLiteParameter("@RClick", model.RClick), new SQLiteParameter("@RImpression", model.RImpression), new SQLiteParameter("@RCtr", model.RCtr) };
        }

        /// <summary>
        /// The material totals of the last material run for one kind (MyID → totals).
        /// </summary>
        public static Dictionary<long, MyReportModel> GetMaterialsTotals(DBKey key, DataType type)
        {
            Dictionary<long, MyReportModel> totals = new Dictionary<long, MyReportModel>();
            SQLiteConnection connection = ManagerConnection.GetSQLiteConnection(DShenmaBatch.AccountKey(key), AcquireType.Read);
            if (connection == null) return totals;
            try
            {
                EnsureMaterialTable(connection);
                using (DbCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT [MyID], [RCost], [RCpc], [RClick], [RImpression], [RCtr] FROM [" + MaterialTable + "] WHERE [DataType] = @type";
                    command.Parameters.Add(new SQLiteParameter("@type", (long)type));
                    using (DbDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            MyReportModel m = new MyReportModel
                            {
                                MyID = MyConvert.ToLong(reader["MyID"]),
                                RCost = MyConvert.ToDouble(reader["RCost"]),
                                RCpc = MyConvert.ToDouble(reader["RCpc"]),
                                RClick = MyConvert.ToInt(reader["RClick"]),
                                RImpression = MyConvert.ToInt(reader["RImpression"]),
                                RCtr = MyConvert.ToLong(reader["RCtr"])
                            };
                            totals[m.MyID] = m;
                        }
                    }
                }
            }
            finally
            {
                ManagerConnection.ReleaseSQLiteConnection(connection);
            }
            return totals;
        }

        #endregion

        #region summed export

        /// <summary>
        /// Writes the report of the selected elements (data.Uuids of the grid of type) summed over
        /// [start, end]: a header, then one line per element with its totals (a zero line when it
        /// has no stored rows). The account (type Account) writes one line for the whole account.
        /// </summary>
        public static void WriteReportBySummarize(DBKey key, StreamWriter writer, DateTime start, DateTime end, DataType type, SelectedData data)
        {
            if (writer == null) return;
            string period = start.ToString("yyyy-MM-dd") + " 到 " + end.ToString("yyyy-MM-dd");
            List<string> uuids = data == null || data.Uuids == null ? new List<string>() : data.Uuids;
            List<OutItem> items = SummaryItems(key, type, uuids);
            writer.WriteLine(string.Concat(new[] { "日期", "名称", "状态", "暂停", "推广组", "推广计划", "消费", "平均点击价格", "点击量", "展现", "点击率" }.Select(ToCsvField)));
            List<MyReportall> rows = StoredRows(key, start, end);
            foreach (OutItem item in items)
            {
                List<MyReportall> own = rows.FindAll(r => item.Owns(r));
                double cost = own.Sum(r => r.RCost);
                long click = own.Sum(r => r.RClick);
                long impression = own.Sum(r => r.RImpression);
                double cpc = click == 0 ? 0 : cost / click;
                double ctr = impression == 0 ? 0 : (long)((decimal)click / impression * MyTools.CtrMultiples);
                writer.WriteLine(OutLine(period, item, cost, cpc, click, impression, ctr));
            }
            writer.Flush();
        }

        private static List<OutItem> SummaryItems(DBKey key, DataType type, List<string> uuids)
        {
            const long keyword = (long)ShenmaEnum.ReportItemType.Keyword;
            switch (type)
            {
                case DataType.Plan:
                    return BPlan.GetViewModel(key, uuids).Select(m => new OutItem
                    {
                        Name = m.PlanName, OnlineStatus = m.VOnlineStatus, Pause = m.VPause, GroupName = string.Empty, PlanName = m.PlanName,
                        Owns = r => r.RType == keyword && r.PlanID == m.PlanId
                    }).ToList();
                case DataType.Group:
                    return BGroup.GetViewModel(key, uuids).Select(m => new OutItem
                    {
                        Name = m.GroupName, OnlineStatus = m.VOnlineStatus, Pause = m.VPause, GroupName = m.GroupName, PlanName = m.VPlanName,
                        Owns = r => r.RType == keyword && r.GroupID == m.GroupID
                    }).ToList();
                case DataType.KeyWord:
                    return BKeyWord.GetViewModel(key, uuids).Select(m => new OutItem
                    {
                        Name = m.KeyWord, OnlineStatus = m.VOnlineStatus, Pause = m.VPause, GroupName = m.VGroupName, PlanName = m.VPlanName,
                        Owns = r => r.RType == keyword && r.KeywordID == m.KeyWordID
                    }).ToList();
                case DataType.Idea:
                    return BIdea.GetViewModel(key, uuids).Select(m => new OutItem
                    {
                        Name = m.Title, OnlineStatus = m.VOnlineStatus, Pause = m.VPause, GroupName = m.VGroupName, PlanName = m.VPlanName,
                        Owns = r => r.RType == (long)ShenmaEnum.ReportItemType.Idea && r.IdeaID == m.IdeaID
                    }).ToList();
                case DataType.Sublink:
                    return BSublink.GetViewModel(key, uuids).Select(m => new OutItem
                    {
                        Name = m.Description1, OnlineStatus = m.VOnlineStatus, Pause = m.VPause, GroupName = m.VGroupName, PlanName = m.VPlanName,
                        Owns = r => r.RType == (long)ShenmaEnum.ReportItemType.Sublink && r.SublinkID == m.SublinkID
                    }).ToList();
                case DataType.Phone:
                    return BPhone.GetViewModel(key, uuids).Select(m => new OutItem
                    {
                        Name = m.PhoneNum, OnlineStatus = m.VOnlineStatus, Pause = m.VPause, GroupName = m.VGroupName, PlanName = m.VPlanName,
                        Owns = r => r.RType == (long)ShenmaEnum.ReportItemType.Phone && r.PhoneID == m.PhoneID
                    }).ToList();
                case DataType.APP:
                    return BAPP.GetViewModel(key, uuids).Select(m => new OutItem
                    {
                        Name = m.APPName, OnlineStatus = m.VOnlineStatus, Pause = m.VPause, GroupName = m.VGroupName, PlanName = m.VPlanName,
                        Owns = r => r.RType == (long)ShenmaEnum.ReportItemType.App && r.APPID == m.APPID
                    }).ToList();
                case DataType.AdvancedAPP:
                    return BAdvancedAPP.GetViewModel(key, uuids).Select(m => new OutItem
                    {
                        Name = m.APPName, OnlineStatus = m.VOnlineStatus, Pause = m.VPause, GroupName = m.VGroupName, PlanName = m.VPlanName,
                        Owns = r => r.RType == (long)ShenmaEnum.ReportItemType.AdvanceApp && r.AdvAppID == m.AdvancedAPPID
                    }).ToList();
                case DataType.AdvancedCss:
                    return BAdvancedCss.GetViewModel(key, uuids).Select(m => new OutItem
                    {
                        Name = m.Title, OnlineStatus = m.VOnlineStatus, Pause = m.VPause, GroupName = m.VGroupName, PlanName = m.VPlanName,
                        Owns = r => r.RType == (long)ShenmaEnum.ReportItemType.AdvanceCss && r.AdvCssID == m.AdvancedCssID
                    }).ToList();
                default:
                    return new List<OutItem>
                    {
                        new OutItem
                        {
                            Name = key == null ? string.Empty : key.Key, OnlineStatus = string.Empty, Pause = string.Empty, GroupName = string.Empty, PlanName = string.Empty,
                            Owns = r => r.RType == keyword
                        }
                    };
            }
        }

        #endregion
    }
}
