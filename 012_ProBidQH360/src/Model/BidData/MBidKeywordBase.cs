using System;
using System.ComponentModel;

namespace Pro.BidQH360.Model.BidData
{
    /// <summary>
    /// Row of the BidKeyword table: each property marks its Is flag when set, so updates write only the columns that were set.
    /// </summary>
    public class MBidKeywordBase : INotifyPropertyChanged
    {
        protected Int64 _keywordid;
        protected Int64 _accountid;
        protected Int64 _planid;
        protected Int64 _groupid;
        protected String _keyword;
        protected Int64 _krepeattag;
        protected Pro.BidQH360.Enum.QH360Enum.PauseStatus _pause;
        protected Pro.BidQH360.Enum.QH360Enum.OnlineStatus _onlinestatus;
        protected Pro.BidQH360.Enum.QH360Enum.OnlineStatus _mobileonlinestatus;
        protected Int32 _mobilequality;
        protected Int32 _pcquality;
        protected Pro.BidQH360.Enum.QH360Enum.MatchType _matchtype;
        protected Double _initpcprice;
        protected Double _pcprice;
        protected Double _initmobileprice;
        protected Double _mobileprice;
        protected Int32 _pricechange;
        protected Pro.BidQH360.Enum.QH360Enum.PriceRatioType _priceratiotype;
        protected Double _priceratio;
        protected Double _rcost;
        protected Double _rcpc;
        protected Int64 _rclick;
        protected Int64 _rimpression;
        protected Double _rctr;
        protected Int32 _keywordlength;
        protected String _accountname;
        protected String _planname;
        protected String _groupname;
        protected String _visiturl;
        protected String _pinyin;
        protected DateTime _createtime;
        protected DateTime _updatetime;
        protected String _mobilevisiturl;
        protected Int64 _conv;
        protected Double _convcost;
        protected Int64 _conversation;
        protected Int64 _sumconversation;
        protected Int64 _customer;
        protected Int64 _sumcustomer;
        protected Int64 _message;
        protected Int64 _summessage;
        protected Double _conversationcost;
        protected Double _sumconversationcost;
        protected Double _customercost;
        protected Double _sumcustomercost;
        protected Double _messagecost;
        protected Double _summessagecost;
        protected Double _itr;
        protected Double _car;
        protected Double _wsr;
        protected Double _avgrank;
        protected Int64 _clickwx;
        protected Int64 _clickbtnwx;
        protected Int64 _copywx;
        protected Int64 _openwx;
        protected Int64 _scanwx;
        protected Int64 _submit;
        protected Int64 _phone;
        protected Int64 _download;
        protected Int64 _register;
        protected Int64 _login;
        protected Int64 _dialogue;
        protected Int64 _cart;
        protected Int64 _order;
        protected Int64 _payment;
        protected Int64 _signup;
        protected Int64 _activity;
        protected Int64 _tconv1;
        protected Int64 _tconv2;
        protected Int64 _tconv3;
        protected Double _clickwxcost;
        protected Double _clickbtnwxcost;
        protected Double _copywxcost;
        protected Double _openwxcost;
        protected Double _scanwxcost;
        protected Double _submitcost;
        protected Double _phonecost;
        protected Double _downloadcost;
        protected Double _registercost;
        protected Double _logincost;
        protected Double _dialoguecost;
        protected Double _cartcost;
        protected Double _ordercost;
        protected Double _paymentcost;
        protected Double _signupcost;
        protected Double _activitycost;
        protected Double _tconv1cost;
        protected Double _tconv2cost;
        protected Double _tconv3cost;
        protected Int64 _tabs;
        protected Int32 _tabnum;
        protected bool _iskeywordid;
        protected bool _isaccountid;
        protected bool _isplanid;
        protected bool _isgroupid;
        protected bool _iskeyword;
        protected bool _iskrepeattag;
        protected bool _ispause;
        protected bool _isonlinestatus;
        protected bool _ismobileonlinestatus;
        protected bool _ismobilequality;
        protected bool _ispcquality;
        protected bool _ismatchtype;
        protected bool _isinitpcprice;
        protected bool _ispcprice;
        protected bool _isinitmobileprice;
        protected bool _ismobileprice;
        protected bool _ispricechange;
        protected bool _ispriceratiotype;
        protected bool _ispriceratio;
        protected bool _isrcost;
        protected bool _isrcpc;
        protected bool _isrclick;
        protected bool _isrimpression;
        protected bool _isrctr;
        protected bool _iskeywordlength;
        protected bool _isaccountname;
        protected bool _isplanname;
        protected bool _isgroupname;
        protected bool _isvisiturl;
        protected bool _ispinyin;
        protected bool _iscreatetime;
        protected bool _isupdatetime;
        protected bool _ismobilevisiturl;
        protected bool _isconv;
        protected bool _isconvcost;
        protected bool _isconversation;
        protected bool _issumconversation;
        protected bool _iscustomer;
        protected bool _issumcustomer;
        protected bool _ismessage;
        protected bool _issummessage;
        protected bool _isconversationcost;
        protected bool _issumconversationcost;
        protected bool _iscustomercost;
        protected bool _issumcustomercost;
        protected bool _ismessagecost;
        protected bool _issummessagecost;
        protected bool _isitr;
        protected bool _iscar;
        protected bool _iswsr;
        protected bool _isavgrank;
        protected bool _isclickwx;
        protected bool _isclickbtnwx;
        protected bool _iscopywx;
        protected bool _isopenwx;
        protected bool _isscanwx;
        protected bool _issubmit;
        protected bool _isphone;
        protected bool _isdownload;
        protected bool _isregister;
        protected bool _islogin;
        protected bool _isdialogue;
        protected bool _iscart;
        protected bool _isorder;
        protected bool _ispayment;
        protected bool _issignup;
        protected bool _isactivity;
        protected bool _istconv1;
        protected bool _istconv2;
        protected bool _istconv3;
        protected bool _isclickwxcost;
        protected bool _isclickbtnwxcost;
        protected bool _iscopywxcost;
        protected bool _isopenwxcost;
        protected bool _isscanwxcost;
        protected bool _issubmitcost;
        protected bool _isphonecost;
        protected bool _isdownloadcost;
        protected bool _isregistercost;
        protected bool _islogincost;
        protected bool _isdialoguecost;
        protected bool _iscartcost;
        protected bool _isordercost;
        protected bool _ispaymentcost;
        protected bool _issignupcost;
        protected bool _isactivitycost;
        protected bool _istconv1cost;
        protected bool _istconv2cost;
        protected bool _istconv3cost;
        protected bool _istabs;
        protected bool _istabnum;

