namespace Pro.GallaLor.Model
{
    /// <summary>
    /// 体检项重要级别
    /// </summary>
    public enum PhysicalLevel
    {
        /// <summary>
        /// Declared from most to least severe, so the numeric value rises as severity falls: Error
        /// is 0, Warning 1, Info 2 and Normal 3. Comparing or sorting levels by value depends on
        /// this order, and inserting a level in between shifts every later value.
        /// </summary>
        Error,//危险
        Warning,//警告
        Info,//注意
        Normal//正常
    }
    /// <summary>
    /// 体检所属类型
    /// </summary>
    public enum PhysicalType
    {
        /// <summary>
        /// One value for each check group. Each has a PhysicalGroup property in
        /// VAccountPhysicalModel: AccountGroup, PlanGroup, GroupGroup, KeywordGroup, IdeaGroup,
        /// SublinkGroup and VDomain.
        /// </summary>
        Account,
        Plan,
        Group,
        Keyword,
        Idea,
        Sublink,
        Domain
    }
    /// <summary>
    /// Members are grouped by a prefix that matches a PhysicalType: Account_, Plan_, Group_,
    /// Keyword_, Idea_ and Sublink_. Values are implicit, so Account_Cost is 0 and each following
    /// member is one higher. Adding a member anywhere but the end renumbers everything after it,
    /// which matters wherever these values are stored or compared as numbers. Within a group, the
    /// _Pause_ members each name a separate reason the item is paused or not shown.
    /// </summary>
    public enum PhysicalEnum
    {
        #region 体检账户
        /// <summary>
        /// 账户消费
        /// </summary>
        Account_Cost,
        /// <summary>
        /// 账户余额
        /// </summary>
        Account_Blance,
        /// <summary>
        /// 计划内无单元
        /// </summary>
        Account_EmptyPlan,
        /// <summary>
        /// 单元内无关键词
        /// </summary>
        Account_EmptyGroup,
        /// <summary>
        /// 关键词内无创意
        /// </summary>
        Account_EmptyKeyword,
        /// <summary>
        /// 无创意
        /// </summary>
        Account_EmptyIdea,
        /// <summary>
        /// 无子链
        /// </summary>
        Account_EmptySublink,
        /// <summary>
        /// 宽泛匹配关键词
        /// </summary>
        Account_WildlyKeyword,
        /// <summary>
        /// 关键词归类
        /// </summary>
        Account_ExactKeyword,
        /// <summary>
        /// 关键词不展现
        /// </summary>
        Account_NeverShowKeyword,
        /// <summary>
        /// 创意不展现
        /// </summary>
        Account_NeverShowIdea,
        /// <summary>
        /// 子链不展现
        /// </summary>
        Account_NeverShowSublink,
        #endregion
        #region 体检计划
        /// <summary>
        /// 新计划提示
        /// </summary>
        Plan_Add,
        /// <summary>
        /// 修改计划提示
        /// </summary>
        Plan_Edit,
        /// <summary>
        /// 计划异常提示
        /// </summary>
        Plan_error,
        /// <summary>
        /// 客户端未开启
        /// </summary>
        Plan_Pause_NotSchedule,
        /// <summary>
        /// 计划暂停
        /// </summary>
        Plan_Pause_Pause,
        /// <summary>
        /// 计划预算不足
        /// </summary>
        Plan_Pause_LessBudget,
        /// <summary>
        /// 账户预算不足
        /// </summary>
        Plan_Pause_LessBudgetAccount,
        /// <summary>
        /// 计划内无单元
        /// </summary>
        Plan_EmptyGroup,
        /// <summary>
        /// 计划内无关键词
        /// </summary>
        Plan_EmptyKeyword,
        /// <summary>
        /// 计划内无创意
        /// </summary>
        Plan_EmptyIdea,
        /// <summary>
        /// 计划内无子链
        /// </summary>
        Plan_EmptySublink,
        #endregion
        #region 体检单元
        /// <summary>
        /// 新单元提示
        /// </summary>
        Group_Add,
        /// <summary>
        /// 修改单元提示
        /// </summary>
        Group_Edit,
        /// <summary>
        /// 单元异常提示
        /// </summary>
        Group_Error,
        /// <summary>
        /// 手动暂停
        /// </summary>
        Group_Pause_Pause,
        /// <summary>
        /// 计划暂停
        /// </summary>
        Group_Pause_PlanPause,
        /// <summary>
        /// 单元内无关键词
        /// </summary>
        Group_EmptyKeyword,
        /// <summary>
        /// 单元内无创意
        /// </summary>
        Group_EmptyIdea,
        /// <summary>
        /// 单元内无子链
        /// </summary>
        Group_EmptySublink,
        #endregion
        #region 体检关键词
        /// <summary>
        /// 新关键词提示
        /// </summary>
        Keyword_Add,
        /// <summary>
        /// 修改关键词提示
        /// </summary>
        Keyword_Edit,
        /// <summary>
        /// 关键词异常提示
        /// </summary>
        Keyword_Error,
        /// <summary>
        /// 手动暂停
        /// </summary>
        Keyword_Pause_Pause,
        /// <summary>
        /// 不符合推广要求
        /// </summary>
        Keyword_Pause_NotPromote,
        /// <summary>
        /// 等待激活
        /// </summary>
        Keyword_Pause_WaitActivating,
        /// <summary>
        /// 审核中
        /// </summary>
        Keyword_Pause_Reviewing,
        /// <summary>
        /// 搜索量低
        /// </summary>
        Keyword_Pause_LowSearch,
        /// <summary>
        /// 该词无效_部分匹配，相关搜索词无法触发该关键词
        /// </summary>
        Keyword_Pause_InvalidPart,
        /// <summary>
        /// 电脑设备不展现,计算机不以该词搜索
        /// </summary>
        Keyword_Pause_InvalidComputerSearch,
        /// <summary>
        /// 移动设备不展现,计算机不以该词搜索
        /// </summary>
        Keyword_Pause_InvalidMobileSearch,
        /// <summary>
        /// 关键词质量低
        /// </summary>
        Keyword_Quality_LowTwo,
        #endregion

        #region 体检创意
        /// <summary>
        /// 新创意提示
        /// </summary>
        Idea_Add,
        /// <summary>
        /// 修改创意提示
        /// </summary>
        Idea_Edit,
        /// <summary>
        /// 创意异常提示
        /// </summary>
        Idea_Error,
        /// <summary>
        /// 手动暂停
        /// </summary>
        Idea_Pause_Pause,
        /// <summary>
        /// 不符合推广要求
        /// </summary>
        Idea_Pause_NotPromote,
        /// <summary>
        /// 等待激活
        /// </summary>
        Idea_Pause_WaitActivating,
        /// <summary>
        /// 审核中
        /// </summary>
        Idea_Pause_Reviewing,
        /// <summary>
        /// 该词无效_部分匹配，相关搜索词无法触发该关键词
        /// </summary>
        Idea_Pause_InvalidPart,
        #endregion

        #region 体检子链
        /// <summary>
        /// 新子链提示
        /// </summary>
        Sublink_Add,
        /// <summary>
        /// 修改子链提示
        /// </summary>
        Sublink_Edit,
        /// <summary>
        /// 子链异常提示
        /// </summary>
        Sublink_Error,
        /// <summary>
        /// 手动暂停
        /// </summary>
        Sublink_Pause_Pause,
        /// <summary>
        /// 不符合推广要求
        /// </summary>
        Sublink_Pause_NotPromote,
        /// <summary>
        /// 审核中
        /// </summary>
        Sublink_Pause_Reviewing,
        #endregion
    }
}
