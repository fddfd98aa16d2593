using System.Data.Common;

namespace Pro.GallaLor.Dal
{
    /// <summary>
    /// The tables of the check's database (DBType.Physical): one per column enum of
    /// DalModel.Baidu.ColumnName, its columns in the enum's order, typed after the model property
    /// each one is read into. Creating them again leaves existing tables and rows alone.
    /// </summary>
    public static class PhysicalSchema
    {
        private static readonly string[] Tables = new string[]
        {
            "CREATE TABLE IF NOT EXISTS [Account] ([AccountID] INTEGER, [AccountName] TEXT, [AccountSID] TEXT, [AccountUuid] TEXT, [Balance] DOUBLE, [Cost] DOUBLE, [Payment] DOUBLE, [BudgetType] INTEGER, [Budget] DOUBLE, [RegionTarget] TEXT, [ExcludeIp] TEXT, [OpenDomains] TEXT, [RegDomains] TEXT, [BudgetOfflineTime] TEXT, [WeeklyBudget] TEXT, [IsDynamicCreative] BOOLEAN, [DynamicCreativeParam] TEXT, [IsDynamicTagSublink] BOOLEAN, [IsDynamicTitle] BOOLEAN, [IsDynamicHotRedirect] BOOLEAN, [CreateDate] DATETIME)",
            "CREATE TABLE IF NOT EXISTS [AccountReport] ([Reportuuid] TEXT, [AccountID] INTEGER, [AccountName] TEXT, [Device] INTEGER, [Impression] INTEGER, [Click] INTEGER, [Cost] DOUBLE, [Ctr] DOUBLE, [Cpc] DOUBLE, [Cpm] DOUBLE, [Conversion] INTEGER, [ReportDate] DATETIME, [CreateDate] DATETIME)",
            "CREATE TABLE IF NOT EXISTS [Group] ([Groupuuid] TEXT, [Planuuid] TEXT, [PlanID] INTEGER, [GroupID] INTEGER, [GroupName] TEXT, [MaxPrice] DOUBLE, [NegativeWords] TEXT, [ExactNegativeWords] TEXT, [Pause] INTEGER, [Status] INTEGER, [PriceRatio] DOUBLE, [AccuPriceFactor] DOUBLE, [WordPriceFactor] DOUBLE, [WidePriceFactor] DOUBLE, [MatchPriceFactorStatus] INTEGER, [CreateDate] DATETIME)",
            "CREATE TABLE IF NOT EXISTS [GroupReport] ([Reportuuid] TEXT, [AccountID] INTEGER, [AccountName] TEXT, [PlanID] INTEGER, [PlanName] TEXT, [Device] INTEGER, [GroupID] INTEGER, [GroupName] TEXT, [Impression] INTEGER, [Click] INTEGER, [Cost] DOUBLE, [Ctr] DOUBLE, [Cpc] DOUBLE, [Cpm] DOUBLE, [Conversion] INTEGER, [ReportDate] DATETIME, [CreateDate] DATETIME)",
            "CREATE TABLE IF NOT EXISTS [Idea] ([Planuuid] TEXT, [PlanID] INTEGER, [Groupuuid] TEXT, [GroupID] INTEGER, [Ideauuid] TEXT, [IdeaID] INTEGER, [Title] TEXT, [Description1] TEXT, [Description2] TEXT, [PcDestinationUrl] TEXT, [PcDisplayUrl] TEXT, [MobileDestinationUrl] TEXT, [MobileDisplayUrl] TEXT, [Pause] INTEGER, [Status] INTEGER, [Temp] INTEGER, [DevicePreference] INTEGER, [CreateDate] DATETIME)",
            "CREATE TABLE IF NOT EXISTS [IdeaReport] ([Reportuuid] TEXT, [AccountID] INTEGER, [AccountName] TEXT, [PlanID] INTEGER, [PlanName] TEXT, [GroupID] INTEGER, [GroupName] TEXT, [IdeaID] INTEGER, [Title] TEXT, [Device] INTEGER, [Description1] TEXT, [Description2] TEXT, [ShowUrl] TEXT, [Impression] INTEGER, [Click] INTEGER, [Cost] DOUBLE, [Ctr] DOUBLE, [Cpc] DOUBLE, [Cpm] DOUBLE, [Conversion] INTEGER, [Rposition] DOUBLE, [ReportDate] DATETIME, [CreateDate] DATETIME)",
            "CREATE TABLE IF NOT EXISTS [KeyWord] ([Planuuid] TEXT, [Groupuuid] TEXT, [PlanID] INTEGER, [GroupID] INTEGER, [KeywordID] INTEGER, [Keyworduuid] TEXT, [Keyword] TEXT, [Price] DOUBLE, [PcDestinationUrl] TEXT, [MobileDestinationUrl] TEXT, [MatchType] INTEGER, [Pause] INTEGER, [Status] INTEGER, [Temp] INTEGER, [PhraseType] INTEGER, [Quality] INTEGER, [Reliable] INTEGER, [Reason] INTEGER, [MobileQuality] INTEGER, [MobileReliable] INTEGER, [MobileReason] INTEGER, [WMatchPrefer] INTEGER, [CreateDate] DATETIME)",
            "CREATE TABLE IF NOT EXISTS [KeywordReport] ([Reportuuid] TEXT, [AccountID] INTEGER, [AccountName] TEXT, [PlanID] INTEGER, [PlanName] TEXT, [GroupID] INTEGER, [GroupName] TEXT, [Keyword_KeywordID] INTEGER, [KeywordID] INTEGER, [Keyword] TEXT, [Device] INTEGER, [Impression] INTEGER, [Click] INTEGER, [Cost] DOUBLE, [Ctr] DOUBLE, [Cpc] DOUBLE, [Cpm] DOUBLE, [Conversion] INTEGER, [Rposition] DOUBLE, [ReportDate] DATETIME, [CreateDate] DATETIME)",
            "CREATE TABLE IF NOT EXISTS [MobileSublink] ([PlanID] INTEGER, [GroupID] INTEGER, [Planuuid] TEXT, [Groupuuid] TEXT, [MobileSublinkuuid] TEXT, [MobileSublinkID] INTEGER, [Pause] INTEGER, [Status] INTEGER, [Temp] INTEGER, [MobileDescription1] TEXT, [MobileDescription2] TEXT, [MobileDescription3] TEXT, [MobileDescription4] TEXT, [MobileDescriptionUrl1] TEXT, [MobileDescriptionUrl2] TEXT, [MobileDescriptionUrl3] TEXT, [MobileDescriptionUrl4] TEXT, [CreateDate] DATETIME)",
            "CREATE TABLE IF NOT EXISTS [Plan] ([Planuuid] TEXT, [Accountuuid] TEXT, [AccountID] INTEGER, [PlanID] INTEGER, [PlanName] TEXT, [Budget] DOUBLE, [RegionTarget] TEXT, [ExcludeIp] TEXT, [NegativeWords] TEXT, [ExactNegativeWords] TEXT, [Schedule] TEXT, [BudgetOfflineTime] TEXT, [ShowProb] INTEGER, [Device] INTEGER, [PriceRatio] DOUBLE, [Pause] INTEGER, [Status] INTEGER, [IsDynamicCreative] BOOLEAN, [DynCreativeExclusion] TEXT, [PlanType] INTEGER, [IsDynamicTagSublink] BOOLEAN, [IsDynamicTitle] BOOLEAN, [IsDynamicHotRedirect] BOOLEAN, [RmktStatus] INTEGER, [RmktPriceRatio] INTEGER, [CreateDate] DATETIME)",
            "CREATE TABLE IF NOT EXISTS [PlanReport] ([Reportuuid] TEXT, [AccountID] INTEGER, [AccountName] TEXT, [PlanID] INTEGER, [PlanName] TEXT, [Device] INTEGER, [Impression] INTEGER, [Click] INTEGER, [Cost] DOUBLE, [Ctr] DOUBLE, [Cpc] DOUBLE, [Cpm] DOUBLE, [Conversion] INTEGER, [ReportDate] DATETIME, [CreateDate] DATETIME)",
            "CREATE TABLE IF NOT EXISTS [QuerywordReport] ([Reportuuid] TEXT, [AccountID] INTEGER, [AccountName] TEXT, [PlanID] INTEGER, [PlanName] TEXT, [Device] INTEGER, [GroupID] INTEGER, [GroupName] TEXT, [IdeaID] INTEGER, [Title] TEXT, [Description1] TEXT, [Description2] TEXT, [ShowUrl] TEXT, [QueryWord] TEXT, [Impression] INTEGER, [Click] INTEGER, [SearchEngine] TEXT, [ExactMatchExtend] TEXT, [ReportDate] DATETIME, [CreateDate] DATETIME)",
            "CREATE TABLE IF NOT EXISTS [RegionReport] ([Reportuuid] TEXT, [AccountID] INTEGER, [AccountName] TEXT, [PlanID] INTEGER, [Device] INTEGER, [PlanName] TEXT, [GroupID] INTEGER, [GroupName] TEXT, [RegionID] INTEGER, [Region] TEXT, [Impression] INTEGER, [Click] INTEGER, [Cost] DOUBLE, [Ctr] DOUBLE, [Cpc] DOUBLE, [Cpm] DOUBLE, [Conversion] INTEGER, [Rposition] DOUBLE, [ReportDate] DATETIME, [CreateDate] DATETIME)",
            "CREATE TABLE IF NOT EXISTS [Sublink] ([PlanID] INTEGER, [GroupID] INTEGER, [Planuuid] TEXT, [Groupuuid] TEXT, [Sublinkuuid] TEXT, [SublinkID] INTEGER, [Pause] INTEGER, [Status] INTEGER, [Temp] INTEGER, [DescriptionUrl5] TEXT, [DescriptionUrl4] TEXT, [DescriptionUrl3] TEXT, [DescriptionUrl2] TEXT, [DescriptionUrl1] TEXT, [Description5] TEXT, [Description4] TEXT, [Description3] TEXT, [Description2] TEXT, [Description1] TEXT, [CreateDate] DATETIME)",
        };

        /// <summary>
        /// 创建体检数据库的表
        /// </summary>
        public static void Create(DbConnection connection)
        {
            foreach (string sql in Tables)
            {
                using (DbCommand command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
