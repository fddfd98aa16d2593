using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Pro.Bidding.Model;
using Pro.Common;
using Pro.Model.Enum;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.BidShenma.Model.BidData
{
    /// <summary>
    /// 关键词列表中的一行：关键词、它的竞价规则、出价进度与报表数据（由 <see cref="FromModels"/> 从关键词与规则生成，出价时随界面事件更新）。
    /// 以 Show 开头的属性是列表中显示的报表数据文字（0 显示为“-”）。
    /// </summary>
    public partial class MBidKeywordView : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void Set<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
        private long _keywordID;
        public long KeywordID { get { return _keywordID; } set { Set(ref _keywordID, value); } }
        private long _accountID;
        public long AccountID { get { return _accountID; } set { Set(ref _accountID, value); } }
        private long _planID;
        public long PlanID { get { return _planID; } set { Set(ref _planID, value); } }
        private long _groupID;
        public long GroupID { get { return _groupID; } set { Set(ref _groupID, value); } }
        private string _keyword;
        public string Keyword { get { return _keyword; } set { Set(ref _keyword, value); } }
        private string _accountName;
        public string AccountName { get { return _accountName; } set { Set(ref _accountName, value); } }
        private string _planName;
        public string PlanName { get { return _planName; } set { Set(ref _planName, value); } }
        private string _groupName;
        public string GroupName { get { return _groupName; } set { Set(ref _groupName, value); } }
        private string _folderName;
        public string FolderName { get { return _folderName; } set { Set(ref _folderName, value); } }
        private int _keywordLength;
        public int KeywordLength { get { return _keywordLength; } set { Set(ref _keywordLength, value); } }
        private ShenmaEnum.MatchType _matchType;
        public ShenmaEnum.MatchType MatchType { get { return _matchType; } set { Set(ref _matchType, value); } }
        private ShenmaEnum.PauseStatus _pause;
        public ShenmaEnum.PauseStatus Pause { get { return _pause; } set { Set(ref _pause, value); } }
        private int _onlineStatus;
        public int OnlineStatus { get { return _onlineStatus; } set { Set(ref _onlineStatus, value); } }
        private int _pCQuality;
        public int PCQuality { get { return _pCQuality; } set { Set(ref _pCQuality, value); } }
        private int _mBQuality;
        public int MBQuality { get { return _mBQuality; } set { Set(ref _mBQuality, value); } }
        private string _visiturl;
        public string Visiturl { get { return _visiturl; } set { Set(ref _visiturl, value); } }
        private string _mobileVisiturl;
        public string MobileVisiturl { get { return _mobileVisiturl; } set { Set(ref _mobileVisiturl, value); } }
        private string _replaceKeyword;
        public string ReplaceKeyword { get { return _replaceKeyword; } set { Set(ref _replaceKeyword, value); } }
        private decimal _pCPrice;
        public decimal PCPrice { get { return _pCPrice; } set { Set(ref _pCPrice, value); } }
        private decimal _mBPrice;
        public decimal MBPrice { get { return _mBPrice; } set { Set(ref _mBPrice, value); } }
        private decimal _initPCPrice;
        public decimal InitPCPrice { get { return _initPCPrice; } set { Set(ref _initPCPrice, value); } }
        private decimal _initMBPrice;
        public decimal InitMBPrice { get { return _initMBPrice; } set { Set(ref _initMBPrice, value); } }
        private decimal _maxBidMBPrice;
        public decimal MaxBidMBPrice { get { return _maxBidMBPrice; } set { Set(ref _maxBidMBPrice, value); } }
        private decimal _maxBidPCPrice;
        public decimal MaxBidPCPrice { get { return _maxBidPCPrice; } set { Set(ref _maxBidPCPrice, value); } }
        private decimal _priceRatio;
        public decimal PriceRatio { get { return _priceRatio; } set { Set(ref _priceRatio, value); } }
        private decimal _pCPriceChange;
        public decimal PCPriceChange { get { return _pCPriceChange; } set { Set(ref _pCPriceChange, value); } }
        private decimal _mBPriceChange;
        public decimal MBPriceChange { get { return _mBPriceChange; } set { Set(ref _mBPriceChange, value); } }
        private int _postionChange;
        public int PostionChange { get { return _postionChange; } set { Set(ref _postionChange, value); } }
        private EBiddingWays _ways;
        public EBiddingWays Ways { get { return _ways; } set { Set(ref _ways, value); } }
        private EBiddingRulesType _type;
        public EBiddingRulesType Type { get { return _type; } set { Set(ref _type, value); } }
        private EDeviceType _device;
        public EDeviceType Device { get { return _device; } set { Set(ref _device, value); } }
        private int _region;
        public int Region { get { return _region; } set { Set(ref _region, value); } }
        private ERegionType _regionType;
        public ERegionType RegionType { get { return _regionType; } set { Set(ref _regionType, value); } }
        private int _defaultRegion;
        public int DefaultRegion { get { return _defaultRegion; } set { Set(ref _defaultRegion, value); } }
        private EBiddingPause _biddingPause;
        public EBiddingPause BiddingPause { get { return _biddingPause; } set { Set(ref _biddingPause, value); } }
        private EBiddingStatus _biddingStatus;
        public EBiddingStatus BiddingStatus { get { return _biddingStatus; } set { Set(ref _biddingStatus, value); } }
        private ECompleteStatus _status;
        public ECompleteStatus Status { get { return _status; } set { Set(ref _status, value); } }
        private DateTime _finishDate;
        public DateTime FinishDate { get { return _finishDate; } set { Set(ref _finishDate, value); } }
        private MAdPostion _pCMadpostionCur;
        public MAdPostion PCMadpostionCur { get { return _pCMadpostionCur; } set { Set(ref _pCMadpostionCur, value); } }
        private MAdPostion _pCMadpostionOrg;
        public MAdPostion PCMadpostionOrg { get { return _pCMadpostionOrg; } set { Set(ref _pCMadpostionOrg, value); } }
        private MAdPostion _mBMadpostionCur;
        public MAdPostion MBMadpostionCur { get { return _mBMadpostionCur; } set { Set(ref _mBMadpostionCur, value); } }
        private MAdPostion _mBMadpostionOrg;
        public MAdPostion MBMadpostionOrg { get { return _mBMadpostionOrg; } set { Set(ref _mBMadpostionOrg, value); } }
        private bool _isNotPCShowing;
        public bool IsNotPCShowing { get { return _isNotPCShowing; } set { Set(ref _isNotPCShowing, value); } }
        private bool _isNotMBShowing;
        public bool IsNotMBShowing { get { return _isNotMBShowing; } set { Set(ref _isNotMBShowing, value); } }
        private string _bidUrl;
        public string BidUrl { get { return _bidUrl; } set { Set(ref _bidUrl, value); } }
        private string _preAdUrl;
        public string PreAdUrl { get { return _preAdUrl; } set { Set(ref _preAdUrl, value); } }
        private string _lastAdUrl;
        public string LastAdUrl { get { return _lastAdUrl; } set { Set(ref _lastAdUrl, value); } }
        private string _firstAdUrl;
        public string FirstAdUrl { get { return _firstAdUrl; } set { Set(ref _firstAdUrl, value); } }
        private string _secAdUrl;
        public string SecAdUrl { get { return _secAdUrl; } set { Set(ref _secAdUrl, value); } }
        private string _thdAdUrl;
        public string ThdAdUrl { get { return _thdAdUrl; } set { Set(ref _thdAdUrl, value); } }
        private string _fourAdUrl;
        public string FourAdUrl { get { return _fourAdUrl; } set { Set(ref _fourAdUrl, value); } }
        private string _fifAdUrl;
        public string FifAdUrl { get { return _fifAdUrl; } set { Set(ref _fifAdUrl, value); } }
        private string _pCSnapShotPath;
        public string PCSnapShotPath { get { return _pCSnapShotPath; } set { Set(ref _pCSnapShotPath, value); } }
        private string _mBSnapShotPath;
        public string MBSnapShotPath { get { return _mBSnapShotPath; } set { Set(ref _mBSnapShotPath, value); } }
        private string _showRuleDescript;
        public string ShowRuleDescript { get { return _showRuleDescript; } set { Set(ref _showRuleDescript, value); } }
        private MBidTimeIntervalRules _currTimeIntervalRules;
        public MBidTimeIntervalRules CurrTimeIntervalRules { get { return _currTimeIntervalRules; } set { Set(ref _currTimeIntervalRules, value); } }
        private long _rClick;
        public long RClick { get { return _rClick; } set { Set(ref _rClick, value); } }
        private long _rImpression;
        public long RImpression { get { return _rImpression; } set { Set(ref _rImpression, value); } }
        private double _rCost;
        public double RCost { get { return _rCost; } set { Set(ref _rCost, value); } }
        private double _rCpc;
        public double RCpc { get { return _rCpc; } set { Set(ref _rCpc, value); } }
        private string _rCtr;
        public string RCtr { get { return _rCtr; } set { Set(ref _rCtr, value); } }
        private string _avgRank;
        public string AvgRank { get { return _avgRank; } set { Set(ref _avgRank, value); } }
        private long _conv;
        public long Conv { get { return _conv; } set { Set(ref _conv, value); } }
        private double _convCost;
        public double ConvCost { get { return _convCost; } set { Set(ref _convCost, value); } }
        private double _itr;
        public double Itr { get { return _itr; } set { Set(ref _itr, value); } }
        private double _car;
        public double Car { get { return _car; } set { Set(ref _car, value); } }
        private double _wsr;
        public double Wsr { get { return _wsr; } set { Set(ref _wsr, value); } }
        private long _tConv;
        public long TConv { get { return _tConv; } set { Set(ref _tConv, value); } }
        private long _conversation;
        public long Conversation { get { return _conversation; } set { Set(ref _conversation, value); } }
        private double _conversationCost;
        public double ConversationCost { get { return _conversationCost; } set { Set(ref _conversationCost, value); } }
        private long _sumConversation;
        public long SumConversation { get { return _sumConversation; } set { Set(ref _sumConversation, value); } }
        private double _sumConversationCost;
        public double SumConversationCost { get { return _sumConversationCost; } set { Set(ref _sumConversationCost, value); } }
        private long _customer;
        public long Customer { get { return _customer; } set { Set(ref _customer, value); } }
        private double _customerCost;
        public double CustomerCost { get { return _customerCost; } set { Set(ref _customerCost, value); } }
        private long _sumCustomer;
        public long SumCustomer { get { return _sumCustomer; } set { Set(ref _sumCustomer, value); } }
        private double _sumCustomerCost;
        public double SumCustomerCost { get { return _sumCustomerCost; } set { Set(ref _sumCustomerCost, value); } }
        private long _message;
        public long Message { get { return _message; } set { Set(ref _message, value); } }
        private double _messageCost;
        public double MessageCost { get { return _messageCost; } set { Set(ref _messageCost, value); } }
        private long _sumMessage;
        public long SumMessage { get { return _sumMessage; } set { Set(ref _sumMessage, value); } }
        private double _sumMessageCost;
        public double SumMessageCost { get { return _sumMessageCost; } set { Set(ref _sumMessageCost, value); } }
        private long _clickWx;
        public long ClickWx { get { return _clickWx; } set { Set(ref _clickWx, value); } }
        private double _clickWxCost;
        public double ClickWxCost { get { return _clickWxCost; } set { Set(ref _clickWxCost, value); } }
        private long _clickBtnWx;
        public long ClickBtnWx { get { return _clickBtnWx; } set { Set(ref _clickBtnWx, value); } }
        private double _clickBtnWxCost;
        public double ClickBtnWxCost { get { return _clickBtnWxCost; } set { Set(ref _clickBtnWxCost, value); } }
        private long _copyWx;
        public long CopyWx { get { return _copyWx; } set { Set(ref _copyWx, value); } }
        private double _copyWxCost;
        public double CopyWxCost { get { return _copyWxCost; } set { Set(ref _copyWxCost, value); } }
        private long _openWx;
        public long OpenWx { get { return _openWx; } set { Set(ref _openWx, value); } }
        private double _openWxCost;
        public double OpenWxCost { get { return _openWxCost; } set { Set(ref _openWxCost, value); } }
        private long _scanWx;
        public long ScanWx { get { return _scanWx; } set { Set(ref _scanWx, value); } }
        private double _scanWxCost;
        public double ScanWxCost { get { return _scanWxCost; } set { Set(ref _scanWxCost, value); } }
        private long _submit;
        public long Submit { get { return _submit; } set { Set(ref _submit, value); } }
        private double _submitCost;
        public double SubmitCost { get { return _submitCost; } set { Set(ref _submitCost, value); } }
        private long _phone;
        public long Phone { get { return _phone; } set { Set(ref _phone, value); } }
        private double _phoneCost;
        public double PhoneCost { get { return _phoneCost; } set { Set(ref _phoneCost, value); } }
        private long _download;
        public long Download { get { return _download; } set { Set(ref _download, value); } }
        private double _downloadCost;
        public double DownloadCost { get { return _downloadCost; } set { Set(ref _downloadCost, value); } }
        private long _register;
        public long Register { get { return _register; } set { Set(ref _register, value); } }
        private double _registerCost;
        public double RegisterCost { get { return _registerCost; } set { Set(ref _registerCost, value); } }
        private long _login;
        public long Login { get { return _login; } set { Set(ref _login, value); } }
        private double _loginCost;
        public double LoginCost { get { return _loginCost; } set { Set(ref _loginCost, value); } }
        private long _dialogue;
        public long Dialogue { get { return _dialogue; } set { Set(ref _dialogue, value); } }
        private double _dialogueCost;
        public double DialogueCost { get { return _dialogueCost; } set { Set(ref _dialogueCost, value); } }
        private long _cart;
        public long Cart { get { return _cart; } set { Set(ref _cart, value); } }
        private double _cartCost;
        public double CartCost { get { return _cartCost; } set { Set(ref _cartCost, value); } }
        private long _order;
        public long Order { get { return _order; } set { Set(ref _order, value); } }
        private double _orderCost;
        public double OrderCost { get { return _orderCost; } set { Set(ref _orderCost, value); } }
        private long _payment;
        public long Payment { get { return _payment; } set { Set(ref _payment, value); } }
        private double _paymentCost;
        public double PaymentCost { get { return _paymentCost; } set { Set(ref _paymentCost, value); } }
        private long _signup;
        public long Signup { get { return _signup; } set { Set(ref _signup, value); } }
        private double _signupCost;
        public double SignupCost { get { return _signupCost; } set { Set(ref _signupCost, value); } }
        private long _activity;
        public long Activity { get { return _activity; } set { Set(ref _activity, value); } }
        private double _activityCost;
        public double ActivityCost { get { return _activityCost; } set { Set(ref _activityCost, value); } }
        private long _tConv1;
        public long TConv1 { get { return _tConv1; } set { Set(ref _tConv1, value); } }
        private double _tConv1Cost;
        public double TConv1Cost { get { return _tConv1Cost; } set { Set(ref _tConv1Cost, value); } }
        private long _tConv2;
        public long TConv2 { get { return _tConv2; } set { Set(ref _tConv2, value); } }
        private double _tConv2Cost;
        public double TConv2Cost { get { return _tConv2Cost; } set { Set(ref _tConv2Cost, value); } }
        private long _tConv3;
        public long TConv3 { get { return _tConv3; } set { Set(ref _tConv3, value); } }
        private double _tConv3Cost;
        public double TConv3Cost { get { return _tConv3Cost; } set { Set(ref _tConv3Cost, value); } }
        public string ShowTConv1 => ShowNumber(TConv1);
        public string ShowTConv1Cost => ShowNumber(TConv1Cost);
        public string ShowTConv2 => ShowNumber(TConv2);
        public string ShowTConv2Cost => ShowNumber(TConv2Cost);
        public string ShowTConv3 => ShowNumber(TConv3);
        public string ShowTConv3Cost => ShowNumber(TConv3Cost);
        public string ShowActivity => ShowNumber(Activity);
        public string ShowActivityCost => ShowNumber(ActivityCost);
        public string ShowCar => ShowNumber(Car);
        public string ShowCart => ShowNumber(Cart);
        public string ShowCartCost => ShowNumber(CartCost);
        public string ShowClickBtnWx => ShowNumber(ClickBtnWx);
        public string ShowClickBtnWxCost => ShowNumber(ClickBtnWxCost);
        public string ShowClickWx => ShowNumber(ClickWx);
        public string ShowClickWxCost => ShowNumber(ClickWxCost);
        public string ShowConversation => ShowNumber(Conversation);
        public string ShowConversationCost => ShowNumber(ConversationCost);
        public string ShowCopyWx => ShowNumber(CopyWx);
        public string ShowCopyWxCost => ShowNumber(CopyWxCost);
        public string ShowCustomer => ShowNumber(Customer);
        public string ShowCustomerCost => ShowNumber(CustomerCost);
        public string ShowDialogue => ShowNumber(Dialogue);
        public string ShowDialogueCost => ShowNumber(DialogueCost);
        public string ShowDownload => ShowNumber(Download);
        public string ShowDownloadCost => ShowNumber(DownloadCost);
        public string ShowItr => ShowNumber(Itr);
        public string ShowLogin => ShowNumber(Login);
        public string ShowLoginCost => ShowNumber(LoginCost);
        public string ShowMessage => ShowNumber(Message);
        public string ShowMessageCost => ShowNumber(MessageCost);
        public string ShowOpenWx => ShowNumber(OpenWx);
        public string ShowOpenWxCost => ShowNumber(OpenWxCost);
        public string ShowOrder => ShowNumber(Order);
        public string ShowOrderCost => ShowNumber(OrderCost);
        public string ShowPayment => ShowNumber(Payment);
        public string ShowPaymentCost => ShowNumber(PaymentCost);
        public string ShowPhone => ShowNumber(Phone);
        public string ShowPhoneCost => ShowNumber(PhoneCost);
        public string ShowRegister => ShowNumber(Register);
        public string ShowRegisterCost => ShowNumber(RegisterCost);
        public string ShowScanWx => ShowNumber(ScanWx);
        public string ShowScanWxCost => ShowNumber(ScanWxCost);
        public string ShowSignup => ShowNumber(Signup);
        public string ShowSignupCost => ShowNumber(SignupCost);
        public string ShowSubmit => ShowNumber(Submit);
        public string ShowSubmitCost => ShowNumber(SubmitCost);
        public string ShowSumConversation => ShowNumber(SumConversation);
        public string ShowSumConversationCost => ShowNumber(SumConversationCost);
        public string ShowSumCustomer => ShowNumber(SumCustomer);
        public string ShowSumCustomerCost => ShowNumber(SumCustomerCost);
        public string ShowSumMessage => ShowNumber(SumMessage);
        public string ShowSumMessageCost => ShowNumber(SumMessageCost);
        public string ShowTConv => ShowNumber(TConv);
        public string ShowWsr => ShowNumber(Wsr);
        public string ShowStatus => Status.GetAttachBinderData() ?? Status.ToString();
        public string ShowPCRankCur => PCMadpostionCur == null ? "-" : PCMadpostionCur.Ranking.ToString();
        public string ShowMBRankCur => MBMadpostionCur == null ? "-" : MBMadpostionCur.Ranking.ToString();

        private static string ShowNumber(double value)
        {
            return value == 0 ? "-" : Math.Round(value, 2).ToString();
        }

        /// <summary>
        /// 按规则写出“出价方式 / 目标排名 / 地域”的说明。
        /// </summary>
        public void SetRuleDescript()
        {
            string region = RegionType == ERegionType.RegionValue ? Region.ToString() : DefaultRegion.ToString();
            ShowRuleDescript = (Ways.GetAttachBinderData() ?? Ways.ToString()) + " / " + (Type.GetAttachBinderData() ?? Type.ToString()) + " / " + region;
        }

        /// <summary>
        /// 由关键词与它的竞价规则生成一行（规则为 null 时只有关键词的列）。
        /// </summary>
        public static MBidKeywordView FromModels(MBidKeyword keyword, MBidKeywordRules rule)
        {
            MBidKeywordView view = new MBidKeywordView();
            if (keyword != null)
            {
                view.KeywordID = keyword.KeywordID;
                view.AccountID = keyword.AccountID;
                view.PlanID = keyword.PlanID;
                view.GroupID = keyword.GroupID;
                view.Keyword = keyword.Keyword;
                view.AccountName = keyword.AccountName;
                view.PlanName = keyword.PlanName;
                view.GroupName = keyword.GroupName;
                view.KeywordLength = keyword.KeywordLength;
                view.MatchType = keyword.MatchType;
                view.Pause = keyword.Pause;
                view.OnlineStatus = (int)keyword.OnlineStatus;
                view.PCQuality = keyword.PCQuality;
                view.MBQuality = keyword.MobileQuality;
                view.Visiturl = keyword.Visiturl;
                view.MobileVisiturl = keyword.MobileVisiturl;
                view.PCPrice = (decimal)keyword.PCPrice;
                view.MBPrice = (decimal)keyword.MobilePrice;
                view.InitPCPrice = (decimal)keyword.InitPCPrice;
                view.InitMBPrice = (decimal)keyword.InitMobilePrice;
                view.PriceRatio = (decimal)keyword.PriceRatio;
                view.RClick = (long)keyword.RClick;
                view.RImpression = (long)keyword.RImpression;
                view.RCost = keyword.RCost;
                view.RCpc = keyword.RCpc;
                view.RCtr = Math.Round(keyword.RCtr, 2) + "%";
                view.AvgRank = keyword.AvgRank == 0 ? "-" : keyword.AvgRank.ToString("F2");
            }
            if (rule != null)
            {
                view.Ways = rule.Ways;
                view.Type = rule.Type;
                view.Device = rule.Device;
                view.Region = rule.Region;
                view.RegionType = rule.RegionType;
                view.DefaultRegion = rule.DefaultRegion;
                view.BiddingPause = rule.BiddingPause;
                view.BiddingStatus = rule.BiddingStatus;
                view.FinishDate = rule.FinishDate;
                view.PostionChange = rule.PostionChange;
                view.MaxBidMBPrice = (decimal)rule.MaxBidMBPrice;
                view.MaxBidPCPrice = (decimal)rule.MaxBidPCPrice;
                view.ReplaceKeyword = rule.ReplaceKeyword;
                view.BidUrl = rule.BidUrl;
                view.PreAdUrl = rule.PreAdUrl;
                view.LastAdUrl = rule.LastAdUrl;
                view.FirstAdUrl = rule.FirstAdUrl;
                view.SecAdUrl = rule.SecAdUrl;
                view.ThdAdUrl = rule.ThdAdUrl;
                view.FourAdUrl = rule.FourAdUrl;
                view.FifAdUrl = rule.FifAdUrl;
                view.PCSnapShotPath = rule.PCSnapShotPath;
                view.MBSnapShotPath = rule.MBSnapShotPath;
                view.SetRuleDescript();
            }
            return view;
        }
    }
}
