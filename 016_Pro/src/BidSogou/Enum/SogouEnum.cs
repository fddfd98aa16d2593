using System;
using Pro.Common;//AttachBinderData

namespace Pro.BidSogou.Enum
{
    public class SogouEnum
    {
        /// <summary>
        /// 推广账户状态
        /// </summary>
        public enum AccountStatus
        {
            /// <summary>
            /// 已审核
            /// </summary>
            [AttachBinderDataAttribute("已审核")]
            Audit = 1,
            /// <summary>
            /// 未审核账户
            /// </summary>            
            [AttachBinderDataAttribute("未审核账户")]
            NotAudit = 0,
            /// <summary>
            /// 账户信息未填写
            /// </summary>            
            [AttachBinderDataAttribute("未填写信息")]
            EmptyInformation = -1,
            /// <summary>
            /// 账户余额不足
            /// </summary>            
            [AttachBinderDataAttribute("余额不足")]
            OutBalance = 2,
            /// <summary>
            /// 账户资料被拒绝
            /// </summary>            
            [AttachBinderDataAttribute("被拒绝")]
            Reject = -3,
            /// <summary>
            /// 未充值
            /// </summary>            
            [AttachBinderDataAttribute("未充值")]
            NotRecharge = -2,
            /// <summary>
            /// 账户关闭
            /// </summary>            
            [AttachBinderDataAttribute("账户关闭")]
            Close = -4,
            /// <summary>
            /// 等待分配审核
            /// </summary>            
            [AttachBinderDataAttribute("待分配审核")]
            Wait = -5,
            /// <summary>
            /// 账户已删除
            /// </summary>            
            [AttachBinderDataAttribute("账户被删除")]
            Delete = -6,
            /// <summary>
            /// 全新搜狗账户待销售确认
            /// </summary>
            [AttachBinderDataAttribute("待销售确认")]
            NotConfirmation = -7,
        }

