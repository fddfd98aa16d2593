/*
 * Menu permission types. The first ten members carry explicit values 0 to 9 and an
 * AttachBinderDataAttribute text. The members after BidTimeInterval have no attribute and take
 * implicit values that count on from 9, so SUAC is 10. Inserting, removing or reordering any of
 * them shifts the numeric value of every member below it, which changes what stored or compared
 * numbers map to.
 */
using Pro.Common;

namespace Pro.Bidding.BidEnum
{
    /// <summary>
    /// 菜单权限类型枚举
    /// </summary>
    public enum ERightType
    {
        /// <summary>
        /// 无效
        /// </summary>
        [AttachBinderDataAttribute("未知")]
        UnKnow = 0,
        /// <summary>
        /// 单次定时调价
        /// </summary>
        [AttachBinderDataAttribute("单次定时调价")]
        BidOnceTime = 1,
        /// <summary>
        /// 循环周期调价
        /// </summary>
        [AttachBinderDataAttribute("循环周期调价")]
        BidLoopTime = 2,
        /// <summary>
        /// 集团网址
        /// </summary>
        [AttachBinderDataAttribute("集团网址")]
        BidGroupURL = 3,

        /// <summary>
        /// 加速账户
        /// </summary>
        [AttachBinderDataAttribute("加速账户")]
        BidAddAccount = 4,
        /// <summary>
        /// 替换关键词
        /// </summary>
        [AttachBinderDataAttribute("替换关键词")]
        BidRepalceKeyword = 5,
        /// <summary>
        /// 调价文件夹
        /// </summary>
        [AttachBinderDataAttribute("调价文件夹")]
        BidFolder = 6,
        /// <summary>
        /// 调词过滤
        /// </summary>
        [AttachBinderDataAttribute("调词过滤")]
        BidFilterKeyword = 7,
        /// <summary>
        /// 出价备份
        /// </summary>
        [AttachBinderDataAttribute("出价备份/还原")]
        BidBackupRestore = 8,
        /// <summary>
        /// 分时竞价
        /// </summary>
        [AttachBinderDataAttribute("分时竞价")]
        BidTimeInterval = 9,
        // Other names the parts use.
        SUAC,
        /// <summary>
        /// Implicit value 11. Each following line is one higher, so a member's value is its offset
        /// from SUAC plus 10.
        /// </summary>
        R_CBP,
        BP,
        BI项目预测,
        搜索词提取,
        截屏工具带宝贝标题,
        截屏水印,
        本地化账户数量,
        托管子账户,
        买家保障,
        日志导出全部,
        拼词宝,
        R_CSTB,
        R_CCCB,
        R_CTB,
        R_CGU,
        BA_SUAC,
        R_CRK,
        R_CBF,
        R_CBFL,
        SouCi,
        ChaoChuang,
        BidGuiji,
        SpeedAccCount,
        RongkangMoni,
        KaiQiangBidFast,
        KaiQiangBidFastLsit,
        /// <summary>
        /// Implicit value 37, by counting on from R_CBP at 11.
        /// </summary>
        BidPlanCopy,
        ST,
        CCC,
        TB,
        GU,
        RK,
        BF,
        BFL,
        CSTB,
        CCCB,
        CGU,
        CRK,
        CBF,
        CBFL,
        CBP,
        搜索下载,
        消息提醒,
        投标跟踪,
        企业用户,
        最多日访问维度,
        日志,
        BI分析,
        /// <summary>
        /// Last member, so it has the highest value, 59.
        /// </summary>
        BI未浏览过
    }
}
