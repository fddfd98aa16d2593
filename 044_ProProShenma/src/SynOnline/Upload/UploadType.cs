namespace Pro.ProShenma.SynOnline.Upload
{
    /// <summary>
    /// 上传消息格式
    /// </summary>
    public enum UpdateMsgType
    {
        /// <summary>
        /// 什么都没有，在首次上传时账户最后一次上传时间不用设置
        /// </summary>
        None = 0,
        /// <summary>
        /// 帐户
        /// </summary>
        Account = 1,
        /// <summary>
        /// 计划
        /// </summary>
        Plan = 2,
        /// <summary>
        /// 单元
        /// </summary>
        Group = 3,
        /// <summary>
        /// 关键词
        /// </summary>
        Keyword = 4,
        /// <summary>
        /// 创意
        /// </summary>
        Idea = 5,
        /// <summary>
        /// 子链
        /// </summary>
        Sublink = 6,
        /// <summary>
        /// 电话
        /// </summary>
        Phone = 7,
        /// <summary>
        /// APP
        /// </summary>
        App = 8,
        /// <summary>
        /// 强样式
        /// </summary>
        AdvanceCss = 9,
        /// <summary>
        /// 强APP
        /// </summary>
        AdvanceApp = 10,

        /// <summary>
        /// 催化剂
        /// </summary>
        AdvanceGolden = 11,
        /// <summary>
        /// 强展示
        /// </summary>
        AdvanceImgLink = 12,
        /// <summary>
        /// 强推
        /// </summary>
        Products = 13
    }


    /// <summary>
    /// 上传类型，也是Message.UploadType的类型
    /// </summary>
    public enum UploadType
    {
        /// <summary>
        /// Values are explicit because this type is also used as Message.UploadType, so the numbers
        /// must stay fixed even if members are moved. 0 is account update only; accounts have no
        /// add or delete.
        /// </summary>
        UpdateAccount = 0,

        /// <summary>
        /// Each object kind takes three consecutive numbers in Add, Update, Delete order. A new
        /// kind should append its own triple after 42 rather than reuse a number.
        /// </summary>
        AddPlan = 1,
        UpdatePlan = 2,
        DeletePlan = 3,

        AddGroup = 4,
        UpdateGroup = 5,
        DeleteGroup = 6,

        AddKeyword = 7,
        UpdateKeyword = 8,
        DeleteKeyword = 9,

        AddIdea = 10,
        UpdateIdea = 11,
        DeleteIdea = 12,

        AddSublink = 13,
        UpdateSublink = 14,
        DeleteSublink = 15,

        AddPhone = 16,
        UpdatePhone = 17,
        DeletePhone = 18,

        AddApp = 19,
        UpdateApp = 20,
        DeleteApp = 21,

        //手动新增有错误需要的类型
        ManualAddApp = 22,
        /// <summary>
        /// The manual triples sit between the App and Css blocks but still follow the Add, Update,
        /// Delete order.
        /// </summary>
        ManualUpdateApp = 23,
        ManualDeleteApp = 24,

        AddCss = 25,
        UpdateCss = 26,
        DeleteCss = 27,

        AddAdvanceApp = 28,
        UpdateAdvanceApp = 29,
        DeleteAdvanceApp = 30,

        //手动新增有错误需要的类型
        ManualAddAdvanceApp = 31,
        /// <summary>
        /// This mirrors the manual App triple above for the AdvanceApp kind.
        /// </summary>
        ManualUpdateAdvanceApp = 32,
        ManualDeleteAdvanceApp = 33,

        AddAdvanceGolden = 34,
        UpdateAdvanceGolden = 35,
        DeleteAdvanceGolden = 36,

        AddAdvanceImgLink = 37,
        UpdateAdvanceImgLink = 38,
        DeleteAdvanceImgLink = 39,

        /// <summary>
        /// 42 is the highest value in use.
        /// </summary>
        AddProducts = 40,
        UpdateProducts = 41,
        DeleteProducts = 42
    }
}