        /// <summary>
        /// 修改账户错误码
        /// </summary>
        public enum ErrorCode
        {
            /// <summary>
            /// 操作成功码
            /// </summary>
            Succeed = 0,
            #region 搜狗 账户
            /// <summary>
            /// 搜狗账户预算不能为空
            /// </summary>
            AccountError = 100,
            /// <summary>
            /// 账户预算发生范围错误
            /// <para>错误描述：账户日预算范围为20-10000</para>
            /// </summary>
            AccountBudgetRangeError = 101,
            /// <summary>
            /// 账户预算发生修改次数错误
            /// <para>错误描述：账户日预算修改次数为每日不能超过2次</para>
            /// </summary>
            AccountBudgetChangeTimesError = 120,
            #endregion
            #region 搜狗 推广计划
            /// <summary>
            /// 搜狗 推广计划 操作失败
            /// </summary>
            PlanError = 200,
            /// <summary>
            /// 计划名为空
            /// </summary>
            PlanNameIsNull,
            /// <summary>
            /// 计划数量超过系统限制数量
            /// <para>普通计划：最多5000个</para>
            /// <para>移动计划：最多5000个</para>
            /// </summary>
            PlanNumOverFlow,
            /// <summary>
            /// 计划名重复
            /// </summary>
            PlanNameRepeat,
            /// <summary>
            /// 计划名长度超过系统限制长度
            /// <para>计划名最长1-40位字符</para>
            /// </summary>
            PlanNameLengthError,
            /// <summary>
            /// 计划预算范围错误
            /// </summary>
            PlanBudgetRangeError,
            /// <summary>
            /// 计划的预算格式错误
            /// </summary>
            PlanBudgetFormatError,
            /// <summary>
            /// 计划名包含非法字符
            /// </summary>
            PlanNameIllegalCharacters,
            #endregion
            #region 搜狗 推广组
            /// <summary>
            /// 搜狗 推广组 操作失败
            /// </summary>
            GroupError = 208,
            /// <summary>
            /// 推广组名为空
            /// </summary>
            GroupNameIsNull = 301,
            /// <summary>
            /// 该推广组名已存在
            /// </summary>
            GroupNameRepeat,
            /// <summary>
            /// 推广组名超长
            /// </summary>
            GroupNameLengthError,
            /// <summary>
            /// 全部推广组最大出价之和超过计划预算
            /// </summary>
            GroupMaxPriceError,
            /// <summary>
            /// 推广组名中含有非法字符:
            /// </summary>
            GroupNameIllegalCharacters,
            #endregion
            #region 搜狗 推广创意
            /// <summary>
            /// 创意标题不能为空
            /// </summary>
            IdeaTitleIsNull = 401,
            /// <summary>
            /// 创意标题重复
            /// </summary>
            IdeaTitleRepeat,
            /// <summary>
            /// 创意标题长度超过系统限制长度
            /// <para>创意标题不超过15位;切尾加表示(截取15位长度加...)</para>
            /// </summary>
            IdeaTitleLengthError,
            /// <summary>
            /// 创意描述1不能为空
            /// </summary>
            IdeaDescription1IsNull = 405,
            /// <summary>
            /// 创意描述1长度超过系统限制长度
            /// <para>创意描述1不超过16位;切尾加表示(截取14位长度加...)</para>
            /// </summary>
            IdeaDescription1LengthError,
            /// <summary>
            /// 创意描述2超过系统限制长度
            /// <para>创意描述2不超过32位;切尾加表示(截取30位长度加...)</para>
            /// </summary>
            IdeaDescription2LengthError = 408,
            /// <summary>
            /// 访问URL不能为空
            /// </summary>
            IdeaVisitUrlIsNull = 410,
            /// <summary>
            /// 访问URL不是域名
            /// </summary>
            IdeaVisitUrlNotDamain,
            /// <summary>
            /// 访问URL超过系统限制长度
            /// <para>访问URL不超过255位;整域名超长</para>
            /// </summary>
            IdeaVisitUrlLengthError,
            /// <summary>
            /// 显示URL超过系统限制长度
            /// <para>显示URL不超过255位;整域名超长</para>
            /// </summary>
            IdeaShowUrlLengthError,
            /// <summary>
            /// 显示URL不是域名
            /// </summary>
            IdeaShowUrlNotDamain,
            /// <summary>
            /// 创意题目服务器返回非法字符
            /// </summary>
            IdeaTitleIllegalCharacters,
            /// <summary>
            /// 创意第一行服务器返回非法字符
            /// </summary>
            IdeaDescription1IllegalCharacters,
            /// <summary>
            /// 创意第二行服务器返回非法字符
            /// </summary>
            IdeaDescription2IllegalCharacters,
            /// <summary>
            /// 创意题目泛关键词格式错误
            /// </summary>
            IdeaTitleWildCardError,
            /// <summary>
            /// 创意第一行泛关键词格式错误
            /// </summary>
            IdeaDescription1WildCardError,
            /// <summary>
            /// 创意第二行泛关键词格式错误
            /// </summary>
            IdeaDescription2WildCardError,
            /// <summary>
            /// 显示URL不能为空,当访问URL不是百度属性URL时,显示URL为必填项
            /// </summary>
            IdeaShowUrlIsNull,
            /// <summary>
            /// 访问URL域名中含有非法字符,只能包括域名中允许使用的字符
            /// </summary>
            IdeaVisitorURLllegalCharacters,
            /// <summary>
            /// 显示URL域名中含有非法字符,只能包括域名中允许使用的字符
            /// </summary>
            IdeaShowURLllegalCharacters,
            /// <summary>
            /// 访问URL域名非法,请检查域名是否在备案范围及填写是否规范
            /// </summary>
            IdeaVisitorURLIlegal,
            /// <summary>
            /// 显示URL域名非法,请检查域名是否在备案范围及填写是否规范
            /// </summary>
            IdeaShowURLIlegal,
            /// <summary>
            /// 泛关键词中的替换词为空
            /// </summary>
            IdeaWildCardHasNoWord,
            /// <summary>
            /// 泛关键词中的创意标题超过系统限制长度
            /// </summary>
            IdeaTitleWildCardLengthError,
            /// <summary>
            /// 泛关键词中的创意描述1分行超过系统限制长度
            /// </summary>
            IdeaDescription1WildCardLengthError,
            /// <summary>
            /// 泛关键词中的创意描述2分行超过系统限制长度
            /// </summary>
            IdeaDescription2WildCardLengthError,
            /// <summary>
            /// 泛关键词中的创意标题存在非法字符,只能包括域名中允许使用的字符
            /// </summary>
            IdeaTitleWildCardlegalCharacters,
            /// <summary>
            /// 泛关键词中的创意描述1存在非法字符,只能包括域名中允许使用的字符
            /// </summary>
            IdeaDescription1WildCardlegalCharacters,
            /// <summary>
            /// 泛关键词中的创意描述2存在非法字符,只能包括域名中允许使用的字符
            /// </summary>
            IdeaDescription2WildCardlegalCharacters,
            #endregion
            #region 搜狗 关键词
            /// <summary>
            /// 关键词名称不能为空
            /// </summary>
            KeywordCpcIsNull = 501,
            /// <summary>
            /// 名称重复
            /// </summary>
            KeywordCpcRepeat,
            /// <summary>
            /// 关键词超过系统限制长度
            /// </summary>
            KeywordCpcLengthError,
            /// <summary>
            ///  关键词出价异常
            /// <para>出价范围：0.5-999</para>
            /// </summary>
            KeywordPriceError,
            /// <summary>
            /// 全推广关键词含有非法字符
            /// </summary>
            KeywordCpcIllegalCharacters,
            /// <summary>
            /// 无百川浏览器推广权限的账户不允许创建含有http或www开头的关键词
            /// </summary>
            KeywordVisitUrlNotDamain,
            /// <summary>
            /// 关键词-否定词格式异常
            /// </summary>
            KeywordNegwords,
            /// <summary>
            /// 添加的关键词的pc访问url错误
            /// </summary>
            KeywordVisitUrlIlegal,
            /// <summary>
            /// 关键词-关键词pc访问url为空
            /// </summary>
            KeywordVisitUrlNull,
            /// <summary>
            /// 关键词-关键词pc访问url长度异常
            /// </summary>
            KeywordVisitUrlLengthError,
            #endregion
        }

