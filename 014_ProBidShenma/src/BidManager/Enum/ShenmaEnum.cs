/*
 * Gives names to the numeric codes used by the Shenma bidding model: account, plan, group, keyword
 * and creative states, match types, report kinds, upload and download progress, and ordinal column
 * lists for each entity. None of these types run code. Their numbers matter because integers get
 * cast to these types and back, and a cast keeps the number even where the meaning differs. Many
 * members are aliases set equal to another member, so two or more names share one number and the
 * runtime cannot tell them apart. OnlineStatus is laid out in blocks of ten so that
 * ShenmaEnumConvert.ConvertStatusToOnlineStatus can add an entity offset to a raw status.
 */
namespace Pro.Model.Enum
{
    using Common = Pro.Common;
    public partial class ShenmaEnum
    {
        /// <summary>
        /// Budget period for an account: 0 none, 1 daily, 2 weekly. None and Day match BudgetType's
        /// NONE and DAY, so a cast between the two types keeps those meanings. Week (2) has no
        /// counterpart there and comes out as an unnamed BudgetType value.
        /// </summary>
        public enum AccountBudgetType
        {
            None = 0,
            Day = 1,
            Week = 2
        }

        /// <summary>
        /// No member has an explicit value, so each takes its declaration position: Useruuid is 0,
        /// BudgetBackupTag 1, and so on to ExcludeIpsBackup at 28. Inserting or reordering a member
        /// renumbers every member after it, which changes any stored number or index built from
        /// these values. The same holds for every column list in this class.
        /// </summary>
        public enum AccountColumnsEnum
        {
            Useruuid,
            BudgetBackupTag,
            RegionTargetBackupTag,
            ExcludeIpsBackupTag,
            UserSID,
            UserId,
            UserName,
            balance,
            Payment,
            Cost,
            Budget,
            Type,
            RegionTarget,
            ExcludeIps,
            OpenDomains,
            CreateTime,
            Tag,
            TagBackup,
            LocalState,
            UpdateTime,
            /// <summary>
            /// 账户消费
            /// </summary>
            RCost,
            /// <summary>
            /// 账户平均点击价格
            /// </summary>
            RCpc,
            /// <summary>
            /// 账户点击数
            /// </summary>
            RClick,
            /// <summary>
            /// 账户展现数
            /// </summary>
            RImpression,
            /// <summary>
            /// 账户点击率
            /// </summary>
            RCtr,
            /// <summary>
            /// DailyPriceModTimes is 25, following the five report metrics RCost (20) through RCtr
            /// (24). The three Backup members after it take 26 to 28.
            /// </summary>
            DailyPriceModTimes,
            BudgetBackup,
            RegionTargetBackup,
            ExcludeIpsBackup
        }
        /// <summary>
        /// NotStart through DownCancel count up from 0. DownSuccess is 1, DownFailure 2, the
        /// per-stage failures take 3 to 12, and DownCancel is 13.
        /// </summary>
        public enum AccountDownState
        {
            NotStart,
            DownSuccess,
            DownFailure,
            GetFileIDFailure,
            GetFileStatusFailure,
            GetDownFilePathFailure,
            DownAccountFailure,
            DownPlanFailure,
            DownGroupFailure,
            DownKeywordFailure,
            DownIdeaFailure,
            DownSublinkFailure,
            DownMobileSublinkFailure,
            DownCancel,
            /// <summary>
            /// Completed, Error and Downloading are aliases that reuse 1 and 2. A stored value of 1
            /// cannot tell Completed, Downloading and DownSuccess apart. A switch statement may
            /// list only one of those three names as a case label, because C# rejects duplicate
            /// case values.
            /// </summary>
            Completed = DownSuccess,
            Error = DownFailure,
            Downloading = DownSuccess,
            /// <summary>
            /// The explicit codes resume at 15, leaving 14 without a name. A cast of 14 to this
            /// type still succeeds but has no name.
            /// </summary>
            NotFound = 15,
            BadRequest = 16,
            RequestError = 17,
            DownloadFileError = 18
        }

        /// <summary>
        /// Values are explicit and not in declaration order: 1 audited, 0 not audited, 2 low
        /// balance. The negative codes run from -1 to -7: information not filled in, not recharged,
        /// rejected, closed, awaiting review assignment, deleted, and awaiting sales confirmation.
        /// Casting an integer outside -7..2 gives an unnamed value, not an error.
        /// </summary>
        public enum AccountStatus
        {
            [Common.AttachBinderData("已审核")]
            Audit = 1,
            [Common.AttachBinderData("未审核账户")]
            NotAudit = 0,
            [Common.AttachBinderData("未填写信息")]
            EmptyInformation = -1,
            [Common.AttachBinderData("余额不足")]
            OutBalance = 2,
            [Common.AttachBinderData("被拒绝")]
            Reject = -3,
            [Common.AttachBinderData("未充值")]
            NotRecharge = -2,
            [Common.AttachBinderData("账户关闭")]
            Close = -4,
            [Common.AttachBinderData("待分配审核")]
            Wait = -5,
            [Common.AttachBinderData("账户被删除")]
            Delete = -6,
            [Common.AttachBinderData("待销售确认")]
            NotConfirmation = -7
        }

        /// <summary>
        /// IOS (1), Android (2) and Other (4) are single bits, and the combined members are their
        /// bitwise ORs: 1|2 = 3, 1|4 = 5, 2|4 = 6 and 1|2|4 = 7. Because every value from 1 to 7 is
        /// declared, ToString gives a name for any of these combinations even though the type has
        /// no Flags attribute.
        /// </summary>
        public enum AdPlatform
        {
            [Common.AttachBinderData("IOS")]
            IOS = 1,
            [Common.AttachBinderData("Android")]
            Android = 2,
            [Common.AttachBinderData("其他")]
            Other = 4,
            [Common.AttachBinderData("IOS/Android")]
            IOS_Android = 3,
            [Common.AttachBinderData("IOS/其他")]
            IOS_Other = 5,
            [Common.AttachBinderData("Android/其他")]
            Android_Other = 6,
            [Common.AttachBinderData("IOS/Android/其他")]
            IOS_Android_Other = 7,
            /// <summary>
            /// MobileIos, MobileAndroid, PC and ComputerSide are aliases of 1, 2 and 4, so PC is
            /// the same number as Other. These aliases carry no attached text.
            /// </summary>
            MobileIos = IOS,
            MobileAndroid = Android,
            PC = Other,
            ComputerSide = Other,
            /// <summary>
            /// Wap, Tablet and Platform take the plain values 8, 9 and 10. Since 9 = 8|1 and 10 =
            /// 8|2, a bitwise test such as (value &amp; IOS) != 0 is also true for Tablet. Bit
            /// tests on this type need to treat values of 8 and above separately.
            /// </summary>
            Wap = 8,
            Tablet = 9,
            Platform = 10
        }

