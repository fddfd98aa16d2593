using System;
using System.Collections.Generic;
using Pro.Bidding.Model;

namespace Pro.Bidding.BidHandler
{
    using BidEnum = Pro.Bidding.Enum.BidEnum;

    /// <summary>
    /// Raised by a bid run for the database side; the sender is the run (or its task).
    /// </summary>
    public delegate void BidUpdateDBHandler(object sender, BidUpdateDBEvent e);

    /// <summary>
    /// Raised by a bid run for the screen.
    /// </summary>
    public delegate void BidUpdateUIHandler(object sender, BidUpdateUIEvent e);

    /// <summary>
    /// Raised by a bid run for its log.
    /// </summary>
    public delegate void BidPrintLogHandler(object sender, BidPrintLogEvent e);

    public enum EBidUpdateDBType
    {
        IniBidRule,
        UpdateIniBidPrice,
        FinshKeywordBid,
        InsertBidLog,
        BeginBid,
        Bidding,
        BidSetInit,
        BidSetLogIinit,
        InsertLog,
        BidFinsh,
        BidLog
    }

    public enum EBidUpdateUIType
    {
        IniBidRule,
        UpdateIniBidPrice,
        UpdateKeywordStatus,
        UpdatePrice,
        UpdateShowRank,
        EditBidKeyword,
        Report,
        Addadpos,
        ClearUIOper,
        UpdateSearchData,
        KeywordReport,
        Statistics,
        BidKeywordReport,
        UpdateMtask,
        ResetKeywordState,
        RemoveKeyword,
        登录,
        出现异常,
        初始化任务界面,
        调价,
        出价完成,
        更新在线状态,
        更新出价状态,
        更新任务状态,
        更新账户资金,
        ClearAccountHandle,
        BidAlarm,
        UpdateKeywordReportOrgin,
        BidClose,
        CurNextLookingTypeCustomerForKeyword,
        LookingTypeCustomerForKeyword,
        KeywordRReport,
        INIT
    }

    public enum EBidLogType
    {
        CurrentAdPostion,
        UpdatedKeywordPrice,
        Display,
        PreUpdateKeywordPrice,
        WaitKeywordPriceused,
        系统日志,
        Message_6,
        Message_7,
        LowPriceLog,
        GetReturnRecord,
        GetReturnRecordFail,
        UpdatePriceFormStatus,
        KeywordCurrentPrice,
        UpdateFlagFailKeyword,
        UpdateInvalidKeyword,
        UpdateKeywordCurrentPriceSuccess,
        KeywordOnlineStatus,
        PriceStrategyAutoClose,
        SleepTypePriceStrategy,
        Other
    }

    /// <summary>
    /// Keys of the values a BidUpdateDBEvent carries.
    /// </summary>
    public enum EUpdateType
    {
        CurrentAdPostion,
        LasttAdPostion,
        FirstAdPostion,
        CurrentMPostion,
        PreMPostion
    }

    public class BidUpdateDBEvent : EventArgs
    {
        public BidUpdateDBEvent(EBidUpdateDBType operType)
        {
            BidOperType = operType;
            OperatorDic = new Dictionary<EUpdateType, object>();
        }

        public EBidUpdateDBType BidOperType { get; set; }

        public Dictionary<EUpdateType, object> OperatorDic { get; set; }
    }

    public class BidUpdateUIEvent : EventArgs
    {
        public BidUpdateUIEvent(EBidUpdateUIType operType)
        {
            UIOperType = operType;
        }

        public EBidUpdateUIType UIOperType { get; set; }

        public BidEnum.ECompleteStatus Status { get; set; }

        public long KeywordId { get; set; }

        public object Task { get; set; }

        #region 显示的值

