using System.Collections.Generic;
using System.Data.SQLite;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;

namespace Pro.BidShenma.DBFactory
{
    /// <summary>
    /// The tables of an ad account's bid database (a new database starts empty but for the default tag group):
    /// created the first time a connection to the database is handed out here.
    /// </summary>
    public static class BidDataSchema
    {
        private static readonly string[] CreateStatements = new string[]
        {
            "CREATE TABLE IF NOT EXISTS [Account] ([AccountID] INTEGER, [AccountName] TEXT, [Balance] DOUBLE, [Budget] DOUBLE, [Regions] TEXT, [ExcludeIps] TEXT, [domains] TEXT, [UpdateTime] DATETIME, [CreateTime] DATETIME, PRIMARY KEY ([AccountID]));",
            "CREATE TABLE IF NOT EXISTS [Plan] ([PlanId] INTEGER, [AccountID] INTEGER, [PlanName] TEXT, [Budget] DOUBLE, [Pause] INT, [OnlineStatus] INT, [IsAccountRegions] INT, [Regions] TEXT, [DefaultRegion] TEXT, [Groupcount] INTEGER, [Ideacount] INTEGER, [Keywordcount] INTEGER, [PriceRatio] DOUBLE, [Pinyin] TEXT, [UpdateTime] DATETIME, [CreateTime] DATETIME, PRIMARY KEY ([PlanId]));",
            "CREATE TABLE IF NOT EXISTS [Group] ([GroupID] INTEGER, [PlanID] INTEGER, [GroupName] TEXT, [Price] DOUBLE, [Pause] INT, [OnlineStatus] INT, [IdeaCount] INTEGER, [KeywordCount] INTEGER, [PriceRatio] DOUBLE, [Pinyin] TEXT, [UpdateTime] DATETIME, [CreateTime] DATETIME, PRIMARY KEY ([GroupID]));",
            "CREATE TABLE IF NOT EXISTS [Idea] ([IdeaID] INTEGER, [PlanID] INTEGER, [GroupID] INTEGER, [Title] TEXT, [Description1] TEXT, [Description2] TEXT, [MobileVisitUrl] TEXT, [VisitUrl] TEXT, [MobileShowUrl] TEXT, [ShowUrl] TEXT, [Pause] INT, [OnlineStatus] INT, [CreateTime] DATETIME, [UpdateTime] DATETIME, PRIMARY KEY ([IdeaID]));",
            "CREATE TABLE IF NOT EXISTS [BidKeyword] ([KeywordID] INTEGER, [AccountID] INTEGER, [PlanID] INTEGER, [GroupID] INTEGER, [Keyword] TEXT, [KRepeatTag] INTEGER, [Pause] INT, [OnlineStatus] INT, [MobileQuality] INT, [PCQuality] INT, [MatchType] INT, [InitPCPrice] DOUBLE, [PCPrice] DOUBLE, [InitMobilePrice] DOUBLE, [MobilePrice] DOUBLE, [PriceChange] INT, [PriceRatioType] INT, [PriceRatio] DOUBLE, [RCost] DOUBLE, [RCpc] DOUBLE, [RClick] INTEGER, [RImpression] INTEGER, [RCtr] DOUBLE, [KeywordLength] INT, [AccountName] TEXT, [PlanName] TEXT, [GroupName] TEXT, [Visiturl] TEXT, [Pinyin] TEXT, [CreateTime] DATETIME, [UpdateTime] DATETIME, [MobileVisiturl] TEXT, [Conv] INTEGER, [ConvCost] DOUBLE, [Conversation] INTEGER, [SumConversation] INTEGER, [Customer] INTEGER, [SumCustomer] INTEGER, [Message] INTEGER, [SumMessage] INTEGER, [ConversationCost] DOUBLE, [SumConversationCost] DOUBLE, [CustomerCost] DOUBLE, [SumCustomerCost] DOUBLE, [MessageCost] DOUBLE, [SumMessageCost] DOUBLE, [Itr] DOUBLE, [Car] DOUBLE, [Wsr] DOUBLE, [AvgRank] DOUBLE, [ClickWx] INTEGER, [ClickBtnWx] INTEGER, [CopyWx] INTEGER, [OpenWx] INTEGER, [ScanWx] INTEGER, [Submit] INTEGER, [Phone] INTEGER, [Download] INTEGER, [Register] INTEGER, [Login] INTEGER, [Dialogue] INTEGER, [Cart] INTEGER, [Order] INTEGER, [Payment] INTEGER, [Signup] INTEGER, [Activity] INTEGER, [TConv1] INTEGER, [TConv2] INTEGER, [TConv3] INTEGER, [ClickWxCost] DOUBLE, [ClickBtnWxCost] DOUBLE, [CopyWxCost] DOUBLE, [OpenWxCost] DOUBLE, [ScanWxCost] DOUBLE, [SubmitCost] DOUBLE, [PhoneCost] DOUBLE, [DownloadCost] DOUBLE, [RegisterCost] DOUBLE, [LoginCost] DOUBLE, [DialogueCost] DOUBLE, [CartCost] DOUBLE, [OrderCost] DOUBLE, [PaymentCost] DOUBLE, [SignupCost] DOUBLE, [ActivityCost] DOUBLE, [TConv1Cost] DOUBLE, [TConv2Cost] DOUBLE, [TConv3Cost] DOUBLE, PRIMARY KEY ([KeywordID]));",
            "CREATE TABLE IF NOT EXISTS [BidKeywordRules] ([KeyWordID] INTEGER, [Device] INT, [RegionType] INT, [Region] INT, [DefaultRegion] INT, [Ways] INT, [Step] INT, [BidStepSize] DOUBLE, [Type] INT, [Priority] INT, [MinBid] DOUBLE, [MaxBid] DOUBLE, [AdRankBegin] INT, [AdRankEnd] INT, [RankType] INT, [RivalUrl] TEXT, [RivalType] INT, [ScheduleInterval] INT, [Strategy] INT, [MaxBidType] INT, [MaxBidPCPrice] DOUBLE, [RestorePrice] DOUBLE, [KeywordLevel] INT, [VirtualHeight] DOUBLE, [VirtualHeightType] INT, [BiddingPause] INT, [CompleteStatus] INT, [BiddingStatus] INT, [OrgPostion] INT, [OrgRank] INT, [CurrentPostion] INT, [CurrentRank] INT, [OrgMobilePostion] INT, [MaxBidMBPrice] DOUBLE, [OrgMobileRank] INT, [CurrentMobilePostion] INT, [CurrentMobileRank] INT, [PreAdUrl] TEXT, [LastAdUrl] TEXT, [BidUrl] TEXT, [PostionChange] INT, [PCSnapShotPath] TEXT, [MBSnapShotPath] TEXT, [SeoDomains] TEXT, [SeoPosition] INT, [SeoStrategy] INT, [StartDate] DATETIME, [EndDate] DATETIME, [OptHours] TEXT, [IsEnableEstimate] INT, [ReplaceKeyword] TEXT, [RuleDescript] TEXT, [RepeatTag] INTEGER, [Folderuuid] TEXT, [FinishTaskuuid] TEXT, [FinishDate] DATETIME, [DBIndex] TEXT, [FirstAdUrl] TEXT, [SecAdUrl] TEXT, [ThdAdUrl] TEXT, [FourAdUrl] TEXT, [FifAdUrl] TEXT, [OtherAdUrl] TEXT, [CreateTime] DATETIME, [UpdateTime] DATETIME, [Tabs] INTEGER, [TabNum] INT, [OutOfTimeInterval] INT, [RuleMode] INT, [MinBidType] INT, PRIMARY KEY ([KeyWordID]));",
            "CREATE TABLE IF NOT EXISTS [BidFolder] ([Folderuuid] TEXT, [FolderType] INT, [Serverid] INTEGER, [Name] TEXT, [Pause] INT, [BiddingRules] TEXT, [Pinyin] TEXT, [CreateTime] DATETIME, [UpdateTime] DATETIME, PRIMARY KEY ([Folderuuid]));",
            "CREATE TABLE IF NOT EXISTS [BidFolderKeyword] ([Folderuuid] TEXT, [KeywordID] INTEGER, PRIMARY KEY ([Folderuuid], [KeywordID]));",
            "CREATE TABLE IF NOT EXISTS [KPriceBackup] ([Backupuuid] TEXT, [BackupName] TEXT, [Descript] TEXT, [Pinyin] TEXT, [BackupStatus] INT, [CreateTime] DATETIME, [UpdateTime] DATETIME, PRIMARY KEY ([Backupuuid]));",
            "CREATE TABLE IF NOT EXISTS [KPriceBackupDetail] ([Backupuuid] TEXT, [KeywordID] INTEGER, [AccountID] INTEGER, [PlanID] INTEGER, [GroupID] INTEGER, [Keyword] TEXT, [PCPrice] DOUBLE, [MBPrice] DOUBLE, [PriceRatioType] INT, [PriceRatio] DOUBLE, [AccountName] TEXT, [PlanName] TEXT, [GroupName] TEXT, [Pinyin] TEXT, [CreateTime] DATETIME, [UpdateTime] DATETIME, PRIMARY KEY ([Backupuuid], [KeywordID]));",
            "CREATE TABLE IF NOT EXISTS [ConvReport] ([KeywordID] INTEGER, [PlanID] INTEGER, [GroupID] INTEGER, [IdeaID] INTEGER, [ReportDate] DATETIME, [DeviceType] INT, [Conv] INTEGER, [LastUpdateTime] DATETIME, PRIMARY KEY ([KeywordID], [IdeaID], [ReportDate], [DeviceType]));",
            "CREATE TABLE IF NOT EXISTS [ConvReportDate] ([ReportDate] DATETIME, PRIMARY KEY ([ReportDate]));",
            "CREATE TABLE IF NOT EXISTS [Task] ([Taskuuid] TEXT, [KeywordId] INTEGER, [Keyword] TEXT, [AccountId] INTEGER, [Priority] INT, [BeginTime] DATETIME, [EndTime] DATETIME, [Status] INT, [Count] INT, PRIMARY KEY ([Taskuuid]));",
            "CREATE TABLE IF NOT EXISTS [Config] ([Configuuid] TEXT PRIMARY KEY, [Parentuuid] TEXT, [ItemType] INTEGER, [ItemValue] TEXT, [Index] INTEGER, [Description] TEXT, [UpdateTime] DATETIME, [CreateTime] DATETIME);",
            "CREATE TABLE IF NOT EXISTS [ConfigDetails] ([Itemuuid] TEXT PRIMARY KEY, [Configuuid] TEXT, [ItemType] INTEGER, [ItemValue] TEXT, [Description] TEXT, [UpdateTime] DATETIME, [CreateTime] DATETIME);",
            "CREATE TABLE IF NOT EXISTS [TabInfo] ([TabID] INTEGER, [TabName] TEXT, [IDType] INT, [TabColor] TEXT, PRIMARY KEY ([TabID]));",
            "CREATE TABLE IF NOT EXISTS [tbTabRelation] ([TabRelationID] INTEGER, [TabID] INTEGER, PRIMARY KEY ([TabRelationID], [TabID]));",
            "CREATE TABLE IF NOT EXISTS [BidTimeIntervalRules] ([IntervalID] INTEGER, [KeywordID] INTEGER, [Device] INT, [AdRankBegin] INT, [AdRankEnd] INT, [Type] INT, [RankType] INT, [MaxBid] DOUBLE, [MaxBidType] INT, [IsEnableEstimate] INT, [RegionType] INT, [Region] INT, [DefaultRegion] INT, [MinBid] DOUBLE, [Ways] INT, [Priority] INT, [Strategy] INT, [RestorePrice] DOUBLE, [IntervalStart] INTEGER, [IntervalEnd] INTEGER, [CreateTime] DATETIME, [UpdateTime] DATETIME, [MinBidType] INT, PRIMARY KEY ([IntervalID]));",
            "CREATE TABLE IF NOT EXISTS [TabBackup] ([Backupuuid] TEXT, [BackupName] TEXT, [Descript] TEXT, [Pinyin] TEXT, [BackupStatus] INT, [CreateTime] DATETIME, [UpdateTime] DATETIME, PRIMARY KEY ([Backupuuid]));",
            "CREATE TABLE IF NOT EXISTS [TabBackupDetail] ([Backupuuid] TEXT, [TabID] INTEGER, [TabName] TEXT, [IDType] INT, [TabColor] TEXT);",
            "CREATE TABLE IF NOT EXISTS [TabRelationBackupDetail] ([Backupuuid] TEXT, [TabRelationID] INTEGER, [TabID] INTEGER);",
            "CREATE TABLE IF NOT EXISTS [tabRuleBackupDetail] ([Backupuuid] TEXT, [KeywordID] INTEGER, [Keyword] TEXT, [Tabs] INTEGER);",
            // A tag backup copies each keyword's tag group from here (DKTabBackup.GetInsertTabRuleCommandDetails), picking
            // the keywords by PID.
            "CREATE VIEW IF NOT EXISTS [KeywordRuleTabs] AS SELECT r.[KeyWordID] AS [KeywordID], r.[KeyWordID] AS [PID], k.[Keyword], r.[Tabs], r.[Device] FROM [BidKeywordRules] r JOIN [BidKeyword] k ON k.[KeywordID] = r.[KeyWordID];",
            "CREATE TABLE IF NOT EXISTS [RulesBackup] ([Backupuuid] TEXT, [BackupName] TEXT, [Descript] TEXT, [pinyin] TEXT, [BackupStatus] INT, [CreateTime] DATETIME, [UpdateTime] DATETIME, PRIMARY KEY ([Backupuuid]));",
            "CREATE TABLE IF NOT EXISTS [RulesBackupDetail] ([Backupuuid] TEXT, [KeywordID] INTEGER, [Keyword] TEXT, [AccountID] INTEGER, [AccountName] TEXT, [PlanID] INTEGER, [PlanName] TEXT, [GroupID] INTEGER, [GroupName] TEXT, [Device] INT, [ReplaceKeyword] TEXT, [BiddingPause] INT, [AdRankBegin] INT, [AdRankEnd] INT, [RankType] INT, [MaxBid] DOUBLE, [MaxBidType] INT, [IsEnableEstimate] INT, [RegionType] INT, [Region] INT, [DefaultRegion] INT, [MinBid] DOUBLE, [Ways] INT, [StartDate] DATETIME, [EndDate] DATETIME, [ScheduleInterval] INT, [OptHours] TEXT, [Priority] INT, [Strategy] INT, [RestorePrice] DOUBLE, [VirtualHeight] DOUBLE, [Type] INT, [CreateTime] DATETIME, [UpdateTime] DATETIME, [TimeIntervalRules] TEXT, [OutOfTimeInterval] INT, [MinBidType] INT, PRIMARY KEY ([Backupuuid], [KeywordID]));",
            // A rule backup's snapshot (DKRulesBackup.GetInsertCommandDetails) is written as the backup id, its
            // update and create time, then the rule table's columns; each row is kept in RulesBackupDetail
            // with its keyword's names.
            "CREATE VIEW IF NOT EXISTS [RulesBackupRelation] AS SELECT NULL AS [Backupuuid], NULL AS [BackupUpdateTime], NULL AS [BackupCreateTime], * FROM [BidKeywordRules] WHERE 0;",
            "CREATE TRIGGER IF NOT EXISTS [RulesBackupRelationInsert] INSTEAD OF INSERT ON [RulesBackupRelation] BEGIN INSERT INTO [RulesBackupDetail] ([Backupuuid], [KeywordID], [Keyword], [AccountID], [AccountName], [PlanID], [PlanName], [GroupID], [GroupName], [Device], [ReplaceKeyword], [BiddingPause], [AdRankBegin], [AdRankEnd], [RankType], [MaxBid], [MaxBidType], [IsEnableEstimate], [RegionType], [Region], [DefaultRegion], [MinBid], [Ways], [StartDate], [EndDate], [ScheduleInterval], [OptHours], [Priority], [Strategy], [RestorePrice], [VirtualHeight], [Type], [CreateTime], [UpdateTime], [OutOfTimeInterval], [MinBidType]) SELECT NEW.[Backupuuid], NEW.[KeyWordID], k.[Keyword], k.[AccountID], k.[AccountName], k.[PlanID], k.[PlanName], k.[GroupID], k.[GroupName], NEW.[Device], NEW.[ReplaceKeyword], NEW.[BiddingPause], NEW.[AdRankBegin], NEW.[AdRankEnd], NEW.[RankType], NEW.[MaxBid], NEW.[MaxBidType], NEW.[IsEnableEstimate], NEW.[RegionType], NEW.[Region], NEW.[DefaultRegion], NEW.[MinBid], NEW.[Ways], NEW.[StartDate], NEW.[EndDate], NEW.[ScheduleInterval], NEW.[OptHours], NEW.[Priority], NEW.[Strategy], NEW.[RestorePrice], NEW.[VirtualHeight], NEW.[Type], NEW.[BackupCreateTime], NEW.[BackupUpdateTime], NEW.[OutOfTimeInterval], NEW.[MinBidType] FROM (SELECT 1) LEFT JOIN [BidKeyword] k ON k.[KeywordID] = NEW.[KeyWordID]; END;"
        };