        public enum AdvanceSearchColumnsEnum
        {
#pragma warning disable CS0618
            /// <summary>
            /// (PK)索引数据表
            /// </summary>
            AdvanceSearchuuid,
            /// <summary>
            /// 模板名称
            /// </summary>
            templatename,
            /// <summary>
            /// where部分
            /// </summary>
            strWhere,
            /// <summary>
            /// 创建时间
            /// </summary>
            createtime
#pragma warning restore CS0618
        }

        /// <summary>
        /// Only none (0) and daily (1). AccountBudgetType adds a weekly value 2 on top of the same
        /// two numbers.
        /// </summary>
        public enum BudgetType
        {
            NONE = 0,
            DAY = 1
        }

        /// <summary>
        /// 状况
        /// </summary>
        public enum ChangedType
        {
            /// <summary>
            /// Counting starts at 1, so PlanDelete is 2 and the values run to ItemModify at 9. That
            /// gives three values per level, in add, delete, modify order. No member is 0, so
            /// default(ChangedType) has no name.
            /// </summary>
            PlanAdd = 1,
            PlanDelete,
            PlanModify,
            GroupAdd,
            GroupDelete,
            GroupModify,
            ItemAdd,
            ItemDelete,
            ItemModify
           
        }

        /// <summary>
        /// 附属列转变状态
        /// </summary>
        public enum ColumnState
        {
            /// <summary>
            /// 未转变
            /// </summary>
            UnChanged,
            /// <summary>
            /// 转变
            /// </summary>
            Changed,
            /// <summary>
            /// Unchange, Initialization and Normal all equal UnChanged (0), and Tm equals Changed
            /// (1). Only two distinct numbers exist. ToString on either value may return any name
            /// that shares it, so code should compare values, not names.
            /// </summary>
            Unchange = UnChanged,
            Initialization = UnChanged,
            Normal = UnChanged,
            Tm = Changed
        }
        /// <summary>
        /// 常用程度
        /// </summary>
        public enum CommonState
        {
            /// <summary>
            /// Common is 1 and UnCommon is 0, so a field of this type left at its default reads as
            /// UnCommon.
            /// </summary>
            [Common.AttachBinderData("常用")]
            Common = 1,
            [Common.AttachBinderData("不常用")]
            UnCommon = 0
        }
        /// <summary>
        /// The attached text reads as how a URL relates to the group's main domain: 0 go beyond it,
        /// 1 follow it, 2 avoid it.
        /// </summary>
        public enum CompanyUrlMethod
        {
            [Common.AttachBinderData("超越集团主域")]
            Beyond = 0,
            [Common.AttachBinderData("追随集团主域")]
            Follow = 1,
            [Common.AttachBinderData("避让集团主域")]
            Avoid = 2
        }
        /// <summary>
        /// 0 is all devices and 1 is mobile first. Because Integrated is 0, it is the default value
        /// of any field of this type.
        /// </summary>
        public enum DevicePreference
        {
            [Common.AttachBinderData("全部设备")]
            Integrated = 0,
            [Common.AttachBinderData("移动设备优先")]
            Mobile = 1
        }
        /// <summary>
        /// 修改状态
        /// </summary>
        public enum EditState
        {
            /// <summary>
            /// UnChanged is 0 and Changed is 1, the same numbers as ColumnState, so a cast between
            /// the two types keeps the meaning.
            /// </summary>
            UnChanged,
            Changed
        }

        /// <summary>
        /// Succeed (0) and Error (1) are generic results. The name-repeat codes sit at 1000 to 1003
        /// in keyword, creative, group, plan order, and UploadFailed is 2000. Only the first three
        /// members carry AttachBinderData text.
        /// </summary>
        public enum ErrorCode
        {
            [Common.AttachBinderData("正常")]
            Succeed = 0,
            [Common.AttachBinderData("失败")]
            Error = 1,
            [Common.AttachBinderData("上传失败")]
            UploadFailed = 2000,
            KeywordNameRepeat = 1000,
            IdeaNameRepeat = 1001,
            GroupNameRepeat = 1002,
            PlanNameRepeat = 1003
        }

        /// <summary>
        /// Values start at 1, so default(FinancialType), which is 0, matches neither member.
        /// </summary>
        public enum FinancialType
        {
            Phoenix = 1,
            Network = 2
        }

        /// <summary>
        /// Folderuuid is 0 and FolderId is 1. The trailing comma after FolderId is legal in a C#
        /// enum and adds no member.
        /// </summary>
        public enum FolderColumnsEnum
        {
#pragma warning disable CS0618
            /// <summary>
            /// (PK,可null,唯一)唯一FolderId
            /// </summary>
            Folderuuid,
            /// <summary>
            /// 文件夹ID
            /// </summary>
            FolderId,
#pragma warning restore CS0618
        }
        /// <summary>
        /// 推广组列
        /// </summary>
        public enum GroupColumnsEnum
        {
#pragma warning disable CS0618
            /// <summary>
            /// 搜索Guid
            /// </summary>
            Adgroupuuid,
            /// <summary>
            /// 推广组名称备份
            /// </summary>
            AdgroupNameBackupTag,
            /// <summary>
            /// Adgroupuuid is 0 and AdgroupNameBackupTag is 1, so these four tags take 2 to 5 and
            /// AdgroupId is 6. The entity fields then run to Status at 14, and the report metrics
            /// RCost to RCtr take 20 to 24.
            /// </summary>
            MaxPriceBackupTag,
            PauseBackupTag,
            NegativeWordsBackupTag,
            ExactNegativeWordsBackupTag,
            /// <summary>
            /// 推广组ID
            /// </summary>
            AdgroupId,
            Campaignuuid,
            /// <summary>
            /// 推广计划ID
            /// </summary>
            CampaignId,
            /// <summary>
            /// 推广组名称
            /// </summary>
            AdgroupName,
            MaxPrice,
            /// <summary>
            /// 推广组否定关键词
            /// </summary>
            NegativeWords,
            /// <summary>
            /// 否定关键词精确匹配
            /// </summary>
            ExactNegativeWords,
            Pause,
            /// <summary>
            /// 推广组状态
            /// </summary>
            Status,
            Tag,
            TagBackup,
            LocalState,
            /// <summary>
            /// 创建时间
            /// </summary>
            CreateTime,
            /// <summary>
            /// 更新时间
            /// </summary>
            UpdateTime,
            /// <summary>
            /// 推广组消费
            /// </summary>
            RCost,
            /// <summary>
            /// 推广组平均点击价格
            /// </summary>
            RCpc,
            /// <summary>
            /// 推广组点击数
            /// </summary>
            RClick,
            /// <summary>
            /// 推广组展现数
            /// </summary>
            RImpression,
            /// <summary>
            /// 推广组点击率
            /// </summary>
            RCtr,
            /// <summary>
            /// IsNew is 25 and the Backup members take 26 to 30. Their order (name, exact
            /// negatives, negatives, price, pause) differs from the BackupTag order at 1 to 5. A
            /// Backup member cannot be found by adding a fixed offset to its tag.
            /// </summary>
            IsNew,
            AdgroupNameBackup,
            ExactNegativeWordsBackup,
            NegativeWordsBackup,
            MaxPriceBackup,
            PauseBackup
#pragma warning restore CS0618
        }