        /// <summary>
        /// The values shown for the keyword; each Is... flag says which of them the event carries.
        /// </summary>
        public MAdPostion AdPostion { get; set; }
        public MAdPostion FirstAdPostion { get; set; }
        public BidEnum.EDeviceType Device { get; set; }
        public BidEnum.EBiddingWays Ways { get; set; }
        public long Accountid { get; set; }
        public DateTime CompleteTime { get; set; }
        public BidEnum.ECompleteStatus CompleteStatus { get; set; }
        public BidEnum.EBiddingPause BiddingPause { get; set; }
        public BidEnum.EBiddingStatus BiddingStatus { get; set; }
        public int KeywordStatus { get; set; }
        public int DefaultRegion { get; set; }
        public BidEnum.EPostionType LookingType { get; set; }
        public decimal PcPrice { get; set; }
        public decimal MobilePrice { get; set; }
        public decimal InitPcPrice { get; set; }
        public decimal InitMobilePrice { get; set; }
        public decimal MaxBidPCPrice { get; set; }
        public decimal MaxBidMBPrice { get; set; }
        public decimal MobileRatio { get; set; }
        public decimal PriceChange { get; set; }
        public int PostionChange { get; set; }
        public long RClick { get; set; }
        public long RImpression { get; set; }
        public double RCost { get; set; }
        public double RCpc { get; set; }
        public double RCtr { get; set; }
        public long RVImpression { get; set; }
        public double RVCtr { get; set; }
        public double AvgRank { get; set; }
        public double Itr { get; set; }
        public double Car { get; set; }
        public double Wsr { get; set; }
        public long Conversation { get; set; }
        public long SumConversation { get; set; }
        public long Customer { get; set; }
        public long SumCustomer { get; set; }
        public long Message { get; set; }
        public long SumMessage { get; set; }
        public long ClickWx { get; set; }
        public long ClickBtnWx { get; set; }
        public long CopyWx { get; set; }
        public long OpenWx { get; set; }
        public long ScanWx { get; set; }
        public long Submit { get; set; }
        public long Phone { get; set; }
        public long Download { get; set; }
        public long Register { get; set; }
        public long Login { get; set; }
        public long Dialogue { get; set; }
        public long Cart { get; set; }
        public long Order { get; set; }
        public long Payment { get; set; }
        public long Signup { get; set; }
        public long Activity { get; set; }
        public long TConv1 { get; set; }
        public long TConv2 { get; set; }
        public long TConv3 { get; set; }
        public long Conv { get; set; }
        public double ConversationCost { get; set; }
        public double SumConversationCost { get; set; }
        public double CustomerCost { get; set; }
        public double SumCustomerCost { get; set; }
        public double MessageCost { get; set; }
        public double SumMessageCost { get; set; }
        public double ClickWxCost { get; set; }
        public double ClickBtnWxCost { get; set; }
        public double CopyWxCost { get; set; }
        public double OpenWxCost { get; set; }
        public double ScanWxCost { get; set; }
        public double SubmitCost { get; set; }
        public double PhoneCost { get; set; }
        public double DownloadCost { get; set; }
        public double RegisterCost { get; set; }
        public double LoginCost { get; set; }
        public double DialogueCost { get; set; }
        public double CartCost { get; set; }
        public double OrderCost { get; set; }
        public double PaymentCost { get; set; }
        public double SignupCost { get; set; }
        public double ActivityCost { get; set; }
        public double TConv1Cost { get; set; }
        public double TConv2Cost { get; set; }
        public double TConv3Cost { get; set; }
        public double ConvCost { get; set; }

        public bool IsAdPostion { get; set; }
        public bool IsFirstAdPostion { get; set; }
        public bool IsBiddingPause { get; set; }
        public bool IsBiddingStatus { get; set; }
        public bool IsCompleteStatus { get; set; }
        public bool IsInitMobilePrice { get; set; }
        public bool IsInitPcPrice { get; set; }
        public bool IsKeywordStatus { get; set; }
        public bool IsMobilePrice { get; set; }
        public bool IsMobileRatio { get; set; }
        public bool IsPcPrice { get; set; }
        public bool IsPostionChange { get; set; }
        public bool IsPriceChange { get; set; }
        public bool IsStatus { get; set; }
        public bool IsCompleteTime { get; set; }
        public bool IsLookingType { get; set; }
        public bool IsChangeDefaultRegion { get; set; }
        public bool IsShowReport { get; set; }
        public bool IsMaxBidPCPrice { get; set; }
        public bool IsMaxBidMBPrice { get; set; }