        public virtual Int64 KeywordID
        {
            get { return _keywordid; }
            set { _iskeywordid = true; if (value != _keywordid) { _keywordid = value; NotifyPropertyChanged("KeywordID"); } }
        }

        public virtual Int64 AccountID
        {
            get { return _accountid; }
            set { _isaccountid = true; if (value != _accountid) { _accountid = value; NotifyPropertyChanged("AccountID"); } }
        }

        public virtual Int64 PlanID
        {
            get { return _planid; }
            set { _isplanid = true; if (value != _planid) { _planid = value; NotifyPropertyChanged("PlanID"); } }
        }

        public virtual Int64 GroupID
        {
            get { return _groupid; }
            set { _isgroupid = true; if (value != _groupid) { _groupid = value; NotifyPropertyChanged("GroupID"); } }
        }

        public virtual String Keyword
        {
            get { return _keyword; }
            set { _iskeyword = true; if (value != _keyword) { _keyword = value; NotifyPropertyChanged("Keyword"); } }
        }

        public virtual Int64 KRepeatTag
        {
            get { return _krepeattag; }
            set { _iskrepeattag = true; if (value != _krepeattag) { _krepeattag = value; NotifyPropertyChanged("KRepeatTag"); } }
        }

        public virtual Pro.BidQH360.Enum.QH360Enum.PauseStatus Pause
        {
            get { return _pause; }
            set { _ispause = true; if (value != _pause) { _pause = value; NotifyPropertyChanged("Pause"); } }
        }

        public virtual Pro.BidQH360.Enum.QH360Enum.OnlineStatus OnlineStatus
        {
            get { return _onlinestatus; }
            set { _isonlinestatus = true; if (value != _onlinestatus) { _onlinestatus = value; NotifyPropertyChanged("OnlineStatus"); } }
        }

        public virtual Pro.BidQH360.Enum.QH360Enum.OnlineStatus MobileOnlineStatus
        {
            get { return _mobileonlinestatus; }
            set { _ismobileonlinestatus = true; if (value != _mobileonlinestatus) { _mobileonlinestatus = value; NotifyPropertyChanged("MobileOnlineStatus"); } }
        }

        public virtual Int32 MobileQuality
        {
            get { return _mobilequality; }
            set { _ismobilequality = true; if (value != _mobilequality) { _mobilequality = value; NotifyPropertyChanged("MobileQuality"); } }
        }