        /// <summary>
        /// creativeuuid is set to 0 explicitly, the value it would get anyway. The rest count on
        /// from it: the six BackupTag members take 1 to 6, CampaignId is 7, creativeId 11, Title
        /// 12, and the metrics RCost to RCtr 25 to 29.
        /// </summary>
        public enum IdeaColumnsEnum
        {
#pragma warning disable CS0618
            /// <summary>
            /// 创意Guid
            /// </summary>
            creativeuuid = 0,
            Description1BackupTag,
            Description2BackupTag,
            TitleBackupTag,
            VisitUrlBackupTag,
            ShowUrlBackupTag,
            PauseBackupTag,
            /// <summary>
            /// 推广计划ID
            /// </summary>
            CampaignId,
            Campaignuuid,
            /// <summary>
            /// 推广组ID
            /// </summary>
            AdgroupId,
            Adgroupuuid,
            /// <summary>
            /// 创意ID
            /// </summary>
            creativeId,
            /// <summary>
            /// 创意标题
            /// </summary>
            Title,
            /// <summary>
            /// 创意描述一
            /// </summary>
            Description1,
            /// <summary>
            /// 创意描述二
            /// </summary>
            Description2,
            /// <summary>
            /// 创意访问URL
            /// </summary>
            VisitUrl,
            /// <summary>
            /// 创意显示URL
            /// </summary>
            ShowUrl,
            /// <summary>
            /// 创意暂停推广 YES/NO
            /// </summary>
            Pause,
            Status,
            Tag,
            TagBackup,
            LocalState,
            /// <summary>
            /// 创建时间
            /// </summary>
            CreateTime,
            /// <summary>
            /// 更新时间
            /// </summary>
            UpdateTime,
            IsNew,
            /// <summary>
            /// 创意消费
            /// </summary>
            RCost,
            /// <summary>
            /// 创意平均点击价格
            /// </summary>
            RCpc,
            /// <summary>
            /// 创意点击数
            /// </summary>
            RClick,
            /// <summary>
            /// 创意展现数
            /// </summary>
            RImpression,
            /// <summary>
            /// 创意点击率
            /// </summary>
            RCtr,
            /// <summary>
            /// The Backup members take 30 to 35 in the same order as the BackupTag members at 1 to
            /// 6. Each sits exactly 29 positions after its tag; for example, TitleBackupTag (3)
            /// pairs with TitleBackup (32).
            /// </summary>
            Description1Backup,
            Description2Backup,
            TitleBackup,
            VisitUrlBackup,
            ShowUrlBackup,
            PauseBackup
#pragma warning restore CS0618
        }
        /// <summary>
        /// 0 is no and 1 is yes, so the default value is No.
        /// </summary>
        public enum JoinUnion
        {
            No = 0,
            Yes = 1
        }
        /// <summary>
        /// Positions count up from KeyWorduuid at 0. The five BackupTag members take 1 to 5,
        /// keywordId is 10, keyword 11, Price 12, MatchType 14, and the metrics RCost to RCtr take
        /// 26 to 30.
        /// </summary>
        public enum KeyWordColumnsEnum
        {
#pragma warning disable CS0618
            /// <summary>
            /// 搜索Guid
            /// </summary>
            KeyWorduuid = 0,
            PriceBackupTag,
            destinationUrlBackupTag,
            MatchTypeBackupTag,
            PauseBackupTag,
            IsGroupPriceBackupTag,
            Campaignuuid,
            /// <summary>
            /// 推广计划ID
            /// </summary>
            CampaignId,
            /// <summary>
            /// 推广组ID
            /// </summary>
            AdgroupId,
            Adgroupuuid,
            /// <summary>
            /// 关键词ID
            /// </summary>
            keywordId,
            /// <summary>
            /// 关键词名称
            /// </summary>
            keyword,
            /// <summary>
            /// 关键词出价
            /// </summary>
            Price,
            /// <summary>
            /// 关键词访问URL
            /// </summary>
            destinationUrl,

            /// <summary>
            /// 关键词匹配模式
            /// </summary>
            MatchType,
            /// <summary>
            /// 关键词暂停推广
            /// </summary>
            Pause,
            /// <summary>
            /// 关键词状态
            /// </summary>
            Status,
            /// <summary>
            /// 关键词质量度
            /// </summary>
            quality,
            Tag,
            TagBackup,
            LocalState,
            /// <summary>
            /// 创建时间
            /// </summary>
            CreateTime,
            /// <summary>
            /// 更新时间
            /// </summary>
            UpdateTime,
            IsNew,
            IsGroupPrice,
            IsShow,
            /// <summary>
            /// 关键词消费
            /// </summary>
            RCost,
            /// <summary>
            /// 关键词平均点击价格
            /// </summary>
            RCpc,
            /// <summary>
            /// 关键词点击数
            /// </summary>
            RClick,
            /// <summary>
            /// 关键词展现数
            /// </summary>
            RImpression,
            /// <summary>
            /// 关键词点击率
            /// </summary>
            RCtr,
            /// <summary>
            /// The Backup members take 31 to 35 in the same order as the BackupTag members at 1 to
            /// 5. Each is exactly 30 positions after its tag; for example, PriceBackupTag (1) pairs
            /// with PriceBackup (31).
            /// </summary>
            PriceBackup,
            destinationUrlBackup,
            MatchTypeBackup,
            PauseBackup,
            IsGroupPriceBackup
#pragma warning restore CS0618
        }

        /// <summary>
        /// 0 all, 1 PC, 2 wireless, 3 ShenmaZD. In QualityDeviceType and SublinkDevice, 0 is PC
        /// instead, so a plain cast between those types and this one changes the meaning.
        /// </summary>
        public enum KrDeviceType
        {
            All = 0,
            PC = 1,
            Wireless = 2,
            ShenmaZD = 3
        }