        #endregion

        /// <summary>
        /// Fills the event from the bid run that raises it, for the 360 and Shenma clients' OperatorUI
        /// to hand their pages, as 016's Sogou OperatorUI fills its events from the run's task
        /// (CalculatePriceUpeateUI in the round, BidFinishUpdateUI at its end). Each value goes with its
        /// Is... flag, since the pages copy only flagged values. The status is the page's running status
        /// while the round runs and the completion status, with its time, at its end (UpdateKeywordStatus,
        /// the run's last event); PostionChange is 1 when the rank fell from the round's first reading, -1
        /// when it rose. The prices handed on are the rule's device's, both devices' where the platform keeps one
        /// price, the mobile one being the PC one × the ratio (onePrice: 360), as the client's OperatorDB stores them.
        /// </summary>
        public void FillFrom(BidAlgorithm run, BidEnum.ECompleteStatus running, bool onePrice)
        {
            MBidRunTask task = run.MRunTask;
            bool end = UIOperType == EBidUpdateUIType.UpdateKeywordStatus;
            Device = task.Rule.Device;
            Ways = task.Rule.Ways;
            InitPcPrice = task.KeywordOrgPCPrice;
            InitMobilePrice = task.KeywordOrgMobilePrice;
            PcPrice = task.KeywordCurrentPCPrice;
            MobilePrice = task.KeywordCurrentMbPrice;
            MobileRatio = task.MobileRatio;
            PriceChange = Math.Sign(task.KeywordCurrentPCPrice - task.KeywordOrgPCPrice);
            AdPostion = task.CurrentADPostion;
            PostionChange = AdPostion == null ? 0 : -Math.Sign(AdPostion.ComparePostion(task.TheFirstADPostion));
            Status = end ? task.CompleteStatus : running;
            CompleteTime = DateTime.Now;
            bool mobile = Device == BidEnum.EDeviceType.Mobile;
            IsInitPcPrice = IsPcPrice = onePrice || !mobile;
            IsInitMobilePrice = IsMobilePrice = onePrice || mobile;
            IsMobileRatio = IsPriceChange = IsPostionChange = IsStatus = true;
            IsAdPostion = AdPostion != null;
            IsCompleteTime = end;
        }
    }

    public class BidPrintLogEvent : EventArgs
    {
        public BidPrintLogEvent(EBidLogType operType)
        {
            BidOperType = operType;
            CreateTime = DateTime.Now;
        }

        public EBidLogType BidOperType { get; set; }

        public DateTime CreateTime { get; set; }

        public object Task { get; set; }

        public long KeywordId { get; set; }

        public string log { get; set; }

        /// <summary>
        /// The line to show, and the panel (by position type) it goes to.
        /// </summary>
        public string Message { get; set; }

        public string Log { get; set; }

        public BidEnum.EPostionType PostionType { get; set; }

        /// <summary>
        /// Makes the line a bid run's step shows in the log panel, from the run's task, as 016's Sogou
        /// OperatorLog.BidPrintLog builds its lines by log type: a position read (KeywordCurrentPrice)
        /// gives the price and the rank it shows at; the run's other steps give none (false). The line
        /// goes in log (the Shenma page reads it) and in Message, with the device's panel as
        /// PostionType (the 360 page reads these).
        /// </summary>
        public bool FillFrom(BidAlgorithm run)
        {
            MBidRunTask task = run.MRunTask;
            MAdPostion postion = task.CurrentADPostion;
            if (BidOperType != EBidLogType.KeywordCurrentPrice || postion == null) return false;
            bool mobile = task.Rule.Device == BidEnum.EDeviceType.Mobile;
            log = Message = "推广计划:" + task.Rule.Keyword + (mobile ? " 当前移动出价:" + task.KeywordCurrentMbPrice.ToString("f2") : " 当前PC出价:" + task.KeywordCurrentPCPrice.ToString("f2"))
                + "元 位置:" + (postion.IsHavePostion ? postion.Ranking.ToString() : "无法获取");
            PostionType = mobile ? BidEnum.EPostionType.Mobile : BidEnum.EPostionType.PCLeft;
            return true;
        }
    }
}
