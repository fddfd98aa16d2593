using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Globalization;
using System.Linq;
using Pro.API;
using Pro.API.Baidu;
using Pro.API.Baidu.Model;
using Pro.API.Baidu.V4API;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;
using Pro.Common;
using Pro.GallaLor.Common;
using Pro.GallaLor.Dal;
using Pro.GallaLor.DalModel.Baidu;
using Pro.GallaLor.Log;
using Pro.GallaLor.Model;
using Pro.ProjectInterfaces;
using static Pro.GallaLor.MyEnum.BaiduEnum;

namespace Pro.GallaLor.Bll
{
    /// <summary>
    /// Downloads one account's structure (account, plans, units, keywords, ideas) and its reports
    /// from the Baidu platform and saves them into the check's database (DBType.Physical, keyed by
    /// the account ID). A download is kept until it is saved; progress goes to Progress.
    /// </summary>
    public class BAccountReportBothDown
    {
        /// <summary>
        /// The figures asked for in every report, in the order the rows carry them.
        /// </summary>
        private static readonly string[] ReportKpis = { "cost", "click", "impression", "cpc", "cpm", "ctr", "conversion", "position" };

        private MAccountInfo account;
        private List<MCampaignInfo> campaigns;
        private List<MAdgroupInfo> adgroups;
        private List<MKeywordInfo> keywords;
        private List<MCreativeInfo> creatives;
        private readonly Dictionary<string, List<RealTimeResultType>> reports = new Dictionary<string, List<RealTimeResultType>>();

        public BAccountReportBothDown(ISettingItem item)
        {
            this.SettingItem = item;
        }

        public BAccountReportBothDown(ISettingItem item, ProgressDelegate progress) : this(item)
        {
            this.Progress = progress;
        }

        /// <summary>
        /// 下载的账户
        /// </summary>
        public ISettingItem SettingItem { get; private set; }

        /// <summary>
        /// 进度回调
        /// </summary>
        public ProgressDelegate Progress { get; set; }

        public void OnProgressChanged(ProgressDelegateEventArgs e)
        {
            ProgressDelegate progress = this.Progress;
            if (progress != null)
            {
                progress(e);
            }
        }

        private DBKey Key
        {
            get { return new DBKey() { Type = DBType.Physical, Key = SettingItem.AccountID }; }
        }

        private BaiduAuthHeader Header
        {
            get
            {
                return new BaiduAuthHeader()
                {
                    Username = SettingItem.AccountName,
                    Password = SettingItem.AccountPassword,
                    Token = TokenLibrary.BaiduToken,
                    Target = string.Empty,
                    AccessToken = SettingItem.AccessToken ?? string.Empty
                };
            }
        }

        #region 账户结构
        /// <summary>
        /// 下载账户、计划、单元、关键词、创意
        /// </summary>
        public bool DownLoadData()
        {
            try
            {
                BaiduAuthHeader header = Header;
                this.account = GetMAccountInfo();
                if (this.account == null)
                {
                    return false;
                }
                OnProgressChanged(new ProgressDelegateEventArgs("账户信息下载完成"));

                List<MCampaignInfo> plans = null;
                if (!new V4_CampaignService(header).getAllCampaign(ref plans).Successed) return false;
                List<long> planIds = plans.Select(p => p.campaignId).ToList();
                OnProgressChanged(new ProgressDelegateEventArgs("推广计划下载完成:" + plans.Count));

                List<MAdgroupInfo> groups = null;
                if (!new V4_AdgroupService(header).getAdgroupByCampaignId(planIds, ref groups).Successed) return false;
                List<long> groupIds = groups.Select(g => g.adgroupId).ToList();
                OnProgressChanged(new ProgressDelegateEventArgs("推广单元下载完成:" + groups.Count));

                List<MKeywordInfo> words = null;
                if (!new V4_KeywordService(header).getKeywordByAdgroupId(groupIds, ref words).Successed) return false;
                OnProgressChanged(new ProgressDelegateEventArgs("关键词下载完成:" + words.Count));

                List<MCreativeInfo> ideas = null;
                if (!new V4_CreativeService(header).getCreativeByAdgroupId(groupIds, ref ideas).Successed) return false;
                OnProgressChanged(new ProgressDelegateEventArgs("创意下载完成:" + ideas.Count));

                this.campaigns = plans;
                this.adgroups = groups;
                this.keywords = words;
                this.creatives = ideas;
                return true;
            }
            catch (Exception ex)
            {
                MyLog.GallaLor.Print.Error("DownLoadData", ex);
                return false;
            }
        }

