using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Pro.BidSogou.DBFactory
{
    /// <summary>
    /// 搜狗竞价本地库的表结构。库文件由 ManagerConnection 按 DBKey 新建（空库），
    /// 第一次使用某个库文件时由数据访问类调用 Ensure 建齐全部搜狗表（已有的表不动，只给早先建的关键词表补上快照列）。
    /// </summary>
    public static class SogouSchema
    {
        private static readonly HashSet<string> ensured = new HashSet<string>();
        private static readonly object ensureLock = new object();

        private static readonly string[] tables = new string[]
        {
            // BidData
            @"CREATE TABLE IF NOT EXISTS [Account] ([AccountID] INTEGER PRIMARY KEY, [AccountName] TEXT, [Balance] REAL, [TotalCost] REAL, [TotalPay] REAL, [WeeklyBudget] TEXT, [Budget] REAL, [Regions] TEXT, [ExcludeIps] TEXT, [domains] TEXT, [RegDomain] TEXT, [UpdateTime] DATETIME, [CreateTime] DATETIME);",
            @"CREATE TABLE IF NOT EXISTS [BidFolder] ([Folderuuid] TEXT PRIMARY KEY, [FolderType] INT, [Serverid] INTEGER, [Name] TEXT, [Pause] INT, [BiddingRules] TEXT, [Pinyin] TEXT, [CreateTime] DATETIME, [UpdateTime] DATETIME);",
            @"CREATE TABLE IF NOT EXISTS [BidFolderKeyword] ([Folderuuid] TEXT, [KeywordID] INTEGER);",
            @"CREATE TABLE IF NOT EXISTS [BidKeyword] ([KeywordID] INTEGER PRIMARY KEY, [AccountID] INTEGER, [PlanID] INTEGER, [GroupID] INTEGER, [Keyword] TEXT, [KRepeatTag] INTEGER, [Pause] INT, [OnlineStatus] INT, [MobileOnlineStatus] INT, [MobileQuality] INT, [PCQuality] INT, [MatchType] INT, [InitPCPrice] REAL, [PCPrice] REAL, [InitMobilePrice] REAL, [MobilePrice] REAL, [PriceChange] INT, [PriceRatioType] INT, [PriceRatio] REAL, [RCost] REAL, [RCpc] REAL, [RClick] INTEGER, [RImpression] INTEGER, [RCtr] REAL, [KeywordLength] INT, [AccountName] TEXT, [PlanName] TEXT, [GroupName] TEXT, [Visiturl] TEXT, [Pinyin] TEXT, [CreateTime] DATETIME, [UpdateTime] DATETIME, [MobileVisiturl] TEXT, [Tabs] INTEGER, [Conv] INTEGER, [ConvCost] REAL, [Conversation] INTEGER, [SumConversation] INTEGER, [Customer] INTEGER, [SumCustomer] INTEGER, [Message] INTEGER, [SumMessage] INTEGER, [ConversationCost] REAL, [SumConversationCost] REAL, [CustomerCost] REAL, [SumCustomerCost] REAL, [MessageCost] REAL, [SumMessageCost] REAL, [Itr] REAL, [Car] REAL, [Wsr] REAL, [AvgRank] REAL, [ClickWx] INTEGER, [ClickBtnWx] INTEGER, [CopyWx] INTEGER, [OpenWx] INTEGER, [ScanWx] INTEGER, [Submit] INTEGER, [Phone] INTEGER, [Download] INTEGER, [Register] INTEGER, [Login] INTEGER, [Dialogue] INTEGER, [Cart] INTEGER, [Order] INTEGER, [Payment] INTEGER, [Signup] INTEGER, [Activity] INTEGER, [TConv1] INTEGER, [TConv2] INTEGER, [TConv3] INTEGER, [ClickWxCost] REAL, [ClickBtnWxCost] REAL, [CopyWxCost] REAL, [OpenWxCost] REAL, [ScanWxCost] REAL, [SubmitCost] REAL, [PhoneCost] REAL, [DownloadCost] REAL, [RegisterCost] REAL, [LoginCost] REAL, [DialogueCost] REAL, [CartCost] REAL, [OrderCost] REAL, [PaymentCost] REAL, [SignupCost] REAL, [ActivityCost] REAL, [TConv1Cost] REAL, [TConv2Cost] REAL, [TConv3Cost] REAL, [SnapShotPath] TEXT, [MobileSnapShotPath] TEXT);",
            @"CREATE TABLE IF NOT EXISTS [m_BidKeywordRules] ([KeyWordID] INTEGER PRIMARY KEY, [Device] INT, [RegionType] INT, [Region] INT, [DefaultRegion] INT, [Ways] INT, [Step] INT, [BidStepSize] REAL, [Type] INT, [Priority] INT, [MinBid] REAL, [MaxBid] REAL, [AdRankBegin] INT, [AdRankEnd] INT, [RankType] INT, [RivalUrl] TEXT, [RivalType] INT, [ScheduleInterval] INT, [Strategy] INT, [MaxBidType] INT, [MaxBidPCPrice] REAL, [RestorePrice] REAL, [KeywordLevel] INT, [VirtualHeight] REAL, [VirtualHeightType] INT, [BiddingPause] INT, [CompleteStatus] INT, [BiddingStatus] INT, [OrgPostion] INT, [OrgRank] INT, [CurrentPostion] INT, [CurrentRank] INT, [OrgMobilePostion] INT, [MaxBidMBPrice] REAL, [OrgMobileRank] INT, [CurrentMobilePostion] INT, [CurrentMobileRank] INT, [PreAdUrl] TEXT, [LastAdUrl] TEXT, [BidUrl] TEXT, [PostionChange] INT, [PCSnapShotPath] TEXT, [MBSnapShotPath] TEXT, [SeoDomains] TEXT, [SeoPosition] INT, [SeoStrategy] INT, [StartDate] DATETIME, [EndDate] DATETIME, [OptHours] TEXT, [IsEnableEstimate] INT, [ReplaceKeyword] TEXT, [RuleDescript] TEXT, [RepeatTag] INTEGER, [Folderuuid] TEXT, [FinishTaskuuid] TEXT, [FinishDate] DATETIME, [DBIndex] TEXT, [FirstAdUrl] TEXT, [SecAdUrl] TEXT, [ThdAdUrl] TEXT, [FourAdUrl] TEXT, [FifAdUrl] TEXT, [OtherAdUrl] TEXT, [CreateTime] DATETIME, [UpdateTime] DATETIME, [OutOfTimeInterval] INT, [RuleMode] INT, [MinBidType] INT);",
            @"CREATE TABLE IF NOT EXISTS [BidRankMemory] ([KeywordId] INTEGER, [Device] INT, [Region] INT, [AccountId] INTEGER, [Keyword] TEXT, [RuleFlag] INTEGER, [Price] REAL, [Postion] INT, [Rank] INT, [FinishTaskuuid] TEXT, [RankState] INT, [UpdateDate] DATETIME);",
            @"CREATE TABLE IF NOT EXISTS [Group] ([GroupID] INTEGER PRIMARY KEY, [PlanID] INTEGER, [GroupName] TEXT, [Price] REAL, [Pause] INT, [OnlineStatus] INT, [IdeaCount] INTEGER, [KeywordCount] INTEGER, [PriceRatioType] INT, [PriceRatio] REAL, [Pinyin] TEXT, [UpdateTime] DATETIME, [CreateTime] DATETIME);",
            @"CREATE TABLE IF NOT EXISTS [Idea] ([IdeaID] INTEGER PRIMARY KEY, [PlanID] INTEGER, [GroupID] INTEGER, [Title] TEXT, [Description1] TEXT, [Description2] TEXT, [MobileVisitUrl] TEXT, [VisitUrl] TEXT, [MobileShowUrl] TEXT, [ShowUrl] TEXT, [Pause] INT, [OnlineStatus] INT, [CreateTime] DATETIME, [UpdateTime] DATETIME);",
            @"CREATE TABLE IF NOT EXISTS [KPriceBackup] ([Backupuuid] TEXT, [BackupName] TEXT, [Descript] TEXT, [Pinyin] TEXT, [BackupStatus] INT, [CreateTime] DATETIME, [UpdateTime] DATETIME);",
            @"CREATE TABLE IF NOT EXISTS [KPriceBackupDetail] ([Backupuuid] TEXT, [KeywordID] INTEGER, [AccountID] INTEGER, [PlanID] INTEGER, [GroupID] INTEGER, [Keyword] TEXT, [PCPrice] REAL, [MBPrice] REAL, [PriceRatioType] INT, [PriceRatio] REAL, [AccountName] TEXT, [PlanName] TEXT, [GroupName] TEXT, [Pinyin] TEXT, [CreateTime] DATETIME, [UpdateTime] DATETIME);",
            @"CREATE TABLE IF NOT EXISTS [Plan] ([PlanId] INTEGER PRIMARY KEY, [AccountID] INTEGER, [PlanName] TEXT, [Budget] REAL, [Pause] INT, [OnlineStatus] INT, [IsAccountRegions] INT, [Regions] TEXT, [DefaultRegion] TEXT, [Groupcount] INTEGER, [Ideacount] INTEGER, [Keywordcount] INTEGER, [PriceRatioType] INT, [PriceRatio] REAL, [Pinyin] TEXT, [UpdateTime] DATETIME, [CreateTime] DATETIME);",
            @"CREATE TABLE IF NOT EXISTS [Tabs] ([UUID] INTEGER PRIMARY KEY, [TabID] INTEGER, [TabName] TEXT, [IDType] INT, [TabColor] TEXT);",
            @"CREATE TABLE IF NOT EXISTS [Report] ([Reportuuid] TEXT PRIMARY KEY, [AccountID] INTEGER, [ReportType] INTEGER, [StartDate] DATETIME, [EndData] DATETIME, [UpdateTime] DATETIME, [CreateTime] DATETIME);",
            @"CREATE TABLE IF NOT EXISTS [ReportDay] ([ReportDayuuid] TEXT PRIMARY KEY, [AccountID] INTEGER, [RType] INTEGER, [RDateTime] DATETIME, [PlanID] INTEGER, [GroupID] INTEGER, [KeywordID] INTEGER, [IdeaID] INTEGER, [RCost] REAL, [RCpc] REAL, [RClick] INTEGER, [RImpression] INTEGER, [RCtr] REAL, [AccountName] TEXT, [PlanName] TEXT, [GroupName] TEXT, [KeywordName] TEXT, [IdeaTitle] TEXT, [IdeaDes1] TEXT, [IdeaDes2] TEXT, [IdeaVisitUrl] TEXT, [IdeaShowUrl] TEXT, [RCpm] REAL, [RConversion] INTEGER, [RPosition] REAL, [CreateTime] DATETIME);",
            @"CREATE TABLE IF NOT EXISTS [BidTimeIntervalRules] ([IntervalID] INTEGER, [KeywordID] INTEGER, [Device] INTEGER, [AdRankBegin] INTEGER, [AdRankEnd] INTEGER, [Type] INTEGER, [RankType] INTEGER, [MaxBid] REAL, [MaxBidType] INTEGER, [IsEnableEstimate] INTEGER, [RegionType] INTEGER, [Region] INTEGER, [DefaultRegion] INTEGER, [MinBid] REAL, [Ways] INTEGER, [Priority] INTEGER, [Strategy] INTEGER, [RestorePrice] REAL, [IntervalStart] INTEGER, [IntervalEnd] INTEGER, [CreateTime] DATETIME, [UpdateTime] DATETIME, [MinBidType] INTEGER);",
            @"CREATE TABLE IF NOT EXISTS [KeywordDayReportDownloadedDate] ([ReportDate] DATETIME PRIMARY KEY);",
            // Config
            @"CREATE TABLE IF NOT EXISTS [Config] ([Configuuid] TEXT PRIMARY KEY, [Parentuuid] TEXT, [ItemType] INTEGER, [ItemValue] TEXT, [Index] INTEGER, [Description] TEXT, [UpdateTime] DATETIME, [CreateTime] DATETIME);",
            @"CREATE TABLE IF NOT EXISTS [ConfigDetails] ([Itemuuid] TEXT PRIMARY KEY, [Configuuid] TEXT, [ItemType] INTEGER, [ItemValue] TEXT, [Description] TEXT, [UpdateTime] DATETIME, [CreateTime] DATETIME);",
            // BidReport
            @"CREATE TABLE IF NOT EXISTS [KeywordDayConvReport] ([KeywordID] INTEGER, [PlanID] INTEGER, [GroupID] INTEGER, [IdeaID] INTEGER, [ReportDate] DATETIME, [DeviceType] INT, [Conv] INTEGER, [LastUpdateTime] DATETIME);",
            @"CREATE TABLE IF NOT EXISTS [KeywordDayCustomReport] ([KeywordID] INTEGER, [PlanID] INTEGER, [GroupID] INTEGER, [IdeaID] INTEGER, [ReportDate] DATETIME, [DeviceType] INT, [UsefulConversation] INTEGER, [SumConversation] INTEGER, [UsefulCustomer] INTEGER, [SumCustomer] INTEGER, [Message] INTEGER, [SumMessage] INTEGER, [Reserved1] INTEGER, [Reserved2] REAL, [Reserved3] INTEGER, [Reserved4] REAL, [Reserved5] INTEGER, [Reserved6] REAL, [LastUpdateTime] DATETIME);",
            @"CREATE TABLE IF NOT EXISTS [KeywordDayLandingPageReport] ([AccountId] INTEGER, [PlanId] INTEGER, [GroupId] INTEGER, [KeywordId] INTEGER, [IdeaId] INTEGER, [Searchword] TEXT, [Device] INT, [ReportDate] DATETIME, [ClickWx] INTEGER, [ClickBtnWx] INTEGER, [CopyWx] INTEGER, [OpenWx] INTEGER, [ScanWx] INTEGER, [Submit] INTEGER, [Phone] INTEGER, [Download] INTEGER, [Register] INTEGER, [Login] INTEGER, [Dialogue] INTEGER, [Cart] INTEGER, [Order] INTEGER, [Payment] INTEGER, [Signup] INTEGER, [Activity] INTEGER, [TConv1] INTEGER, [TConv2] INTEGER, [TConv3] INTEGER);",
            @"CREATE TABLE IF NOT EXISTS [KeywordDayReport] ([AccountID] INTEGER, [RType] INTEGER, [RDateTime] DATETIME, [PlanID] INTEGER, [GroupID] INTEGER, [KeywordID] INTEGER, [RCost] REAL, [RCpc] REAL, [RClick] INTEGER, [RImpression] INTEGER, [RCtr] REAL, [DeviceType] INT, [AvgRank] REAL);",
            // BidTask
            @"CREATE TABLE IF NOT EXISTS [Task] ([Taskuuid] TEXT PRIMARY KEY, [KeywordId] INTEGER, [Keyword] TEXT, [AccountId] INTEGER, [Priority] INT, [BeginTime] DATETIME, [EndTime] DATETIME, [Status] INT, [Count] INT);",
            // BidTaskRecord
            @"CREATE TABLE IF NOT EXISTS [TaskRecord] ([Taskuuid] TEXT PRIMARY KEY, [KeywordId] INTEGER, [Keyword] TEXT, [AccountId] INTEGER, [Priority] INT, [BeginTime] DATETIME, [EndTime] DATETIME, [Status] INT, [Count] INT);",
            @"CREATE TABLE IF NOT EXISTS [TaskRecordLog] ([Loguuid] TEXT PRIMARY KEY, [Taskuuid] TEXT, [Biddinguuid] TEXT, [AccountId] INTEGER, [KeywordId] INTEGER, [CurrentPrice] REAL, [CurrentPostion] INT, [CurrentRank] INT, [HistoryPrice] REAL, [HistoryPostion] INT, [HistoryRank] INT, [DValue] REAL, [StatusKeyword] INT, [ServiceTaskId] TEXT, [CreateTime] DATETIME);",
            @"CREATE TABLE IF NOT EXISTS [BidRKeyword] ([UID] TEXT PRIMARY KEY, [KeywordID] INTEGER, [AccountID] INTEGER, [PlanID] INTEGER, [GroupID] INTEGER, [Keyword] TEXT, [KRepeatTag] INTEGER, [Pause] INT, [OnlineStatus] INT, [MobileQuality] INT, [PCQuality] INT, [MatchType] INT, [InitPCPrice] REAL, [PCPrice] REAL, [InitMobilePrice] REAL, [MobilePrice] REAL, [PriceChange] INT, [PriceRatioType] INT, [PriceRatio] REAL, [RCost] REAL, [RCpc] REAL, [RClick] INTEGER, [RImpression] INTEGER, [RCtr] REAL, [AccountName] TEXT, [PlanName] TEXT, [GroupName] TEXT, [Visiturl] TEXT, [Pinyin] TEXT, [CreateTime] DATETIME, [UpdateTime] DATETIME);",
            @"CREATE TABLE IF NOT EXISTS [BidRKeywordRules] ([UID] TEXT PRIMARY KEY, [KeyWordID] INTEGER, [FinishDate] DATETIME, [Device] INT, [Ways] INT, [Step] INT, [BidStepSize] REAL, [Type] INT, [Priority] INT, [MinBid] REAL, [MaxBid] REAL, [AdRankBegin] INT, [AdRankEnd] INT, [RivalUrl] TEXT, [RivalType] INT, [ScheduleInterval] INT, [Strategy] INT, [Region] INT, [KeywordLevel] INT, [VirtualHeight] REAL, [VirtualHeightType] INT, [BiddingPause] INT, [CompleteStatus] INT, [BiddingStatus] INT, [OrgPostion] INT, [OrgRank] INT, [CurrentPostion] INT, [CurrentRank] INT, [OrgMobilePostion] INT, [OrgMobileRank] INT, [CurrentMobilePostion] INT, [CurrentMobileRank] INT, [PostionChange] INT, [PreAdUrl] TEXT, [LastAdUrl] TEXT, [FirstAdUrl] TEXT, [SecAdUrl] TEXT, [ThdAdUrl] TEXT, [BidUrl] TEXT, [PCSnapShotPath] TEXT, [MBSnapShotPath] TEXT, [SeoDomains] TEXT, [SeoPosition] INT, [SeoStrategy] INT, [RegionType] INT, [RankType] INT, [StartDate] DATETIME, [EndDate] DATETIME, [OptHours] TEXT, [IsEnableEstimate] INT, [RuleDescript] TEXT, [RepeatTag] INTEGER, [Folderuuid] TEXT, [FinishTaskuuid] TEXT, [CreateTime] DATETIME, [UpdateTime] DATETIME, [DefaultRegion] INT);",
            @"CREATE TABLE IF NOT EXISTS [KeywordAnalysis] ([Analysisuuid] TEXT PRIMARY KEY, [Keyword] TEXT, [AreaCode] TEXT, [Device] INT, [AdType] INT, [KeywordRepeatTag] TEXT, [CreateTime] DATETIME, [UpdateTime] DATETIME);",
            @"CREATE TABLE IF NOT EXISTS [KeywordAnalysisDetails] ([Detailuuid] TEXT PRIMARY KEY, [Analysisuuid] TEXT, [AccountId] INTEGER, [GroupId] INTEGER, [PlanId] INTEGER, [SourceType] INT, [Domain] TEXT, [ChinaURL] TEXT, [DisplayURL] TEXT, [Title] TEXT, [Descript1] TEXT, [Descript2] TEXT, [IdeaRepeatTag] TEXT, [CreateTime] DATETIME);",
            @"CREATE TABLE IF NOT EXISTS [KeywordAnalysisPostion] ([Postionuuid] TEXT PRIMARY KEY, [Analysisuuid] TEXT, [AnalysisDetailuuid] TEXT, [IdeaRepeatTag] TEXT, [KeywordRepeatTag] TEXT, [Position] INT, [Rank] INT, [CreateTime] DATETIME);",
            @"CREATE TABLE IF NOT EXISTS [KeywordPriceRank] ([RankDetailuuid] TEXT PRIMARY KEY, [AccountId] INTEGER, [Taskuuid] TEXT, [KeywordId] INTEGER, [SearchDate] DATETIME, [KeywordName] TEXT, [GroupId] INTEGER, [GroupName] TEXT, [PlanId] INTEGER, [PlanName] TEXT, [AreaCode] TEXT, [AreaName] TEXT, [Device] INT, [PriceRatioType] INT, [PriceRatio] REAL, [PCPrice] REAL, [MBPrice] REAL, [Postion] INT, [Rank] INT, [QualityScope] INT, [MatchType] INT, [CreateTime] DATETIME);",
            // 关键词的默认标签（TabID 0）：没有标签或标签已不在的关键词都归到它下面。
            @"INSERT INTO [Tabs]([TabID],[TabName],[IDType],[TabColor]) SELECT 0,'无标签',1,'' WHERE NOT EXISTS (SELECT 1 FROM [Tabs] WHERE [TabID]=0 AND [IDType]=1);",
        };

        /// <summary>
        /// 在 connection 所指的库里建齐搜狗表；同一库文件在本进程内只做一次。
        /// </summary>
        public static void Ensure(DbConnection connection)
        {
            if (connection == null) return;
            lock (ensureLock)
            {
                if (ensured.Contains(connection.DataSource)) return;
                if (connection.State != ConnectionState.Open) connection.Open();
                foreach (string sql in tables)
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        command.CommandText = sql;
                        command.ExecuteNonQuery();
                    }
                }
                // A keyword table made before its snapshot columns gets them.
                using (DbCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT COUNT(*) FROM pragma_table_info('BidKeyword') WHERE name = 'SnapShotPath'";
                    if (System.Convert.ToInt64(command.ExecuteScalar()) == 0)
                    {
                        command.CommandText = "ALTER TABLE [BidKeyword] ADD COLUMN [SnapShotPath] TEXT; ALTER TABLE [BidKeyword] ADD COLUMN [MobileSnapShotPath] TEXT;";
                        command.ExecuteNonQuery();
                    }
                }
                ensured.Add(connection.DataSource);
            }
        }
    }
}