        public virtual Int32 PCQuality
        {
            get { return _pcquality; }
            set { _ispcquality = true; if (value != _pcquality) { _pcquality = value; NotifyPropertyChanged("PCQuality"); } }
        }

        public virtual Pro.BidQH360.Enum.QH360Enum.MatchType MatchType
        {
            get { return _matchtype; }
            set { _ismatchtype = true; if (value != _matchtype) { _matchtype = value; NotifyPropertyChanged("MatchType"); } }
        }

        public virtual Double InitPCPrice
        {
            get { return _initpcprice; }
            set { _isinitpcprice = true; if (value != _initpcprice) { _initpcprice = value; NotifyPropertyChanged("InitPCPrice"); } }
        }

        public virtual Double PCPrice
        {
            get { return _pcprice; }
            set { _ispcprice = true; if (value != _pcprice) { _pcprice = value; NotifyPropertyChanged("PCPrice"); } }
        }

        public virtual Double InitMobilePrice
        {
            get { return _initmobileprice; }
            set { _isinitmobileprice = true; if (value != _initmobileprice) { _initmobileprice = value; NotifyPropertyChanged("InitMobilePrice"); } }
        }

        public virtual Double MobilePrice
        {
            get { return _mobileprice; }
            set { _ismobileprice = true; if (value != _mobileprice) { _mobileprice = value; NotifyPropertyChanged("MobilePrice"); } }
        }

        public virtual Int32 PriceChange
        {
            get { return _pricechange; }
            set { _ispricechange = true; if (value != _pricechange) { _pricechange = value; NotifyPropertyChanged("PriceChange"); } }
        }

        public virtual Pro.BidQH360.Enum.QH360Enum.PriceRatioType PriceRatioType
        {
            get { return _priceratiotype; }
            set { _ispriceratiotype = true; if (value != _priceratiotype) { _priceratiotype = value; NotifyPropertyChanged("PriceRatioType"); } }
        }

        public virtual Double PriceRatio
        {
            get { return _priceratio; }
            set { _ispriceratio = true; if (value != _priceratio) { _priceratio = value; NotifyPropertyChanged("PriceRatio"); } }
        }

        public virtual Double RCost
        {
            get { return _rcost; }
            set { _isrcost = true; if (value != _rcost) { _rcost = value; NotifyPropertyChanged("RCost"); } }
        }

        public virtual Double RCpc
        {
            get { return _rcpc; }
            set { _isrcpc = true; if (value != _rcpc) { _rcpc = value; NotifyPropertyChanged("RCpc"); } }
        }

        public virtual Int64 RClick
        {
            get { return _rclick; }
            set { _isrclick = true; if (value != _rclick) { _rclick = value; NotifyPropertyChanged("RClick"); } }
        }

        public virtual Int64 RImpression
        {
            get { return _rimpression; }
            set { _isrimpression = true; if (value != _rimpression) { _rimpression = value; NotifyPropertyChanged("RImpression"); } }
        }

        public virtual Double RCtr
        {
            get { return _rctr; }
            set { _isrctr = true; if (value != _rctr) { _rctr = value; NotifyPropertyChanged("RCtr"); } }
        }

        public virtual Int32 KeywordLength
        {
            get { return _keywordlength; }
            set { _iskeywordlength = true; if (value != _keywordlength) { _keywordlength = value; NotifyPropertyChanged("KeywordLength"); } }
        }

        public virtual String AccountName
        {
            get { return _accountname; }
            set { _isaccountname = true; if (value != _accountname) { _accountname = value; NotifyPropertyChanged("AccountName"); } }
        }

        public virtual String PlanName
        {
            get { return _planname; }
            set { _isplanname = true; if (value != _planname) { _planname = value; NotifyPropertyChanged("PlanName"); } }
        }

        public virtual String GroupName
        {
            get { return _groupname; }
            set { _isgroupname = true; if (value != _groupname) { _groupname = value; NotifyPropertyChanged("GroupName"); } }
        }

        public virtual String Visiturl
        {
            get { return _visiturl; }
            set { _isvisiturl = true; if (value != _visiturl) { _visiturl = value; NotifyPropertyChanged("Visiturl"); } }
        }

        public virtual String Pinyin
        {
            get { return _pinyin; }
            set { _ispinyin = true; if (value != _pinyin) { _pinyin = value; NotifyPropertyChanged("Pinyin"); } }
        }

        public virtual DateTime CreateTime
        {
            get { return _createtime; }
            set { _iscreatetime = true; if (value != _createtime) { _createtime = value; NotifyPropertyChanged("CreateTime"); } }
        }

