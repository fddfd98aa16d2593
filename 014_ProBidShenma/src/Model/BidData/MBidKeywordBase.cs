using System;
using System.ComponentModel;
using Pro.BidShenma.BidManager.Enum;
using Pro.Model.Enum;

namespace Pro.BidShenma.Model.BidData
{
    /// <summary>
    /// 竞价关键词. Each property carries an "Is" flag that records whether it was assigned, so an update writes
    /// only the assigned columns; the Set methods fill a field from the database without raising the flag.
    /// </summary>
    public class MBidKeywordBase : INotifyPropertyChanged
    {
        public const string TableName = "BidKeyword";

        protected long _keywordid;
        protected bool _iskeywordid;
        protected long _accountid;
        protected bool _isaccountid;
        protected long _planid;
        protected bool _isplanid;
        protected long _groupid;
        protected bool _isgroupid;
        protected string _keyword;
        protected bool _iskeyword;
        protected long _krepeattag;
        protected bool _iskrepeattag;
        protected ShenmaEnum.PauseStatus _pause;
        protected bool _ispause;
        protected ShenmaEnum.OnlineStatus _onlinestatus;
        protected bool _isonlinestatus;
        protected int _mobilequality;
        protected bool _ismobilequality;
        protected int _pcquality;
        protected bool _ispcquality;
        protected ShenmaEnum.MatchType _matchtype;
        protected bool _ismatchtype;
        protected double _initpcprice;
        protected bool _isinitpcprice;
        protected double _pcprice;
        protected bool _ispcprice;
        protected double _initmobileprice;
        protected bool _isinitmobileprice;
        protected double _mobileprice;
        protected bool _ismobileprice;
        protected int _pricechange;
        protected bool _ispricechange;
        protected ShenmaEnum.PriceRatioType _priceratiotype;
        protected bool _ispriceratiotype;
        protected double _priceratio;
        protected bool _ispriceratio;
        protected double _rcost;
        protected bool _isrcost;
        protected double _rcpc;
        protected bool _isrcpc;
        protected long _rclick;
        protected bool _isrclick;
        protected long _rimpression;
        protected bool _isrimpression;
        protected double _rctr;
        protected bool _isrctr;
        protected int _keywordlength;
        protected bool _iskeywordlength;
        protected string _accountname;
        protected bool _isaccountname;
        protected string _planname;
        protected bool _isplanname;
        protected string _groupname;
        protected bool _isgroupname;
        protected string _visiturl;
        protected bool _isvisiturl;
        protected string _pinyin;
        protected bool _ispinyin;
        protected DateTime _createtime;
        protected bool _iscreatetime;
        protected DateTime _updatetime;
        protected bool _isupdatetime;
        protected string _mobilevisiturl;
        protected bool _ismobilevisiturl;
        protected long _conv;
        protected bool _isconv;
        protected double _convcost;
        protected bool _isconvcost;
        protected long _conversation;
        protected bool _isconversation;
        protected long _sumconversation;
        protected bool _issumconversation;
        protected long _customer;
        protected bool _iscustomer;
        protected long _sumcustomer;
        protected bool _issumcustomer;
        protected long _message;
        protected bool _ismessage;
        protected long _summessage;
        protected bool _issummessage;
        protected double _conversationcost;
        protected bool _isconversationcost;
        protected double _sumconversationcost;
        protected bool _issumconversationcost;
        protected double _customercost;
        protected bool _iscustomercost;
        protected double _sumcustomercost;
        protected bool _issumcustomercost;
        protected double _messagecost;
        protected bool _ismessagecost;
        protected double _summessagecost;
        protected bool _issummessagecost;
        protected double _itr;
        protected bool _isitr;
        protected double _car;
        protected bool _iscar;
        protected double _wsr;
        protected bool _iswsr;
        protected double _avgrank;
        protected bool _isavgrank;
        protected long _clickwx;
        protected bool _isclickwx;
        protected long _clickbtnwx;
        protected bool _isclickbtnwx;
        protected long _copywx;
        protected bool _iscopywx;
        protected long _openwx;
        protected bool _isopenwx;
        protected long _scanwx;
        protected bool _isscanwx;
        protected long _submit;
        protected bool _issubmit;
        protected long _phone;
        protected bool _isphone;
        protected long _download;
        protected bool _isdownload;
        protected long _register;
        protected bool _isregister;
        protected long _login;
        protected bool _islogin;
        protected long _dialogue;
        protected bool _isdialogue;
        protected long _cart;
        protected bool _iscart;
        protected long _order;
        protected bool _isorder;
        protected long _payment;
        protected bool _ispayment;
        protected long _signup;
        protected bool _issignup;
        protected long _activity;
        protected bool _isactivity;
        protected long _tconv1;
        protected bool _istconv1;
        protected long _tconv2;
        protected bool _istconv2;
        protected long _tconv3;
        protected bool _istconv3;
        protected double _clickwxcost;
        protected bool _isclickwxcost;
        protected double _clickbtnwxcost;
        protected bool _isclickbtnwxcost;
        protected double _copywxcost;
        protected bool _iscopywxcost;
        protected double _openwxcost;
        protected bool _isopenwxcost;
        protected double _scanwxcost;
        protected bool _isscanwxcost;
        protected double _submitcost;
        protected bool _issubmitcost;
        protected double _phonecost;
        protected bool _isphonecost;
        protected double _downloadcost;
        protected bool _isdownloadcost;
        protected double _registercost;
        protected bool _isregistercost;
        protected double _logincost;
        protected bool _islogincost;
        protected double _dialoguecost;
        protected bool _isdialoguecost;
        protected double _cartcost;
        protected bool _iscartcost;
        protected double _ordercost;
        protected bool _isordercost;
        protected double _paymentcost;
        protected bool _ispaymentcost;
        protected double _signupcost;
        protected bool _issignupcost;
        protected double _activitycost;
        protected bool _isactivitycost;
        protected double _tconv1cost;
        protected bool _istconv1cost;
        protected double _tconv2cost;
        protected bool _istconv2cost;
        protected double _tconv3cost;
        protected bool _istconv3cost;