        /// <summary>
        /// 保存下载的账户结构，替换库中原有的数据
        /// </summary>
        public bool SaveData()
        {
            if (this.account == null || this.campaigns == null)
            {
                return false;
            }
            try
            {
                DbConnection connection = Setting.iBaiduAccount.GetDbConnection(Key);
                PhysicalSchema.Create(connection);
                DateTime now = DateTime.Now;
                List<ICommand> commands = new List<ICommand>();
                foreach (string table in new[] { "Account", "Plan", "Group", "KeyWord", "Idea" })
                {
                    commands.Add(new ICommand() { Connection = connection, SqlText = "DELETE FROM [" + table + "]" });
                }

                commands.Add(Setting.iBaiduAccount.GetInsertCommand(connection, new MAccount()
                {
                    AccountID = account.userId,
                    AccountName = SettingItem.AccountName,
                    AccountUuid = SettingItem.AccountUuid,
                    Balance = account.balance ?? 0,
                    Cost = account.cost ?? 0,
                    Payment = account.payment ?? 0,
                    BudgetType = account.budgetType ?? 0,
                    Budget = account.budget ?? 0,
                    RegionTarget = Json(account.regionTarget),
                    ExcludeIp = Json(account.excludeIp),
                    OpenDomains = Json(account.openDomains),
                    RegDomains = account.regDomain,
                    BudgetOfflineTime = Json(OfflineTimes(account.budgetOfflineTime)),
                    WeeklyBudget = Json(account.weeklyBudget),
                    IsDynamicCreative = account.isDynamicCreative ?? false,
                    DynamicCreativeParam = account.dynamicCreativeParam,
                    CreateDate = now
                }));

                Dictionary<long, string> planUuids = new Dictionary<long, string>();
                foreach (MCampaignInfo c in campaigns)
                {
                    planUuids[c.campaignId] = MyTools.NewGuid();
                    commands.Add(Setting.iBaiduPlan.GetInsertCommand(connection, new MPlan()
                    {
                        Planuuid = planUuids[c.campaignId],
                        Accountuuid = SettingItem.AccountUuid,
                        AccountID = account.userId,
                        PlanID = c.campaignId,
                        PlanName = c.campaignName,
                        Budget = c.budget ?? 0,
                        RegionTarget = Json(c.regionTarget),
                        ExcludeIp = Json(c.excludeIp),
                        NegativeWords = Json(c.negativeWords),
                        ExactNegativeWords = Json(c.exactNegativeWords),
                        Schedule = Json(c.schedule == null ? null : c.schedule.Select(s => new PlanSchedule() { WeekDay = (int)s.weekDay, StartHour = s.startHour, EndHour = s.endHour }).ToList()),
                        BudgetOfflineTime = Json(c.budgetOfflineTime == null ? new List<PlanOfflineTime>() : c.budgetOfflineTime.Select(t => new PlanOfflineTime() { Flag = t.flag, Time = t.time }).ToList()),
                        ShowProb = c.showProb ?? 0,
                        Device = c.device ?? 0,
                        PriceRatio = c.priceRatio ?? 0,
                        Pause = c.pause == true ? 1 : 0,
                        Status = c.status ?? 0,
                        IsDynamicCreative = c.isDynamicCreative ?? false,
                        PlanType = c.campaignType ?? 0,
                        CreateDate = now
                    }));
                }

                Dictionary<long, MGroup> groups = new Dictionary<long, MGroup>();
                foreach (MAdgroupInfo a in adgroups)
                {
                    long planId = a.campaignId ?? 0;
                    MGroup group = new MGroup()
                    {
                        PlanID = planId,
                        Planuuid = planUuids.ContainsKey(planId) ? planUuids[planId] : null,
                        GroupID = a.adgroupId,
                        Groupuuid = MyTools.NewGuid(),
                        GroupName = a.adgroupName,
                        MaxPrice = a.maxPrice ?? 0,
                        NegativeWords = Json(a.negativeWords),
                        ExactNegativeWords = Json(a.exactNegativeWords),
                        Pause = a.pause == true ? 1 : 0,
                        Status = a.status ?? 0,
                        PriceRatio = a.priceRatio ?? 0,
                        CreateDate = now
                    };
                    groups[a.adgroupId] = group;
                    commands.Add(Setting.iBaiduGroup.GetInsertCommand(connection, group));
                }

                foreach (MKeywordInfo k in keywords)
                {
                    MGroup group = groups[k.adgroupId ?? 0];
                    commands.Add(Setting.iBaiduKeyword.GetInsertCommand(connection, new MKeyWord()
                    {
                        PlanID = group.PlanID,
                        Planuuid = group.Planuuid,
                        GroupID = group.GroupID,
                        Groupuuid = group.Groupuuid,
                        KeywordID = k.keywordId,
                        Keyworduuid = MyTools.NewGuid(),
                        Keyword = k.keyword,
                        Price = k.price ?? 0,
                        PcDestinationUrl = k.pcDestinationUrl,
                        MobileDestinationUrl = k.mobileDestinationUrl,
                        MatchType = k.matchType ?? 0,
                        Pause = k.pause == true ? 1 : 0,
                        Status = k.status ?? 0,
                        PhraseType = k.phraseType ?? 0,
                        Quality = k.pcQuality ?? 0,
                        MobileQuality = k.mobileQuality ?? 0,
                        CreateDate = now
                    }));
                }

                foreach (MCreativeInfo c in creatives)
                {
                    MGroup group = groups[c.adgroupId ?? 0];
                    commands.Add(Setting.iBaiduIdea.GetInsertCommand(connection, new MIdea()
                    {
                        PlanID = group.PlanID,
                        Planuuid = group.Planuuid,
                        GroupID = group.GroupID,
                        Groupuuid = group.Groupuuid,
                        IdeaID = c.creativeId,
                        Ideauuid = MyTools.NewGuid(),
                        Title = c.title,
                        PcDisplayUrl = c.pcDisplayUrl,
                        PcDestinationUrl = c.pcDestinationUrl,
                        MobileDisplayUrl = c.mobileDisplayUrl,
                        MobileDestinationUrl = c.mobileDestinationUrl,
                        Pause = c.pause == true ? 1 : 0,
                        Status = c.status ?? 0,
                        DevicePreference = c.devicePreference ?? 0,
                        CreateDate = now
                    }));
                }

                return new DBSqliteManager().SynchroExec(connection, commands);
            }
            catch (Exception ex)
            {
                MyLog.GallaLor.Print.Error("SaveData", ex);
                return false;
            }
        }

