/*
 * Gathers the enum types used across the program: most are nested in BaiduEnum, and the tree-node
 * ones sit in TreeEnum under a second namespace. Some are codes with fixed integers, many tagged
 * with AttachBinderData to carry a display label. Others are column-name lists whose members take
 * implicit values 0, 1, 2 in declaration order, and the rest are states for downloads, uploads,
 * edits and navigation. Mapping a number or label back to a member is not always one to one,
 * because OnlineStatus repeats labels and StatusType gives one value several names.
 */
using System;
using Pro.Common;
using Pro.Common.Attributes;

namespace Pro.GallaLor.MyEnum
{
    /// <summary>
    /// 百度枚举集合header
    /// </summary>
    public class BaiduEnum
    {

        /// <summary>
        /// 属性错误码e
        /// </summary>
        public enum ErrorCode
        {
            /// <summary>
            /// 正常
            /// </summary>
            [AttachBinderData("正常")]
            Succeed = 0,
            /// <summary>
            /// 失败
            /// </summary>
            [AttachBinderData("失败")]
            Error = 1,
            /// <summary>
            /// 上传失败
            /// </summary>
            [AttachBinderData("上传失败")]
            UploadFailed = 2000,
            /// <summary>
            /// 关键词名重复
            /// </summary>
            KeywordNameRepeat = 1000,
            /// <summary>
            /// 创意名重复
            /// </summary>
            IdeaNameRepeat = 1001,
            /// <summary>
            /// 推广组名重复
            /// </summary>
            GroupNameRepeat = 1002,
            /// <summary>
            /// 推广计划名重复
            /// </summary>
            PlanNameRepeat = 1003
        }
        /// <summary>
        /// 创意在线状态
        /// </summary>
        public enum OnlineStatus
        {
            #region 创意在线
            /// <summary>
            /// 无效属性
            /// </summary>
            [AttachBinderData("无效属性")]
            Baidu_OnlineStatus_0 = 0,
            /// <summary>
            /// 有效
            /// </summary>
            [AttachBinderData("有效")]
            Baidu_OnlineStatus_21 = 21,
            /// <summary>
            /// 处于暂停时段
            /// </summary>
            [AttachBinderData("处于暂停时段")]
            Baidu_OnlineStatus_22 = 22,
            /// <summary>
            /// 暂停推广
            /// </summary>
            [AttachBinderData("暂停推广")]
            Baidu_OnlineStatus_23 = 23,
            /// <summary>
            /// 推广计划预算不足
            /// </summary>
            [AttachBinderData("推广计划预算不足")]
            Baidu_OnlineStatus_24 = 24,
            /// <summary>
            /// 账户预算不足
            /// </summary>
            [AttachBinderData("账户预算不足")]
            Baidu_OnlineStatus_25 = 25,
            /// <summary>
            /// 有效
            /// </summary>
            [AttachBinderData("有效")]
            Baidu_OnlineStatus_31 = 31,
            /// <summary>
            /// 暂停推广
            /// </summary>
            [AttachBinderData("暂停推广")]
            Baidu_OnlineStatus_32 = 32,
            /// <summary>
            /// 推广计划暂停推广
            /// </summary>
            [AttachBinderData("推广计划暂停推广")]
            Baidu_OnlineStatus_33 = 33,
            /// <summary>
            /// 有效-移动url审核中
            /// </summary>
            [AttachBinderData("有效-移动url审核中")]
            Baidu_OnlineStatus_40 = 40,
            /// <summary>
            /// 有效
            /// </summary>
            [AttachBinderData("有效")]
            Baidu_OnlineStatus_41 = 41,
            /// <summary>
            /// 暂停推广
            /// </summary>
            [AttachBinderData("暂停推广")]
            Baidu_OnlineStatus_42 = 42,
            /// <summary>
            /// 不宜推广
            /// </summary>
            [AttachBinderData("不宜推广")]
            Baidu_OnlineStatus_43 = 43,
            /// <summary>
            /// 搜索无效
            /// </summary>
            [AttachBinderData("搜索无效")]
            Baidu_OnlineStatus_44 = 44,
            /// <summary>
            /// 待激活
            /// </summary>
            [AttachBinderData("待激活")]
            Baidu_OnlineStatus_45 = 45,
            /// <summary>
            /// 审核中
            /// </summary>
            [AttachBinderData("审核中")]
            Baidu_OnlineStatus_46 = 46,
            /// <summary>
            /// 搜索量过低
            /// </summary>
            [AttachBinderData("搜索量过低")]
            Baidu_OnlineStatus_47 = 47,
            /// <summary>
            /// 部分无效
            /// </summary>
            [AttachBinderData("部分无效")]
            Baidu_OnlineStatus_48 = 48,
            /// <summary>
            /// 计算机搜索无效
            /// </summary>
            [AttachBinderData("计算机搜索无效")]
            Baidu_OnlineStatus_49 = 49,
            /// <summary>
            /// 移动搜索无效
            /// </summary>
            [AttachBinderData("移动搜索无效")]
            Baidu_OnlineStatus_50 = 50,
            /// <summary>
            /// 有效
            /// </summary>
            [AttachBinderData("有效")]
            Baidu_OnlineStatus_51 = 51,
            /// <summary>
            /// 暂停推广
            /// </summary>
            [AttachBinderData("暂停推广")]
            Baidu_OnlineStatus_52 = 52,
            /// <summary>
            /// 不宜推广
            /// </summary>
            [AttachBinderData("不宜推广")]
            Baidu_OnlineStatus_53 = 53,
            /// <summary>
            /// 待激活
            /// </summary>
            [AttachBinderData("待激活")]
            Baidu_OnlineStatus_54 = 54,
            /// <summary>
            /// 审核中
            /// </summary>
            [AttachBinderData("审核中")]
            Baidu_OnlineStatus_55 = 55,
            /// <summary>
            /// 部分无效
            /// </summary>
            [AttachBinderData("部分无效")]
            Baidu_OnlineStatus_56 = 56,
            /// <summary>
            /// 有效-移动url审核中
            /// </summary>
            [AttachBinderData("有效-移动url审核中")]
            Baidu_OnlineStatus_57 = 57,
            /// <summary>
            /// 有效
            /// </summary>
            [AttachBinderData("有效")]
            Baidu_OnlineStatus_61 = 61,
            /// <summary>
            /// 暂停推广
            /// </summary>
            [AttachBinderData("暂停推广")]
            Baidu_OnlineStatus_62 = 62,
            /// <summary>
            /// 不宜推广
            /// </summary>
            [AttachBinderData("不宜推广")]
            Baidu_OnlineStatus_63 = 63,
            /// <summary>
            /// 待激活
            /// </summary>
            [AttachBinderData("待激活")]
            Baidu_OnlineStatus_64 = 64,
            /// <summary>
            /// 审核中
            /// </summary>
            [AttachBinderData("审核中")]
            Baidu_OnlineStatus_65 = 65
            #endregion
        };
        /// <summary>
        /// 操作状态
        /// </summary>
        public enum OnlineType
        {
            /// <summary>
            /// 无状态
            /// </summary>
            [AttachBinderData("无状态")]
            None = -1,
            /// <summary>
            /// 默认
            /// </summary>
            [AttachBinderData("默认")]
            Default = 0,
            /// <summary>
            /// 新增
            /// </summary>
            [AttachBinderData("新增")]
            Add = 1,
            /// <summary>
            /// 修改
            /// </summary>
            [AttachBinderData("修改")]
            Update = 2,
            /// <summary>
            /// 删除
            /// </summary>
            [AttachBinderData("删除")]
            Delete = 3,
            /// <summary>
            /// 冲突
            /// </summary>
            [AttachBinderData("冲突")]
            Conflict = 5,
            /// <summary>
            /// 剪切新增
            /// </summary>
            [AttachBinderData("剪切新增")]
            CutAdd = 6,
            /// <summary>
            /// 剪切删除
            /// </summary>
            [AttachBinderData("剪切删除")]
            CutDelete = 7
        }
        /// <summary>
        /// 显示方式
        /// </summary>
        ///<remarks>
        ///Baidu_ShowProb_Preferred, //优选
        ///Baidu_ShowProb_Rotator    //轮替
        ///</remarks>
        public enum ShowProbType
        {
            /// <summary>
            /// 优选
            /// </summary>
            [AttachBinderData("优选")]
            Baidu_ShowProb_Preferred = 1,
            /// <summary>
            /// 轮替
            /// </summary>
            [AttachBinderData("轮替")]
            Baidu_ShowProb_Rotator = 2
        }
        /// <summary>
        /// 匹配模式
        /// </summary>
        ///<remarks>
        ///Baidu_MathType_None=0,         //未知数据
        ///Baidu_MathType_Exacet=1,       //精确匹配
        ///Baidu_MathType_GroupSynonymous=21,//短语-同义包含
        ///Baidu_MathType_GroupExact=22,    //短语-精确包含
        ///Baidu_MathType_GroupCore=23,     //短语-核心包含
        ///Baidu_MathType_Widely=3,         //广泛匹配
        ///</remarks>
        public enum MatchType
        {
            /// <summary>
            /// 未知数据
            /// </summary>
            [AttachBinderData("未知数据")]
            Baidu_MathType_None = 0,
            /// <summary>
            /// 精确匹配
            /// </summary>
            [AttachBinderData("精确匹配")]
            Baidu_MathType_Exacet = 1,
            /// <summary>
            /// 短语-同义包含
            /// </summary>
            [AttachBinderData("短语-同义包含")]
            Baidu_MathType_GroupSynonymous = 21,
            /// <summary>
            /// 短语-精确包含
            /// </summary>
            [AttachBinderData("短语-精确包含")]
            Baidu_MathType_GroupExact = 22,
            /// <summary>
            /// 短语-核心包含 
            /// </summary>
            [AttachBinderData("短语-核心包含")]
            Baidu_MathType_GroupCore = 23,
            /// <summary>
            /// 广泛匹配
            /// </summary>
            [AttachBinderData("广泛匹配")]
            Baidu_MathType_Widely = 3

        }
        /// <summary>
        /// 选择设备
        /// </summary>
        public enum DevicePreference
        {
            /// <summary>
            /// 全部设备
            /// </summary>
            [AttachBinderData("全部设备")]
            Integrated = 0,
            /// <summary>
            /// 移动设备优先
            /// </summary>
            [AttachBinderData("移动设备优先")]
            Mobile = 1
        }