        public virtual long KeywordID
        {
            get { return _keywordid; }
            set { _iskeywordid = true; if (!Equals(value, _keywordid)) { _keywordid = value; NotifyPropertyChanged("KeywordID"); } }
        }
        public virtual long AccountID
        {
            get { return _accountid; }
            set { _isaccountid = true; if (!Equals(value, _accountid)) { _accountid = value; NotifyPropertyChanged("AccountID"); } }
        }
        public virtual long PlanID
        {
            get { return _planid; }
            set { _isplanid = true; if (!Equals(value, _planid)) { _planid = value; NotifyPropertyChanged("PlanID"); } }
        }
        public virtual long GroupID
        {
            get { return _groupid; }
            set { _isgroupid = true; if (!Equals(value, _groupid)) { _groupid = value; NotifyPropertyChanged("GroupID"); } }
        }
        public virtual string Keyword
        {
            get { return _keyword; }
            set { _iskeyword = true; if (!Equals(value, _keyword)) { _keyword = value; NotifyPropertyChanged("Keyword"); } }
        }
        public virtual long KRepeatTag
        {
            get { return _krepeattag; }
            set { _iskrepeattag = true; if (!Equals(value, _krepeattag)) { _krepeattag = value; NotifyPropertyChanged("KRepeatTag"); } }
        }
        public virtual ShenmaEnum.PauseStatus Pause
        {
            get { return _pause; }
            set { _ispause = true; if (!Equals(value, _pause)) { _pause = value; NotifyPropertyChanged("Pause"); } }
        }
        public virtual ShenmaEnum.OnlineStatus OnlineStatus
        {
            get { return _onlinestatus; }
            set { _isonlinestatus = true; if (!Equals(value, _onlinestatus)) { _onlinestatus = value; NotifyPropertyChanged("OnlineStatus"); } }
        }
        public virtual int MobileQuality
        {
            get { return _mobilequality; }
            set { _ismobilequality = true; if (!Equals(value, _mobilequality)) { _mobilequality = value; NotifyPropertyChanged("MobileQuality"); } }
        }
        public virtual int PCQuality
        {
            get { return _pcquality; }
            set { _ispcquality = true; if (!Equals(value, _pcquality)) { _pcquality = value; NotifyPropertyChanged("PCQuality"); } }
        }
        public virtual ShenmaEnum.MatchType MatchType
        {
            get { return _matchtype; }
            set { _ismatchtype = true; if (!Equals(value, _matchtype)) { _matchtype = value; NotifyPropertyChanged("MatchType"); } }
        }
        public virtual double InitPCPrice
        {
            get { return _initpcprice; }
            set { _isinitpcprice = true; if (!Equals(value, _initpcprice)) { _initpcprice = value; NotifyPropertyChanged("InitPCPrice"); } }
        }
        public virtual double PCPrice
        {
            get { return _pcprice; }
            set { _ispcprice = true; if (!Equals(value, _pcprice)) { _pcprice = value; NotifyPropertyChanged("PCPrice"); } }
        }
        public virtual double InitMobilePrice
        {
            get { return _initmobileprice; }
            set { _isinitmobileprice = true; if (!Equals(value, _initmobileprice)) { _initmobileprice = value; NotifyPropertyChanged("InitMobilePrice"); } }
        }
        public virtual double MobilePrice
        {
            get { return _mobileprice; }
            set { _ismobileprice = true; if (!Equals(value, _mobileprice)) { _mobileprice = value; NotifyPropertyChanged("MobilePrice"); } }
        }
        public virtual int PriceChange
        {
            get { return _pricechange; }
            set { _ispricechange = true; if (!Equals(value, _pricechange)) { _pricechange = value; NotifyPropertyChanged("PriceChange"); } }
        }
        public virtual ShenmaEnum.PriceRatioType PriceRatioType
        {
            get { return _priceratiotype; }
            set { _ispriceratiotype = true; if (!Equals(value, _priceratiotype)) { _priceratiotype = value; NotifyPropertyChanged("PriceRatioType"); } }
        }
        public virtual double PriceRatio
        {
            get { return _priceratio; }
            set { _ispriceratio = true; if (!Equals(value, _priceratio)) { _priceratio = value; NotifyPropertyChanged("PriceRatio"); } }
        }
        public virtual double RCost
        {
            get { return _rcost; }
            set { _isrcost = true; if (!Equals(value, _rcost)) { _rcost = value; NotifyPropertyChanged("RCost"); } }
        }
        public virtual double RCpc
        {
            get { return _rcpc; }
            set { _isrcpc = true; if (!Equals(value, _rcpc)) { _rcpc = value; NotifyPropertyChanged("RCpc"); } }
        }
        public virtual long RClick
        {
            get { return _rclick; }
            set { _isrclick = true; if (!Equals(value, _rclick)) { _rclick = value; NotifyPropertyChanged("RClick"); } }
        }
        public virtual long RImpression
        {
            get { return _rimpression; }
            set { _isrimpression = true; if (!Equals(value, _rimpression)) { _rimpression = value; NotifyPropertyChanged("RImpression"); } }
        }
        public virtual double RCtr
        {
            get { return _rctr; }
            set { _isrctr = true; if (!Equals(value, _rctr)) { _rctr = value; NotifyPropertyChanged("RCtr"); } }
        }
        public virtual int KeywordLength
        {
            get { return _keywordlength; }
            set { _iskeywordlength = true; if (!Equals(value, _keywordlength)) { _keywordlength = value; NotifyPropertyChanged("KeywordLength"); } }
        }
        public virtual string AccountName
        {
            get { return _accountname; }
            set { _isaccountname = true; if (!Equals(value, _accountname)) { _accountname = value; NotifyPropertyChanged("AccountName"); } }
        }
        public virtual string PlanName
        {
            get { return _planname; }
            set { _isplanname = true; if (!Equals(value, _planname)) { _planname = value; NotifyPropertyChanged("PlanName"); } }
        }
        public virtual string GroupName
        {
            get { return _groupname; }
            set { _isgroupname = true; if (!Equals(value, _groupname)) { _groupname = value; NotifyPropertyChanged("GroupName"); } }
        }
        public virtual string Visiturl
        {
            get { return _visiturl; }
            set { _isvisiturl = true; if (!Equals(value, _visiturl)) { _visiturl = value; NotifyPropertyChanged("Visiturl"); } }
        }
        public virtual string Pinyin
        {
            get { return _pinyin; }
            set { _ispinyin = true; if (!Equals(value, _pinyin)) { _pinyin = value; NotifyPropertyChanged("Pinyin"); } }
        }
        public virtual DateTime CreateTime
        {
            get { return _createtime; }
            set { _iscreatetime = true; if (!Equals(value, _createtime)) { _createtime = value; NotifyPropertyChanged("CreateTime"); } }
        }
        public virtual DateTime UpdateTime
        {
            get { return _updatetime; }
            set { _isupdatetime = true; if (!Equals(value, _updatetime)) { _updatetime = value; NotifyPropertyChanged("UpdateTime"); } }
        }
        public virtual string MobileVisiturl
        {
            get { return _mobilevisiturl; }
            set { _ismobilevisiturl = true; if (!Equals(value, _mobilevisiturl)) { _mobilevisiturl = value; NotifyPropertyChanged("MobileVisiturl"); } }
        }
        public virtual long Conv
        {
            get { return _conv; }
            set { _isconv = true; if (!Equals(value, _conv)) { _conv = value; NotifyPropertyChanged("Conv"); } }
        }
        public virtual double ConvCost
        {
            get { return _convcost; }
            set { _isconvcost = true; if (!Equals(value, _convcost)) { _convcost = value; NotifyPropertyChanged("ConvCost"); } }
        }
        public virtual long Conversation
        {
            get { return _conversation; }
            set { _isconversation = true; if (!Equals(value, _conversation)) { _conversation = value; NotifyPropertyChanged("Conversation"); } }
        }
        public virtual long SumConversation
        {
            get { return _sumconversation; }
            set { _issumconversation = true; if (!Equals(value, _sumconversation)) { _sumconversation = value; NotifyPropertyChanged("SumConversation"); } }
        }
        public virtual long Customer
        {
            get { return _customer; }
            set { _iscustomer = true; if (!Equals(value, _customer)) { _customer = value; NotifyPropertyChanged("Customer"); } }
        }
        public virtual long SumCustomer
        {
            get { return _sumcustomer; }
            set { _issumcustomer = true; if (!Equals(value, _sumcustomer)) { _sumcustomer = value; NotifyPropertyChanged("SumCustomer"); } }
        }
        public virtual long Message
        {
            get { return _message; }
            set { _ismessage = true; if (!Equals(value, _message)) { _message = value; NotifyPropertyChanged("Message"); } }
        }
        public virtual long SumMessage
        {
            get { return _summessage; }
            set { _issummessage = true; if (!Equals(value, _summessage)) { _summessage = value; NotifyPropertyChanged("SumMessage"); } }
        }
        public virtual double ConversationCost
        {
            get { return _conversationcost; }
            set { _isconversationcost = true; if (!Equals(value, _conversationcost)) { _conversationcost = value; NotifyPropertyChanged("ConversationCost"); } }
        }
        public virtual double SumConversationCost
        {
            get { return _sumconversationcost; }
            set { _issumconversationcost = true; if (!Equals(value, _sumconversationcost)) { _sumconversationcost = value; NotifyPropertyChanged("SumConversationCost"); } }
        }
        public virtual double CustomerCost
        {
            get { return _customercost; }
            set { _iscustomercost = true; if (!Equals(value, _customercost)) { _customercost = value; NotifyPropertyChanged("CustomerCost"); } }
        }
        public virtual double SumCustomerCost
        {
            get { return _sumcustomercost; }
            set { _issumcustomercost = true; if (!Equals(value, _sumcustomercost)) { _sumcustomercost = value; NotifyPropertyChanged("SumCustomerCost"); } }
        }
        public virtual double MessageCost
        {
            get { return _messagecost; }
            set { _ismessagecost = true; if (!Equals(value, _messagecost)) { _messagecost = value; NotifyPropertyChanged("MessageCost"); } }
        }
        public virtual double SumMessageCost
        {
            get { return _summessagecost; }
            set { _issummessagecost = true; if (!Equals(value, _summessagecost)) { _summessagecost = value; NotifyPropertyChanged("SumMessageCost"); } }
        }
        public virtual double Itr
        {
            get { return _itr; }
            set { _isitr = true; if (!Equals(value, _itr)) { _itr = value; NotifyPropertyChanged("Itr"); } }
        }
        public virtual double Car
        {
            get { return _car; }
            set { _iscar = true; if (!Equals(value, _car)) { _car = value; NotifyPropertyChanged("Car"); } }
        }
        public virtual double Wsr
        {
            get { return _wsr; }
            set { _iswsr = true; if (!Equals(value, _wsr)) { _wsr = value; NotifyPropertyChanged("Wsr"); } }
        }
        public virtual double AvgRank
        {
            get { return _avgrank; }
            set { _isavgrank = true; if (!Equals(value, _avgrank)) { _avgrank = value; NotifyPropertyChanged("AvgRank"); } }
        }
        public virtual long ClickWx
        {
            get { return _clickwx; }
            set { _isclickwx = true; if (!Equals(value, _clickwx)) { _clickwx = value; NotifyPropertyChanged("ClickWx"); } }
        }
        public virtual long ClickBtnWx
        {
            get { return _clickbtnwx; }
            set { _isclickbtnwx = true; if (!Equals(value, _clickbtnwx)) { _clickbtnwx = value; NotifyPropertyChanged("ClickBtnWx"); } }
        }
        public virtual long CopyWx
        {
            get { return _copywx; }
            set { _iscopywx = true; if (!Equals(value, _copywx)) { _copywx = value; NotifyPropertyChanged("CopyWx"); } }
        }
        public virtual long OpenWx
        {
            get { return _openwx; }
            set { _isopenwx = true; if (!Equals(value, _openwx)) { _openwx = value; NotifyPropertyChanged("OpenWx"); } }
        }
        public virtual long ScanWx
        {
            get { return _scanwx; }
            set { _isscanwx = true; if (!Equals(value, _scanwx)) { _scanwx = value; NotifyPropertyChanged("ScanWx"); } }
        }
        public virtual long Submit
        {
            get { return _submit; }
            set { _issubmit = true; if (!Equals(value, _submit)) { _submit = value; NotifyPropertyChanged("Submit"); } }
        }
        public virtual long Phone
        {
            get { return _phone; }
            set { _isphone = true; if (!Equals(value, _phone)) { _phone = value; NotifyPropertyChanged("Phone"); } }
        }
        public virtual long Download
        {
            get { return _download; }
            set { _isdownload = true; if (!Equals(value, _download)) { _download = value; NotifyPropertyChanged("Download"); } }
        }
        public virtual long Register
        {
            get { return _register; }
            set { _isregister = true; if (!Equals(value, _register)) { _register = value; NotifyPropertyChanged("Register"); } }
        }
        public virtual long Login
        {
            get { return _login; }
            set { _islogin = true; if (!Equals(value, _login)) { _login = value; NotifyPropertyChanged("Login"); } }
        }
        public virtual long Dialogue
        {
            get { return _dialogue; }
            set { _isdialogue = true; if (!Equals(value, _dialogue)) { _dialogue = value; NotifyPropertyChanged("Dialogue"); } }
        }
        public virtual long Cart
        {
            get { return _cart; }
            set { _iscart = true; if (!Equals(value, _cart)) { _cart = value; NotifyPropertyChanged("Cart"); } }
        }
        public virtual long Order
        {
            get { return _order; }
            set { _isorder = true; if (!Equals(value, _order)) { _order = value; NotifyPropertyChanged("Order"); } }
        }
        public virtual long Payment
        {
            get { return _payment; }
            set { _ispayment = true; if (!Equals(value, _payment)) { _payment = value; NotifyPropertyChanged("Payment"); } }
        }
        public virtual long Signup
        {
            get { return _signup; }
            set { _issignup = true; if (!Equals(value, _signup)) { _signup = value; NotifyPropertyChanged("Signup"); } }
        }
        public virtual long Activity
        {
            get { return _activity; }
            set { _isactivity = true; if (!Equals(value, _activity)) { _activity = value; NotifyPropertyChanged("Activity"); } }
        }
        public virtual long TConv1
        {
            get { return _tconv1; }
            set { _istconv1 = true; if (!Equals(value, _tconv1)) { _tconv1 = value; NotifyPropertyChanged("TConv1"); } }
        }
        public virtual long TConv2
        {
            get { return _tconv2; }
            set { _istconv2 = true; if (!Equals(value, _tconv2)) { _tconv2 = value; NotifyPropertyChanged("TConv2"); } }
        }
        public virtual long TConv3
        {
            get { return _tconv3; }
            set { _istconv3 = true; if (!Equals(value, _tconv3)) { _tconv3 = value; NotifyPropertyChanged("TConv3"); } }
        }
        public virtual double ClickWxCost
        {
            get { return _clickwxcost; }
            set { _isclickwxcost = true; if (!Equals(value, _clickwxcost)) { _clickwxcost = value; NotifyPropertyChanged("ClickWxCost"); } }
        }
        public virtual double ClickBtnWxCost
        {
            get { return _clickbtnwxcost; }
            set { _isclickbtnwxcost = true; if (!Equals(value, _clickbtnwxcost)) { _clickbtnwxcost = value; NotifyPropertyChanged("ClickBtnWxCost"); } }
        }
        public virtual double CopyWxCost
        {
            get { return _copywxcost; }
            set { _iscopywxcost = true; if (!Equals(value, _copywxcost)) { _copywxcost = value; NotifyPropertyChanged("CopyWxCost"); } }
        }
        public virtual double OpenWxCost
        {
            get { return _openwxcost; }
            set { _isopenwxcost = true; if (!Equals(value, _openwxcost)) { _openwxcost = value; NotifyPropertyChanged("OpenWxCost"); } }
        }
        public virtual double ScanWxCost
        {
            get { return _scanwxcost; }
            set { _isscanwxcost = true; if (!Equals(value, _scanwxcost)) { _scanwxcost = value; NotifyPropertyChanged("ScanWxCost"); } }
        }
        public virtual double SubmitCost
        {
            get { return _submitcost; }
            set { _issubmitcost = true; if (!Equals(value, _submitcost)) { _submitcost = value; NotifyPropertyChanged("SubmitCost"); } }
        }
        public virtual double PhoneCost
        {
            get { return _phonecost; }
            set { _isphonecost = true; if (!Equals(value, _phonecost)) { _phonecost = value; NotifyPropertyChanged("PhoneCost"); } }
        }
        public virtual double DownloadCost
        {
            get { return _downloadcost; }
            set { _isdownloadcost = true; if (!Equals(value, _downloadcost)) { _downloadcost = value; NotifyPropertyChanged("DownloadCost"); } }
        }
        public virtual double RegisterCost
        {
            get { return _registercost; }
            set { _isregistercost = true; if (!Equals(value, _registercost)) { _registercost = value; NotifyPropertyChanged("RegisterCost"); } }
        }
        public virtual double LoginCost
        {
            get { return _logincost; }
            set { _islogincost = true; if (!Equals(value, _logincost)) { _logincost = value; NotifyPropertyChanged("LoginCost"); } }
        }
        public virtual double DialogueCost
        {
            get { return _dialoguecost; }
            set { _isdialoguecost = true; if (!Equals(value, _dialoguecost)) { _dialoguecost = value; NotifyPropertyChanged("DialogueCost"); } }
        }
        public virtual double CartCost
        {
            get { return _cartcost; }
            set { _iscartcost = true; if (!Equals(value, _cartcost)) { _cartcost = value; NotifyPropertyChanged("CartCost"); } }
        }
        public virtual double OrderCost
        {
            get { return _ordercost; }
            set { _isordercost = true; if (!Equals(value, _ordercost)) { _ordercost = value; NotifyPropertyChanged("OrderCost"); } }
        }
        public virtual double PaymentCost
        {
            get { return _paymentcost; }
            set { _ispaymentcost = true; if (!Equals(value, _paymentcost)) { _paymentcost = value; NotifyPropertyChanged("PaymentCost"); } }
        }
        public virtual double SignupCost
        {
            get { return _signupcost; }
            set { _issignupcost = true; if (!Equals(value, _signupcost)) { _signupcost = value; NotifyPropertyChanged("SignupCost"); } }
        }
        public virtual double ActivityCost
        {
            get { return _activitycost; }
            set { _isactivitycost = true; if (!Equals(value, _activitycost)) { _activitycost = value; NotifyPropertyChanged("ActivityCost"); } }
        }
        public virtual double TConv1Cost
        {
            get { return _tconv1cost; }
            set { _istconv1cost = true; if (!Equals(value, _tconv1cost)) { _tconv1cost = value; NotifyPropertyChanged("TConv1Cost"); } }
        }
        public virtual double TConv2Cost
        {
            get { return _tconv2cost; }
            set { _istconv2cost = true; if (!Equals(value, _tconv2cost)) { _tconv2cost = value; NotifyPropertyChanged("TConv2Cost"); } }
        }
        public virtual double TConv3Cost
        {
            get { return _tconv3cost; }
            set { _istconv3cost = true; if (!Equals(value, _tconv3cost)) { _tconv3cost = value; NotifyPropertyChanged("TConv3Cost"); } }
        }

