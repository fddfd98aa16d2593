using System;
using System.ComponentModel;
using Pro.Bidding.Enum;
using EKeywordDayLandingPageReport = Pro.BidSogou.Model.BidReport.ColumnName.EKeywordDayLandingPageReport;

namespace Pro.BidSogou.Model.BidReport
{
    /// <summary>
    /// 表 KeywordDayLandingPageReport（关键词按天落地页报告）的数据实体基类。
    /// Is 标记记录属性是否经过 setter 赋值（DAL 只更新已赋值的列）；Set 方法只写字段。
    /// </summary>
    public class MKeywordDayLandingPageReportBase : INotifyPropertyChanged
    {
        protected long _accountid;
        protected long _planid;
        protected long _groupid;
        protected long _keywordid;
        protected long _ideaid;
        protected string _searchword;
        protected BidEnum.EDeviceType _device;
        protected DateTime _reportdate;
        protected long _clickwx;
        protected long _clickbtnwx;
        protected long _copywx;
        protected long _openwx;
        protected long _scanwx;
        protected long _submit;
        protected long _phone;
        protected long _download;
        protected long _register;
        protected long _login;
        protected long _dialogue;
        protected long _cart;
        protected long _order;
        protected long _payment;
        protected long _signup;
        protected long _activity;
        protected long _tconv1;
        protected long _tconv2;
        protected long _tconv3;
        protected bool _isaccountid;
        protected bool _isplanid;
        protected bool _isgroupid;
        protected bool _iskeywordid;
        protected bool _isideaid;
        protected bool _issearchword;
        protected bool _isdevice;
        protected bool _isreportdate;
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

        public virtual long AccountId
        {
            get { return _accountid; }
            set
            {
                _isaccountid = true;
                if (!Equals(value, _accountid))
                {
                    _accountid = value;
                    NotifyPropertyChanged("AccountId");
                }
            }
        }

        public virtual long PlanId
        {
            get { return _planid; }
            set
            {
                _isplanid = true;
                if (!Equals(value, _planid))
                {
                    _planid = value;
                    NotifyPropertyChanged("PlanId");
                }
            }
        }

        public virtual long GroupId
        {
            get { return _groupid; }
            set
            {
                _isgroupid = true;
                if (!Equals(value, _groupid))
                {
                    _groupid = value;
                    NotifyPropertyChanged("GroupId");
                }
            }
        }

        public virtual long KeywordId
        {
            get { return _keywordid; }
            set
            {
                _iskeywordid = true;
                if (!Equals(value, _keywordid))
                {
                    _keywordid = value;
                    NotifyPropertyChanged("KeywordId");
                }
            }
        }

        public virtual long IdeaId
        {
            get { return _ideaid; }
            set
            {
                _isideaid = true;
                if (!Equals(value, _ideaid))
                {
                    _ideaid = value;
                    NotifyPropertyChanged("IdeaId");
                }
            }
        }

        public virtual string Searchword
        {
            get { return _searchword; }
            set
            {
                _issearchword = true;
                if (!Equals(value, _searchword))
                {
                    _searchword = value;
                    NotifyPropertyChanged("Searchword");
                }
            }
        }

        public virtual BidEnum.EDeviceType Device
        {
            get { return _device; }
            set
            {
                _isdevice = true;
                if (!Equals(value, _device))
                {
                    _device = value;
                    NotifyPropertyChanged("Device");
                }
            }
        }

        public virtual DateTime ReportDate
        {
            get { return _reportdate; }
            set
            {
                _isreportdate = true;
                if (!Equals(value, _reportdate))
                {
                    _reportdate = value;
                    NotifyPropertyChanged("ReportDate");
                }
            }
        }

        public virtual long ClickWx
        {
            get { return _clickwx; }
            set
            {
                _isclickwx = true;
                if (!Equals(value, _clickwx))
                {
                    _clickwx = value;
                    NotifyPropertyChanged("ClickWx");
                }
            }
        }

        public virtual long ClickBtnWx
        {
            get { return _clickbtnwx; }
            set
            {
                _isclickbtnwx = true;
                if (!Equals(value, _clickbtnwx))
                {
                    _clickbtnwx = value;
                    NotifyPropertyChanged("ClickBtnWx");
                }
            }
        }

        public virtual long CopyWx
        {
            get { return _copywx; }
            set
            {
                _iscopywx = true;
                if (!Equals(value, _copywx))
                {
                    _copywx = value;
                    NotifyPropertyChanged("CopyWx");
                }
            }
        }

        public virtual long OpenWx
        {
            get { return _openwx; }
            set
            {
                _isopenwx = true;
                if (!Equals(value, _openwx))
                {
                    _openwx = value;
                    NotifyPropertyChanged("OpenWx");
                }
            }
        }

        public virtual long ScanWx
        {
            get { return _scanwx; }
            set
            {
                _isscanwx = true;
                if (!Equals(value, _scanwx))
                {
                    _scanwx = value;
                    NotifyPropertyChanged("ScanWx");
                }
            }
        }

