/*
 * Holds one report row of ids, a search word, a device, a date and a set of count metrics, and
 * tracks for each value whether it has been assigned. Each public property setter first marks its
 * Is flag true, then writes the field and raises PropertyChanged only when the value actually
 * differs. The Set methods write the backing field alone, with no flag and no event. Identity
 * rests on five key fields: ToString joins them into a string, GetHashCode hashes that string, and
 * Equals compares the same fields directly. GetColumnString maps the column enum to the
 * property-name strings used in notifications, and Copy builds a new instance through the setters.
 */
using System;
using System.ComponentModel;
using Pro.BidShenma.Model.BidReport.ColumnName;
using Pro.Bidding.Enum;

#pragma warning disable CS0162
namespace Pro.BidShenma.Model.BidReport
{
	/// <summary>
	/// Properties are virtual and backing fields protected, so subclasses may override accessors.
	/// Copy and the identity members read through the properties, so such overrides apply there
	/// too.
	/// </summary>
	public class MKeywordDayLandingPageReportBase : INotifyPropertyChanged
	{
		protected long _accountid;
		/// <summary>
		/// The flag is set before the equality check, so assigning an unchanged value still marks
		/// it. For example, setting 0 on a new instance makes IsAccountId true but raises no event,
		/// because the field already defaults to 0.
		/// </summary>
		public virtual long AccountId
		{
			get { return _accountid; }
			set
			{
				_isaccountid = true;
				if (value == _accountid) return;
				_accountid=value;
				NotifyPropertyChanged("AccountId");
			}
		}

		protected long _planid;
		public virtual long PlanId
		{
			get { return _planid; }
			set
			{
				_isplanid = true;
				if (value == _planid) return;
				_planid=value;
				NotifyPropertyChanged("PlanId");
			}
		}

		protected long _groupid;
		public virtual long GroupId
		{
			get { return _groupid; }
			set
			{
				_isgroupid = true;
				if (value == _groupid) return;
				_groupid=value;
				NotifyPropertyChanged("GroupId");
			}
		}

		protected long _keywordid;
		public virtual long KeywordId
		{
			get { return _keywordid; }
			set
			{
				_iskeywordid = true;
				if (value == _keywordid) return;
				_keywordid=value;
				NotifyPropertyChanged("KeywordId");
			}
		}

		protected long _ideaid;
		public virtual long IdeaId
		{
			get { return _ideaid; }
			set
			{
				_isideaid = true;
				if (value == _ideaid) return;
				_ideaid=value;
				NotifyPropertyChanged("IdeaId");
			}
		}

		protected string _searchword;
		/// <summary>
		/// String == compares by content, and null equals null. Setting null on a new instance
		/// therefore marks IsSearchword but raises no event.
		/// </summary>
		public virtual string Searchword
		{
			get { return _searchword; }
			set
			{
				_issearchword = true;
				if (value == _searchword) return;
				_searchword=value;
				NotifyPropertyChanged("Searchword");
			}
		}

		/// <summary>
		/// A fresh instance holds the enum member whose underlying value is 0, because that is the
		/// field default.
		/// </summary>
		protected BidEnum.EDeviceType _device;
		public virtual BidEnum.EDeviceType Device
		{
			get { return _device; }
			set
			{
				_isdevice = true;
				if (value == _device) return;
				_device=value;
				NotifyPropertyChanged("Device");
			}
		}

		protected DateTime _reportdate;
		/// <summary>
		/// DateTime == compares ticks only and ignores Kind, so a local and a UTC value with the
		/// same ticks count as unchanged. The default is DateTime.MinValue.
		/// </summary>
		public virtual DateTime ReportDate
		{
			get { return _reportdate; }
			set
			{
				_isreportdate = true;
				if (value == _reportdate) return;
				_reportdate=value;
				NotifyPropertyChanged("ReportDate");
			}
		}

		/// <summary>
		/// The count metrics from here through TConv3 follow the same flag-then-compare-then-notify
		/// pattern. None of them takes part in ToString, GetHashCode or Equals.
		/// </summary>
		protected long _clickwx;
		public virtual long ClickWx
		{
			get { return _clickwx; }
			set
			{
				_isclickwx = true;
				if (value == _clickwx) return;
				_clickwx=value;
				NotifyPropertyChanged("ClickWx");
			}
		}