        /// <summary>
        /// 在线状态
        /// </summary>
        public enum Status
        {
            /// <summary>
            /// 暂停
            /// </summary>
            [AttachBinderData("暂停")]
            pause = 1,
            /// <summary>
            /// 启用
            /// </summary>
            [AttachBinderData("启用")]
            enable = 0
        };

        /// <summary>
        /// 合作方式
        /// </summary>
        public enum JoinUnion
        {
            /// <summary>
            /// 不参与合作推广
            /// </summary>
            No = 0,
            /// <summary>
            /// 参与合作推广
            /// </summary>
            Yes = 1
        }

        /// <summary>
        /// 使用状态
        /// </summary>
        public enum UseType
        {
            /// <summary>
            /// None is -1 and Not is 0, so default(UseType) is Not, not None. A field that is never
            /// set reads as Not.
            /// </summary>
            None = -1,
            /// <summary>
            /// 不使用
            /// </summary>
            Not = 0,
            /// <summary>
            /// 使用
            /// </summary>
            Yes = 1,
            /// <summary>
            /// 仅使用未下载
            /// </summary>
            UseNotDown = 2
        }

        /// <summary>
        /// 流量卡设备标识
        /// </summary>
        public enum SublinkDevice
        {
            /// <summary>
            /// 计算机
            /// </summary>
            [AttachBinderData("计算机")]
            PC = 0,
            /// <summary>
            /// 移动设备
            /// </summary>
            [AttachBinderData("移动设备")]
            Mobile = 1
        };