        public virtual long Submit
        {
            get { return _submit; }
            set
            {
                _issubmit = true;
                if (!Equals(value, _submit))
                {
                    _submit = value;
                    NotifyPropertyChanged("Submit");
                }
            }
        }

        public virtual long Phone
        {
            get { return _phone; }
            set
            {
                _isphone = true;
                if (!Equals(value, _phone))
                {
                    _phone = value;
                    NotifyPropertyChanged("Phone");
                }
            }
        }

        public virtual long Download
        {
            get { return _download; }
            set
            {
                _isdownload = true;
                if (!Equals(value, _download))
                {
                    _download = value;
                    NotifyPropertyChanged("Download");
                }
            }
        }

        public virtual long Register
        {
            get { return _register; }
            set
            {
                _isregister = true;
                if (!Equals(value, _register))
                {
                    _register = value;
                    NotifyPropertyChanged("Register");
                }
            }
        }

        public virtual long Login
        {
            get { return _login; }
            set
            {
                _islogin = true;
                if (!Equals(value, _login))
                {
                    _login = value;
                    NotifyPropertyChanged("Login");
                }
            }
        }

        public virtual long Dialogue
        {
            get { return _dialogue; }
            set
            {
                _isdialogue = true;
                if (!Equals(value, _dialogue))
                {
                    _dialogue = value;
                    NotifyPropertyChanged("Dialogue");
                }
            }
        }

        public virtual long Cart
        {
            get { return _cart; }
            set
            {
                _iscart = true;
                if (!Equals(value, _cart))
                {
                    _cart = value;
                    NotifyPropertyChanged("Cart");
                }
            }
        }

        public virtual long Order
        {
            get { return _order; }
            set
            {
                _isorder = true;
                if (!Equals(value, _order))
                {
                    _order = value;
                    NotifyPropertyChanged("Order");
                }
            }
        }

        public virtual long Payment
        {
            get { return _payment; }
            set
            {
                _ispayment = true;
                if (!Equals(value, _payment))
                {
                    _payment = value;
                    NotifyPropertyChanged("Payment");
                }
            }
        }

        public virtual long Signup
        {
            get { return _signup; }
            set
            {
                _issignup = true;
                if (!Equals(value, _signup))
                {
                    _signup = value;
                    NotifyPropertyChanged("Signup");
                }
            }
        }

        public virtual long Activity
        {
            get { return _activity; }
            set
            {
                _isactivity = true;
                if (!Equals(value, _activity))
                {
                    _activity = value;
                    NotifyPropertyChanged("Activity");
                }
            }
        }

        public virtual long TConv1
        {
            get { return _tconv1; }
            set
            {
                _istconv1 = true;
                if (!Equals(value, _tconv1))
                {
                    _tconv1 = value;
                    NotifyPropertyChanged("TConv1");
                }
            }
        }

        public virtual long TConv2
        {
            get { return _tconv2; }
            set
            {
                _istconv2 = true;
                if (!Equals(value, _tconv2))
                {
                    _tconv2 = value;
                    NotifyPropertyChanged("TConv2");
                }
            }
        }

        public virtual long TConv3
        {
            get { return _tconv3; }
            set
            {
                _istconv3 = true;
                if (!Equals(value, _tconv3))
                {
                    _tconv3 = value;
                    NotifyPropertyChanged("TConv3");
                }
            }
        }

        public bool IsAccountId { get { return _isaccountid; } set { _isaccountid = value; } }
        public bool IsPlanId { get { return _isplanid; } set { _isplanid = value; } }
        public bool IsGroupId { get { return _isgroupid; } set { _isgroupid = value; } }
        public bool IsKeywordId { get { return _iskeywordid; } set { _iskeywordid = value; } }
        public bool IsIdeaId { get { return _isideaid; } set { _isideaid = value; } }
        public bool IsSearchword { get { return _issearchword; } set { _issearchword = value; } }
        public bool IsDevice { get { return _isdevice; } set { _isdevice = value; } }
        public bool IsReportDate { get { return _isreportdate; } set { _isreportdate = value; } }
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

        public void SetAccountId(long accountid) { _accountid = accountid; }
        public void SetPlanId(long planid) { _planid = planid; }
        public void SetGroupId(long groupid) { _groupid = groupid; }
        public void SetKeywordId(long keywordid) { _keywordid = keywordid; }
        public void SetIdeaId(long ideaid) { _ideaid = ideaid; }
        public void SetSearchword(string searchword) { _searchword = searchword; }
        public void SetDevice(BidEnum.EDeviceType device) { _device = device; }
        public void SetReportDate(DateTime reportdate) { _reportdate = reportdate; }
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

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string info)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(info));
        }

        /// <summary>
        /// 列名与枚举成员名相同。
        /// </summary>
        public static string GetColumnString(EKeywordDayLandingPageReport column)
        {
            return column.ToString();
        }

    }
}