		protected long _clickbtnwx;
		public virtual long ClickBtnWx
		{
			get { return _clickbtnwx; }
			set
			{
				_isclickbtnwx = true;
				if (value == _clickbtnwx) return;
				_clickbtnwx=value;
				NotifyPropertyChanged("ClickBtnWx");
			}
		}

		protected long _copywx;
		public virtual long CopyWx
		{
			get { return _copywx; }
			set
			{
				_iscopywx = true;
				if (value == _copywx) return;
				_copywx=value;
				NotifyPropertyChanged("CopyWx");
			}
		}

		protected long _openwx;
		public virtual long OpenWx
		{
			get { return _openwx; }
			set
			{
				_isopenwx = true;
				if (value == _openwx) return;
				_openwx=value;
				NotifyPropertyChanged("OpenWx");
			}
		}

		protected long _scanwx;
		public virtual long ScanWx
		{
			get { return _scanwx; }
			set
			{
				_isscanwx = true;
				if (value == _scanwx) return;
				_scanwx=value;
				NotifyPropertyChanged("ScanWx");
			}
		}

		protected long _submit;
		public virtual long Submit
		{
			get { return _submit; }
			set
			{
				_issubmit = true;
				if (value == _submit) return;
				_submit=value;
				NotifyPropertyChanged("Submit");
			}
		}

		protected long _phone;
		public virtual long Phone
		{
			get { return _phone; }
			set
			{
				_isphone = true;
				if (value == _phone) return;
				_phone=value;
				NotifyPropertyChanged("Phone");
			}
		}

		protected long _download;
		public virtual long Download
		{
			get { return _download; }
			set
			{
				_isdownload = true;
				if (value == _download) return;
				_download=value;
				NotifyPropertyChanged("Download");
			}
		}

		protected long _register;
		public virtual long Register
		{
			get { return _register; }
			set
			{
				_isregister = true;
				if (value == _register) return;
				_register=value;
				NotifyPropertyChanged("Register");
			}
		}

		protected long _login;
		public virtual long Login
		{
			get { return _login; }
			set
			{
				_islogin = true;
				if (value == _login) return;
				_login=value;
				NotifyPropertyChanged("Login");
			}
		}

		protected long _dialogue;
		public virtual long Dialogue
		{
			get { return _dialogue; }
			set
			{
				_isdialogue = true;
				if (value == _dialogue) return;
				_dialogue=value;
				NotifyPropertyChanged("Dialogue");
			}
		}

		protected long _cart;
		public virtual long Cart
		{
			get { return _cart; }
			set
			{
				_iscart = true;
				if (value == _cart) return;
				_cart=value;
				NotifyPropertyChanged("Cart");
			}
		}

		protected long _order;
		public virtual long Order
		{
			get { return _order; }
			set
			{
				_isorder = true;
				if (value == _order) return;
				_order=value;
				NotifyPropertyChanged("Order");
			}
		}

		protected long _payment;
		public virtual long Payment
		{
			get { return _payment; }
			set
			{
				_ispayment = true;
				if (value == _payment) return;
				_payment=value;
				NotifyPropertyChanged("Payment");
			}
		}

		protected long _signup;
		public virtual long Signup
		{
			get { return _signup; }
			set
			{
				_issignup = true;
				if (value == _signup) return;
				_signup=value;
				NotifyPropertyChanged("Signup");
			}
		}

		protected long _activity;
		public virtual long Activity
		{
			get { return _activity; }
			set
			{
				_isactivity = true;
				if (value == _activity) return;
				_activity=value;
				NotifyPropertyChanged("Activity");
			}
		}

		protected long _tconv1;
		public virtual long TConv1
		{
			get { return _tconv1; }
			set
			{
				_istconv1 = true;
				if (value == _tconv1) return;
				_tconv1=value;
				NotifyPropertyChanged("TConv1");
			}
		}

		protected long _tconv2;
		public virtual long TConv2
		{
			get { return _tconv2; }
			set
			{
				_istconv2 = true;
				if (value == _tconv2) return;
				_tconv2=value;
				NotifyPropertyChanged("TConv2");
			}
		}