        /// <summary>
        /// 关键词表CoulmnName枚举
        /// </summary>
        public enum KeyWordColumnsEnum
        {
            /// <summary>
            /// No member has an explicit value, so each takes its position from 0 (KeyWorduuid 0,
            /// PriceBackupTag 1, and so on), and inserting or moving one shifts every later value.
            /// Names keep their mixed case (keywordId, keyword, destinationUrl), so string
            /// comparisons against them must match case.
            /// </summary>
            KeyWorduuid,
            PriceBackupTag,
            destinationUrlBackupTag,
            MatchTypeBackupTag,
            PauseBackupTag,
            IsGroupPriceBackupTag,
            Campaignuuid,
            CampaignId,
            AdgroupId,
            Adgroupuuid,
            keywordId,
            keyword,
            Price,
            destinationUrl,
            MatchType,
            Pause,
            Status,
            quality,
            Tag,
            TagBackup,
            LocalState,
            CreateTime,
            UpdateTime,
            IsNew,
            IsGroupPrice,
            IsShow,
            RCost,
            RCpc,
            RClick,
            RImpression,
            RCtr,
            /// <summary>
            /// Each backup member pairs with a ...BackupTag member at the top, from PriceBackup
            /// with PriceBackupTag down to IsGroupPriceBackup with IsGroupPriceBackupTag.
            /// </summary>
            PriceBackup,
            destinationUrlBackup,
            MatchTypeBackup,
            PauseBackup,
            IsGroupPriceBackup
        }
        /// <summary>
        /// 创意表CoulmnName枚举
        /// </summary>
        public enum IdeaColumnsEnum
        {
            /// <summary>
            /// Numbered from 0 by position, like KeyWordColumnsEnum, but the same name can land on
            /// a different integer. Campaignuuid is 6 in KeyWordColumnsEnum but 8 here, because
            /// CampaignId comes first in this list.
            /// </summary>
            creativeuuid,
            Description1BackupTag,
            Description2BackupTag,
            TitleBackupTag,
            VisitUrlBackupTag,
            ShowUrlBackupTag,
            PauseBackupTag,
            CampaignId,
            Campaignuuid,
            AdgroupId,
            Adgroupuuid,
            creativeId,
            Title,
            Description1,
            Description2,
            VisitUrl,
            ShowUrl,
            Pause,
            Status,
            Tag,
            TagBackup,
            LocalState,
            CreateTime,
            UpdateTime,
            IsNew,
            RCost,
            RCpc,
            RClick,
            RImpression,
            RCtr,
            /// <summary>
            /// The six backup columns match the six ...BackupTag members at the top,
            /// Description1BackupTag through PauseBackupTag.
            /// </summary>
            Description1Backup,
            Description2Backup,
            TitleBackup,
            VisitUrlBackup,
            ShowUrlBackup,
            PauseBackup
        }
        /// <summary>
        /// 组表CoulmnName枚举
        /// </summary>
        public enum GroupColumnsEnum
        {
            /// <summary>
            /// Comments between members do not affect numbering: Adgroupuuid is 0,
            /// AdgroupNameBackupTag is 1, and the rest follow without gaps.
            /// </summary>
            Adgroupuuid,
            //字段名称
            AdgroupNameBackupTag,
            MaxPriceBackupTag,
            PauseBackupTag,
            NegativeWordsBackupTag,
            ExactNegativeWordsBackupTag,
            AdgroupId,
            //推广计划
            Campaignuuid,
            CampaignId,
            //推广组属性
            AdgroupName,
            MaxPrice,
            NegativeWords,
            ExactNegativeWords,
            Pause,
            Status,
            //其他
            Tag,
            TagBackup,
            LocalState,
            //网络//
            CreateTime,
            UpdateTime,
            RCost,
            RCpc,
            RClick,
            RImpression,
            RCtr,
            IsNew,
            /// <summary>
            /// The backup columns are not in the order of their tags above.
            /// ExactNegativeWordsBackup comes before NegativeWordsBackup, and MaxPriceBackup comes
            /// after both, so tags and backups cannot be paired by offset.
            /// </summary>
            AdgroupNameBackup,
            ExactNegativeWordsBackup,
            NegativeWordsBackup,
            MaxPriceBackup,
            PauseBackup
        }
        /// <summary>
        /// 推广计划表CoulmnName枚举
        /// </summary>
        public enum PlanColumnsEnum
        {
            /// <summary>
            /// The ...BackupTag members run from BudgetBackupTag at 4 to ScheduleBackupTag at 16.
            /// </summary>
            Campaignuuid,
            Useruuid,
            UserId,
            CampaignId,
            //1.0 主要属性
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
            CpcPlanName,
            Budget,
            RegionTarget,
            ExcludeIps,
            NegativeWords,
            ExactNegativeWords,
            ShowProb,
            Pause,
            JoinUnion,
            UntionPrice,
            Status,
            Tag,
            TagBackup,
            LocalState,
            CreateTime,
            UpdateTime,
            IsAccountRegions,
            joinContent,
            contentPrice,
            IsNew,
            //网络
            RCost,
            RCpc,
            RClick,
            RImpression,
            RCtr,
            OfflineTime,
            Schedule,
            /// <summary>
            /// Thirteen backup columns follow, one for each of the thirteen ...BackupTag members.
            /// They start with joinContentBackup and contentPriceBackup rather than following the
            /// tag order.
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
        }
        /// <summary>
        /// 账户表CoulmnName枚举
        /// </summary>
        public enum AccountColumnsEnum
        {
            /// <summary>
            /// Budget, RegionTarget and ExcludeIps each have a ...BackupTag member near the top and
            /// a ...Backup member at the end.
            /// </summary>
            Useruuid,
            //用户定制项
            BudgetBackupTag,
            RegionTargetBackupTag,
            ExcludeIpsBackupTag,
            /// <summary>
            /// 用户自定义标签
            /// </summary>
            UserSID,
            //用户属性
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
            //系统属性
            CreateTime,
            Tag,
            TagBackup,
            LocalState,
            UpdateTime,
            //网络//
            RCost,
            RCpc,
            RClick,
            RImpression,
            RCtr,
            DailyPriceModTimes,
            BudgetBackup,
            RegionTargetBackup,
            ExcludeIpsBackup
        }
        /// <summary>
        /// 推广计划对应的地域定向
        /// </summary>
        public enum RegionTarget
        {
            /// <summary>
            /// Regions are spaced in steps of 1000 with gaps (no 6000 or 7000), then jump to
            /// 200000, 300000 and 9999999. A value therefore cannot be turned into a region by
            /// dividing or indexing, so check it with Enum.IsDefined. shanxi and shanxi1 are
            /// separate members with different values.
            /// </summary>
            beijing = 1000,
            shanghai = 2000,
            tianjin = 3000,
            guangdong = 4000,
            fujian = 5000,
            hainan = 8000,
            anhui = 9000,
            guizhou = 10000,
            gansu = 11000,
            guangxi = 12000,
            hebei = 13000,
            henan = 14000,
            heilongjiang = 15000,
            hubei = 16000,
            hunan = 17000,
            jilin = 18000,
            jiangsu = 19000,
            jiangxi = 20000,
            liaoning = 21000,
            neimenggu = 22000,
            ningxia = 23000,
            qinghai = 24000,
            shandong = 25000,
            shanxi = 26000,
            shanxi1 = 27000,
            sichuan = 28000,
            xizang = 29000,
            xinjiang = 30000,
            yunnan = 31000,
            zhejiang = 32000,
            chongqing = 33000,
            xianggang = 34000,
            taiwan = 35000,
            aomen = 36000,
            riben = 200000,
            other = 300000,
            all = 9999999
        };
        /// <summary>
        /// 预算类型
        /// </summary>
        public enum BudgetType
        {
            /// <summary>
            /// BudgetType and AccountBudgetType carry the same numbers under differently cased
            /// names. They are distinct types, so converting between them needs an explicit cast.
            /// </summary>
            NONE = 0,
            DAY = 1,
            WEEK = 2
        };
        /// <summary>
        /// 账户预算类型
        /// </summary>
        public enum AccountBudgetType
        {
            None = 0,
            Day = 1,
            Week = 2
        }
        /// <summary>
        /// 浏览模式
        /// </summary>
        public enum LevelOfDetails
        {
            /// <summary>
            /// The values are explicit and out of sequence, and they are not bit flags. Plan |
            /// Group is 3 | 5 = 7, which reads back as Idea.
            /// </summary>
            Account = 2,
            Plan = 3,
            Group = 5,
            Idea = 7,
            KeywordId = 11,
            IdeaAndKeywordId = 12,
            WordId = 6
        };