        /// <summary>
        /// The core values are not in numeric order: exact 0, phrase with core contained 1, broad
        /// 2, phrase with synonym contained 8, phrase with exact contained 9. Values 3 to 7 are
        /// unused, and a cast of any of them gives an unnamed value.
        /// </summary>
        public enum MatchType
        {
            //精确匹配
            [Common.AttachBinderData("精确匹配")]
            Shenma_MathType_Exacet = 0,
            //短语-核心包含
            [Common.AttachBinderData("短语-核心包含")]
            Shenma_MathType_GroupCore = 1,
            //短语-同义包含
            [Common.AttachBinderData("短语-同义包含")]
            Shenma_MathType_GroupSynonymous = 8,
            //短语-精确包含
            [Common.AttachBinderData("短语-精确包含")]
            Shenma_MathType_GroupExact = 9,
            //广泛匹配
            [Common.AttachBinderData("广泛匹配")]
            Shenma_MathType_Widely = 2,
            /// <summary>
            /// The English aliases share those numbers: Exact, Precise and FullMatch are 0, Broad
            /// and Extensive are 2, and Phrase and PhraseMatch are 1. ModifiedBroad,
            /// RelevantExpressionMatch and HyponymMatch add new values 10 to 12 with no attached
            /// text.
            /// </summary>
            Exact = Shenma_MathType_Exacet,
            Precise = Shenma_MathType_Exacet,
            FullMatch = Shenma_MathType_Exacet,
            Broad = Shenma_MathType_Widely,
            Extensive = Shenma_MathType_Widely,
            Phrase = Shenma_MathType_GroupCore,
            PhraseMatch = Shenma_MathType_GroupCore,
            PhraseExact = Shenma_MathType_GroupExact,
            PhraseSynonym = Shenma_MathType_GroupSynonymous,
            SameMeaning = Shenma_MathType_GroupSynonymous,
            ModifiedBroad = 10,
            RelevantExpressionMatch = 11,
            HyponymMatch = 12
        }

        /// <summary>
        /// Positions run from Monitoruuid at 0 to type at 8. The codes listed on type's summary
        /// describe its contents, not positions in this enum.
        /// </summary>
        public enum MonitorColumnsEnum
        {
#pragma warning disable CS0618
            /// <summary>
            /// 监控广告位
            /// </summary>
            Monitoruuid = 0,
            Folderuuid,
            /// <summary>
            /// 文件夹ID
            /// </summary>
            Folderid,
            /// <summary>
            /// 监控ID(account,plan,group,keyword,idea)
            /// </summary>
            MonitorId,
            /// <summary>
            /// Item uuid
            /// </summary>
            uuid,
            /// <summary>
            /// ItemID
            /// </summary>
            id,
            /// <summary>
            /// 组Id
            /// </summary>
            adgroupId,
            campaignId,
            /// <summary>
            /// 监控Type(0：account,1：plan,2：group,3：keyword,4：idea)
            /// </summary>
            type
#pragma warning restore CS0618
        }

        /// <summary>
        /// Each error code is its action plus 9: Add 1 gives AddError 10, Edit 2 gives EditError
        /// 11, and Deleted 3 gives DeletedError 12.
        /// </summary>
        public enum NavigateEditType
        {
            None = 0,
            Add = 1,
            Edit = 2,
            Deleted = 3,
            AddError = 10,
            EditError = 11,
            DeletedError = 12
        }
        /// <summary>
        /// Values come in blocks of ten per entity. ShenmaEnumConvert.ConvertStatusToOnlineStatus
        /// casts the sum of an entity offset and a raw status straight to this type. For example,
        /// Group (10) plus status 2 gives 12, Shenma_Group_Effective, and KeyWord (20) plus 7 gives
        /// 27, Shenma_KeyWord_Effective. A sum with no member here, such as 20 plus 3, still casts
        /// without error and yields an unnamed value.
        /// </summary>
        public enum OnlineStatus
        {
            //推广计划状态
            [Common.AttachBinderData("暂停推广")]
            Shenma_Plan_PlanPause = 0,//推广计划暂停
            /// <summary>
            /// Plan uses offset 0, so a raw plan status is the value itself. Status 1 has no member
            /// in this block and comes out unnamed.
            /// </summary>
            [Common.AttachBinderData("推广计划预算不足")]
            Shenma_Plan_PlanBudgetNotEnough = 2,
            [Common.AttachBinderData("推广计划暂停时段")]
            Shenma_Plan_NotinSchedule = 3,
            [Common.AttachBinderData("推广中")]
            Shenma_Plan_Effective = 4,//推广中
            

            //推广组状态
            [Common.AttachBinderData("暂停推广")]
            Shenma_Group_GroupPause = 10,//推广组暂停
            /// <summary>
            /// The group block has only pause (10) and effective (12). A raw group status of 1
            /// gives 11, which has no name.
            /// </summary>
            [Common.AttachBinderData("推广中")]
            Shenma_Group_Effective = 12,//推广中


            //关键词状态
            [Common.AttachBinderData("暂停推广")]
            Shenma_KeyWord_Pause = 20,//关键词暂停
            [Common.AttachBinderData("审核中")]
            Shenma_KeyWord_Auditing = 21,//关键词审核中
            [Common.AttachBinderData("不宜推广")]
            Shenma_KeyWord_Reject = 22,//关键词被拒绝
            [Common.AttachBinderData("推广中")]
            Shenma_KeyWord_Effective = 27,//关键词推广中

            //创意状态
            [Common.AttachBinderData("暂停推广")]
            Shenma_Idea_Pause = 30,//暂停推广
            [Common.AttachBinderData("审核中")]
            Shenma_Idea_Auditing = 31,//创意审核中
            [Common.AttachBinderData("不宜推广")]
            Shenma_Idea_Reject = 32,//创意被拒绝
            [Common.AttachBinderData("推广中")]
            Shenma_Idea_Effective = 35,//推广中
            

            //子链状态
            [Common.AttachBinderData("暂停推广")]
            Shenma_Sublink_Pause = 40,//暂停推广
            [Common.AttachBinderData("审核中")]
            Shenma_Sublink_Auditing = 41,//子链审核中
            [Common.AttachBinderData("不宜推广")]
            Shenma_Sublink_Reject = 42,//子链被拒绝
            [Common.AttachBinderData("推广中")]
            Shenma_Sublink_Effective = 43,//推广中
            

            //电话状态
            [Common.AttachBinderData("暂停推广")]
            Shenma_Phone_Pause = 50,//暂停推广
            [Common.AttachBinderData("审核中")]
            Shenma_Phone_Auditing = 51,//电话审核中
            [Common.AttachBinderData("不宜推广")]
            Shenma_Phone_Reject = 52,//电话被拒绝
            [Common.AttachBinderData("推广中")]
            Shenma_Phone_Effective = 53,//推广中

            //APP状态
            [Common.AttachBinderData("暂停推广")]
            Shenma_APP_Pause = 60,//暂停推广
            [Common.AttachBinderData("审核中")]
            Shenma_APP_Auditing = 61,//APP审核中
            [Common.AttachBinderData("不宜推广")]
            Shenma_APP_Reject = 62,//APP被拒绝
            [Common.AttachBinderData("推广中")]
            Shenma_APP_Effective = 63,//推广中