        /// <summary>
        /// 获取账户在平台上的信息；失败时为 null
        /// </summary>
        public MAccountInfo GetMAccountInfo()
        {
            try
            {
                List<MAccountInfo> list = null;
                Result result = new V4_AccountService(Header).getAccountInfo(ref list);
                if (!result.Successed || list == null || list.Count == 0)
                {
                    return null;
                }
                return list[0];
            }
            catch (Exception ex)
            {
                MyLog.GallaLor.Print.Error("GetMAccountInfo", ex);
                return null;
            }
        }

        /// <summary>
        /// 库中账户的计划、单元、关键词、创意数目
        /// </summary>
        public MCount GetDataCount()
        {
            DBKey key = Key;
            return new MCount()
            {
                Plans = BPlan.GetSumPlan(key),
                Groups = BGroup.GetSumGroup(key),
                Keywords = BKeyword.GetSumKeyword(key),
                Ideas = BIdea.GetSumIdea(key)
            };
        }
        #endregion

        #region 报告
        private static string ReportKey(CreateReportType report)
        {
            return (int)report.type + "|" + (int)report.device + "|" + report.start.Date.ToString("yyyyMMdd") + "|" + report.end.Date.ToString("yyyyMMdd");
        }

        /// <summary>
        /// 下载一份报告（按报告类型、设备与日期范围）
        /// </summary>
        public bool DownLoadReport(CreateReportType report)
        {
            try
            {
                RealTimeAndPairRequestType request = new RealTimeAndPairRequestType()
                {
                    startDate = report.start.ToString("yyyy-MM-dd HH:mm:ss.fff"),
                    endDate = report.end.ToString("yyyy-MM-dd HH:mm:ss.fff"),
                    performanceData = ReportKpis,
                    reportType = (int)report.type,
                    device = (int)report.device,
                    unitOfTime = 5
                };
                List<RealTimeResultType> rows = null;
                Result result = new V4_ReportService(Header).getRealTimeData(request, ref rows);
                if (!result.Successed || rows == null)
                {
                    return false;
                }
                lock (reports)
                {
                    reports[ReportKey(report)] = rows;
                }
                return true;
            }
            catch (Exception ex)
            {
                MyLog.GallaLor.Print.Error("DownLoadReport", ex);
                return false;
            }
        }