        /// <summary>
        /// 匹配模式
        /// </summary>
        public enum KrMatchType
        {
            /// <summary>
            /// Only Exact has an explicit value, so the rest follow on: Widrly 2, Group_Synonymous
            /// 3, Group_Exact 4, Group_Core 5. These differ from MatchType, where broad is 3 and
            /// the phrase modes are 21 to 23, so casting a value straight between the two changes
            /// its meaning.
            /// </summary>
            Exact = 1,
            Widrly,
            Group_Synonymous,
            Group_Exact,
            Group_Core
        }

        /// <summary>
        /// 设备类型
        /// </summary>
        public enum KrDeviceType
        {
            /// <summary>
            /// Numbered 0 to 3 in order, so All is the default value.
            /// </summary>
            All,
            PC,
            Wireless,
            BaiduZD
        }

        /// <summary>
        /// 账户状态枚举
        /// </summary>
        public enum AccountDownState
        {
            /// <summary>
            /// NotStart is 0, the value of an unset field. DownSuccess is 1 and DownFailure 2, the
            /// step-specific failures run from GetFileIDFailure 3 to DownMobileSublinkFailure 12,
            /// and DownCancel is 13.
            /// </summary>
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
            DownCancel
        }
        /// <summary>
        /// 上传状态
        /// </summary>
        public enum UploadState
        {
            /// <summary>
            /// 没有开始
            /// </summary>
            NotStart,
            /// <summary>
            /// 全部上传成功
            /// </summary>
            AllSuccess,
            /// <summary>
            /// 全部上传失败
            /// </summary>
            AllFailure,
            /// <summary>
            /// 有部分失败
            /// </summary>
            PartFailure,
            /// <summary>
            /// 取消了上传
            /// </summary>
            Canceled
        }
        /// <summary>
        /// The detail items in report
        /// </summary>
        public enum ReportItemType
        {
            /// <summary>
            /// 账户
            /// </summary>
            Account = 2,
            /// <summary>
            /// 推广计划
            /// </summary>
            Plan = 10,
            /// <summary>
            /// 推广组
            /// </summary>
            Group = 11,
            /// <summary>
            /// 关键词
            /// </summary>
            Keyword = 14,
            /// <summary>
            /// Word is 9 and sits among explicitly numbered members out of numeric order. Only its
            /// value matters, not its position.
            /// </summary>
            Word = 9,
            /// <summary>
            /// 创意
            /// </summary>
            Idea = 12,
            /// <summary>
            /// 地域
            /// </summary>
            Region = 3,
            /// <summary>
            /// 查询词
            /// </summary>
            Queryword = 6,
            /// <summary>
            /// 关键词——匹配模式对
            /// </summary>
            Pair = 15,
            /// <summary>
            /// 流量卡
            /// </summary>
            Sublink = 21,
            /// <summary>
            /// SecondRegion is 5 even though it is declared between Sublink 21 and HistoryRank 38,
            /// since every value here is explicit.
            /// </summary>
            SecondRegion = 5,
            /// <summary>
            /// 关键词历史推广排名
            /// </summary>
            HistoryRank = 38
        }

