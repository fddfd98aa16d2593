using Pro.Common;

namespace Pro.BidQH360.Enum
{
    /// <summary>
    /// 360 platform enumerations stored in the bid database (values are stored as numbers, so
    /// keep them as they are).
    /// </summary>
    public class QH360Enum
    {
        /// <summary>
        /// 启用/暂停状态（计划、组、关键词）
        /// </summary>
        public enum PauseStatus : long
        {
            [AttachBinderData("启用")]
            Online = 0,
            [AttachBinderData("暂停")]
            Pause = 1,
            OK = Online,
            Active = Online,
            StartStatus = Online,
            NeedStart = Online,
            NeedPause = Pause,
            PauseStatus = Pause,
            Resume = Online,
            Stop = Pause,
        }

        /// <summary>
        /// 在线状态（PC 与移动）; 9999 marks a status the platform sent that has no member.
        /// </summary>
        public enum OnlineStatus : long
        {
            [AttachBinderData("有效")]
            OK = 0,
            Valid = OK,
            QH360_KeyWord_Effective = OK,
            [AttachBinderData("暂停")]
            Pause = 1,
            Paused = Pause,
            Is_Paused = Pause,
            QH360_KeyWord_Pause = Pause,
            [AttachBinderData("无效")]
            Fail = 2,
            [AttachBinderData("离线")]
            Offline = 3,
            [AttachBinderData("审核中")]
            UnderReview = 4,
            Auditing_Online = UnderReview,
            QH360_KeyWord_Pending = UnderReview,
            [AttachBinderData("计划暂停")]
            CampaignPause = 5,
            [AttachBinderData("推广组受限")]
            GroupLimit = 6,
            [AttachBinderData("关键词暂停")]
            KeywordPause = 7,
            [AttachBinderData("排除其他")]
            Exclude_Other = 8,
            [AttachBinderData("资源不足")]
            Resource_Insufficient = 9,
            [AttachBinderData("移动推广组受限")]
            MobileGroupLimit = 10,
            [AttachBinderData("移动审核中")]
            MobileUnderReview = 11,
            Auditing_MobileOnline = MobileUnderReview,
            [AttachBinderData("不支持移动")]
            NotSupportMobiChannel = 12,
            [AttachBinderData("移动计划受限")]
            LimitByMobileCampaign = 13,
            [AttachBinderData("智能推荐")]
            Smart_recommend = 14,
            [AttachBinderData("移动资源不足")]
            Resource_Insufficient_MobileOnline = 15,
            [AttachBinderData("移动暂停")]
            Is_Paused_MobileOnline = 16,
            [AttachBinderData("搜索无效")]
            QH360_KeyWord_Searchinvalid = 17,
            [AttachBinderData("审核拒绝")]
            QH360_KeyWord_Reject = 18,
            [AttachBinderData("-")]
            Max = 9999,
        }

        /// <summary>
        /// 匹配方式
        /// </summary>
        public enum MatchType : long
        {
            [AttachBinderData("未知")]
            None = 0,
            [AttachBinderData("精确")]
            Exact = 1,
            [AttachBinderData("短语")]
            Phrase = 2,
            [AttachBinderData("广泛")]
            Broad = 3,
        }

        /// <summary>
        /// 出价比例类型
        /// </summary>
        public enum PriceRatioType : long
        {
            [AttachBinderData("未知")]
            None = 0,
            [AttachBinderData("移动比例")]
            Mobile = 1,
            [AttachBinderData("PC比例")]
            PC = 2,
            // The names the bid client's backup helpers (013) read from backup files.
            移动溢价 = Mobile,
            PriceRatioTypeNone = None,
            PriceRatioTypePercent = Mobile,
            PriceRatioTypeFix = PC,
            Increase = Mobile,
            Decrease = PC,
            BaiduRatio = None,
            S360Ratio = Mobile,
            BingRatio = PC,
        }

        /// <summary>
        /// 标签类型
        /// </summary>
        public enum TabType : long
        {
            [AttachBinderData("默认")]
            None,
            [AttachBinderData("关键词")]
            Keyword,
            [AttachBinderData("创意")]
            Creative,
            Normal = None
        }
    }
}