		protected long _tconv3;
		public virtual long TConv3
		{
			get { return _tconv3; }
			set
			{
				_istconv3 = true;
				if (value == _tconv3) return;
				_tconv3=value;
				NotifyPropertyChanged("TConv3");
			}
		}

		
		/// <summary>
		/// The Is flags start false and become true through the property setters, even on an
		/// unchanged value. The Set methods never touch them. The public setter lets callers clear
		/// or force a flag, and nothing in this class reads them.
		/// </summary>
		protected bool _isaccountid = false;
		public bool IsAccountId
		{
			get { return _isaccountid; }
			set { _isaccountid = value; }
		}

		protected bool _isplanid = false;
		public bool IsPlanId
		{
			get { return _isplanid; }
			set { _isplanid = value; }
		}

		protected bool _isgroupid = false;
		public bool IsGroupId
		{
			get { return _isgroupid; }
			set { _isgroupid = value; }
		}

		protected bool _iskeywordid = false;
		public bool IsKeywordId
		{
			get { return _iskeywordid; }
			set { _iskeywordid = value; }
		}

		protected bool _isideaid = false;
		public bool IsIdeaId
		{
			get { return _isideaid; }
			set { _isideaid = value; }
		}

		protected bool _issearchword = false;
		public bool IsSearchword
		{
			get { return _issearchword; }
			set { _issearchword = value; }
		}

		protected bool _isdevice = false;
		public bool IsDevice
		{
			get { return _isdevice; }
			set { _isdevice = value; }
		}

		protected bool _isreportdate = false;
		public bool IsReportDate
		{
			get { return _isreportdate; }
			set { _isreportdate = value; }
		}

		protected bool _isclickwx = false;
		public bool IsClickWx
		{
			get { return _isclickwx; }
			set { _isclickwx = value; }
		}

		protected bool _isclickbtnwx = false;
		public bool IsClickBtnWx
		{
			get { return _isclickbtnwx; }
			set { _isclickbtnwx = value; }
		}

		protected bool _iscopywx = false;
		public bool IsCopyWx
		{
			get { return _iscopywx; }
			set { _iscopywx = value; }
		}

		protected bool _isopenwx = false;
		public bool IsOpenWx
		{
			get { return _isopenwx; }
			set { _isopenwx = value; }
		}

		protected bool _isscanwx = false;
		public bool IsScanWx
		{
			get { return _isscanwx; }
			set { _isscanwx = value; }
		}

		protected bool _issubmit = false;
		public bool IsSubmit
		{
			get { return _issubmit; }
			set { _issubmit = value; }
		}

		protected bool _isphone = false;
		public bool IsPhone
		{
			get { return _isphone; }
			set { _isphone = value; }
		}

		protected bool _isdownload = false;
		public bool IsDownload
		{
			get { return _isdownload; }
			set { _isdownload = value; }
		}

		protected bool _isregister = false;
		public bool IsRegister
		{
			get { return _isregister; }
			set { _isregister = value; }
		}

		protected bool _islogin = false;
		public bool IsLogin
		{
			get { return _islogin; }
			set { _islogin = value; }
		}

		protected bool _isdialogue = false;
		public bool IsDialogue
		{
			get { return _isdialogue; }
			set { _isdialogue = value; }
		}

		protected bool _iscart = false;
		public bool IsCart
		{
			get { return _iscart; }
			set { _iscart = value; }
		}

		protected bool _isorder = false;
		public bool IsOrder
		{
			get { return _isorder; }
			set { _isorder = value; }
		}

		protected bool _ispayment = false;
		public bool IsPayment
		{
			get { return _ispayment; }
			set { _ispayment = value; }
		}

		protected bool _issignup = false;
		public bool IsSignup
		{
			get { return _issignup; }
			set { _issignup = value; }
		}

		protected bool _isactivity = false;
		public bool IsActivity
		{
			get { return _isactivity; }
			set { _isactivity = value; }
		}

		protected bool _istconv1 = false;
		public bool IsTConv1
		{
			get { return _istconv1; }
			set { _istconv1 = value; }
		}

		protected bool _istconv2 = false;
		public bool IsTConv2
		{
			get { return _istconv2; }
			set { _istconv2 = value; }
		}

		protected bool _istconv3 = false;
		public bool IsTConv3
		{
			get { return _istconv3; }
			set { _istconv3 = value; }
		}
		

		/// <summary>
		/// The Set methods bypass both tracking and notification. SetAccountId(5) leaves
		/// IsAccountId as it was and tells no subscriber, whereas AccountId = 5 makes IsAccountId
		/// true and raises "AccountId" if the old value differed.
		/// </summary>
		public void SetAccountId(long accountid)
		{
			_accountid = accountid;
		}