        /// <summary>
        /// 操作类型
        /// </summary>
        public enum Operate
        {
            /// <summary>
            /// 一天
            /// </summary>
            ADay,
            /// <summary>
            /// 汇总
            /// </summary>
            Summarize,
            /// <summary>
            /// Statistics follows Summarize and takes the value 2.
            /// </summary>
            Statistics
        };
        /// <summary>
        ///  IdType(账户1期只支持查池里面的文件,推广计划到创意2期支持)
        /// </summary>
        public enum IdType
        {
            /// <summary>
            /// 与数据库id行对应
            /// </summary>
            Plan = 3,
            /// <summary>
            /// Plan 3, Group 5, Keyword 11 and Idea 7 equal the matching LevelOfDetails values, and
            /// QualityIdType below casts from these, so changing one here changes QualityIdType
            /// too. Sublink 12 shares its number with LevelOfDetails.IdeaAndKeywordId.
            /// </summary>
            Group = 5,
            Keyword = 11,
            Idea = 7,
            Sublink = 12
        }

        /// <summary>
        /// 改变类型
        /// </summary>
        public enum ChangedType
        {
            /// <summary>
            /// Starts at 1, so 0, the default of an unset field, is no member. PlanAdd 1 through
            /// ItemModify 9 run in threes of add, delete and modify.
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
        };