        public virtual DateTime UpdateTime
        {
            get { return _updatetime; }
            set { _isupdatetime = true; if (value != _updatetime) { _updatetime = value; NotifyPropertyChanged("UpdateTime"); } }
        }

        public virtual String MobileVisiturl
        {
            get { return _mobilevisiturl; }
            set { _ismobilevisiturl = true; if (value != _mobilevisiturl) { _mobilevisiturl = value; NotifyPropertyChanged("MobileVisiturl"); } }
        }

        public virtual Int64 Conv
        {
            get { return _conv; }
            set { _isconv = true; if (value != _conv) { _conv = value; NotifyPropertyChanged("Conv"); } }
        }

        public virtual Double ConvCost
        {
            get { return _convcost; }
            set { _isconvcost = true; if (value != _convcost) { _convcost = value; NotifyPropertyChanged("ConvCost"); } }
        }

        public virtual Int64 Conversation
        {
            get { return _conversation; }
            set { _isconversation = true; if (value != _conversation) { _conversation = value; NotifyPropertyChanged("Conversation"); } }
        }

        public virtual Int64 SumConversation
        {
            get { return _sumconversation; }
            set { _issumconversation = true; if (value != _sumconversation) { _sumconversation = value; NotifyPropertyChanged("SumConversation"); } }
        }

        public virtual Int64 Customer
        {
            get { return _customer; }
            set { _iscustomer = true; if (value != _customer) { _customer = value; NotifyPropertyChanged("Customer"); } }
        }

        public virtual Int64 SumCustomer
        {
            get { return _sumcustomer; }
            set { _issumcustomer = true; if (value != _sumcustomer) { _sumcustomer = value; NotifyPropertyChanged("SumCustomer"); } }
        }

        public virtual Int64 Message
        {
            get { return _message; }
            set { _ismessage = true; if (value != _message) { _message = value; NotifyPropertyChanged("Message"); } }
        }

        public virtual Int64 SumMessage
        {
            get { return _summessage; }
            set { _issummessage = true; if (value != _summessage) { _summessage = value; NotifyPropertyChanged("SumMessage"); } }
        }

        public virtual Double ConversationCost
        {
            get { return _conversationcost; }
            set { _isconversationcost = true; if (value != _conversationcost) { _conversationcost = value; NotifyPropertyChanged("ConversationCost"); } }
        }

        public virtual Double SumConversationCost
        {
            get { return _sumconversationcost; }
            set { _issumconversationcost = true; if (value != _sumconversationcost) { _sumconversationcost = value; NotifyPropertyChanged("SumConversationCost"); } }
        }

        public virtual Double CustomerCost
        {
            get { return _customercost; }
            set { _iscustomercost = true; if (value != _customercost) { _customercost = value; NotifyPropertyChanged("CustomerCost"); } }
        }

        public virtual Double SumCustomerCost
        {
            get { return _sumcustomercost; }
            set { _issumcustomercost = true; if (value != _sumcustomercost) { _sumcustomercost = value; NotifyPropertyChanged("SumCustomerCost"); } }
        }

        public virtual Double MessageCost
        {
            get { return _messagecost; }
            set { _ismessagecost = true; if (value != _messagecost) { _messagecost = value; NotifyPropertyChanged("MessageCost"); } }
        }

        public virtual Double SumMessageCost
        {
            get { return _summessagecost; }
            set { _issummessagecost = true; if (value != _summessagecost) { _summessagecost = value; NotifyPropertyChanged("SumMessageCost"); } }
        }

        public virtual Double Itr
        {
            get { return _itr; }
            set { _isitr = true; if (value != _itr) { _itr = value; NotifyPropertyChanged("Itr"); } }
        }

        public virtual Double Car
        {
            get { return _car; }
            set { _iscar = true; if (value != _car) { _car = value; NotifyPropertyChanged("Car"); } }
        }

        public virtual Double Wsr
        {
            get { return _wsr; }
            set { _iswsr = true; if (value != _wsr) { _wsr = value; NotifyPropertyChanged("Wsr"); } }
        }

        public virtual Double AvgRank
        {
            get { return _avgrank; }
            set { _isavgrank = true; if (value != _avgrank) { _avgrank = value; NotifyPropertyChanged("AvgRank"); } }
        }

        public virtual Int64 ClickWx
        {
            get { return _clickwx; }
            set { _isclickwx = true; if (value != _clickwx) { _clickwx = value; NotifyPropertyChanged("ClickWx"); } }
        }