		public void SetPlanId(long planid)
		{
			_planid = planid;
		}

		public void SetGroupId(long groupid)
		{
			_groupid = groupid;
		}

		public void SetKeywordId(long keywordid)
		{
			_keywordid = keywordid;
		}

		public void SetIdeaId(long ideaid)
		{
			_ideaid = ideaid;
		}

		public void SetSearchword(string searchword)
		{
			_searchword = searchword;
		}

		public void SetDevice(BidEnum.EDeviceType device)
		{
			_device = device;
		}

		public void SetReportDate(DateTime reportdate)
		{
			_reportdate = reportdate;
		}

		public void SetClickWx(long clickwx)
		{
			_clickwx = clickwx;
		}

		public void SetClickBtnWx(long clickbtnwx)
		{
			_clickbtnwx = clickbtnwx;
		}

		public void SetCopyWx(long copywx)
		{
			_copywx = copywx;
		}

		public void SetOpenWx(long openwx)
		{
			_openwx = openwx;
		}

		public void SetScanWx(long scanwx)
		{
			_scanwx = scanwx;
		}

		public void SetSubmit(long submit)
		{
			_submit = submit;
		}

		public void SetPhone(long phone)
		{
			_phone = phone;
		}

		public void SetDownload(long download)
		{
			_download = download;
		}

		public void SetRegister(long register)
		{
			_register = register;
		}

		public void SetLogin(long login)
		{
			_login = login;
		}

		public void SetDialogue(long dialogue)
		{
			_dialogue = dialogue;
		}

		public void SetCart(long cart)
		{
			_cart = cart;
		}

		public void SetOrder(long order)
		{
			_order = order;
		}

		public void SetPayment(long payment)
		{
			_payment = payment;
		}

		public void SetSignup(long signup)
		{
			_signup = signup;
		}

		public void SetActivity(long activity)
		{
			_activity = activity;
		}

		public void SetTConv1(long tconv1)
		{
			_tconv1 = tconv1;
		}

		public void SetTConv2(long tconv2)
		{
			_tconv2 = tconv2;
		}

