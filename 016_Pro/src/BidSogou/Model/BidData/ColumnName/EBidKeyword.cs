namespace Pro.BidSogou.Model.BidData.ColumnName
{
    /// <summary>
    /// Members count from 0 in order, KeywordID first. Members inside the regions below still take
    /// numbers, so adding one shifts everything after it.
    /// </summary>
    public enum EBidKeyword
    {
        KeywordID,//id
        AccountID,
        PlanID,
        GroupID,
        Keyword,
        KRepeatTag,
        Pause,
        OnlineStatus,
        MobileOnlineStatus,
        MobileQuality,
        PCQuality,
        MatchType,
        InitPCPrice,//原始价格
        PCPrice,//实时价格
        InitMobilePrice,//原始价格
        MobilePrice,//实时价格
        PriceChange,//价格浮动
        PriceRatioType,
        PriceRatio,
        RCost,
        RCpc,
        RClick,
        RImpression,
        RCtr,

        KeywordLength,
        AccountName,
        PlanName,
        GroupName,
        Visiturl,
        Pinyin,
        CreateTime,
        UpdateTime,
        MobileVisiturl,
        Tabs,

        /************************************ 以下变量暂未监控***/
        #region 以下数据暂未监控
        Conv,//对话数
        /// <summary>
        /// These members take values in sequence even though the comments above mark them as not
        /// yet monitored.
        /// </summary>
        ConvCost,//对话成本
        Conversation,//有效对话数
        SumConversation,//累计有效对话数（系统将有效对话数解析为新增有效对话数和累计有效对话数）
        Customer,//有效客资数
        SumCustomer,//累计有效客资数（系统将留资数解析为新增留资数和累计留资数）
        Message,//私信数
        SumMessage,//累计私信数（系统将私信数解析为新增私信数和累计私信数）
        ConversationCost,//有效对话成本
        SumConversationCost,//累计有效对话成本（系统将有效对话成本解析为新增有效对话成本和累计有效对话成本）
        CustomerCost,//有效客资成本
        SumCustomerCost,//累计有效客资成本（系统将有效客资成本解析为新增有效客资成本和累计有效客资成本）
        MessageCost,//私信成本
        SumMessageCost,//累计私信成本（系统将私信成本解析为新增私信成本和累计私信成本）
        Itr,//网站转化数
        Car,//网站转化成本
        Wsr,//网站转化率
        AvgRank,//平均排名
        ClickWx,//点击微信
        ClickBtnWx,//点击微信按钮
        CopyWx,//复制微信
        OpenWx,//打开微信
        ScanWx,//扫描微信
        Submit,//提交表单
        Phone,//点击电话
        Download,//下载
        Register,//注册
        Login,//登录
        Dialogue,//对话
        Cart,//加入购物车
        Order,//生成订单
        Payment,//支付成功
        Signup,//报名
        Activity,//活动表单
        TConv1,//网站有价值咨询1（系统将网站有价值咨询1解析为新增网站有价值咨询和累计网站有价值咨询）
        TConv2,//网站有价值咨询2（系统将网站有价值咨询2解析为新增网站有价值咨询和累计网站有价值咨询）
        TConv3,//网站有价值咨询3（系统将网站有价值咨询3解析为新增网站有价值咨询和累计网站有价值咨询）
        #endregion

        /************************************ 以下变量暂未监控***/
        #region 以下数据暂未监控
        ClickWxCost,
        /// <summary>
        /// This cost block continues the numbering after TConv3.
        /// </summary>
        ClickBtnWxCost,
        CopyWxCost,
        OpenWxCost,
        ScanWxCost,
        SubmitCost,
        PhoneCost,
        DownloadCost,
        RegisterCost,
        LoginCost,
        DialogueCost,
        CartCost,
        OrderCost,
        PaymentCost,
        SignupCost,
        ActivityCost,
        TConv1Cost,
        TConv2Cost,
        TConv3Cost,     
        // The keyword page's last rank snapshots (SnapShotPath PC, MobileSnapShotPath mobile).
        SnapShotPath,
        MobileSnapShotPath,
        #endregion

        // Names of the keyword list's report columns (the report query's result, not columns of the BidKeyword table):
        // a filter or sort on one of them makes the list load through the report query.
        UpCounts,
        DownCounts,
        Rank,
        Pricereason,
        Planname,
    }
}