            //高级APP状态
            [Common.AttachBinderData("暂停推广")]
            Shenma_AdvancedAPP_Pause = 70,//暂停推广
            /// <summary>
            /// The advanced blocks from 70 add plan-paused and group-paused codes at 3 and 4, which
            /// pushes effective to 5. For example, AdvancedAPP (70) plus 5 gives
            /// Shenma_AdvancedAPP_Effective (75).
            /// </summary>
            [Common.AttachBinderData("审核中")]
            Shenma_AdvancedAPP_Auditing = 71,//APP审核中
            [Common.AttachBinderData("不宜推广")]
            Shenma_AdvancedAPP_Reject = 72,//APP被拒绝
            [Common.AttachBinderData("所属计划暂停")]
            Shenma_AdvancedAPP_PlanPause = 73,
            [Common.AttachBinderData("所属组暂停")]
            Shenma_AdvancedAPP_GroupPause = 74,
            [Common.AttachBinderData("推广中")]
            Shenma_AdvancedAPP_Effective = 75,//推广中

            //高级Css状态
            [Common.AttachBinderData("暂停推广")]
            Shenma_AdvancedCss_Pause = 80,//暂停推广
            [Common.AttachBinderData("审核中")]
            Shenma_AdvancedCss_Auditing = 81,
            [Common.AttachBinderData("不宜推广")]
            Shenma_AdvancedCss_Reject = 82,
            [Common.AttachBinderData("所属计划暂停")]
            Shenma_AdvancedCss_PlanPause = 83,
            [Common.AttachBinderData("所属组暂停")]
            Shenma_AdvancedCss_GroupPause = 84,
            [Common.AttachBinderData("推广中")]
            Shenma_AdvancedCss_Effective = 85,//推广中

            //高级黄金创意状态
            [Common.AttachBinderData("暂停推广")]
            Shenma_AdvancedGolden_Pause = 90,//暂停推广
            /// <summary>
            /// ShenmaEnumConvert.OnlineType has no member for offset 90 or 100. The golden and
            /// image-link blocks are therefore reached only by a direct cast of the full value or
            /// by a converter call with an unnamed offset.
            /// </summary>
            [Common.AttachBinderData("审核中")]
            Shenma_AdvancedGolden_Auditing = 91,
            [Common.AttachBinderData("不宜推广")]
            Shenma_AdvancedGolden_Reject = 92,
            [Common.AttachBinderData("所属计划暂停")]
            Shenma_AdvancedGolden_PlanPause = 93,
            [Common.AttachBinderData("所属组暂停")]
            Shenma_AdvancedGolden_GroupPause = 94,
            [Common.AttachBinderData("推广中")]
            Shenma_AdvancedGolden_Effective = 95,//推广中

            //图文链状态
            [Common.AttachBinderData("暂停推广")]
            Shenma_AdvancedImgLink_Pause = 100,//暂停推广
            [Common.AttachBinderData("审核中")]
            Shenma_AdvancedImgLink_Auditing = 101,
            [Common.AttachBinderData("不宜推广")]
            Shenma_AdvancedImgLink_Reject = 102,
            [Common.AttachBinderData("所属计划暂停")]
            Shenma_AdvancedImgLink_PlanPause = 103,
            [Common.AttachBinderData("所属组暂停")]
            Shenma_AdvancedImgLink_GroupPause = 104,
            [Common.AttachBinderData("推广中")]
            Shenma_AdvancedImgLink_Effective = 105,//推广中,
            /// <summary>
            /// From 106 on, members simply count up by one to CreativeWordPause at 193, with no
            /// attached text and no per-entity blocks. ConvertStatusToOnlineStatus lands here only
            /// when offset plus status exceeds 105; for example, AdvancedCss (80) plus 26 gives
            /// PlanChildPause (106).
            /// </summary>
            PlanChildPause = 106,
            PlanChildSystemPause = 107,
            PlanNormal = 108,
            PlanPause = 109,
            GroupParentPause = 110,
            GroupNormal = 111,
            KeywordParentBidPause = 112,
            KeywordParentPause = 113,
            KeywordNormal = 114,
            KeywordPause = 115,
            IdeaParentBidPause = 116,
            IdeaPending = 117,
            IdeaNormal = 118,
            IdeaReject = 119,
            SitelinkDeleteByDelKeyword = 120,
            SitelinkParentPause = 121,
            SitelinkNormal = 122,
            SitelinkPause = 123,
            PhoneAuditing = 124,
            PhonePass = 125,
            PhoneNormal = 126,
            PhoneReject = 127,
            AppParentCreativePause = 128,
            AppParentWordPause = 129,
            AppNormal = 130,
            AppPending = 131,
            AppExtParentPause = 132,
            AppExtReject = 133,
            AppExtReroll = 134,
            AppExtNormal = 135,
            AppExtPass = 136,
            AppExtAudit = 137,
            BalanceRefusedToExamine = 138,
            BalanceWaitForExamine = 139,
            CreativeOffline = 140,
            CreativeOnline = 141,
            CustomerSuspend = 142,
            Deleted = 143,
            ECGWEFrozen = 144,
            ECGWELegalSuspension = 145,
            ECGWENormal = 146,
            ECGWESuspend = 147,
            ECGWHasBeenDeleted = 148,
            ECGWToBeDeleted = 149,
            ECIWEFrozen = 150,
            ECIWELegalSuspension = 151,
            ECIWENormal = 152,
            ECIWESuspend = 153,
            ECIWHasBeenDeleted = 154,
            ECIWToBeDeleted = 155,
            ECSWEFrozen = 156,
            ECSWELegalSuspension = 157,
            ECSWENormal = 158,
            ECSWESuspend = 159,
            ECSWHasBeenDeleted = 160,
            ECSWToBeDeleted = 161,
            Expire = 162,
            GroupExpire = 163,
            GroupSuspend = 164,
            InSuspend = 165,
            KTWEFrozen = 166,
            KTWELegalSuspension = 167,
            KTWENormal = 168,
            KTWESuspend = 169,
            KTWHasBeenDeleted = 170,
            KTWToBeDeleted = 171,
            KeywordLimited = 172,
            KeywordOffline = 173,
            KeywordOfflineForExcess = 174,
            KeywordOnline = 175,
            KeywordOnlineForExcess = 176,
            KeywordPending = 177,
            KeywordRejected = 178,
            NotBudget = 179,
            PlanExpire = 180,
            PlanNotBudget = 181,
            PlanNotWork = 182,
            PlanSuspend = 183,
            RefusedToExamine = 184,
            /// <summary>
            /// Unknown is 185, not 0. An uninitialized OnlineStatus is therefore
            /// Shenma_Plan_PlanPause (0), not Unknown.
            /// </summary>
            Unknown = 185,
            WaitForDelete = 186,
            WaitForExamine = 187,
            CreativeNormal = 188,
            CreativeParentCreativePause = 189,
            CreativeParentPause = 190,
            CreativeParentWordPause = 191,
            CreativePause = 192,
            CreativeWordPause = 193
        }