        /// <summary>
        /// 暂停状态（关键词，推广创意使用）
        /// <para>计划/推广组中该值表示删除</para>
        /// </summary>
        public enum PauseStatus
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
            enable = 0,
            // The names the client's pause sync (017) gives the two states.
            [AttachBinderData("暂停")]
            Pause = pause,
            [AttachBinderData("启用")]
            Active = enable,
        }

        /// <summary>
        /// 通用状态（计划/推广组;关键词/推广创意）
        /// </summary>
        /// <remarks>
        /// 计划/推广组(0 启用;1 暂停;4 删除);
        /// 推广创意/关键词(0 启用;1 暂停;2 待审核;3 审核不通过;
        /// 4 删除 5移动-有效;6移动-搜索无效)
        /// </remarks>
        public enum Status
        {
            /// <summary>
            /// 启用（正常）
            /// </summary>
            [AttachBinderData("启用")]
            enable = 0,
            /// <summary>
            /// 暂停（暂停）
            /// </summary>
            [AttachBinderData("暂停")]
            pause = 1,
            /// <summary>
            /// 待审核（待审核）
            /// </summary>
            [AttachBinderData("待审核")]
            pending = 2,
            /// <summary>
            /// 审核不通过 (不通过)
            /// </summary>
            [AttachBinderData("审核不通过")]
            reject = 3,
            /// <summary>
            /// 删除（主要用于推广组和计划中）
            /// </summary>
            [AttachBinderData("删除")]
            delete = 4,
            /// <summary>
            /// 移动-有效
            /// </summary>
            [AttachBinderData("移动-有效")]
            pass = 5,
            /// <summary>
            /// 移动-搜索无效
            /// </summary>
            [AttachBinderData("移动-搜索无效")]
            ineffective = 6,
        }

        /// <summary>
        /// 在线状态
        /// </summary>
        public enum OnlineStatus
        {
            /// <summary>
            /// 真实状态为“-”，在界面显示为空
            /// </summary>   
            [AttachBinderData("-")]
            Sogou_All_NoValue = 9999,

            #region 搜狗 推广计划/推广组 在线状态 推广计划(11;12;13);推广组(21;22;23)
            /// <summary>
            /// 搜狗 推广计划 在线状态：有效
            /// </summary>
            [AttachBinderData("有效")]
            Sogou_Plan_Enabled = 11,
            /// <summary>
            /// 搜狗 推广计划 在线状态：暂停投放
            /// </summary>
            [AttachBinderData("暂停投放")]
            Sogou_Plan_PlanPause = 12,
            /// <summary>
            /// 搜狗 推广计划 在线状态：计划预算撞线(且状态正常)
            /// </summary>
            [AttachBinderData("计划预算撞线(且状态正常)")]
            Sogou_Plan_AccountBudgetNotEnough = 13,
            /// <summary>
            /// 搜狗 推广组 在线状态：有效
            /// </summary>
            [AttachBinderData("有效")]
            Sogou_Group_Effective = 21,
            /// <summary>
            /// 搜狗 推广组 在线状态：暂停投放
            /// </summary>
            [AttachBinderData("暂停投放")]
            Sogou_Group_GroupPause = 22,
            /// <summary>
            /// 搜狗 推广组 在线状态：推广计划暂停
            /// </summary>
            [AttachBinderData("推广计划暂停")]
            Sogou_Group_PlanPause = 23,
            #endregion