        /// <summary>
        /// 列状态
        /// </summary>
        public enum ColumnState
        {
            /// <summary>
            /// ColumnState and EditState have identical members and values but are separate types,
            /// so one cannot be assigned to the other without a cast.
            /// </summary>
            UnChanged = 0,
            Changed = 1
        }

        /// <summary>
        /// 编辑状态
        /// </summary>
        public enum EditState
        {
            UnChanged = 0,
            Changed = 1
        }

        /// <summary>
        /// 财务类型
        /// </summary>
        public enum FinancialType
        {
            /// <summary>
            /// No member is 0, so default(FinancialType) is not a defined value.
            /// </summary>
            Phoenix = 1,
            Network = 2
        }

        /// <summary>
        /// 导航编辑类型
        /// </summary>
        public enum NavigateEditType
        {
            /// <summary>
            /// Each error member is its operation value plus 9: Add 1 becomes AddError 10, Edit 2
            /// becomes EditError 11, and Deleted 3 becomes DeletedError 12.
            /// </summary>
            None = 0,
            Add = 1,
            Edit = 2,
            Deleted = 3,
            AddError = 10,
            EditError = 11,
            DeletedError = 12
        }

        /// <summary>
        /// 文件夹枚举
        /// </summary>
        public enum FolderColumnsEnum
        {
            /// <summary>
            /// The trailing comma after FolderId is allowed by C# and adds no member.
            /// </summary>
            Folderuuid,
            FolderId,
        };
        /// <summary>
        /// 监控操作类型
        /// </summary>
        public enum MonitorColumnsEnum
        {
            /// <summary>
            /// Numbered by position from Monitoruuid 0 to type 8.
            /// </summary>
            Monitoruuid,
            Folderuuid,
            Folderid,
            MonitorId,
            /// <summary>
            /// uuid,具体的是账户、推广计划、推广组、创意、关键词对应的uuid 
            /// </summary>
            uuid,
            id,
            adgroupId,
            campaignId,
            type
        };
        /// <summary>
        /// 报告枚举
        /// </summary>
        public enum ReportColumnsEnum
        {
            Useruuid,
            ReportType,
            DateRange,
            UpdateTime
        };
        /// <summary>
        /// 报告日数据枚举
        /// </summary>
        public enum ReportDayColumnsEnum
        {
            /// <summary>
            /// Numbered from ReportDayuuid 0 to IdeaShowUrl 22. RCost to RCtr reuse names from the
            /// other column enums with different values, for example RCost is 9 here but 26 in
            /// KeyWordColumnsEnum.
            /// </summary>
            ReportDayuuid,
            Userid,
            Useruuid,
            RType,
            RDateTime,
            PlanID,
            GroupID,
            KeywordID,
            IdeaID,
            RCost,
            RCpc,
            RClick,
            RImpression,
            RCtr,
            AccountName,
            PlanName,
            GroupName,
            KeywordName,
            IdeaTitle,
            IdeaDes1,
            IdeaDes2,
            IdeaVisitUrl,
            IdeaShowUrl
        };
        /// <summary>
        /// 高级检索模板枚举
        /// </summary>
        public enum AdvanceSearchColumnsEnum
        {
            /// <summary>
            /// Names keep the case shown (templatename, strWhere, createtime). Enum.Parse matches
            /// them case-sensitively unless ignoreCase is passed.
            /// </summary>
            AdvanceSearchuuid,
            templatename,
            strWhere,
            createtime
        };
        /// <summary>
        /// 质量度查询设备类型
        ///</summary>
        public enum QualityIdType
        {
            /// <summary>
            /// Takes its values from IdType by cast, giving All 0, PlanId 3, GroupId 5 and
            /// KeywordId 11. All, at 0, is also the default.
            /// </summary>
            All = 0x0,
            PlanId = (int)IdType.Plan,
            GroupId = (int)IdType.Group,
            KeywordId = (int)IdType.Keyword
        };
        /// <summary>
        /// 关键词质量分数设备类型
        /// </summary>
        public enum QualityDeviceType
        {
            /// <summary>
            /// PC is 0, Mobile 1 and PCAndMobile 2. PCAndMobile is its own value, not PC | Mobile,
            /// which would give 1.
            /// </summary>
            PC = 0,
            Mobile,
            PCAndMobile
        };