        private static readonly HashSet<SQLiteConnection> prepared = new HashSet<SQLiteConnection>();

        /// <summary>
        /// The connection of the database, its tables made if they are missing; null when it can't be opened.
        /// </summary>
        public static SQLiteConnection Open(DBKey key)
        {
            SQLiteConnection conn = ManagerConnection.GetSQLiteConnection(key);
            if (conn == null) return null;
            lock (prepared)
            {
                if (!prepared.Contains(conn))
                {
                    DBSqliteManager db = new DBSqliteManager();
                    foreach (string sql in CreateStatements)
                        db.ExecuteScalar(conn, new ICommand() { Connection = conn, SqlText = sql, Parameters = new SQLiteParameter[0] });
                    // The default tag group, relation 0 holding tab 0, as 012's ClearLocTabRelations keeps it: unticking every
                    // tag (the one tag id 0) and deleting a group's last tag (BTabs.DelTab) fall back to it. Put in only when missing.
                    db.ExecuteScalar(conn, new ICommand() { Connection = conn, SqlText = "INSERT OR IGNORE INTO [tbTabRelation] ([TabRelationID], [TabID]) VALUES (@TabRelationID, @TabID);", Parameters = new[] { new SQLiteParameter() { ParameterName = "@TabRelationID", Value = 0L }, new SQLiteParameter() { ParameterName = "@TabID", Value = 0L } } });
                    prepared.Add(conn);
                }
            }
            return conn;
        }
    }
}
