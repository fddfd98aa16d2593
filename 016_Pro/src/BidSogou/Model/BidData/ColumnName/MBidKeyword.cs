namespace Pro.BidSogou.Model.BidData.ColumnName
{
    /// <summary>
    /// 关键词表各列的列名（即属性名），供 MBidKeywordBase 的变更通知与 GetColumnString 使用。
    /// </summary>
    public static class MBidKeyword
    {
        /// <summary>
        /// 列枚举的全名，GetColumnString 遇到未知列时作为异常信息。
        /// </summary>
        public const string Namespace = "Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword";
        public const string KeywordID = "KeywordID";
        public const string AccountID = "AccountID";
        public const string PlanID = "PlanID";
        public const string GroupID = "GroupID";
        public const string Keyword = "Keyword";
        public const string KRepeatTag = "KRepeatTag";
        public const string Pause = "Pause";
        public const string OnlineStatus = "OnlineStatus";
        public const string MobileOnlineStatus = "MobileOnlineStatus";
        public const string MobileQuality = "MobileQuality";
        public const string PCQuality = "PCQuality";
        public const string MatchType = "MatchType";
        public const string InitPCPrice = "InitPCPrice";
        public const string PCPrice = "PCPrice";
        public const string InitMobilePrice = "InitMobilePrice";
        public const string MobilePrice = "MobilePrice";
        public const string PriceChange = "PriceChange";
        public const string PriceRatioType = "PriceRatioType";
        public const string PriceRatio = "PriceRatio";
        public const string RCost = "RCost";
        public const string RCpc = "RCpc";
        public const string RClick = "RClick";
        public const string RImpression = "RImpression";
        public const string RCtr = "RCtr";
        public const string KeywordLength = "KeywordLength";
        public const string AccountName = "AccountName";
        public const string PlanName = "PlanName";
        public const string GroupName = "GroupName";
        public const string Visiturl = "Visiturl";
        public const string Pinyin = "Pinyin";
        public const string CreateTime = "CreateTime";
        public const string UpdateTime = "UpdateTime";
        public const string MobileVisiturl = "MobileVisiturl";
        public const string Tabs = "Tabs";
        public const string Conv = "Conv";
        public const string ConvCost = "ConvCost";
        public const string Conversation = "Conversation";
        public const string SumConversation = "SumConversation";
        public const string Customer = "Customer";
        public const string SumCustomer = "SumCustomer";
        public const string Message = "Message";
        public const string SumMessage = "SumMessage";
        public const string ConversationCost = "ConversationCost";
        public const string SumConversationCost = "SumConversationCost";
        public const string CustomerCost = "CustomerCost";
        public const string SumCustomerCost = "SumCustomerCost";
        public const string MessageCost = "MessageCost";
        public const string SumMessageCost = "SumMessageCost";
        public const string Itr = "Itr";
        public const string Car = "Car";
        public const string Wsr = "Wsr";
        public const string AvgRank = "AvgRank";
        public const string ClickWx = "ClickWx";
        public const string ClickBtnWx = "ClickBtnWx";
        public const string CopyWx = "CopyWx";
        public const string OpenWx = "OpenWx";
        public const string ScanWx = "ScanWx";
        public const string Submit = "Submit";
        public const string Phone = "Phone";
        public const string Download = "Download";
        public const string Register = "Register";
        public const string Login = "Login";
        public const string Dialogue = "Dialogue";
        public const string Cart = "Cart";
        public const string Order = "Order";
        public const string Payment = "Payment";
        public const string Signup = "Signup";
        public const string Activity = "Activity";
        public const string TConv1 = "TConv1";
        public const string TConv2 = "TConv2";
        public const string TConv3 = "TConv3";
        public const string ClickWxCost = "ClickWxCost";
        public const string ClickBtnWxCost = "ClickBtnWxCost";
        public const string CopyWxCost = "CopyWxCost";
        public const string OpenWxCost = "OpenWxCost";
        public const string ScanWxCost = "ScanWxCost";
        public const string SubmitCost = "SubmitCost";
        public const string PhoneCost = "PhoneCost";
        public const string DownloadCost = "DownloadCost";
        public const string RegisterCost = "RegisterCost";
        public const string LoginCost = "LoginCost";
        public const string DialogueCost = "DialogueCost";
        public const string CartCost = "CartCost";
        public const string OrderCost = "OrderCost";
        public const string PaymentCost = "PaymentCost";
        public const string SignupCost = "SignupCost";
        public const string ActivityCost = "ActivityCost";
        public const string TConv1Cost = "TConv1Cost";
        public const string TConv2Cost = "TConv2Cost";
        public const string TConv3Cost = "TConv3Cost";
    }
}