        /// <summary>
        /// eQueryMethod:区分搜索关键字、网址,url即网址
        /// value:搜索的词或网址
        /// 搜索指定网址的推广计划,目前不支持推广组的搜索,默认为word
        /// </summary>
        public enum QueryType
        {
            /// <summary>
            /// 搜索计划 指定关键词
            /// </summary>
            word = 1,
            /// <summary>
            /// 搜索计划 指定URL
            /// </summary>
            url
        }
    }

}

namespace Pro.Model.Enum
{
    /// <summary>
    /// 树节点
    /// </summary>
    public partial class TreeEnum
    {
        /// <summary>
        /// 错误类别
        /// </summary>
        public enum ErrorType
        {
            /// <summary>
            /// Error follows None and takes the value 1.
            /// </summary>
            None = 0,
            Error
        };
        /// <summary>
        /// 状体枚举
        /// </summary>
        public enum StateType
        {
            /// <summary>
            /// The values -1 to 5 match BaiduEnum.OnlineType for None through Conflict, so casting
            /// between the two keeps those meanings. NoChildrenIsOpend, at 100, stays clear of
            /// them.
            /// </summary>
            None = -1,     //未知
            Default = 0,   //默认
            Add = 1,       //新增
            Update = 2,    //修改
            Delete = 3,    //删除
            Conflict = 5,  //冲突
            NoChildrenIsOpend = 100, //展开时没有子节点
            /// <summary>
            /// Null is an alias for None (-1), not a separate state. Enum.ToString on -1 may return
            /// either name.
            /// </summary>
            Null = None
        };

        /// <summary>
        /// status 用于查询树上的状态枚举
        /// </summary>
        public enum StatusType
        {
            /// <summary>
            /// Three names alias 1 and three alias 0, each with the same label as its base. Because
            /// names share values, Enum.ToString and Enum.GetName on 1 or 0 may return any of them,
            /// so compare values rather than names.
            /// </summary>
            [AttachBinderData("暂停")]
            Status_Pause = 1,
            /// <summary>
            /// Enabled is 0, so default(StatusType) reads as enabled. This matches
            /// BaiduEnum.Status, where enable is also 0 and pause 1.
            /// </summary>
            [AttachBinderData("启用")]
            Status_Enabled = 0,
            [AttachBinderData("暂停")]
            Pause = Status_Pause,
            [AttachBinderData("暂停")]
            pause = Status_Pause,
            [AttachBinderData("暂停")]
            UnEnable = Status_Pause,
            [AttachBinderData("启用")]
            Enable = Status_Enabled,
            [AttachBinderData("启用")]
            normal = Status_Enabled,
            [AttachBinderData("启用")]
            Begin = Status_Enabled
        }
    }
}