        private List<RealTimeResultType> GetReportRows(CreateReportType report)
        {
            lock (reports)
            {
                List<RealTimeResultType> rows;
                return reports.TryGetValue(ReportKey(report), out rows) ? rows : null;
            }
        }

        /// <summary>
        /// 下载的账户报告
        /// </summary>
        public List<MAccountReport> GetAccountReportData(CreateReportType report)
        {
            List<RealTimeResultType> rows = GetReportRows(report);
            if (rows == null)
            {
                return null;
            }
            DateTime now = DateTime.Now;
            return rows.Select(r => new MAccountReport()
            {
                Reportuuid = MyTools.NewGuid(),
                CreateDate = now,
                AccountID = long.Parse(SettingItem.AccountID),
                Device = (int)report.device,
                AccountName = SettingItem.AccountName,
                Impression = (long)Kpi(r, 2),
                Click = (long)Kpi(r, 1),
                Cost = Kpi(r, 0),
                Ctr = Kpi(r, 5),
                Cpc = Kpi(r, 3),
                Cpm = Kpi(r, 4),
                Conversion = (long)Kpi(r, 6),
                ReportDate = Day(r)
            }).OrderBy(r => r.ReportDate).ToList();
        }

        /// <summary>
        /// 保存下载的报告，替换库中同类型、同设备、同日期范围的报告
        /// </summary>
        public bool SaveReportData(CreateReportType report)
        {
            List<RealTimeResultType> rows = GetReportRows(report);
            if (rows == null)
            {
                return false;
            }
            try
            {
                DbConnection connection = Setting.iAccountReport.GetDbConnection(Key);
                PhysicalSchema.Create(connection);
                DateTime now = DateTime.Now;
                long accountId = long.Parse(SettingItem.AccountID);
                string accountName = SettingItem.AccountName;
                string table;
                List<ICommand> inserts = new List<ICommand>();
                switch (report.type)
                {
                    case ReportItemType.Account:
                        table = "AccountReport";
                        inserts.AddRange(GetAccountReportData(report).Select(m => Setting.iAccountReport.GetInsertCommand(connection, m)));
                        break;
                    case ReportItemType.Plan:
                        table = "PlanReport";
                        inserts.AddRange(rows.Select(r => Setting.iPlanReport.GetInsertCommand(connection, new MPlanReport()
                        {
                            Reportuuid = MyTools.NewGuid(), AccountID = accountId, AccountName = accountName,
                            PlanID = r.ID, PlanName = Name(r, 1), Device = (int)report.device,
                            Impression = (long)Kpi(r, 2), Click = (long)Kpi(r, 1), Cost = Kpi(r, 0), Ctr = Kpi(r, 5), Cpc = Kpi(r, 3), Cpm = Kpi(r, 4),
                            Conversion = (long)Kpi(r, 6), ReportDate = Day(r), CreateDate = now
                        })));
                        break;
                    case ReportItemType.Group:
                        table = "GroupReport";
                        inserts.AddRange(rows.Select(r => Setting.iGroupReport.GetInsertCommand(connection, new MGroupReport()
                        {
                            Reportuuid = MyTools.NewGuid(), AccountID = accountId, AccountName = accountName,
                            PlanID = Related(r, 0), PlanName = Name(r, 1), GroupID = r.ID, GroupName = Name(r, 2),
                            Impression = (long)Kpi(r, 2), Click = (long)Kpi(r, 1), Cost = Kpi(r, 0), Ctr = Kpi(r, 5), Cpc = Kpi(r, 3), Cpm = Kpi(r, 4),
                            Conversion = (long)Kpi(r, 6), ReportDate = Day(r), CreateDate = now
                        })));
                        break;
                    case ReportItemType.Keyword:
                        table = "KeywordReport";
                        inserts.AddRange(rows.Select(r => Setting.iKeywordReport.GetInsertCommand(connection, new MKeywordReport()
                        {
                            Reportuuid = MyTools.NewGuid(), AccountID = accountId, AccountName = accountName,
                            PlanID = Related(r, 0), PlanName = Name(r, 1), GroupID = Related(r, 1), GroupName = Name(r, 2),
                            KeywordID = r.ID, Keyword = Name(r, 3),
                            Impression = (long)Kpi(r, 2), Click = (long)Kpi(r, 1), Cost = Kpi(r, 0), Ctr = Kpi(r, 5), Cpc = Kpi(r, 3), Cpm = Kpi(r, 4),
                            Conversion = (long)Kpi(r, 6), Rposition = Kpi(r, 7), ReportDate = Day(r), CreateDate = now
                        })));
                        break;
                    case ReportItemType.Idea:
                        table = "IdeaReport";
                        inserts.AddRange(rows.Select(r => Setting.iIdeaReport.GetInsertCommand(connection, new MIdeaReport()
                        {
                            Reportuuid = MyTools.NewGuid(), AccountID = accountId, AccountName = accountName,
                            PlanID = Related(r, 0), PlanName = Name(r, 1), GroupID = Related(r, 1), GroupName = Name(r, 2),
                            IdeaID = r.ID, Title = Name(r, 3),
                            Impression = (long)Kpi(r, 2), Click = (long)Kpi(r, 1), Cost = Kpi(r, 0), Ctr = Kpi(r, 5), Cpc = Kpi(r, 3), Cpm = Kpi(r, 4),
                            Conversion = (long)Kpi(r, 6), Rposition = Kpi(r, 7), ReportDate = Day(r), CreateDate = now
                        })));
                        break;
                    case ReportItemType.Queryword:
                        table = "QuerywordReport";
                        inserts.AddRange(rows.Select(r => Setting.iQuerywordReport.GetInsertCommand(connection, new MQuerywordReport()
                        {
                            Reportuuid = MyTools.NewGuid(), AccountID = accountId, AccountName = accountName,
                            PlanID = Related(r, 0), PlanName = Name(r, 1), GroupID = Related(r, 1), GroupName = Name(r, 2),
                            QueryWord = Name(r, 3), Device = (short)report.device,
                            Impression = (long)Kpi(r, 2), Click = (long)Kpi(r, 1), ReportDate = Day(r), CreateDate = now
                        })));
                        break;
                    case ReportItemType.Region:
                        table = "RegionReport";
                        inserts.AddRange(rows.Select(r => Setting.iRegionReport.GetInsertCommand(connection, new MRegionReport()
                        {
                            Reportuuid = MyTools.NewGuid(), AccountID = accountId, AccountName = accountName,
                            RegionID = r.ID, Region = Name(r, 1), Device = (short)report.device,
                            Impression = (long)Kpi(r, 2), Click = (long)Kpi(r, 1), Cost = Kpi(r, 0), Ctr = Kpi(r, 5), Cpc = Kpi(r, 3), Cpm = Kpi(r, 4),
                            Conversion = (long)Kpi(r, 6), Rposition = Kpi(r, 7), ReportDate = Day(r), CreateDate = now
                        })));
                        break;
                    default:
                        // The check's database has no table for this report kind.
                        return false;
                }

                List<ICommand> commands = new List<ICommand>();
                commands.Add(new ICommand()
                {
                    Connection = connection,
                    SqlText = "DELETE FROM [" + table + "] WHERE ReportDate >= @start AND ReportDate <= @end" + (report.type == ReportItemType.Account ? " AND Device = @device" : ""),
                    Parameters = new SQLiteParameter[]
                    {
                        new SQLiteParameter("@start", report.start.Date),
                        new SQLiteParameter("@end", report.end.Date),
                        new SQLiteParameter("@device", (int)report.device)
                    }
                });
                commands.AddRange(inserts);
                return new DBSqliteManager().SynchroExec(connection, commands);
            }
            catch (Exception ex)
            {
                MyLog.GallaLor.Print.Error("SaveReportData", ex);
                return false;
            }
        }

        private static double Kpi(RealTimeResultType row, int index)
        {
            double value;
            return row.kpis != null && row.kpis.Length > index && double.TryParse(row.kpis[index], NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        private static string Name(RealTimeResultType row, int index)
        {
            return row.name != null && row.name.Length > index ? row.name[index] : string.Empty;
        }

        private static long Related(RealTimeResultType row, int index)
        {
            return row.relatedIds != null && row.relatedIds.Length > index ? row.relatedIds[index] : 0;
        }

        private static DateTime Day(RealTimeResultType row)
        {
            return DateTime.Parse(row.date, CultureInfo.InvariantCulture).Date;
        }
        #endregion

        private static string Json(object value)
        {
            return value == null ? "[]" : MyJson.SerializeObject(value);
        }

        private static List<MOfflineTime> OfflineTimes(List<OfflineTimeType> times)
        {
            return times == null ? new List<MOfflineTime>() : times.Select(t => new MOfflineTime() { Flag = t.flag, Time = t.time }).ToList();
        }
    }
}