            #region 搜狗 关键词 在线状态 31 32 33 34 35 36 37
            /// <summary>
            /// 搜狗 关键词 在线状态： 有效
            /// </summary>
            [AttachBinderData("正常")]
            Sogou_KeyWord_Effective = 35,
            /// <summary>
            /// 搜狗 关键词 在线状态： 暂停投放
            /// </summary>
            [AttachBinderData("暂停")]
            Sogou_KeyWord_Pause = 32,
            /// <summary>
            /// 搜狗 关键词 在线状态： 计算机搜索无效
            /// </summary>
            [AttachBinderData("关键词计算机搜索无效")]
            Sogou_KeyWord_Pending = 36,
            /// <summary>
            /// 搜狗 关键词 在线状态： 审核中
            /// </summary>
            [AttachBinderData("审核中")]
            Sogou_KeyWord_Auditing = 33,
            /// <summary>
            /// 搜狗 关键词 在线状态： 审核拒绝
            /// </summary>
            [AttachBinderData("审核拒绝")]
            Sogou_KeyWord_Reject = 31,
            /// <summary>
            /// 搜狗 关键词 在线状态： 搜索无效
            /// </summary>
            [AttachBinderData("搜索无效")]
            Sogou_KeyWord_Searchinvalid = 34,
            /// <summary>
            /// 搜狗 关键词 在线状态： 计算机搜索无效
            /// </summary>
            [AttachBinderData("关键词计算机搜索无效")]
            Sogou_KeyWord_PCKeywordSearchFailed = 36,
            /// <summary>
            /// 搜狗 关键词 在线状态： 移动搜索无效
            /// </summary>
            [AttachBinderData("关键词移动搜索无效")]
            Sogou_KeyWord_MoveKeywordSearchFailed = 37,
            #endregion

            #region 搜狗 推广创意 在线状态 41 42 43 44 45
            /// <summary>
            /// 搜狗 推广创意 在线状态： 审核未通过
            /// </summary>
            [AttachBinderData("审核未通过")]
            Sogou_Idea_Reject = 41,
            /// <summary>
            /// 搜狗 推广创意 在线状态：暂停
            /// </summary>
            [AttachBinderData("暂停")]
            Sogou_Idea_Pause = 42,
            /// <summary>
            /// 搜狗 推广创意 在线状态： 审核中
            /// </summary>
            [AttachBinderData("审核中")]
            Sogou_Idea_Pending = 43,
            /// <summary>
            /// 搜狗 推广创意 在线状态：正常
            /// </summary>
            [AttachBinderData("正常")]
            Sogou_Idea_Normal = 44,
            /// <summary>
            /// 搜狗 推广创意 在线状态：移动显示URL无效
            /// </summary>
            [AttachBinderData("移动显示URL无效")]
            Sogou_Idea_MobileUrl_Unknow = 45

            #endregion
        }

        /// <summary>
        /// 移动在线状态（关键词，推广创意）
        /// </summary>
        public enum MobileOnlineStatus
        {
            /// <summary>
            /// 关键词移动有效
            /// </summary>
            [AttachBinderData("有效")]
            Sogou_KeyWordMobile_Pass = 26,
            /// <summary>
            /// 关键词移动审核拒绝
            /// </summary>
            [AttachBinderData("审核拒绝")]
            Sogou_KeyWordMobile_Reject = 27,
            /// <summary>
            /// 关键词移动搜索无效
            /// </summary>
            [AttachBinderData("移动搜索无效")]
            Sogou_KeyWordMobile_InEffective = 29,
            /// <summary>
            /// 创意移动有效
            /// </summary>
            [AttachBinderData("有效")]
            Sogou_IdeaMobile_Pass = 35,
            /// <summary>
            /// 创意移动审核拒绝
            /// </summary>
            [AttachBinderData("审核拒绝")]
            Sogou_IdeaMobile_Reject = 36,
            /// <summary>
            /// 创意移动待审核
            /// </summary>
            [AttachBinderData("待审核")]
            Sogou_IdeaMobile_Pending = 37,
            /// <summary>
            /// 移动URL未填写
            /// </summary>
            [AttachBinderData("移动URL未填写")]
            Sogou_IdeaMobile_NoMobileUrl = 38,
            /// <summary>
            /// 移动URL修改待审核
            /// </summary>
            [AttachBinderData("修改待审核")]
            Sogou_IdeaMobile_UpdatePending = 39
        }