        /// <summary>
        /// This is a separate type from ShenmaEnumConvert.OnlineType despite the shared name. Its
        /// values are edit states: -1 none, 0 default, 1 add, 2 update, 3 delete, 5 conflict, 6
        /// cut-add and 7 cut-delete, with 4 unused.
        /// </summary>
        public enum OnlineType
        {
            [Common.AttachBinderData("无状态")]
            None = -1,
            [Common.AttachBinderData("默认")]
            Default = 0,
            [Common.AttachBinderData("新增")]
            Add = 1,
            [Common.AttachBinderData("修改")]
            Update = 2,
            [Common.AttachBinderData("删除")]
            Delete = 3,
            [Common.AttachBinderData("冲突")]
            Conflict = 5,
            [Common.AttachBinderData("剪切新增")]
            CutAdd = 6,
            [Common.AttachBinderData("剪切删除")]
            CutDelete = 7,
            /// <summary>
            /// Online and Static alias 0, New aliases 1, and UpdateToOnline, 已修改 and UploadOnline
            /// alias 2. The non-ASCII name is a valid C# identifier.
            /// </summary>
            Online = Default,
            Static = Default,
            New = Add,
            UpdateToOnline = Update,
            已修改 = Update,
            UploadOnline = Update,
            /// <summary>
            /// From RECOVERY on, the members take new values 8 to 16 in declaration order, with no
            /// attached text.
            /// </summary>
            RECOVERY = 8,
            One = 9,
            Two = 10,
            Three = 11,
            Four = 12,
            True = 13,
            False = 14,
            Keyword = 15,
            PC = 16
        }

        /// <summary>
        /// There are three base values, 0 to 2, each with report and export aliases, plus Detailed
        /// at 3. Because ADay, DayReport and ExportByDay are all 0, a switch can list only one of
        /// them as a case label.
        /// </summary>
        public enum Operate
        {
            ADay = 0,
            Summarize = 1,
            Statistics = 2,
            DayReport = ADay,
            ExportByDay = ADay,
            TotalReport = Summarize,
            ExportBySummarize = Summarize,
            Statistic = Statistics,
            Detailed = 3
        }
        public enum PlanColumnsEnum
        {
#pragma warning disable CS0618
            /// <summary>
            /// 搜索的Guid
            /// </summary>
            Campaignuuid = 0,
            Useruuid,
            /// <summary>
            /// 账户ID
            /// </summary>
            UserId,
            /// <summary>
            /// 推广计划ID
            /// </summary>
            CampaignId,
            /// <summary>
            /// The thirteen BackupTag members take positions 4 to 16. CpcPlanName follows at 17,
            /// with the matching entity fields after it.
            /// </summary>
            BudgetBackupTag,
            ExcludeIpsBackupTag,
            RegionTargetBackupTag,
            NegativeWordsBackupTag,
            ExactNegativeWordsBackupTag,
            ShowProbBackupTag,
            PauseBackupTag,
            JoinUnionBackupTag,
            CpcPlanNameBackupTag,
            joinContentBackupTag,
            contentPriceBackupTag,
            OfflineTimeBackupTag,
            ScheduleBackupTag,
            /// <summary>
            /// 推广计划名称
            /// </summary>
            CpcPlanName,
            /// <summary>
            /// 推广计划预算
            /// </summary>
            Budget,
            /// <summary>
            /// 推广计划地域
            /// </summary>
            RegionTarget,
            /// <summary>
            /// IP排除
            /// </summary>
            ExcludeIps,
            /// <summary>
            /// 推广计划否定关键字
            /// </summary>
            NegativeWords,
            /// <summary>
            /// 精确否定关键字
            /// </summary>
            ExactNegativeWords,
            /// <summary>
            /// 展现方式
            /// </summary>
            ShowProb,
            /// <summary>
            /// 是否暂停推广:YES/NO 0|1
            /// </summary>
            Pause,
            /// <summary>
            /// 联盟状态
            /// </summary>
            JoinUnion,
            UntionPrice,
            Status,
            Tag,
            TagBackup,
            LocalState,
            /// <summary>
            /// 创建时间
            /// </summary>
            CreateTime,
            /// <summary>
            /// 更新时间
            /// </summary>
            UpdateTime,
            /// <summary>
            /// 是否账户地域
            /// </summary>
            IsAccountRegions,
            joinContent,
            contentPrice,
            IsNew,
            /// <summary>
            /// 推广计划消费
            /// </summary>
            RCost,
            /// <summary>
            /// 推广计划平均点击价格
            /// </summary>
            RCpc,
            /// <summary>
            /// 推广计划点击数
            /// </summary>
            RClick,
            /// <summary>
            /// 推广计划展现数
            /// </summary>
            RImpression,
            /// <summary>
            /// 推广计划点击率
            /// </summary>
            RCtr,
            /// <summary>
            /// 推广计划每日下线时间
            /// </summary>
            OfflineTime,
            /// <summary>
            /// 推广时段
            /// </summary>
            Schedule,
            /// <summary>
            /// The Backup members take 44 to 56. They start with joinContent and contentPrice and
            /// put RegionTarget before ExcludeIps, so their order does not follow the tags at 4 to
            /// 16.
            /// </summary>
            joinContentBackup,
            contentPriceBackup,
            BudgetBackup,
            RegionTargetBackup,
            ExcludeIpsBackup,
            NegativeWordsBackup,
            ExactNegativeWordsBackup,
            ShowProbBackup,
            PauseBackup,
            JoinUnionBackup,
            CpcPlanNameBackup,
            OfflineTimeBackup,
            ScheduleBackup
#pragma warning restore CS0618
        }
        /// <summary>
        /// -1 marks unknown material, and the rest run 0 to 7. The multi-app and strong-style app
        /// variants are split by Android (4 and 6) and IOS (5 and 7).
        /// </summary>
        public enum ProductsType
        {
            [Common.AttachBinderData("未知物料")]
            unknown = -1,
            [Common.AttachBinderData("爆款展台")]
            BKZT = 0,
            [Common.AttachBinderData("服务预订")]
            FWYD = 1,
            [Common.AttachBinderData("星云横幅")]
            XYHF = 2,
            [Common.AttachBinderData("产品详情")]
            CPXQ = 3,
            [Common.AttachBinderData("Android多APP")]
            Android_MultAPP = 4,
            [Common.AttachBinderData("IOS多APP")]
            IOS_MultAPP = 5,
            [Common.AttachBinderData("Android-App强样式")]
            Android_AdvAPP = 6,
            [Common.AttachBinderData("IOS-App强样式")]
            IOS_AdvAPP = 7
        }
        /// <summary>
        /// 0 PC, 1 mobile, 2 both. These are the same numbers as SublinkDevice, where 2 is named
        /// All.
        /// </summary>
        public enum QualityDeviceType
        {
            PC = 0,
            Mobile = 1,
            PCAndMobile = 2
        }

