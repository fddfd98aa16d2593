using Pro.Common;

namespace Pro.BidSogou.BidManager.Enum {
    /// <summary>
    /// Only entries up to SecAdUrl have explicit numbers. Each later entry counts on from 24:
    /// PCQuality is 25, MobileQuality 26, and so on to Region at 38. Inserting an entry before the
    /// end shifts every implicit value after it.
    /// </summary>
    public enum ESearchType {
        //数据值来自文件夹规则
        /// <summary>
        /// 设备类型
        /// </summary>
        [AttachBinderData("设备类型")]
        Device = 0,
        /// <summary>
        /// 调价状态
        /// </summary>
        [AttachBinderData("调价状态")]
        BiddingStatus = 1,
        /// <summary>
        /// 调价详情
        /// </summary>
        [AttachBinderData("调价详情")]
        CompleteStatus = 2,
        /// <summary>
        /// 关键词
        /// </summary>
        [AttachBinderData("关键词")]
        Keyword = 3,
        /// <summary>
        /// 原始出价
        /// </summary>
        [AttachBinderData("PC原始出价")]
        InitPCPrice = 4,
        /// <summary>
        /// 实时出价
        /// </summary>
        [AttachBinderData("PC出价")]
        PCPrice = 5,
        /// <summary>
        /// 原始出价
        /// </summary>
        [AttachBinderData("移动原始出价")]
        InitMobilePrice = 6,
        /// <summary>
        /// 实时出价
        /// </summary>
        [AttachBinderData("移动出价")]
        MobilePrice = 7,
        /// <summary>
        /// 调价规则
        /// </summary>
        [AttachBinderData("调价规则")]
        BidRule = 8,
        /// <summary>
        /// 标记
        /// </summary>
        [AttachBinderData("标记")]
        Tabs = 9,
        /// <summary>
        /// 排名变化
        /// </summary>
        [AttachBinderData("排名变化")]
        PostionChange = 10,
        /// <summary>
        /// 调价完成时间
        /// </summary>
        [AttachBinderData("调价完成时间")]
        FinishDate = 11,
        /// <summary>
        /// 规则模式
        /// </summary>
        [AttachBinderData("文件夹规则模式")]
        RuleMode = 12,
        /// <summary>
        /// 启用 暂停
        /// </summary>
        [AttachBinderData("启用/暂停")]
        Pause = 13,
        /// <summary>
        /// 关键词状态
        /// </summary>
        [AttachBinderData("关键词状态")]
        OnlineStatus = 14,
        /// <summary>
        /// 调价文件夹
        /// </summary>
        [AttachBinderData("调价文件夹")]
        BidFolder = 15,
        /// <summary>
        ///  匹配模式 
        /// </summary>
        [AttachBinderData("匹配模式")]
        MatchType = 16,
        /// <summary>
        /// 所属组
        /// </summary>
        [AttachBinderData("所属组")]
        Group = 17,
        /// <summary>
        /// 所属计划
        /// </summary>
        [AttachBinderData("所属计划")]
        Plan = 18,
        /// <summary>
        /// PC访问网址
        /// </summary>
        [AttachBinderData("PC访问网址")]
        Visiturl = 19,
        /// <summary>
        /// 移动访问网址
        /// </summary>
        [AttachBinderData("移动访问网址")]
        MobileVisiturl = 20,
        /// <summary>
        /// 当前到上一位差值
        /// </summary>
        [AttachBinderData("上一位")]
        PreAdUrl = 21,
        /// <summary>
        /// 当前到下一位差值
        /// </summary>
        [AttachBinderData("下一位")]
        LastAdUrl = 22,
        /// <summary>
        /// 当前到第一位差值
        /// </summary>
        [AttachBinderData("第一位")]
        FirstAdUrl = 23,
        /// <summary>
        /// 当前到第二位差值
        /// </summary>
        [AttachBinderData("第二位")]
        SecAdUrl = 24,
        /// <summary>
        /// PC质量度
        /// </summary>
        [AttachBinderData("PC质量度")]
        PCQuality,
        /// <summary>
        /// 移动质量度
        /// </summary>
        [AttachBinderData("移动质量度")]
        MobileQuality,
        /// <summary>
        /// 运行方式
        /// </summary>
        [AttachBinderData("运行方式")]
        Ways,
        /// <summary>
        /// 优先等级
        /// </summary>
        [AttachBinderData("优先等级")]
        Priority,
        /// <summary>
        /// 最高限价
        /// </summary>
        [AttachBinderData("最高限价")]
        MaxBid,
        /// <summary>
        /// 最高限价类型
        /// </summary>
        [AttachBinderData("最高限价类型")]
        MaxBidType,
        /// <summary>
        /// 最低限价
        /// </summary>
        [AttachBinderData("最低限价")]
        MinBid,
        /// <summary>
        /// 超出限价
        /// </summary>
        [AttachBinderData("超出限价")]
        Strategy,
        /// <summary>
        /// 调词速度
        /// </summary>
        [AttachBinderData("调词速度")]
        IsEnableEstimate,
        /// <summary>
        /// 目标排名类型
        /// </summary>
        [AttachBinderData("目标排名类型")]
        RankType,
        /// <summary>
        /// 目标排名
        /// </summary>
        [AttachBinderData("目标排名")]
        Rank,
        /// <summary>
        /// 地域类型
        /// </summary>
        [AttachBinderData("地域类型")]
        RegionType,
        /// <summary>
        /// 地域
        /// </summary>
        [AttachBinderData("地域")]
        Region,
    }
}