        /// <summary>
        /// 推广创意物料(凤舞行业解决方案)类型
        /// <para>物料（取值凤舞橱窗windows，凤舞导航guides，凤舞链接links，凤舞列表lists，凤舞图片images，凤舞子链sublinks，凤舞短导航shortGuides）</para>
        /// </summary>
        public enum FengWuType
        {
            /// <summary>
            /// 未知类型（报告中没有赋值）
            /// </summary>
            [AttachBinderData("未知物料")]
            unknown = -1,
            /// <summary>
            /// 凤舞橱窗
            /// </summary>
            [AttachBinderData("凤舞橱窗")]
            windows = 0,
            /// <summary>
            /// 凤舞导航
            /// </summary>
            [AttachBinderData("凤舞导航")]
            guides = 1,
            /// <summary>
            /// 凤舞链接
            /// </summary>
            [AttachBinderData("凤舞链接")]
            links = 2,
            /// <summary>
            /// 凤舞列表
            /// </summary>
            [AttachBinderData("凤舞列表")]
            lists = 3,
            /// <summary>
            /// 凤舞图片
            /// </summary>
            [AttachBinderData("凤舞图片")]
            images = 4,
            /// <summary>
            /// 凤舞子链
            /// </summary>
            [AttachBinderData("凤舞子链")]
            sublinks = 5,
            /// <summary>
            /// 凤舞短导航
            /// </summary>
            [AttachBinderData("凤舞短导航")]
            shortGuides = 6
        }

        /// <summary>
        /// 关键词匹配类型
        /// </summary>
        public enum MatchType
        {
            /// <summary>
            /// 未知类型（报告中没有赋值）
            /// </summary>
            [AttachBinderData("未知类型")]
            none = 3,
            /// <summary>
            /// 精确匹配
            /// </summary>
            [AttachBinderData("精确匹配")]
            exact = 0,
            /// <summary>
            /// 广泛匹配
            /// </summary>
            [AttachBinderData("广泛匹配")]
            phrase = 1,
            /// <summary>
            /// 短语-核心包含
            /// </summary>
            [AttachBinderData("短语-核心包含")]
            mathtype_groupcore = 2,
            /// <summary>
            /// 短语-精确包含
            /// </summary>
            [AttachBinderData("短语-精确包含")]
            mathtype_groupexact = 4,
            /// <summary>
            /// 短语-同义包含
            /// </summary>
            [AttachBinderData("短语-同义包含")]
            mathtype_groupsynonymous = 5,
            // The names the desktop bidding (033 KeywordMathTypeEdit) offers: the platform's codes 2 (phrase), 0 (exact) and
            // 1 (broad), with the same texts as the names above.
            [AttachBinderData("短语-核心包含")]
            Default = mathtype_groupcore,
            [AttachBinderData("精确匹配")]
            AbsoluteRule = exact,
            [AttachBinderData("广泛匹配")]
            BroadRule = phrase,
        }

        /// <summary>
        /// 关键词比例类型
        /// </summary>
        public enum PriceRatioType
        {
            /// <summary>
            /// 未知类型
            /// <para>已返回的关键词比例类型标识：(1,2)，未返回则为默认(0)</para>
            /// </summary>
            [AttachBinderData("未知")]
            none = 0,
            /// <summary>
            /// 移动比例
            /// </summary>
            [AttachBinderData("移动比例")]
            MobileRatio = 1,
            /// <summary>
            /// PC比例
            /// </summary>
            [AttachBinderData("PC比例")]
            PCRatio = 2,
            // The client's (017) name for the mobile ratio.
            [AttachBinderData("移动比例")]
            Mobile = MobileRatio
        }