        public virtual Int64 ClickBtnWx
        {
            get { return _clickbtnwx; }
            set { _isclickbtnwx = true; if (value != _clickbtnwx) { _clickbtnwx = value; NotifyPropertyChanged("ClickBtnWx"); } }
        }

        public virtual Int64 CopyWx
        {
            get { return _copywx; }
            set { _iscopywx = true; if (value != _copywx) { _copywx = value; NotifyPropertyChanged("CopyWx"); } }
        }

        public virtual Int64 OpenWx
        {
            get { return _openwx; }
            set { _isopenwx = true; if (value != _openwx) { _openwx = value; NotifyPropertyChanged("OpenWx"); } }
        }

        public virtual Int64 ScanWx
        {
            get { return _scanwx; }
            set { _isscanwx = true; if (value != _scanwx) { _scanwx = value; NotifyPropertyChanged("ScanWx"); } }
        }

        public virtual Int64 Submit
        {
            get { return _submit; }
            set { _issubmit = true; if (value != _submit) { _submit = value; NotifyPropertyChanged("Submit"); } }
        }

        public virtual Int64 Phone
        {
            get { return _phone; }
            set { _isphone = true; if (value != _phone) { _phone = value; NotifyPropertyChanged("Phone"); } }
        }

        public virtual Int64 Download
        {
            get { return _download; }
            set { _isdownload = true; if (value != _download) { _download = value; NotifyPropertyChanged("Download"); } }
        }

        public virtual Int64 Register
        {
            get { return _register; }
            set { _isregister = true; if (value != _register) { _register = value; NotifyPropertyChanged("Register"); } }
        }

        public virtual Int64 Login
        {
            get { return _login; }
            set { _islogin = true; if (value != _login) { _login = value; NotifyPropertyChanged("Login"); } }
        }

        public virtual Int64 Dialogue
        {
            get { return _dialogue; }
            set { _isdialogue = true; if (value != _dialogue) { _dialogue = value; NotifyPropertyChanged("Dialogue"); } }
        }

        public virtual Int64 Cart
        {
            get { return _cart; }
            set { _iscart = true; if (value != _cart) { _cart = value; NotifyPropertyChanged("Cart"); } }
        }

        public virtual Int64 Order
        {
            get { return _order; }
            set { _isorder = true; if (value != _order) { _order = value; NotifyPropertyChanged("Order"); } }
        }

        public virtual Int64 Payment
        {
            get { return _payment; }
            set { _ispayment = true; if (value != _payment) { _payment = value; NotifyPropertyChanged("Payment"); } }
        }

        public virtual Int64 Signup
        {
            get { return _signup; }
            set { _issignup = true; if (value != _signup) { _signup = value; NotifyPropertyChanged("Signup"); } }
        }

        public virtual Int64 Activity
        {
            get { return _activity; }
            set { _isactivity = true; if (value != _activity) { _activity = value; NotifyPropertyChanged("Activity"); } }
        }

        public virtual Int64 TConv1
        {
            get { return _tconv1; }
            set { _istconv1 = true; if (value != _tconv1) { _tconv1 = value; NotifyPropertyChanged("TConv1"); } }
        }

        public virtual Int64 TConv2
        {
            get { return _tconv2; }
            set { _istconv2 = true; if (value != _tconv2) { _tconv2 = value; NotifyPropertyChanged("TConv2"); } }
        }

        public virtual Int64 TConv3
        {
            get { return _tconv3; }
            set { _istconv3 = true; if (value != _tconv3) { _tconv3 = value; NotifyPropertyChanged("TConv3"); } }
        }

        public virtual Double ClickWxCost
        {
            get { return _clickwxcost; }
            set { _isclickwxcost = true; if (value != _clickwxcost) { _clickwxcost = value; NotifyPropertyChanged("ClickWxCost"); } }
        }

        public virtual Double ClickBtnWxCost
        {
            get { return _clickbtnwxcost; }
            set { _isclickbtnwxcost = true; if (value != _clickbtnwxcost) { _clickbtnwxcost = value; NotifyPropertyChanged("ClickBtnWxCost"); } }
        }

        public virtual Double CopyWxCost
        {
            get { return _copywxcost; }
            set { _iscopywxcost = true; if (value != _copywxcost) { _copywxcost = value; NotifyPropertyChanged("CopyWxCost"); } }
        }

        public virtual Double OpenWxCost
        {
            get { return _openwxcost; }
            set { _isopenwxcost = true; if (value != _openwxcost) { _openwxcost = value; NotifyPropertyChanged("OpenWxCost"); } }
        }