		public void SetTConv3(long tconv3)
		{
			_tconv3 = tconv3;
		}
		
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// The event field is null while nothing is subscribed, so the check skips raising it in
		/// that case. The name passed should be the property's name, matching the strings
		/// GetColumnString returns.
		/// </summary>
		protected void NotifyPropertyChanged(String info)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(info));
			}
		}

		/// <summary>
		/// Builds the identity key that GetHashCode depends on. Equals compares the same fields
		/// one by one.
		/// </summary>
		public override string ToString()
		{
			// The parts are joined with no separator, and a null Searchword adds nothing, which
			// matches Equals treating null as empty. Different rows can therefore give the same
			// text: KeywordId 12 with IdeaId 3 and KeywordId 1 with IdeaId 23 both start "123".
			// ReportDate is formatted with the current culture.
			return KeywordId.ToString() + IdeaId.ToString() + Searchword + Device.ToString() + ReportDate.ToString()
				; 
		}

		public override int GetHashCode()
		{
		// Rows that Equals treats as equal produce identical key text, so they hash alike.
		// Changing KeywordId, IdeaId, Searchword, Device or ReportDate changes the hash, so those
		// values must not change while the row sits in a hash-based set or dictionary key.
		return this.ToString().GetHashCode();
		}

		 public override bool Equals(object obj)    
		 {
		// The argument's runtime type must be exactly MKeywordDayLandingPageReport, not merely
		// assignable to it. Only then is it cast to this base type for the field comparison.
		if (obj == null || typeof(MKeywordDayLandingPageReport) != obj.GetType()) return false;
		// Equality compares the key fields. Only KeywordId, IdeaId,
		// Searchword, Device and ReportDate take part, so two rows that differ only in metrics or
		// account, plan or group ids count as equal.
		MKeywordDayLandingPageReportBase other = (MKeywordDayLandingPageReportBase)obj;
		// Coalescing to empty makes a null Searchword equal an empty one. ReportDate compares
		// ticks only, as in its setter.
		return KeywordId == other.KeywordId && IdeaId == other.IdeaId && (Searchword ?? string.Empty) == (other.Searchword ?? string.Empty) && Device == other.Device && ReportDate == other.ReportDate;
		 }

		/// <summary>
		/// Each returned string is the property's own name, the same text passed to
		/// NotifyPropertyChanged, so it can be matched against
		/// PropertyChangedEventArgs.PropertyName. A new column needs its own case here.
		/// </summary>
		public static string GetColumnString(EKeywordDayLandingPageReport column)
		{
			switch (column)
			{
				case EKeywordDayLandingPageReport.AccountId:
					return "AccountId";
				case EKeywordDayLandingPageReport.PlanId:
					return "PlanId";
				case EKeywordDayLandingPageReport.GroupId:
					return "GroupId";
				case EKeywordDayLandingPageReport.KeywordId:
					return "KeywordId";
				case EKeywordDayLandingPageReport.IdeaId:
					return "IdeaId";
				case EKeywordDayLandingPageReport.Searchword:
					return "Searchword";
				case EKeywordDayLandingPageReport.Device:
					return "Device";
				case EKeywordDayLandingPageReport.ReportDate:
					return "ReportDate";
				case EKeywordDayLandingPageReport.ClickWx:
					return "ClickWx";
				case EKeywordDayLandingPageReport.ClickBtnWx:
					return "ClickBtnWx";
				case EKeywordDayLandingPageReport.CopyWx:
					return "CopyWx";
				case EKeywordDayLandingPageReport.OpenWx:
					return "OpenWx";
				case EKeywordDayLandingPageReport.ScanWx:
					return "ScanWx";
				case EKeywordDayLandingPageReport.Submit:
					return "Submit";
				case EKeywordDayLandingPageReport.Phone:
					return "Phone";
				case EKeywordDayLandingPageReport.Download:
					return "Download";
				case EKeywordDayLandingPageReport.Register:
					return "Register";
				case EKeywordDayLandingPageReport.Login:
					return "Login";
				case EKeywordDayLandingPageReport.Dialogue:
					return "Dialogue";
				case EKeywordDayLandingPageReport.Cart:
					return "Cart";
				case EKeywordDayLandingPageReport.Order:
					return "Order";
				case EKeywordDayLandingPageReport.Payment:
					return "Payment";
				case EKeywordDayLandingPageReport.Signup:
					return "Signup";
				case EKeywordDayLandingPageReport.Activity:
					return "Activity";
				case EKeywordDayLandingPageReport.TConv1:
					return "TConv1";
				case EKeywordDayLandingPageReport.TConv2:
					return "TConv2";
				case EKeywordDayLandingPageReport.TConv3:
					return "TConv3";
					default:
					// Any enum value without a case, such as an integer cast to the enum, ends
					// here. It throws a plain Exception whose message starts with that value.
					throw new Exception("" + column + "字段不存在");
			}
		}
			/// <summary>
			/// The result is always this base type, even when called on a subclass instance.
			/// Because it assigns through the property setters, every Is flag on the copy ends up
			/// true whatever the source flags were. The new object has no subscribers, so no events
			/// fire while it is filled. The Searchword reference is shared, which is harmless
			/// because strings are immutable.
			/// </summary>
			public MKeywordDayLandingPageReportBase Copy()
		{
		    var item = new MKeywordDayLandingPageReportBase();
		    item.AccountId = AccountId;
		    item.PlanId = PlanId;
		    item.GroupId = GroupId;
		    item.KeywordId = KeywordId;
		    item.IdeaId = IdeaId;
		    item.Searchword = Searchword;
		    item.Device = Device;
		    item.ReportDate = ReportDate;
		    item.ClickWx = ClickWx;
		    item.ClickBtnWx = ClickBtnWx;
		    item.CopyWx = CopyWx;
		    item.OpenWx = OpenWx;
		    item.ScanWx = ScanWx;
		    item.Submit = Submit;
		    item.Phone = Phone;
		    item.Download = Download;
		    item.Register = Register;
		    item.Login = Login;
		    item.Dialogue = Dialogue;
		    item.Cart = Cart;
		    item.Order = Order;
		    item.Payment = Payment;
		    item.Signup = Signup;
		    item.Activity = Activity;
		    item.TConv1 = TConv1;
		    item.TConv2 = TConv2;
		    item.TConv3 = TConv3;
		    return item;
		}
	}
}