        /// <summary>
        /// 撤销类型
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
            /// Conflict, CutAdd and CutDelete have no AttachBinderData label, so a label lookup for
            /// them finds nothing, unlike the members above. The value 4 is not defined in this
            /// enum; casting 4 gives an unnamed value that only prints as the number.
            /// </summary>
            Conflict = 5,
            /// <summary>
            /// This value is 6 and has no display label.
            /// </summary>
            CutAdd = 6,
            /// <summary>
            /// This value is 7 and has no display label. A member added after it continues at 8
            /// unless it is given a number.
            /// </summary>
            CutDelete = 7
        }

        /// <summary>
        /// 报告层级
        /// </summary>
        public enum ReportLevel
        {
            /// <summary>
            /// 无
            /// </summary>
            [AttachBinderData("无")]
            None = 1,
            /// <summary>
            /// 账户
            /// </summary>
            [AttachBinderData("账户")]
            Account = 2,
            /// <summary>
            /// 计划
            /// </summary>
            [AttachBinderData("推广计划")]
            Plan = 3,
            /// <summary>
            /// 组
            /// </summary>
            [AttachBinderData("推广组")]
            Group = 4,
        }

        /// <summary>
        /// 报告时间类型
        /// </summary>
        public enum ReportDateType
        {
            /// <summary>
            /// 昨天
            /// </summary>
            [AttachBinderData("昨天")]
            Yesterday = 0,
            /// <summary>
            /// 最近七天
            /// </summary>
            [AttachBinderData("最近七天")]
            SevenDays = 1,
            /// <summary>
            /// 上周
            /// </summary>
            [AttachBinderData("上周")]
            LastWeek = 2,
            /// <summary>
            /// 最近三十天
            /// </summary>
            [AttachBinderData("最近30天")]
            ThirtyDays = 3,
            /// <summary>
            /// 上月
            /// </summary>
            [AttachBinderData("上月")]
            LastMonth = 4,
            /// <summary>
            /// 自定义
            /// </summary>
            [AttachBinderData("自定义")]
            Custom = 5
        }

        /// <summary>
        /// 报告统计类型
        /// </summary>
        public enum ReportSummaryType
        {
            /// <summary>
            /// 分日
            /// </summary>
            [AttachBinderData("分日")]
            Day = 1,
            /// <summary>
            /// 汇总
            /// </summary>
            [AttachBinderData("汇总")]
            Summary = 2
        }

        /// <summary>
        /// 报告类型
        /// </summary>
        public enum ReportType
        {
            /// <summary>
            /// 关键词报告
            /// </summary>
            [AttachBinderData("关键词报告")]
            Keyword = 1,
            /// <summary>
            /// 创意报告
            /// </summary>
            [AttachBinderData("创意报告")]
            Idea = 2,
            /// <summary>
            /// 比翼报告
            /// </summary>
            [AttachBinderData("比翼报告")]
            Sublink = 3,
            /// <summary>
            /// 地域报告
            /// </summary>
            [AttachBinderData("地域报告")]
            Region = 4,
            /// <summary>
            /// 搜索词报告
            /// </summary>
            [AttachBinderData("搜索词报告")]
            Queryword = 5,
            /// <summary>
            /// 账户报告
            /// </summary>
            [AttachBinderData("账户报告")]
            TemplateAccount = 20,
            /// <summary>
            /// 最近七天模板报告
            /// </summary>
            [AttachBinderData("最近七天模板报告")]
            TemplateSevenDays = 21,
            /// <summary>
            /// 上周模板报告
            /// </summary>
            [AttachBinderData("上周模板报告")]
            TemplateLastWeek = 22,
            /// <summary>
            /// 最近30天模板报告
            /// </summary>
            [AttachBinderData("最近30天模板报告")]
            TemplateThirtyDays = 23,
            /// <summary>
            /// 上月模板报告
            /// </summary>
            [AttachBinderData("上月模板报告")]
            TemplateLastMonth = 24,
            /// <summary>
            /// 自定义模板报告
            /// </summary>
            [AttachBinderData("自定义模板报告")]
            TemplateCustom = 25,
            /// <summary>
            /// 排行榜报告
            /// </summary>
            [AttachBinderData("排行榜报告")]
            TemplateTOP = 26,
            /// <summary>
            /// 客服日报
            /// </summary>
            [AttachBinderData("客服日报")]
            TemplateAccountDay = 27,
            /// <summary>
            /// 客服月报
            /// </summary>
            [AttachBinderData("客服月报")]
            TemplateAccountMonth = 28
        }

        /// <summary>
        /// 报告项目
        /// </summary>
        public enum ReportItemType
        {
            /// <summary>
            /// 当ToalLevel>=3，ReportItemType为计划
            /// </summary>
            [AttachBinderData("推广计划")]
            Plan = 1,
            /// <summary>
            /// 当ToalLevel>=4，ReportItemType为组
            /// </summary>
            [AttachBinderData("推广组")]
            Group = 2,
            /// <summary>
            /// 关键词
            /// </summary>
            [AttachBinderData("关键词")]
            Keyword = 3,
            /// <summary>
            /// 创意
            /// </summary>
            [AttachBinderData("创意")]
            Idea = 4,
            /// <summary>
            /// 账户
            /// </summary>
            [AttachBinderData("推广账户")]
            Account = 5,
            /// <summary>
            /// 地域
            /// </summary>
            [AttachBinderData("推广地域")]
            Region = 6,
            /// <summary>
            /// 比翼
            /// </summary>
            [AttachBinderData("比翼")]
            Sublink = 7,
            /// <summary>
            /// 搜索词
            /// </summary>
            [AttachBinderData("搜索词")]
            Queryword = 8,
            /// <summary>
            /// 无效点击
            /// </summary>
            [AttachBinderData("无效点击")]
            InvalidClick = 9,
        }

        /// <summary>
        /// 操作码
        /// </summary>
        public enum Operate
        {
            /// <summary>
            /// 分日
            /// </summary>
            ADay = 0,
            /// <summary>
            /// 汇总
            /// </summary>
            Summarize = 1,
            /// <summary>
            /// 统计
            /// </summary>
            Statistics = 2
        }

        /// <summary>
        /// 列修改状态
        /// </summary>
        public enum NavigateEditType
        {
            /// <summary>
            /// 无状态
            /// </summary>
            None = 0,
            /// <summary>
            /// 增加
            /// </summary>
            Add = 1,
            /// <summary>
            /// 修改
            /// </summary>
            Edit = 2,
            /// <summary>
            /// 已删除状态
            /// </summary>
            Deleted = 3,
            /// <summary>
            /// 增加失败
            /// </summary>
            AddError = 10,
            /// <summary>
            /// 修改失败
            /// </summary>
            EditError = 11,
            /// <summary>
            /// 删除失败
            /// </summary>
            DeletedError = 12,

        }

        /// <summary>
        /// 最低价类型状态
        /// </summary>
        public enum LowestPriceType
        {
            /// <summary>
            /// LowestPriceType members carry no display labels. PC is 0, Mobile is 1 and All is 2,
            /// and All covers both devices rather than being a separate device.
            /// </summary>
            PC = 0,
            /// <summary>
            /// The value of Mobile is 1.
            /// </summary>
            Mobile = 1,
            /// <summary>
            /// The value of All is 2.
            /// </summary>
            All = 2
        }

        /// <summary>
        /// 常用参数:表示该参数是否常用，取值:0->不常用，1->常用
        /// </summary>
        public enum CommonState
        {
            /// <summary>
            /// 常用
            /// </summary>
            [AttachBinderData("常用")]
            Common = 1,
            /// <summary>
            ///不常用
            /// </summary>
            [AttachBinderData("不常用")]
            UnCommon = 0
        }

        /// <summary>
        /// 智能意图扩展开关
        /// </summary>
        public enum SearchIntention
        {
            /// <summary>
            /// 打开
            /// </summary>
            [AttachBinderData("打开")]
            open = 1,
            /// <summary>
            /// 关闭
            /// </summary>
            [AttachBinderData("关闭")]
            close = 0,
        }

        /// <summary>
        /// 开启、暂停
        /// </summary>
        public enum PauseState
        {
            /// <summary>
            /// 暂停
            /// </summary>
            Pause = 1,
            /// <summary>
            /// 取消暂停
            /// </summary>
            CancelPause = 0,
            // The names the desktop bidding (033) gives the two states.
            暂停 = Pause,
            Yes = Pause,
            启动 = CancelPause,
            // The name the desktop bidding page's plan tree gives the running (not paused) state.
            Surcease = CancelPause,
        }

        /// <summary>
        /// 上传状态
        /// </summary>
        public enum UploadState
        {
            /// <summary>
            /// 未开始
            /// </summary>
            NotStart = 0,
            /// <summary>
            /// 全部成功
            /// </summary>
            AllSuccess = 1,
            /// <summary>
            ///  全部失败
            /// </summary>
            AllFailure = 2,
            /// <summary>
            /// 部分失败
            /// </summary>
            PartFailure = 3,
            /// <summary>
            /// 取消
            /// </summary>
            Canceled = 4,
        }

        /// <summary>
        /// 下载状态
        /// </summary>
        public enum AccountDownState
        {
            /// <summary>
            /// 未开始
            /// </summary>
            NotStart = 0,
            /// <summary>
            /// 全部下载成功
            /// </summary>
            DownSuccess = 1,

            /// <summary>
            /// 全部下载失败
            /// </summary>
            DownFailure = 2,

            /// <summary>
            /// 获取FileId失败
            /// </summary>
            GetFileIDFailure = 3,

            /// <summary>
            /// 获取File状态失败
            /// </summary>
            GetFileStatusFailure=4,

            /// <summary>
            /// 获取下载文件路径失败
            /// </summary>
            GetDownFilePathFailure = 5,

            /// <summary>
            /// 下载账户数据失败
            /// </summary>
            DownAccountFailure = 6,

            /// <summary>
            /// 下载计划数据失败
            /// </summary>
            DownPlanFailure = 7,

            /// <summary>
            /// 下载组数据失败
            /// </summary>
            DownGroupFailure = 8,

            /// <summary>
            /// 下载关键词数据失败
            /// </summary>
            DownKeywordFailure = 9,

            /// <summary>
            /// 下载创意数据失败
            /// </summary>
            DownIdeaFailure = 10,

            /// <summary>
            /// 下载比翼数据失败
            /// </summary>
            DownSublinkFailure = 11,
            /// <summary>
            ///下载移动比翼数据失败
            /// </summary>
            DownMobileSublinkFailure = 12,

            /// <summary>
            /// 取消下载
            /// </summary>
            DownCancel = 13,
        }

        /// <summary>
        /// tab类型
        /// </summary>
        [Serializable]
        public enum TabType
        {
            /// <summary>
            /// 默认
            /// </summary>
            [AttachBinderData("默认")]
            None,
            /// <summary>
            /// 关键词
            /// </summary>
            [AttachBinderData("关键词")]
            Keyword,
            /// <summary>
            /// 创意类型
            /// </summary>
            [AttachBinderData("创意")]
            Creative,
            // The client's (017) name for the keyword tab.
            [AttachBinderData("关键词")]
            KeywordTab = Keyword
        }

        /// <summary>
        /// 设备类型
        /// </summary>
        public enum DeviceType
        {
            /// <summary>
            /// 计算机设备
            /// </summary>
            [AttachBinderData("计算机")]
            PC = 0,
            /// <summary>
            /// 移动设备
            /// </summary>
            [AttachBinderData("移动设备")]
            Mobile = 1
        }

        /// <summary>
        /// Edit flag for a column, with no display labels. The default value of an uninitialised
        /// field is UnChanged, because UnChanged is 0.
        /// </summary>
        public enum ColumnState
        {
            /// <summary>
            /// UnChanged is 0, so default(ColumnState) means unchanged.
            /// </summary>
            UnChanged = 0,
            /// <summary>
            /// The value of Changed is 1.
            /// </summary>
            Changed = 1,
            // The names the desktop bidding (033) gives the unchanged state.
            nomody = UnChanged,
            Unchange = UnChanged,
            修改前 = UnChanged,
            Normal = UnChanged,
        }

        /// <summary>
        /// 关键词在平台上的状态（平台回的状态码）。
        /// </summary>
        public enum StatusAll
        {
            [AttachBinderData("不宜推广")]
            Unqualified = 31,
            [AttachBinderData("暂停推广")]
            Pause = 32,
            [AttachBinderData("审核中")]
            Qualifying = 33,
            [AttachBinderData("待审核")]
            Inspection = 34,
            [AttachBinderData("有效")]
            Enabled = 35,
            [AttachBinderData("待激活")]
            ToBeActivated = 36,
            [AttachBinderData("搜索无效")]
            SearchInvalid = 37,
            // The names the desktop bidding (033) sets after a pause or start it sent.
            [AttachBinderData("暂停推广")]
            暂停投放_账户暂停 = Pause,
            [AttachBinderData("有效")]
            启动投放启动 = Enabled
        }
    }
}