        /// <summary>
        /// 0 means all, then 3, 5 and 11 for plan, group and keyword. These match Planlevel,
        /// Grouplevel and KeyWordlevel in levelOfDetails, but not ReportItemType, where plan, group
        /// and keyword are 10, 11 and 14.
        /// </summary>
        public enum QualityIdType
        {
            All = 0,
            PlanId = 3,
            GroupId = 5,
            KeywordId = 11
        }

        /// <summary>
        /// Positions 0 to 3 in declaration order.
        /// </summary>
        public enum ReportColumnsEnum
        {
#pragma warning disable CS0618
            Useruuid = 0,
            ReportType,
            DateRange,
            UpdateTime
#pragma warning restore CS0618
        }
        /// <summary>
        /// 0 yesterday, 1 last seven days, 2 last week, 3 last 30 days, 4 last month, 5 custom.
        /// From SevenDays to Custom, adding 20 gives the matching ReportType template: SevenDays
        /// (1) gives TemplateSevenDays (21) and Custom (5) gives TemplateCustom (25). Yesterday
        /// plus 20 gives TemplateAccount instead.
        /// </summary>
        public enum ReportDateType
        {
            [Common.AttachBinderData("昨天")]
            Yesterday = 0,
            [Common.AttachBinderData("最近七天")]
            SevenDays = 1,
            [Common.AttachBinderData("上周")]
            LastWeek = 2,
            [Common.AttachBinderData("最近30天")]
            ThirtyDays = 3,
            [Common.AttachBinderData("上月")]
            LastMonth = 4,
            [Common.AttachBinderData("自定义")]
            Custom = 5
        }

        /// <summary>
        /// Positions 0 to 22. Keys and ids take 0 to 8, the five metrics RCost to RCtr take 9 to
        /// 13, and names and creative text take 14 to 22.
        /// </summary>
        public enum ReportDayColumnsEnum
        {
#pragma warning disable CS0618
            /// <summary>
            /// 搜索Guid
            /// </summary>
            ReportDayuuid = 0,
            /// <summary>
            /// 账号Id
            /// </summary>
            Userid,
            Useruuid,
            /// <summary>
            /// 报告类型
            /// </summary>
            RType,
            /// <summary>
            /// 报告天数
            /// </summary>
            RDateTime,
            /// <summary>
            /// 推广计划ID
            /// </summary>
            PlanID,
            /// <summary>
            /// 推广组ID
            /// </summary>
            GroupID,
            /// <summary>
            /// 关键词ID
            /// </summary>
            KeywordID,
            /// <summary>
            /// 创意ID
            /// </summary>
            IdeaID,
            /// <summary>
            /// 消费
            /// </summary>
            RCost,
            /// <summary>
            /// 平均点击价格
            /// </summary>
            RCpc,
            /// <summary>
            /// 点击数
            /// </summary>
            RClick,
            /// <summary>
            /// 展现数
            /// </summary>
            RImpression,
            /// <summary>
            /// 点击率
            /// </summary>
            RCtr,
            /// <summary>
            /// 推广账户名称
            /// </summary>
            AccountName,
            /// <summary>
            /// 推广计划名称
            /// </summary>
            PlanName,
            /// <summary>
            /// 推广组名称
            /// </summary>
            GroupName,
            /// <summary>
            /// 关键词名称
            /// </summary>
            KeywordName,
            /// <summary>
            /// 创意标题
            /// </summary>
            IdeaTitle,
            /// <summary>
            /// 创意描述1
            /// </summary>
            IdeaDes1,
            /// <summary>
            /// 创意描述2
            /// </summary>
            IdeaDes2,
            /// <summary>
            /// 创意访问地址
            /// </summary>
            IdeaVisitUrl,
            /// <summary>
            /// 创意显示地址
            /// </summary>
            IdeaShowUrl
#pragma warning restore CS0618
        }
        /// <summary>
        /// Values are explicit and sparse: account 2, region 3, query word 6, plan 10, group 11,
        /// creative 12, keyword 14, sublink 21, phone 22, app 23, invalid click 24, AdvanceCss 25,
        /// AdvanceApp 26.
        /// </summary>
        public enum ReportItemType
        {
            AccountReport = 2,
            PlanReport = 10,
            GroupReport = 11,
            KeyWordReport = 14,
            IdeaReport = 12,
            SublinkReport = 21,
            AppReport = 23,
            PhoneReport = 22,
            AdvanceCss = 25,
            AdvanceApp = 26,
            RegionReport = 3,
            QueryWordReport = 6,
            InvalidClickReport = 24,
            /// <summary>
            /// AccountItem and Account both alias AccountReport (2), so three names share that
            /// value. All, MaterialReport and Ad add new values 27 to 29.
            /// </summary>
            AccountItem = AccountReport,
            Plan = PlanReport,
            Keyword = KeyWordReport,
            Idea = IdeaReport,
            Sublink = SublinkReport,
            App = AppReport,
            Phone = PhoneReport,
            All = 27,
            Account = AccountReport,
            MaterialReport = 28,
            Ad = 29
        }

        /// <summary>
        /// Values start at None = 1, so default(ReportLevel), which is 0, has no member. The levels
        /// then rise from account at 2 to sublink at 7.
        /// </summary>
        public enum ReportLevel
        {
            [Common.AttachBinderData("无")]
            None = 1,
            [Common.AttachBinderData("账户")]
            Account = 2,
            [Common.AttachBinderData("推广计划")]
            Plan = 3,
            [Common.AttachBinderData("推广组")]
            Group = 4,
            [Common.AttachBinderData("关键词")]
            Keyword = 5,
            [Common.AttachBinderData("创意")]
            Idea = 6,
            [Common.AttachBinderData("子链")]
            Sublink = 7
        }
        /// <summary>
        /// 1 by day and 2 summary. There is no member for 0.
        /// </summary>
        public enum ReportSummaryType
        {
            [Common.AttachBinderData("分日")]
            Day = 1,
            [Common.AttachBinderData("汇总")]
            Summary = 2
        }