        public virtual Double ScanWxCost
        {
            get { return _scanwxcost; }
            set { _isscanwxcost = true; if (value != _scanwxcost) { _scanwxcost = value; NotifyPropertyChanged("ScanWxCost"); } }
        }

        public virtual Double SubmitCost
        {
            get { return _submitcost; }
            set { _issubmitcost = true; if (value != _submitcost) { _submitcost = value; NotifyPropertyChanged("SubmitCost"); } }
        }

        public virtual Double PhoneCost
        {
            get { return _phonecost; }
            set { _isphonecost = true; if (value != _phonecost) { _phonecost = value; NotifyPropertyChanged("PhoneCost"); } }
        }

        public virtual Double DownloadCost
        {
            get { return _downloadcost; }
            set { _isdownloadcost = true; if (value != _downloadcost) { _downloadcost = value; NotifyPropertyChanged("DownloadCost"); } }
        }

        public virtual Double RegisterCost
        {
            get { return _registercost; }
            set { _isregistercost = true; if (value != _registercost) { _registercost = value; NotifyPropertyChanged("RegisterCost"); } }
        }

        public virtual Double LoginCost
        {
            get { return _logincost; }
            set { _islogincost = true; if (value != _logincost) { _logincost = value; NotifyPropertyChanged("LoginCost"); } }
        }

        public virtual Double DialogueCost
        {
            get { return _dialoguecost; }
            set { _isdialoguecost = true; if (value != _dialoguecost) { _dialoguecost = value; NotifyPropertyChanged("DialogueCost"); } }
        }

        public virtual Double CartCost
        {
            get { return _cartcost; }
            set { _iscartcost = true; if (value != _cartcost) { _cartcost = value; NotifyPropertyChanged("CartCost"); } }
        }

        public virtual Double OrderCost
        {
            get { return _ordercost; }
            set { _isordercost = true; if (value != _ordercost) { _ordercost = value; NotifyPropertyChanged("OrderCost"); } }
        }

        public virtual Double PaymentCost
        {
            get { return _paymentcost; }
            set { _ispaymentcost = true; if (value != _paymentcost) { _paymentcost = value; NotifyPropertyChanged("PaymentCost"); } }
        }

        public virtual Double SignupCost
        {
            get { return _signupcost; }
            set { _issignupcost = true; if (value != _signupcost) { _signupcost = value; NotifyPropertyChanged("SignupCost"); } }
        }

        public virtual Double ActivityCost
        {
            get { return _activitycost; }
            set { _isactivitycost = true; if (value != _activitycost) { _activitycost = value; NotifyPropertyChanged("ActivityCost"); } }
        }

        public virtual Double TConv1Cost
        {
            get { return _tconv1cost; }
            set { _istconv1cost = true; if (value != _tconv1cost) { _tconv1cost = value; NotifyPropertyChanged("TConv1Cost"); } }
        }

        public virtual Double TConv2Cost
        {
            get { return _tconv2cost; }
            set { _istconv2cost = true; if (value != _tconv2cost) { _tconv2cost = value; NotifyPropertyChanged("TConv2Cost"); } }
        }

        public virtual Double TConv3Cost
        {
            get { return _tconv3cost; }
            set { _istconv3cost = true; if (value != _tconv3cost) { _tconv3cost = value; NotifyPropertyChanged("TConv3Cost"); } }
        }

        public virtual Int64 Tabs
        {
            get { return _tabs; }
            set { _istabs = true; if (value != _tabs) { _tabs = value; NotifyPropertyChanged("Tabs"); } }
        }

        public virtual Int32 TabNum
        {
            get { return _tabnum; }
            set { _istabnum = true; if (value != _tabnum) { _tabnum = value; NotifyPropertyChanged("TabNum"); } }
        }

        public bool IsKeywordID { get { return _iskeywordid; } set { _iskeywordid = value; } }
        public bool IsAccountID { get { return _isaccountid; } set { _isaccountid = value; } }
        public bool IsPlanID { get { return _isplanid; } set { _isplanid = value; } }
        public bool IsGroupID { get { return _isgroupid; } set { _isgroupid = value; } }
        public bool IsKeyword { get { return _iskeyword; } set { _iskeyword = value; } }
        public bool IsKRepeatTag { get { return _iskrepeattag; } set { _iskrepeattag = value; } }
        public bool IsPause { get { return _ispause; } set { _ispause = value; } }
        public bool IsOnlineStatus { get { return _isonlinestatus; } set { _isonlinestatus = value; } }
        public bool IsMobileOnlineStatus { get { return _ismobileonlinestatus; } set { _ismobileonlinestatus = value; } }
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
        public bool IsTabs { get { return _istabs; } set { _istabs = value; } }
        public bool IsTabNum { get { return _istabnum; } set { _istabnum = value; } }

