using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Pro.Bidding.Model;
using Pro.Common;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.BidQH360.Model.BidData
{
    /// <summary>
    /// 360 关键词列表中的一行：关键词与它的竞价规则（由 <see cref="FromModels"/> 生成）、出价进度（出价时随界面事件更新）与报表数据。
    /// </summary>
    public class MBidKeywordView : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void Set<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Show" + name));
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
        private string _folderuuid;
        public string Folderuuid { get { return _folderuuid; } set { Set(ref _folderuuid, value); } }
        private string _showStatus;
        public string ShowStatus { get { return _showStatus; } set { Set(ref _showStatus, value); } }
        private string _showPCRankCur;
        public string ShowPCRankCur { get { return _showPCRankCur; } set { Set(ref _showPCRankCur, value); } }
        private string _showMBRankCur;
        public string ShowMBRankCur { get { return _showMBRankCur; } set { Set(ref _showMBRankCur, value); } }
        private string _rVCtr;
        public string RVCtr { get { return _rVCtr; } set { Set(ref _rVCtr, value); } }
        private string _preAdUrl;
        public string PreAdUrl { get { return _preAdUrl; } set { Set(ref _preAdUrl, value); } }
        private string _bidUrl;
        public string BidUrl { get { return _bidUrl; } set { Set(ref _bidUrl, value); } }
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
        private int _keywordLength;
        public int KeywordLength { get { return _keywordLength; } set { Set(ref _keywordLength, value); } }
        private int _matchType;
        public int MatchType { get { return _matchType; } set { Set(ref _matchType, value); } }
        private int _pause;
        public int Pause { get { return _pause; } set { Set(ref _pause, value); } }
        private int _onlineStatus;
        public int OnlineStatus { get { return _onlineStatus; } set { Set(ref _onlineStatus, value); } }
        private int _mobileOnlineStatus;
        public int MobileOnlineStatus { get { return _mobileOnlineStatus; } set { Set(ref _mobileOnlineStatus, value); } }
        private int _pCQuality;
        public int PCQuality { get { return _pCQuality; } set { Set(ref _pCQuality, value); } }
        private int _mBQuality;
        public int MBQuality { get { return _mBQuality; } set { Set(ref _mBQuality, value); } }
        private int _postionChange;
        public int PostionChange { get { return _postionChange; } set { Set(ref _postionChange, value); } }
        private int _defaultRegion;
        public int DefaultRegion { get { return _defaultRegion; } set { Set(ref _defaultRegion, value); } }
        private int _region;
        public int Region { get { return _region; } set { Set(ref _region, value); } }
        private decimal _pCPrice;
        public decimal PCPrice { get { return _pCPrice; } set { Set(ref _pCPrice, value); } }
        private decimal _mBPrice;
        public decimal MBPrice { get { return _mBPrice; } set { Set(ref _mBPrice, value); } }
        private decimal _initPCPrice;
        public decimal InitPCPrice { get { return _initPCPrice; } set { Set(ref _initPCPrice, value); } }
        private decimal _initMBPrice;
        public decimal InitMBPrice { get { return _initMBPrice; } set { Set(ref _initMBPrice, value); } }
        private decimal _priceRatio;
        public decimal PriceRatio { get { return _priceRatio; } set { Set(ref _priceRatio, value); } }
        private decimal _pCPriceChange;
        public decimal PCPriceChange { get { return _pCPriceChange; } set { Set(ref _pCPriceChange, value); } }
        private decimal _mBPriceChange;
        public decimal MBPriceChange { get { return _mBPriceChange; } set { Set(ref _mBPriceChange, value); } }
        private MAdPostion _pCMadpostionCur;
        public MAdPostion PCMadpostionCur { get { return _pCMadpostionCur; } set { Set(ref _pCMadpostionCur, value); } }
        private MAdPostion _pCMadpostionOrg;
        public MAdPostion PCMadpostionOrg { get { return _pCMadpostionOrg; } set { Set(ref _pCMadpostionOrg, value); } }
        private MAdPostion _mBMadpostionCur;
        public MAdPostion MBMadpostionCur { get { return _mBMadpostionCur; } set { Set(ref _mBMadpostionCur, value); } }
        private MAdPostion _mBMadpostionOrg;
        public MAdPostion MBMadpostionOrg { get { return _mBMadpostionOrg; } set { Set(ref _mBMadpostionOrg, value); } }
        private EBiddingPause _biddingPause;
        public EBiddingPause BiddingPause { get { return _biddingPause; } set { Set(ref _biddingPause, value); } }
        private EBiddingStatus _biddingStatus;
        public EBiddingStatus BiddingStatus { get { return _biddingStatus; } set { Set(ref _biddingStatus, value); } }
        private ECompleteStatus _status;
        public ECompleteStatus Status { get { return _status; } set { Set(ref _status, value); } }
        private EBiddingWays _ways;
        public EBiddingWays Ways { get { return _ways; } set { Set(ref _ways, value); } }
        private EBiddingRulesType _type;
        public EBiddingRulesType Type { get { return _type; } set { Set(ref _type, value); } }
        private EDeviceType _device;
        public EDeviceType Device { get { return _device; } set { Set(ref _device, value); } }
        private ERegionType _regionType;
        public ERegionType RegionType { get { return _regionType; } set { Set(ref _regionType, value); } }
        private DateTime _finishDate;
        public DateTime FinishDate { get { return _finishDate; } set { Set(ref _finishDate, value); } }
        private bool _isNotPCShowing;
        public bool IsNotPCShowing { get { return _isNotPCShowing; } set { Set(ref _isNotPCShowing, value); } }
        private bool _isNotMBShowing;
        public bool IsNotMBShowing { get { return _isNotMBShowing; } set { Set(ref _isNotMBShowing, value); } }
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
        private string _avgRank;
        public string AvgRank { get { return _avgRank; } set { Set(ref _avgRank, value); } }
        private double _itr;
        public double Itr { get { return _itr; } set { Set(ref _itr, value); } }
        private double _car;
        public double Car { get { return _car; } set { Set(ref _car, value); } }
        private double _wsr;
        public double Wsr { get { return _wsr; } set { Set(ref _wsr, value); } }
        private long _conversation;
        public long Conversation { get { return _conversation; } set { Set(ref _conversation, value); } }
        private long _customer;
        public long Customer { get { return _customer; } set { Set(ref _customer, value); } }
        private long _message;
        public long Message { get { return _message; } set { Set(ref _message, value); } }
        private long _clickWx;
        public long ClickWx { get { return _clickWx; } set { Set(ref _clickWx, value); } }
        private long _clickBtnWx;
        public long ClickBtnWx { get { return _clickBtnWx; } set { Set(ref _clickBtnWx, value); } }
        private long _copyWx;
        public long CopyWx { get { return _copyWx; } set { Set(ref _copyWx, value); } }
        private long _openWx;
        public long OpenWx { get { return _openWx; } set { Set(ref _openWx, value); } }
        private long _scanWx;
        public long ScanWx { get { return _scanWx; } set { Set(ref _scanWx, value); } }
        private long _submit;
        public long Submit { get { return _submit; } set { Set(ref _submit, value); } }
        private long _phone;
        public long Phone { get { return _phone; } set { Set(ref _phone, value); } }
        private long _download;
        public long Download { get { return _download; } set { Set(ref _download, value); } }
        private long _register;
        public long Register { get { return _register; } set { Set(ref _register, value); } }
        private long _login;
        public long Login { get { return _login; } set { Set(ref _login, value); } }
        private long _dialogue;
        public long Dialogue { get { return _dialogue; } set { Set(ref _dialogue, value); } }
        private long _cart;
        public long Cart { get { return _cart; } set { Set(ref _cart, value); } }
        private long _order;
        public long Order { get { return _order; } set { Set(ref _order, value); } }
        private long _payment;
        public long Payment { get { return _payment; } set { Set(ref _payment, value); } }
        private long _signup;
        public long Signup { get { return _signup; } set { Set(ref _signup, value); } }
        private long _activity;
        public long Activity { get { return _activity; } set { Set(ref _activity, value); } }
        private long _tConv1;
        public long TConv1 { get { return _tConv1; } set { Set(ref _tConv1, value); } }
        private long _tConv2;
        public long TConv2 { get { return _tConv2; } set { Set(ref _tConv2, value); } }
        private long _tConv3;
        public long TConv3 { get { return _tConv3; } set { Set(ref _tConv3, value); } }
        private long _conv;
        public long Conv { get { return _conv; } set { Set(ref _conv, value); } }
        private long _sumConversation;
        public long SumConversation { get { return _sumConversation; } set { Set(ref _sumConversation, value); } }
        private long _sumCustomer;
        public long SumCustomer { get { return _sumCustomer; } set { Set(ref _sumCustomer, value); } }
        private long _sumMessage;
        public long SumMessage { get { return _sumMessage; } set { Set(ref _sumMessage, value); } }
        private double _conversationCost;
        public double ConversationCost { get { return _conversationCost; } set { Set(ref _conversationCost, value); } }
        private double _customerCost;
        public double CustomerCost { get { return _customerCost; } set { Set(ref _customerCost, value); } }
        private double _messageCost;
        public double MessageCost { get { return _messageCost; } set { Set(ref _messageCost, value); } }
        private double _clickWxCost;
        public double ClickWxCost { get { return _clickWxCost; } set { Set(ref _clickWxCost, value); } }
        private double _clickBtnWxCost;
        public double ClickBtnWxCost { get { return _clickBtnWxCost; } set { Set(ref _clickBtnWxCost, value); } }
        private double _copyWxCost;
        public double CopyWxCost { get { return _copyWxCost; } set { Set(ref _copyWxCost, value); } }
        private double _openWxCost;
        public double OpenWxCost { get { return _openWxCost; } set { Set(ref _openWxCost, value); } }
        private double _scanWxCost;
        public double ScanWxCost { get { return _scanWxCost; } set { Set(ref _scanWxCost, value); } }
        private double _submitCost;
        public double SubmitCost { get { return _submitCost; } set { Set(ref _submitCost, value); } }
        private double _phoneCost;
        public double PhoneCost { get { return _phoneCost; } set { Set(ref _phoneCost, value); } }
        private double _downloadCost;
        public double DownloadCost { get { return _downloadCost; } set { Set(ref _downloadCost, value); } }
        private double _registerCost;
        public double RegisterCost { get { return _registerCost; } set { Set(ref _registerCost, value); } }
        private double _loginCost;
        public double LoginCost { get { return _loginCost; } set { Set(ref _loginCost, value); } }
        private double _dialogueCost;
        public double DialogueCost { get { return _dialogueCost; } set { Set(ref _dialogueCost, value); } }
        private double _cartCost;
        public double CartCost { get { return _cartCost; } set { Set(ref _cartCost, value); } }
        private double _orderCost;
        public double OrderCost { get { return _orderCost; } set { Set(ref _orderCost, value); } }
        private double _paymentCost;
        public double PaymentCost { get { return _paymentCost; } set { Set(ref _paymentCost, value); } }
        private double _signupCost;
        public double SignupCost { get { return _signupCost; } set { Set(ref _signupCost, value); } }
        private double _activityCost;
        public double ActivityCost { get { return _activityCost; } set { Set(ref _activityCost, value); } }
        private double _tConv1Cost;
        public double TConv1Cost { get { return _tConv1Cost; } set { Set(ref _tConv1Cost, value); } }
        private double _tConv2Cost;
        public double TConv2Cost { get { return _tConv2Cost; } set { Set(ref _tConv2Cost, value); } }
        private double _tConv3Cost;
        public double TConv3Cost { get { return _tConv3Cost; } set { Set(ref _tConv3Cost, value); } }
        private double _convCost;
        public double ConvCost { get { return _convCost; } set { Set(ref _convCost, value); } }
        private double _sumConversationCost;
        public double SumConversationCost { get { return _sumConversationCost; } set { Set(ref _sumConversationCost, value); } }
        private double _sumCustomerCost;
        public double SumCustomerCost { get { return _sumCustomerCost; } set { Set(ref _sumCustomerCost, value); } }
        private double _sumMessageCost;
        public double SumMessageCost { get { return _sumMessageCost; } set { Set(ref _sumMessageCost, value); } }

        private string _visiturl;
        public string Visiturl { get { return _visiturl; } set { Set(ref _visiturl, value); } }
        private string _mobileVisiturl;
        public string MobileVisiturl { get { return _mobileVisiturl; } set { Set(ref _mobileVisiturl, value); } }
        private decimal _maxBidPCPrice;
        public decimal MaxBidPCPrice { get { return _maxBidPCPrice; } set { Set(ref _maxBidPCPrice, value); } }
        private decimal _maxBidMBPrice;
        public decimal MaxBidMBPrice { get { return _maxBidMBPrice; } set { Set(ref _maxBidMBPrice, value); } }
        private string _showRuleDescript;
        /// <summary>竞价规则的说明：出价方式 / 规则类型 / 地域。</summary>
        public string ShowRuleDescript { get { return _showRuleDescript; } set { Set(ref _showRuleDescript, value); } }

        /// <summary>报表数据的显示文字：0 显示为“-”。</summary>
        private static string Show(double value)
        {
            return value == 0 ? "-" : value.ToString();
        }

        public string ShowConversation => Show(Conversation);
        public string ShowCustomer => Show(Customer);
        public string ShowMessage => Show(Message);
        public string ShowClickWx => Show(ClickWx);
        public string ShowClickBtnWx => Show(ClickBtnWx);
        public string ShowCopyWx => Show(CopyWx);
        public string ShowOpenWx => Show(OpenWx);
        public string ShowScanWx => Show(ScanWx);
        public string ShowSubmit => Show(Submit);
        public string ShowPhone => Show(Phone);
        public string ShowDownload => Show(Download);
        public string ShowRegister => Show(Register);
        public string ShowLogin => Show(Login);
        public string ShowDialogue => Show(Dialogue);
        public string ShowCart => Show(Cart);
        public string ShowOrder => Show(Order);
        public string ShowPayment => Show(Payment);
        public string ShowSignup => Show(Signup);
        public string ShowActivity => Show(Activity);
        public string ShowTConv1 => Show(TConv1);
        public string ShowTConv2 => Show(TConv2);
        public string ShowTConv3 => Show(TConv3);
        public string ShowConversationCost => Show(ConversationCost);
        public string ShowCustomerCost => Show(CustomerCost);
        public string ShowMessageCost => Show(MessageCost);
        public string ShowClickWxCost => Show(ClickWxCost);
        public string ShowClickBtnWxCost => Show(ClickBtnWxCost);
        public string ShowCopyWxCost => Show(CopyWxCost);
        public string ShowOpenWxCost => Show(OpenWxCost);
        public string ShowScanWxCost => Show(ScanWxCost);
        public string ShowSubmitCost => Show(SubmitCost);
        public string ShowPhoneCost => Show(PhoneCost);
        public string ShowDownloadCost => Show(DownloadCost);
        public string ShowRegisterCost => Show(RegisterCost);
        public string ShowLoginCost => Show(LoginCost);
        public string ShowDialogueCost => Show(DialogueCost);
        public string ShowCartCost => Show(CartCost);
        public string ShowOrderCost => Show(OrderCost);
        public string ShowPaymentCost => Show(PaymentCost);
        public string ShowSignupCost => Show(SignupCost);
        public string ShowActivityCost => Show(ActivityCost);
        public string ShowTConv1Cost => Show(TConv1Cost);
        public string ShowTConv2Cost => Show(TConv2Cost);
        public string ShowTConv3Cost => Show(TConv3Cost);
        public string ShowSumConversation => Show(SumConversation);
        public string ShowSumCustomer => Show(SumCustomer);
        public string ShowSumMessage => Show(SumMessage);
        public string ShowSumConversationCost => Show(SumConversationCost);
        public string ShowSumCustomerCost => Show(SumCustomerCost);
        public string ShowSumMessageCost => Show(SumMessageCost);
        public string ShowItr => Show(Itr);
        public string ShowCar => Show(Car);
        public string ShowWsr => Show(Wsr);

        /// <summary>按出价方式、规则类型与地域（固定地域时为规则的地域，否则为默认地域）重写规则说明。</summary>
        public void SetRuleDescript()
        {
            string region = RegionType == ERegionType.Fixed ? Region.ToString() : DefaultRegion.ToString();
            ShowRuleDescript = (Ways.GetAttachBinderData() ?? Ways.ToString()) + " / " + (Type.GetAttachBinderData() ?? Type.ToString()) + " / " + region;
        }

        /// <summary>由关键词与它的竞价规则（可为 null）生成一行。</summary>
        public static MBidKeywordView FromModels(MBidKeyword keyword, MBidKeywordRules rules)
        {
            MBidKeywordView view = new MBidKeywordView
            {
                KeywordID = keyword.KeywordID,
                AccountID = keyword.AccountID,
                PlanID = keyword.PlanID,
                GroupID = keyword.GroupID,
                Keyword = keyword.Keyword,
                AccountName = keyword.AccountName,
                PlanName = keyword.PlanName,
                GroupName = keyword.GroupName,
                KeywordLength = keyword.Keyword == null ? 0 : keyword.Keyword.Length,
                PCPrice = (decimal)keyword.PCPrice,
                MBPrice = (decimal)keyword.MobilePrice,
                InitPCPrice = (decimal)keyword.InitPCPrice,
                InitMBPrice = (decimal)keyword.InitMobilePrice,
                PriceRatio = (decimal)keyword.PriceRatio,
                IsNotPCShowing = true,
                IsNotMBShowing = true
            };
            if (rules != null)
            {
                view.Folderuuid = rules.Folderuuid;
                view.Device = rules.Device;
                view.RegionType = rules.RegionType;
                view.Region = rules.Region;
                view.DefaultRegion = rules.DefaultRegion;
                view.Status = rules.CompleteStatus;
                if (rules.CurrentPostion != EPostionType.None)
                {
                    view.PCMadpostionCur = new MAdPostion { Postion = rules.CurrentPostion, Ranking = rules.CurrentRank };
                    view.ShowPCRankCur = rules.CurrentRank.ToString();
                }
                if (rules.CurrentMobilePostion != EPostionType.None)
                {
                    view.MBMadpostionCur = new MAdPostion { Postion = rules.CurrentMobilePostion, Ranking = rules.CurrentMobileRank };
                    view.ShowMBRankCur = rules.CurrentMobileRank.ToString();
                }
                view.Ways = rules.Ways;
                view.Type = rules.Type;
                view.BiddingPause = rules.BiddingPause;
                view.BiddingStatus = rules.BiddingStatus;
                view.FinishDate = rules.FinishDate;
                view.SetRuleDescript();
            }
            return view;
        }
    }
}