        /// <summary>
        /// Data is 6 even though it is declared first. Keyword to Queryword are 1 to 5, and the
        /// template reports take 20 to 28.
        /// </summary>
        public enum ReportType
        {
            [Common.AttachBinderData("数据报告")]
            Data = 6,
            [Common.AttachBinderData("关键词报告")]
            Keyword = 1,
            [Common.AttachBinderData("创意报告")]
            Idea = 2,
            [Common.AttachBinderData("比翼报告")]
            Sublink = 3,
            [Common.AttachBinderData("地域报告")]
            Region = 4,
            [Common.AttachBinderData("搜索词报告")]
            Queryword = 5,
            [Common.AttachBinderData("账户报告")]
            TemplateAccount = 20,
            [Common.AttachBinderData("最近七天模板报告")]
            TemplateSevenDays = 21,
            [Common.AttachBinderData("上周模板报告")]
            TemplateLastWeek = 22,
            [Common.AttachBinderData("最近30天模板报告")]
            TemplateThirtyDays = 23,
            [Common.AttachBinderData("上月模板报告")]
            TemplateLastMonth = 24,
            [Common.AttachBinderData("自定义模板报告")]
            TemplateCustom = 25,
            [Common.AttachBinderData("排行榜报告")]
            TemplateTOP = 26,
            [Common.AttachBinderData("客服日报")]
            TemplateAccountDay = 27,
            [Common.AttachBinderData("客服月报")]
            TemplateAccountMonth = 28
        }
        /// <summary>
        /// 0 rotate and 1 prefer, as the attached text reads.
        /// </summary>
        public enum ShowProbType
        {
            [Common.AttachBinderData("轮选")]
            Shenma_ShowProb_Rotator = 0,
            [Common.AttachBinderData("优选")]
            Shenma_ShowProb_Preferred = 1
        }
        /// <summary>
        /// Pause is 1 and enable is 0, so default(Status) is enable. Among the aliases, True and
        /// Close mean pause, while False and 不暂停 mean enable.
        /// </summary>
        public enum Status
        {
#pragma warning disable CS0618
            /// <summary>
            /// 暂停
            /// </summary>
            [Common.AttachBinderData("暂停")]
            pause = 1,
            /// <summary>
            /// 启用
            /// </summary>
            [Common.AttachBinderData("启用")]
            enable = 0,
#pragma warning restore CS0618
            /// <summary>
            /// Nine alias names map onto the two values. Enum.Parse accepts any of them by name,
            /// but ToString on 0 or 1 may return any name sharing the value, and aliases carry no
            /// attached text.
            /// </summary>
            Normal = enable,
            Open = enable,
            StartPromote = enable,
            不暂停 = enable,
            False = enable,
            Close = pause,
            Pasue = pause,
            PausePromote = pause,
            True = pause
        }
        /// <summary>
        /// 0 PC, 1 mobile, 2 all. Only the first two carry attached text.
        /// </summary>
        public enum SublinkDevice
        {
            [Common.AttachBinderData("计算机")]
            PC = 0,
            [Common.AttachBinderData("移动设备")]
            Mobile = 1,
            All = 2
        }
        /// <summary>
        /// NotStart to NetworkFailure count 0 to 5, and the aliases reuse those numbers. Uploading
        /// is set to 6 explicitly, the next free value.
        /// </summary>
        public enum UploadState
        {
            NotStart,
            AllSuccess,
            AllFailure,
            PartFailure,
            Canceled,
            NetworkFailure,
            None = NotStart,
            StandBy = NotStart,
            Success = AllSuccess,
            Uploaded = AllSuccess,
            Total = AllFailure,
            Partial = PartFailure,
            Abort = Canceled,
            NetworkError = NetworkFailure,
            Uploading = 6
        }
        /// <summary>
        /// Values run from -1 to 2. An uninitialized field of this type is Not (0), not None (-1).
        /// </summary>
        public enum UseType
        {
            None = -1,
            Not = 0,
            Yes = 1,
            UseNotDown = 2
        }
        /// <summary>
        /// Codes are explicit and out of declaration order. 0 carries the text "-"; 1 is
        /// temporarily inactive, 2 paused, 10 qualification files not submitted, 11 rejected, 12
        /// awaiting review. 20 is zero balance, 21 insufficient balance, 22 insufficient budget,
        /// 100 normal, 101 not effective, and 102 under review.
        /// </summary>
        public enum UserStatType
        {
            [Common.AttachBinderData("-")]
            Delete = 0,
            [Common.AttachBinderData("账户暂未生效")]
            TemporarilyInactive = 1,
            [Common.AttachBinderData("资质文件尚未提交")]
            FileNotCommit = 10,
            [Common.AttachBinderData("待审核")]
            WaitAudit = 12,
            [Common.AttachBinderData("余额为 0")]
            UserStat20 = 20,
            [Common.AttachBinderData("正常生效")]
            Normal = 100,
            [Common.AttachBinderData("未生效")]
            Ineffective = 101,
            [Common.AttachBinderData("审核中")]
            Audit = 102,
            [Common.AttachBinderData("审核拒绝")]
            Reject = 11,
            [Common.AttachBinderData("余额不足")]
            NoBalance = 21,
            [Common.AttachBinderData("账户被暂停")]
            Pause = 2,
            [Common.AttachBinderData("预算不足")]
            NoBudget = 22
        }
        /// <summary>
        /// 搜索词报告颗粒度枚举
        /// </summary>
        public enum levelOfDetails
        {
            /// <summary>
            /// Planlevel has no explicit value and so is Accountlevel + 1 = 3. Sublink, phone, app,
            /// AdvApp and AdvCss levels (21, 22, 23, 26, 25) equal the matching ReportItemType
            /// values; plan, group, keyword and idea levels (3, 5, 11, 7) do not. For example,
            /// KeyWordlevel (11) cast to ReportItemType gives GroupReport.
            /// </summary>
            Accountlevel = 2,
            Planlevel,
            Grouplevel = 5,
            KeyWordlevel = 11,
            Idealevel = 7,
            Sublinklevel = 21,
            Applevel = 23,
            Phonelevel = 22,
            AdvApplevel = 26,
            AdvCsslevel = 25,
            QueryWordlevel = 12
        }

        /// <summary>
        /// 暂停状态（关键词）: 0 启用, 1 暂停; the other names are the ones callers use for the same two values.
        /// </summary>
        public enum PauseStatus
        {
            /// <summary>
            /// These are the same numbers as Status.enable and Status.pause, so a cast between the
            /// two types keeps the meaning. The default value is Normal.
            /// </summary>
            [Common.AttachBinderData("启用")]
            Normal = 0,
            [Common.AttachBinderData("暂停")]
            Pause = 1,
            No = Normal,
            Yes = Pause,
            启用 = Normal,
            暂停 = Pause
        }

        /// <summary>
        /// 关键词出价比例类型: 0 默认, 1 固定出价, 2 按比例; the other names are the ones callers use for the same values.
        /// </summary>
        public enum PriceRatioType
        {
            /// <summary>
            /// The three Chinese aliases reuse 0, 1 and 2 in declaration order and carry no
            /// attached text. weighted is another name for 2.
            /// </summary>
            [Common.AttachBinderData("默认")]
            Default = 0,
            [Common.AttachBinderData("固定")]
            FixedPrice = 1,
            [Common.AttachBinderData("比例")]
            Radio = 2,
            weighted = Radio,
            推广地区 = Default,
            业务层级 = FixedPrice,
            推广对象 = Radio
        }

        /// <summary>
        /// 标签类型
        /// </summary>
        public enum TabType
        {
            /// <summary>
            /// Values follow position: None is 0, Keyword 1 and Creative 2, so an uninitialized
            /// field reads as None.
            /// </summary>
            [Common.AttachBinderData("默认")]
            None,
            [Common.AttachBinderData("关键词")]
            Keyword,
            [Common.AttachBinderData("创意")]
            Creative
        }


    }
}