        public void SetKeywordID(Int64 keywordID_) { _keywordid = keywordID_; }
        public void SetAccountID(Int64 accountID_) { _accountid = accountID_; }
        public void SetPlanID(Int64 planID_) { _planid = planID_; }
        public void SetGroupID(Int64 groupID_) { _groupid = groupID_; }
        public void SetKeyword(String keyword_) { _keyword = keyword_; }
        public void SetKRepeatTag(Int64 kRepeatTag_) { _krepeattag = kRepeatTag_; }
        public void SetPause(Pro.BidQH360.Enum.QH360Enum.PauseStatus pause_) { _pause = pause_; }
        public void SetOnlineStatus(Pro.BidQH360.Enum.QH360Enum.OnlineStatus onlineStatus_) { _onlinestatus = onlineStatus_; }
        public void SetMobileOnlineStatus(Pro.BidQH360.Enum.QH360Enum.OnlineStatus mobileOnlineStatus_) { _mobileonlinestatus = mobileOnlineStatus_; }
        public void SetMobileQuality(Int32 mobileQuality_) { _mobilequality = mobileQuality_; }
        public void SetPCQuality(Int32 pCQuality_) { _pcquality = pCQuality_; }
        public void SetMatchType(Pro.BidQH360.Enum.QH360Enum.MatchType matchType_) { _matchtype = matchType_; }
        public void SetInitPCPrice(Double initPCPrice_) { _initpcprice = initPCPrice_; }
        public void SetPCPrice(Double pCPrice_) { _pcprice = pCPrice_; }
        public void SetInitMobilePrice(Double initMobilePrice_) { _initmobileprice = initMobilePrice_; }
        public void SetMobilePrice(Double mobilePrice_) { _mobileprice = mobilePrice_; }
        public void SetPriceChange(Int32 priceChange_) { _pricechange = priceChange_; }
        public void SetPriceRatioType(Pro.BidQH360.Enum.QH360Enum.PriceRatioType priceRatioType_) { _priceratiotype = priceRatioType_; }
        public void SetPriceRatio(Double priceRatio_) { _priceratio = priceRatio_; }
        public void SetRCost(Double rCost_) { _rcost = rCost_; }
        public void SetRCpc(Double rCpc_) { _rcpc = rCpc_; }
        public void SetRClick(Int64 rClick_) { _rclick = rClick_; }
        public void SetRImpression(Int64 rImpression_) { _rimpression = rImpression_; }
        public void SetRCtr(Double rCtr_) { _rctr = rCtr_; }
        public void SetKeywordLength(Int32 keywordLength_) { _keywordlength = keywordLength_; }
        public void SetAccountName(String accountName_) { _accountname = accountName_; }
        public void SetPlanName(String planName_) { _planname = planName_; }
        public void SetGroupName(String groupName_) { _groupname = groupName_; }
        public void SetVisiturl(String visiturl_) { _visiturl = visiturl_; }
        public void SetPinyin(String pinyin_) { _pinyin = pinyin_; }
        public void SetCreateTime(DateTime createTime_) { _createtime = createTime_; }
        public void SetUpdateTime(DateTime updateTime_) { _updatetime = updateTime_; }
        public void SetMobileVisiturl(String mobileVisiturl_) { _mobilevisiturl = mobileVisiturl_; }
        public void SetConv(Int64 conv_) { _conv = conv_; }
        public void SetConvCost(Double convCost_) { _convcost = convCost_; }
        public void SetConversation(Int64 conversation_) { _conversation = conversation_; }
        public void SetSumConversation(Int64 sumConversation_) { _sumconversation = sumConversation_; }
        public void SetCustomer(Int64 customer_) { _customer = customer_; }
        public void SetSumCustomer(Int64 sumCustomer_) { _sumcustomer = sumCustomer_; }
        public void SetMessage(Int64 message_) { _message = message_; }
        public void SetSumMessage(Int64 sumMessage_) { _summessage = sumMessage_; }
        public void SetConversationCost(Double conversationCost_) { _conversationcost = conversationCost_; }
        public void SetSumConversationCost(Double sumConversationCost_) { _sumconversationcost = sumConversationCost_; }
        public void SetCustomerCost(Double customerCost_) { _customercost = customerCost_; }
        public void SetSumCustomerCost(Double sumCustomerCost_) { _sumcustomercost = sumCustomerCost_; }
        public void SetMessageCost(Double messageCost_) { _messagecost = messageCost_; }
        public void SetSumMessageCost(Double sumMessageCost_) { _summessagecost = sumMessageCost_; }
        public void SetItr(Double itr_) { _itr = itr_; }
        public void SetCar(Double car_) { _car = car_; }
        public void SetWsr(Double wsr_) { _wsr = wsr_; }
        public void SetAvgRank(Double avgRank_) { _avgrank = avgRank_; }
        public void SetClickWx(Int64 clickWx_) { _clickwx = clickWx_; }
        public void SetClickBtnWx(Int64 clickBtnWx_) { _clickbtnwx = clickBtnWx_; }
        public void SetCopyWx(Int64 copyWx_) { _copywx = copyWx_; }
        public void SetOpenWx(Int64 openWx_) { _openwx = openWx_; }
        public void SetScanWx(Int64 scanWx_) { _scanwx = scanWx_; }
        public void SetSubmit(Int64 submit_) { _submit = submit_; }
        public void SetPhone(Int64 phone_) { _phone = phone_; }
        public void SetDownload(Int64 download_) { _download = download_; }
        public void SetRegister(Int64 register_) { _register = register_; }
        public void SetLogin(Int64 login_) { _login = login_; }
        public void SetDialogue(Int64 dialogue_) { _dialogue = dialogue_; }
        public void SetCart(Int64 cart_) { _cart = cart_; }
        public void SetOrder(Int64 order_) { _order = order_; }
        public void SetPayment(Int64 payment_) { _payment = payment_; }
        public void SetSignup(Int64 signup_) { _signup = signup_; }
        public void SetActivity(Int64 activity_) { _activity = activity_; }
        public void SetTConv1(Int64 tConv1_) { _tconv1 = tConv1_; }
        public void SetTConv2(Int64 tConv2_) { _tconv2 = tConv2_; }
        public void SetTConv3(Int64 tConv3_) { _tconv3 = tConv3_; }
        public void SetClickWxCost(Double clickWxCost_) { _clickwxcost = clickWxCost_; }
        public void SetClickBtnWxCost(Double clickBtnWxCost_) { _clickbtnwxcost = clickBtnWxCost_; }
        public void SetCopyWxCost(Double copyWxCost_) { _copywxcost = copyWxCost_; }
        public void SetOpenWxCost(Double openWxCost_) { _openwxcost = openWxCost_; }
        public void SetScanWxCost(Double scanWxCost_) { _scanwxcost = scanWxCost_; }
        public void SetSubmitCost(Double submitCost_) { _submitcost = submitCost_; }
        public void SetPhoneCost(Double phoneCost_) { _phonecost = phoneCost_; }
        public void SetDownloadCost(Double downloadCost_) { _downloadcost = downloadCost_; }
        public void SetRegisterCost(Double registerCost_) { _registercost = registerCost_; }
        public void SetLoginCost(Double loginCost_) { _logincost = loginCost_; }
        public void SetDialogueCost(Double dialogueCost_) { _dialoguecost = dialogueCost_; }
        public void SetCartCost(Double cartCost_) { _cartcost = cartCost_; }
        public void SetOrderCost(Double orderCost_) { _ordercost = orderCost_; }
        public void SetPaymentCost(Double paymentCost_) { _paymentcost = paymentCost_; }
        public void SetSignupCost(Double signupCost_) { _signupcost = signupCost_; }
        public void SetActivityCost(Double activityCost_) { _activitycost = activityCost_; }
        public void SetTConv1Cost(Double tConv1Cost_) { _tconv1cost = tConv1Cost_; }
        public void SetTConv2Cost(Double tConv2Cost_) { _tconv2cost = tConv2Cost_; }
        public void SetTConv3Cost(Double tConv3Cost_) { _tconv3cost = tConv3Cost_; }
        public void SetTabs(Int64 tabs_) { _tabs = tabs_; }
        public void SetTabNum(Int32 tabNum_) { _tabnum = tabNum_; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        public override string ToString()
        {
            return Convert.ToString(this.KeywordID);
        }

        public static String GetColumnString(ColumnName.EBidKeyword column)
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
                case ColumnName.EBidKeyword.MobileOnlineStatus: return "MobileOnlineStatus";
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
                case ColumnName.EBidKeyword.Tabs: return "Tabs";
                case ColumnName.EBidKeyword.TabNum: return "TabNum";
                default: throw new Exception("Unknown column!");
            }
        }
    }
}
