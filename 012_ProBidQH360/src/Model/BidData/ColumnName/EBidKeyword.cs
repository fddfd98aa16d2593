namespace Pro.BidQH360.Model.BidData.ColumnName
{
    /// <summary>
    /// Column names of the BidKeyword table; append only.
    /// </summary>
    public enum EBidKeyword
    {
        KeywordID,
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
        InitPCPrice,
        PCPrice,
        InitMobilePrice,
        MobilePrice,
        PriceChange,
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
        Conv,
        ConvCost,
        Conversation,
        SumConversation,
        Customer,
        SumCustomer,
        Message,
        SumMessage,
        ConversationCost,
        SumConversationCost,
        CustomerCost,
        SumCustomerCost,
        MessageCost,
        SumMessageCost,
        Itr,
        Car,
        Wsr,
        AvgRank,
        ClickWx,
        ClickBtnWx,
        CopyWx,
        OpenWx,
        ScanWx,
        Submit,
        Phone,
        Download,
        Register,
        Login,
        Dialogue,
        Cart,
        Order,
        Payment,
        Signup,
        Activity,
        TConv1,
        TConv2,
        TConv3,
        ClickWxCost,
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
        Tabs,
        TabNum,
    }
}

namespace Pro.BidQH360.Model.BidData.ColumnName
{
    public static class EBidKeywordExtensions
    {
        extension(EBidKeyword)
        {
            /// <summary>
            /// Every column of the BidKeyword table, in declaration order.
            /// </summary>
            public static System.Collections.Generic.List<EBidKeyword> GetAll()
            {
                return new System.Collections.Generic.List<EBidKeyword>((EBidKeyword[])System.Enum.GetValues(typeof(EBidKeyword)));
            }
        }
    }
}