        public bool IsKeywordID { get { return _iskeywordid; } set { _iskeywordid = value; } }
        public bool IsAccountID { get { return _isaccountid; } set { _isaccountid = value; } }
        public bool IsPlanID { get { return _isplanid; } set { _isplanid = value; } }
        public bool IsGroupID { get { return _isgroupid; } set { _isgroupid = value; } }
        public bool IsKeyword { get { return _iskeyword; } set { _iskeyword = value; } }
        public bool IsKRepeatTag { get { return _iskrepeattag; } set { _iskrepeattag = value; } }
        public bool IsPause { get { return _ispause; } set { _ispause = value; } }
        public bool IsOnlineStatus { get { return _isonlinestatus; } set { _isonlinestatus = value; } }
        public bool IsMobileQuality { get { return _ismobilequality; } set { _ismobilequality = value; } }
        public bool IsPCQuality { get { return _ispcquality; } set { _ispcquality = value; } }
        public bool IsMatchType { get { return _ismatchtype; } set { _ismatchtype = value; } }
        public bool IsInitPCPrice { get { return _isinitpcprice; } set { _isinitpcprice = value; } }
        public bool IsPCPrice { get { return _ispcprice; } set { _ispcprice = value; } }
        public bool IsInitMobilePrice { get { return _isinitmobileprice; } set { _isinitmobileprice = value; } }
        public bool IsMobilePrice { get { return _ismobileprice; } set { _ismobileprice = value; } }
        public bool IsPriceChange { get { return _ispricechange; } set { _ispricechange = value; } }
        public bool IsPriceRatioType { get { return _ispriceratiotype; } set { _ispriceratiotype = value; } }
        public bool IsPriceRatio { get { return _ispriceratio; } set { _ispriceratio = value; } }
        public bool IsRCost { get { return _isrcost; } set { _isrcost = value; } }
        public bool IsRCpc { get { return _isrcpc; } set { _isrcpc = value; } }
        public bool IsRClick { get { return _isrclick; } set { _isrclick = value; } }
        public bool IsRImpression { get { return _isrimpression; } set { _isrimpression = value; } }
        public bool IsRCtr { get { return _isrctr; } set { _isrctr = value; } }
        public bool IsKeywordLength { get { return _iskeywordlength; } set { _iskeywordlength = value; } }
        public bool IsAccountName { get { return _isaccountname; } set { _isaccountname = value; } }
        public bool IsPlanName { get { return _isplanname; } set { _isplanname = value; } }
        public bool IsGroupName { get { return _isgroupname; } set { _isgroupname = value; } }
        public bool IsVisiturl { get { return _isvisiturl; } set { _isvisiturl = value; } }
        public bool IsPinyin { get { return _ispinyin; } set { _ispinyin = value; } }
        public bool IsCreateTime { get { return _iscreatetime; } set { _iscreatetime = value; } }
        public bool IsUpdateTime { get { return _isupdatetime; } set { _isupdatetime = value; } }
        public bool IsMobileVisiturl { get { return _ismobilevisiturl; } set { _ismobilevisiturl = value; } }
        public bool IsConv { get { return _isconv; } set { _isconv = value; } }
        public bool IsConvCost { get { return _isconvcost; } set { _isconvcost = value; } }
        public bool IsConversation { get { return _isconversation; } set { _isconversation = value; } }
        public bool IsSumConversation { get { return _issumconversation; } set { _issumconversation = value; } }
        public bool IsCustomer { get { return _iscustomer; } set { _iscustomer = value; } }
        public bool IsSumCustomer { get { return _issumcustomer; } set { _issumcustomer = value; } }
        public bool IsMessage { get { return _ismessage; } set { _ismessage = value; } }
        public bool IsSumMessage { get { return _issummessage; } set { _issummessage = value; } }
        public bool IsConversationCost { get { return _isconversationcost; } set { _isconversationcost = value; } }
        public bool IsSumConversationCost { get { return _issumconversationcost; } set { _issumconversationcost = value; } }
        public bool IsCustomerCost { get { return _iscustomercost; } set { _iscustomercost = value; } }
        public bool IsSumCustomerCost { get { return _issumcustomercost; } set { _issumcustomercost = value; } }
        public bool IsMessageCost { get { return _ismessagecost; } set { _ismessagecost = value; } }
        public bool IsSumMessageCost { get { return _issummessagecost; } set { _issummessagecost = value; } }
        public bool IsItr { get { return _isitr; } set { _isitr = value; } }
        public bool IsCar { get { return _iscar; } set { _iscar = value; } }
        public bool IsWsr { get { return _iswsr; } set { _iswsr = value; } }
        public bool IsAvgRank { get { return _isavgrank; } set { _isavgrank = value; } }
        public bool IsClickWx { get { return _isclickwx; } set { _isclickwx = value; } }
        public bool IsClickBtnWx { get { return _isclickbtnwx; } set { _isclickbtnwx = value; } }
        public bool IsCopyWx { get { return _iscopywx; } set { _iscopywx = value; } }
        public bool IsOpenWx { get { return _isopenwx; } set { _isopenwx = value; } }
        public bool IsScanWx { get { return _isscanwx; } set { _isscanwx = value; } }
        public bool IsSubmit { get { return _issubmit; } set { _issubmit = value; } }
        public bool IsPhone { get { return _isphone; } set { _isphone = value; } }
        public bool IsDownload { get { return _isdownload; } set { _isdownload = value; } }
        public bool IsRegister { get { return _isregister; } set { _isregister = value; } }
        public bool IsLogin { get { return _islogin; } set { _islogin = value; } }
        public bool IsDialogue { get { return _isdialogue; } set { _isdialogue = value; } }
        public bool IsCart { get { return _iscart; } set { _iscart = value; } }
        public bool IsOrder { get { return _isorder; } set { _isorder = value; } }
        public bool IsPayment { get { return _ispayment; } set { _ispayment = value; } }
        public bool IsSignup { get { return _issignup; } set { _issignup = value; } }
        public bool IsActivity { get { return _isactivity; } set { _isactivity = value; } }
        public bool IsTConv1 { get { return _istconv1; } set { _istconv1 = value; } }
        public bool IsTConv2 { get { return _istconv2; } set { _istconv2 = value; } }
        public bool IsTConv3 { get { return _istconv3; } set { _istconv3 = value; } }
        public bool IsClickWxCost { get { return _isclickwxcost; } set { _isclickwxcost = value; } }
        public bool IsClickBtnWxCost { get { return _isclickbtnwxcost; } set { _isclickbtnwxcost = value; } }
        public bool IsCopyWxCost { get { return _iscopywxcost; } set { _iscopywxcost = value; } }
        public bool IsOpenWxCost { get { return _isopenwxcost; } set { _isopenwxcost = value; } }
        public bool IsScanWxCost { get { return _isscanwxcost; } set { _isscanwxcost = value; } }
        public bool IsSubmitCost { get { return _issubmitcost; } set { _issubmitcost = value; } }
        public bool IsPhoneCost { get { return _isphonecost; } set { _isphonecost = value; } }
        public bool IsDownloadCost { get { return _isdownloadcost; } set { _isdownloadcost = value; } }
        public bool IsRegisterCost { get { return _isregistercost; } set { _isregistercost = value; } }
        public bool IsLoginCost { get { return _islogincost; } set { _islogincost = value; } }
        public bool IsDialogueCost { get { return _isdialoguecost; } set { _isdialoguecost = value; } }
        public bool IsCartCost { get { return _iscartcost; } set { _iscartcost = value; } }
        public bool IsOrderCost { get { return _isordercost; } set { _isordercost = value; } }
        public bool IsPaymentCost { get { return _ispaymentcost; } set { _ispaymentcost = value; } }
        public bool IsSignupCost { get { return _issignupcost; } set { _issignupcost = value; } }
        public bool IsActivityCost { get { return _isactivitycost; } set { _isactivitycost = value; } }
        public bool IsTConv1Cost { get { return _istconv1cost; } set { _istconv1cost = value; } }
        public bool IsTConv2Cost { get { return _istconv2cost; } set { _istconv2cost = value; } }
        public bool IsTConv3Cost { get { return _istconv3cost; } set { _istconv3cost = value; } }
        public void SetKeywordID(long keywordid) { _keywordid = keywordid; }
        public void SetAccountID(long accountid) { _accountid = accountid; }
        public void SetPlanID(long planid) { _planid = planid; }
        public void SetGroupID(long groupid) { _groupid = groupid; }
        public void SetKeyword(string keyword) { _keyword = keyword; }
        public void SetKRepeatTag(long krepeattag) { _krepeattag = krepeattag; }
        public void SetPause(ShenmaEnum.PauseStatus pause) { _pause = pause; }
        public void SetOnlineStatus(ShenmaEnum.OnlineStatus onlinestatus) { _onlinestatus = onlinestatus; }
        public void SetMobileQuality(int mobilequality) { _mobilequality = mobilequality; }
        public void SetPCQuality(int pcquality) { _pcquality = pcquality; }
        public void SetMatchType(ShenmaEnum.MatchType matchtype) { _matchtype = matchtype; }
        public void SetInitPCPrice(double initpcprice) { _initpcprice = initpcprice; }
        public void SetPCPrice(double pcprice) { _pcprice = pcprice; }
        public void SetInitMobilePrice(double initmobileprice) { _initmobileprice = initmobileprice; }
        public void SetMobilePrice(double mobileprice) { _mobileprice = mobileprice; }
        public void SetPriceChange(int pricechange) { _pricechange = pricechange; }
        public void SetPriceRatioType(ShenmaEnum.PriceRatioType priceratiotype) { _priceratiotype = priceratiotype; }
        public void SetPriceRatio(double priceratio) { _priceratio = priceratio; }
        public void SetRCost(double rcost) { _rcost = rcost; }
        public void SetRCpc(double rcpc) { _rcpc = rcpc; }
        public void SetRClick(long rclick) { _rclick = rclick; }
        public void SetRImpression(long rimpression) { _rimpression = rimpression; }
        public void SetRCtr(double rctr) { _rctr = rctr; }
        public void SetKeywordLength(int keywordlength) { _keywordlength = keywordlength; }
        public void SetAccountName(string accountname) { _accountname = accountname; }
        public void SetPlanName(string planname) { _planname = planname; }
        public void SetGroupName(string groupname) { _groupname = groupname; }
        public void SetVisiturl(string visiturl) { _visiturl = visiturl; }
        public void SetPinyin(string pinyin) { _pinyin = pinyin; }
        public void SetCreateTime(DateTime createtime) { _createtime = createtime; }
        public void SetUpdateTime(DateTime updatetime) { _updatetime = updatetime; }
        public void SetMobileVisiturl(string mobilevisiturl) { _mobilevisiturl = mobilevisiturl; }
        public void SetConv(long conv) { _conv = conv; }
        public void SetConvCost(double convcost) { _convcost = convcost; }
        public void SetConversation(long conversation) { _conversation = conversation; }
        public void SetSumConversation(long sumconversation) { _sumconversation = sumconversation; }
        public void SetCustomer(long customer) { _customer = customer; }
        public void SetSumCustomer(long sumcustomer) { _sumcustomer = sumcustomer; }
        public void SetMessage(long message) { _message = message; }
        public void SetSumMessage(long summessage) { _summessage = summessage; }
        public void SetConversationCost(double conversationcost) { _conversationcost = conversationcost; }
        public void SetSumConversationCost(double sumconversationcost) { _sumconversationcost = sumconversationcost; }
        public void SetCustomerCost(double customercost) { _customercost = customercost; }
        public void SetSumCustomerCost(double sumcustomercost) { _sumcustomercost = sumcustomercost; }
        public void SetMessageCost(double messagecost) { _messagecost = messagecost; }
        public void SetSumMessageCost(double summessagecost) { _summessagecost = summessagecost; }
        public void SetItr(double itr) { _itr = itr; }
        public void SetCar(double car) { _car = car; }
        public void SetWsr(double wsr) { _wsr = wsr; }
        public void SetAvgRank(double avgrank) { _avgrank = avgrank; }
        public void SetClickWx(long clickwx) { _clickwx = clickwx; }
        public void SetClickBtnWx(long clickbtnwx) { _clickbtnwx = clickbtnwx; }
        public void SetCopyWx(long copywx) { _copywx = copywx; }
        public void SetOpenWx(long openwx) { _openwx = openwx; }
        public void SetScanWx(long scanwx) { _scanwx = scanwx; }
        public void SetSubmit(long submit) { _submit = submit; }
        public void SetPhone(long phone) { _phone = phone; }
        public void SetDownload(long download) { _download = download; }
        public void SetRegister(long register) { _register = register; }
        public void SetLogin(long login) { _login = login; }
        public void SetDialogue(long dialogue) { _dialogue = dialogue; }
        public void SetCart(long cart) { _cart = cart; }
        public void SetOrder(long order) { _order = order; }
        public void SetPayment(long payment) { _payment = payment; }
        public void SetSignup(long signup) { _signup = signup; }
        public void SetActivity(long activity) { _activity = activity; }
        public void SetTConv1(long tconv1) { _tconv1 = tconv1; }
        public void SetTConv2(long tconv2) { _tconv2 = tconv2; }
        public void SetTConv3(long tconv3) { _tconv3 = tconv3; }
        public void SetClickWxCost(double clickwxcost) { _clickwxcost = clickwxcost; }
        public void SetClickBtnWxCost(double clickbtnwxcost) { _clickbtnwxcost = clickbtnwxcost; }
        public void SetCopyWxCost(double copywxcost) { _copywxcost = copywxcost; }
        public void SetOpenWxCost(double openwxcost) { _openwxcost = openwxcost; }
        public void SetScanWxCost(double scanwxcost) { _scanwxcost = scanwxcost; }
        public void SetSubmitCost(double submitcost) { _submitcost = submitcost; }
        public void SetPhoneCost(double phonecost) { _phonecost = phonecost; }
        public void SetDownloadCost(double downloadcost) { _downloadcost = downloadcost; }
        public void SetRegisterCost(double registercost) { _registercost = registercost; }
        public void SetLoginCost(double logincost) { _logincost = logincost; }
        public void SetDialogueCost(double dialoguecost) { _dialoguecost = dialoguecost; }
        public void SetCartCost(double cartcost) { _cartcost = cartcost; }
        public void SetOrderCost(double ordercost) { _ordercost = ordercost; }
        public void SetPaymentCost(double paymentcost) { _paymentcost = paymentcost; }
        public void SetSignupCost(double signupcost) { _signupcost = signupcost; }
        public void SetActivityCost(double activitycost) { _activitycost = activitycost; }
        public void SetTConv1Cost(double tconv1cost) { _tconv1cost = tconv1cost; }
        public void SetTConv2Cost(double tconv2cost) { _tconv2cost = tconv2cost; }
        public void SetTConv3Cost(double tconv3cost) { _tconv3cost = tconv3cost; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        public static string GetColumnString(ColumnName.EBidKeyword column)
        {
            switch (column)
            {
                case ColumnName.EBidKeyword.KeywordID: return "KeywordID";
                case ColumnName.EBidKeyword.AccountID: return "AccountID";
                case ColumnName.EBidKeyword.PlanID: return "PlanID";
                case ColumnName.EBidKeyword.GroupID: return "GroupID";
                case ColumnName.EBidKeyword.Keyword: return "Keyword";
                case ColumnName.EBidKeyword.KRepeatTag: return "KRepeatTag";
                case ColumnName.EBidKeyword.Pause: return "Pause";
                case ColumnName.EBidKeyword.OnlineStatus: return "OnlineStatus";
                case ColumnName.EBidKeyword.MobileQuality: return "MobileQuality";
                case ColumnName.EBidKeyword.PCQuality: return "PCQuality";
                case ColumnName.EBidKeyword.MatchType: return "MatchType";
                case ColumnName.EBidKeyword.InitPCPrice: return "InitPCPrice";
                case ColumnName.EBidKeyword.PCPrice: return "PCPrice";
                case ColumnName.EBidKeyword.InitMobilePrice: return "InitMobilePrice";
                case ColumnName.EBidKeyword.MobilePrice: return "MobilePrice";
                case ColumnName.EBidKeyword.PriceChange: return "PriceChange";
                case ColumnName.EBidKeyword.PriceRatioType: return "PriceRatioType";
                case ColumnName.EBidKeyword.PriceRatio: return "PriceRatio";
                case ColumnName.EBidKeyword.RCost: return "RCost";
                case ColumnName.EBidKeyword.RCpc: return "RCpc";
                case ColumnName.EBidKeyword.RClick: return "RClick";
                case ColumnName.EBidKeyword.RImpression: return "RImpression";
                case ColumnName.EBidKeyword.RCtr: return "RCtr";
                case ColumnName.EBidKeyword.KeywordLength: return "KeywordLength";
                case ColumnName.EBidKeyword.AccountName: return "AccountName";
                case ColumnName.EBidKeyword.PlanName: return "PlanName";
                case ColumnName.EBidKeyword.GroupName: return "GroupName";
                case ColumnName.EBidKeyword.Visiturl: return "Visiturl";
                case ColumnName.EBidKeyword.Pinyin: return "Pinyin";
                case ColumnName.EBidKeyword.CreateTime: return "CreateTime";
                case ColumnName.EBidKeyword.UpdateTime: return "UpdateTime";
                case ColumnName.EBidKeyword.MobileVisiturl: return "MobileVisiturl";
                case ColumnName.EBidKeyword.Conv: return "Conv";
                case ColumnName.EBidKeyword.ConvCost: return "ConvCost";
                case ColumnName.EBidKeyword.Conversation: return "Conversation";
                case ColumnName.EBidKeyword.SumConversation: return "SumConversation";
                case ColumnName.EBidKeyword.Customer: return "Customer";
                case ColumnName.EBidKeyword.SumCustomer: return "SumCustomer";
                case ColumnName.EBidKeyword.Message: return "Message";
                case ColumnName.EBidKeyword.SumMessage: return "SumMessage";
                case ColumnName.EBidKeyword.ConversationCost: return "ConversationCost";
                case ColumnName.EBidKeyword.SumConversationCost: return "SumConversationCost";
                case ColumnName.EBidKeyword.CustomerCost: return "CustomerCost";
                case ColumnName.EBidKeyword.SumCustomerCost: return "SumCustomerCost";
                case ColumnName.EBidKeyword.MessageCost: return "MessageCost";
                case ColumnName.EBidKeyword.SumMessageCost: return "SumMessageCost";
                case ColumnName.EBidKeyword.Itr: return "Itr";
                case ColumnName.EBidKeyword.Car: return "Car";
                case ColumnName.EBidKeyword.Wsr: return "Wsr";
                case ColumnName.EBidKeyword.AvgRank: return "AvgRank";
                case ColumnName.EBidKeyword.ClickWx: return "ClickWx";
                case ColumnName.EBidKeyword.ClickBtnWx: return "ClickBtnWx";
                case ColumnName.EBidKeyword.CopyWx: return "CopyWx";
                case ColumnName.EBidKeyword.OpenWx: return "OpenWx";
                case ColumnName.EBidKeyword.ScanWx: return "ScanWx";
                case ColumnName.EBidKeyword.Submit: return "Submit";
                case ColumnName.EBidKeyword.Phone: return "Phone";
                case ColumnName.EBidKeyword.Download: return "Download";
                case ColumnName.EBidKeyword.Register: return "Register";
                case ColumnName.EBidKeyword.Login: return "Login";
                case ColumnName.EBidKeyword.Dialogue: return "Dialogue";
                case ColumnName.EBidKeyword.Cart: return "Cart";
                case ColumnName.EBidKeyword.Order: return "Order";
                case ColumnName.EBidKeyword.Payment: return "Payment";
                case ColumnName.EBidKeyword.Signup: return "Signup";
                case ColumnName.EBidKeyword.Activity: return "Activity";
                case ColumnName.EBidKeyword.TConv1: return "TConv1";
                case ColumnName.EBidKeyword.TConv2: return "TConv2";
                case ColumnName.EBidKeyword.TConv3: return "TConv3";
                case ColumnName.EBidKeyword.ClickWxCost: return "ClickWxCost";
                case ColumnName.EBidKeyword.ClickBtnWxCost: return "ClickBtnWxCost";
                case ColumnName.EBidKeyword.CopyWxCost: return "CopyWxCost";
                case ColumnName.EBidKeyword.OpenWxCost: return "OpenWxCost";
                case ColumnName.EBidKeyword.ScanWxCost: return "ScanWxCost";
                case ColumnName.EBidKeyword.SubmitCost: return "SubmitCost";
                case ColumnName.EBidKeyword.PhoneCost: return "PhoneCost";
                case ColumnName.EBidKeyword.DownloadCost: return "DownloadCost";
                case ColumnName.EBidKeyword.RegisterCost: return "RegisterCost";
                case ColumnName.EBidKeyword.LoginCost: return "LoginCost";
                case ColumnName.EBidKeyword.DialogueCost: return "DialogueCost";
                case ColumnName.EBidKeyword.CartCost: return "CartCost";
                case ColumnName.EBidKeyword.OrderCost: return "OrderCost";
                case ColumnName.EBidKeyword.PaymentCost: return "PaymentCost";
                case ColumnName.EBidKeyword.SignupCost: return "SignupCost";
                case ColumnName.EBidKeyword.ActivityCost: return "ActivityCost";
                case ColumnName.EBidKeyword.TConv1Cost: return "TConv1Cost";
                case ColumnName.EBidKeyword.TConv2Cost: return "TConv2Cost";
                case ColumnName.EBidKeyword.TConv3Cost: return "TConv3Cost";
                default: throw new Exception("unknow field");
            }
        }
    }
}
